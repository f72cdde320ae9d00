/*
 * Wraps one value of any type so that it can be held, replaced through SetValue or the property,
 * and passed around.
 */
namespace IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureInspections
{
    public class TrInspectionCustomValue<TGenVal>
    {
        public TGenVal Value { get; set; }

        public void SetValue(TGenVal value)
        {
            Value = value;
        }

        public TrInspectionCustomValue() { }

        public TrInspectionCustomValue(TGenVal val)
        {
            Value = val;
        }
    }
}
