/*
 * A custom inspection value whose content is a string.
 */
namespace IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureInspections
{
    public class TrInspectionValue : TrInspectionCustomValue<string>
    {
    }
}
