/*
 * Holds one custom report column: a structure object id, a column name and a list of parameter
 * ids; CustomHeaderEquipmentReportCol is simply a list of such columns.
 */
using System.Collections.Generic;

namespace Reports.Helper
{
    public class CustomHeaderEquipmentReport
    {

        public CustomHeaderEquipmentReport(int id, string colName, List<int> list)
        {
            StructureObjectId = id;
            ColName = colName;
            parameterIds = list;
        }
        public int StructureObjectId { get; set; }

        public string ColName { get; set; }
        public List<int> parameterIds { get; set; }
    }

    public class CustomHeaderEquipmentReportCol : List<CustomHeaderEquipmentReport>
    { }
}
