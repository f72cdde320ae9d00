/*
 * Table row for an inspection whose value type is its definition's parameter data type id, or 0
 * without a definition.
 */
namespace Manager.Database.GUIDataHelper
{
    using InterLayer.Measurements.DataSets.Inspections;

    public class InspectionTableRowData : TableRowData<Inspection>
    {
        public override int ValueType => this.Definition?.ParameterValueDataType.Id ?? 0;
    }
}
