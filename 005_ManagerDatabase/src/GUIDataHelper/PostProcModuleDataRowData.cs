/*
 * Table row for post-processing module data, backed by a measurement graph; it is always visible
 * and reports value type -1.
 */
namespace Manager.Database.GUIDataHelper
{
    using InterLayer.Measurements.DataSets.Graphs;

    public class PostProcModuleDataRowData : TableRowData<MeasurementGraph>
    {
        public override bool Visible => true;

        public override int ValueType => -1;
    }
}
