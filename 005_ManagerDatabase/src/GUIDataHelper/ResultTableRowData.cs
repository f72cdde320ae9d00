/*
 * Exposes a measurement result definition as a table row that is always visible, with the
 * definition's data type id as value type, or 0 when none is set.
 */
using InterLayer.Measurements.DataSets.Result;

namespace Manager.Database.GUIDataHelper
{
    public class ResultTableRowData : TableRowData<MeasurementResult>
    {
        public override bool Visible
        {
            get
            {
                return true;
            }
        }

        public override int ValueType
        {
            get
            {
                if (Definition != null)
                {
                    return Definition.ValueDataType.Id;
                }
                return 0;
            }
        }
    }
}
