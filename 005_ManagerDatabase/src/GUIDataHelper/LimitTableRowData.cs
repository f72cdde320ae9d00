/*
 * Exposes a limit definition as a table row: visibility, value type id and value list are all read
 * from the definition, with defaults when none is set.
 */
using InterLayer.Common.CommonSimpleNodes;
using InterLayer.Measurements.DataSets.Limits;

namespace Manager.Database.GUIDataHelper
{
    public class LimitTableRowData : TableRowData<MeasurementResultLimit>
    {
        public override bool Visible
        {
            get
            {
                return Definition != null && Definition.PcVisibleLocal;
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
                // Returns 0 rather than throwing like the base class when no definition is set.
                return 0;
            }
        }

        public override SimpleNodes Values
        {
            get
            {
                return Definition?.Values;
            }
        }
    }
}
