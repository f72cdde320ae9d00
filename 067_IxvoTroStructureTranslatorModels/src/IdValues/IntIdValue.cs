/*
 * Integer-keyed Id and Value pair, with an empty and a filling constructor.
 */
namespace IxvoTro.StructureTranslator.Models.IdValues
{
    public class IntIdValue : BaseIdValue<int>
    {
        public IntIdValue() { }
        public IntIdValue(int id, string val)
        {
            this.Id = id;
            this.Value = val;
        }
    }
}
