using System.Linq;
using Manager.Database.InterlayerTools;
using Manager.Util;

namespace Manager.Database.DataSets
{
    /// <summary>
    /// An inspection taken into the editor: its rows are edited on a copy, and only CommitChanges
    /// writes them into the inspection's element. Dropping the object drops the changes.
    /// </summary>
    public class InspectionInterlayerObject
    {
        public InspectionInterlayerObject(InspectionViewObject inspection)
        {
            Inspection = inspection;
            Edited = inspection.DeepCopy();
        }

        /// <summary>
        /// The inspection as it is in the project.
        /// </summary>
        public InspectionViewObject Inspection { get; }

        /// <summary>
        /// The copy the editor changes.
        /// </summary>
        public InspectionViewObject Edited { get; }

        /// <summary>
        /// Writes the edited answers (by inspection id) and the edited date into the element of
        /// the inspection's tree record; rows the element does not hold are left out.
        /// </summary>
        public void CommitChanges()
        {
            var element = Inspection.TreeVieeDataInfo?.Element ?? Inspection.xInspection;
            if (element == null)
            {
                return;
            }
            foreach (var row in Edited.Values.OfType<InspectionRowObject>().Where(r => r.Value != null))
            {
                var xRow = element.Descendants(MStructure.IT_BaseTest.StringValue)
                    .FirstOrDefault(x => (string)x.Attribute(MStructure.Id.StringValue) == row.InspectionDefinition.Id.ToString());
                xRow?.SetElementValue(MStructure.Value.StringValue, row.Value.Value);
            }
            var date = Edited.Values.OfType<DateTimeRowObject>().FirstOrDefault()?.Value;
            if (date != null)
            {
                element.SetElementValue(MStructure.IT_DateTime.StringValue, MDateTime.GetSolrerelFormat(date));
            }
        }
    }
}
