/*
 * Holds a generic Id and Value pair, filled through the property setters or the two-argument
 * constructor.
 */
namespace InterLayer.Common
{
    public class DropDownIdVal<TId, TVal>
    {
        public TId Id { get; set; }
        public TVal Value { get; set; }

        public DropDownIdVal()
        {

        }
        public DropDownIdVal(TId id, TVal val)
        {
            Id = id;
            Value = val;
        }
    }
}
