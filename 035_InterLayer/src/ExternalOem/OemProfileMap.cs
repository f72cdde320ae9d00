/*
 * Pairs an instrument profile id with its OEM code string; Profile looks up the instrument by id
 * on every read.
 */
namespace InterLayer.ExternalOem
{
    public class OemProfileMap
    {
        public int Id { get; }

        public string Code { get; }

        public global::InterLayer.Instruments.InstrumentProfile Profile =>
            InterLayer.IntLayer.InstrumentProfiles.GetById(Id);

        public OemProfileMap(int id, string code)
        {
            Id = id;
            Code = code;
        }
    }
}
