/*
 * String-keyed Id and Value pair. The empty constructor leaves both properties null.
 */
namespace IxvoTro.StructureTranslator.Models.IdValues
{
    public class StringIdValue : BaseIdValue<string>
    {
        public StringIdValue()
        {
        }
        public StringIdValue(string id, string val)
        {
            this.Id = id;
            this.Value = val;
        }
    }
}
