/*
 * Renders structure objects as text: a header line, one line per parent, the parameters tagged
 * "SP", then one line per area group. Parents, parameters and area groups are each ordered by Id,
 * and the collection overload orders the objects themselves by Id.
 */
using System.Linq;
using System.Text;
using InterLayer.DBParameters.DataSets;
using InterLayer.DBParameters.DataSets.StructureObjects;

namespace InterLayer.Overloaders
{
    public static class StructureObjectToTextExtender
    {
        public static string ToTextStructure(this System.Collections.Generic.IEnumerable<StructureObject> structureObjects, bool includeCaption = true)
        {
            StringBuilder strBuilder = new StringBuilder();
            foreach (var structureObject in structureObjects.OrderBy(x => x.Id))
            {
                strBuilder.Append(structureObject.ToTextStructure(includeCaption));
            }

            return strBuilder.ToString();
        }

        public static string ToTextStructure(this StructureObject structureObject, bool includeCaption = true)
        {
            StringBuilder strBuilder = new StringBuilder();
            // The header has no lead prefix; Id 7 gives "SO[Id=007]".
            string head = "SO[Id=" + structureObject.Id.ToString("D3") + "]";
            strBuilder.AppendLine(head);
            foreach (var parent in structureObject.Parents.OrderBy(x => x.BaseObject.Id))
            {
                // Parent Ids are not padded, so parent 5 under object 7 gives
                // "SO[Id=007].PP[Id=5]" followed by the parent's region text.
                var txt = string.Format("{0}.PP[Id={1}]", head, parent.BaseObject.Id) + parent.InRegions.ToTextStructure();
                strBuilder.AppendLine(txt);
            }

            foreach (var param in structureObject.Parameters.OrderBy(x =>x.Parameter.Id))
            {
                ExportSettings settings = new ExportSettings() { LeadStr = head, IncludeCaption = includeCaption };
                string guide; 

                guide = param.Parameter.ToTextStructure("SP", settings);

                strBuilder.Append(guide);
            }

            foreach (var area in structureObject.AreaGroups.OrderBy(x => x.Id))
            {
                // Area group lines put the bare padded Id inside the brackets, e.g.
                // "SO[Id=007].AG[012]" for area 12.
                string txtArea = "SO[Id=" + structureObject.Id.ToString("D3") + "].AG[" + area.Id.ToString("D3") + "]";
                strBuilder.AppendLine(txtArea);
            }

            return strBuilder.ToString();
        }
    }
}
