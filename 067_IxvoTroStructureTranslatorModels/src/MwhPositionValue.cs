/*
 * A position and a string value. The only constructor requires both.
 */
namespace IxvoTro.StructureTranslator.Models
{
    public class MwhPositionValue
    {
        public int Position { get; set; }
        public string Value { get; set; }

        public MwhPositionValue(int position, string val)
        {
            Position = position;
            Value = val;
        }
    }
}
