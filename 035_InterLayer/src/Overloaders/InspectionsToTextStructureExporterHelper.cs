/*
 * Writes inspections as text lines in ascending Id order, and each inspection's children follow
 * right after it. The children are walked recursively through the IEnumerable overload, which
 * passes each parent's Id down, so every child line carries a PInsp marker. A lock line appears
 * only when the lock flag is passed in, and children always get false.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using InterLayer.Common;
using InterLayer.Instruments;
using InterLayer.Measurements.DataSets.Inspections;

namespace InterLayer.Overloaders
{
    public static class InspectionsToTextStructureExporterHelper
    {
        /// <summary>
        /// The isLockedForEditing argument applies to every top-level holder in the list, and each
        /// holder's own lock is not read here. A null leadStr concatenates as an empty prefix.
        /// </summary>
        public static string ToTextStructure(this InspectionHolderList inspections, bool includeCaption = true, string leadStr = null, int parrentId = -1, bool isLockedForEditing = false)
        {
            StringBuilder sBuilder = new StringBuilder();
            foreach (var inspection in inspections.OrderBy(x => x.ModifiedHolderObject.Id))
            {
                sBuilder.Append(inspection.ModifiedHolderObject.ToTextStructure(includeCaption, leadStr, parrentId, isLockedForEditing));
                if (inspection.ModifiedHolderObject.Childs.Any())
                {
                    // Children are exported with the holder's Id as parent and with no lock line,
                    // and their own children are handled by the recursive overload.
                    sBuilder.Append(
                        ((IEnumerable<Inspection>)inspection.ModifiedHolderObject.Childs).ToTextStructure(includeCaption, leadStr, inspection.ModifiedHolderObject.Id));
                }
            }
            return sBuilder.ToString();
        }

        public static string ToTextStructure(this IEnumerable<Inspection> inspections, bool includeCaption = true, string leadStr = null, int parrentId = -1)
        {
            StringBuilder sBuilder = new StringBuilder();
            // Siblings are sorted by Id at every level, and the recursion depth follows the depth
            // of the Childs tree.
            foreach (var inspection in inspections.OrderBy(x => x.Id))
            {
                sBuilder.Append(inspection.ToTextStructure(includeCaption, leadStr, parrentId, false));
                if (inspection.Childs.Any())
                {
                    sBuilder.Append(
                        ((IEnumerable<Inspection>)inspection.Childs).ToTextStructure(includeCaption, leadStr, inspection.Id));
                }
            }
            return sBuilder.ToString();
        }

        public static string ToTextStructure(this InspectionHolder inspection, bool includeCaption = true, string leadStr = "", int parrentId = -1)
        {
            // The holder's own lock decides the IsLockedForEditing line.
            return ToTextStructure(inspection.ModifiedHolderObject, includeCaption, leadStr, parrentId, inspection.IsLockedForUpdate);
        }
        public static string ToTextStructure(this Inspection inspection, bool includeCaption = true, string leadStr = "", int parrentId = -1, bool isLockedForEditing = false)
        {
            StringBuilder sBuilder = new StringBuilder();
            string headerStr = leadStr + ".Insp[Id=" + inspection.Id.ToString("D3") + "]";
            // The lock line is written before the header and carries only the Insp id prefix, with
            // no parent, type or name parts.
            if(isLockedForEditing)
            {
                string str = headerStr + ".IsLockedForEditing=[True]";
                sBuilder.AppendLine(str);
            }
            // -1 is the default and marks a top-level inspection, so a parent Id of 0 or more adds
            // the marker.
            if (parrentId > -1)
            {
                // The marker is appended with no leading dot and the parent id is not padded. For
                // example, an empty lead, Id 7 and parent 3 give
                // ".Insp[Id=007]PInsp[Id=3].InspTyp[...]".
                headerStr += string.Format("PInsp[Id={0}]", parrentId);
            }
            headerStr += $".InspTyp[TypId={inspection.InspectionType}]";
            headerStr += ".NKC[N=" + inspection.Name + "|KSN=" + inspection.KeyStringName;
            headerStr += includeCaption ? "|C=" + inspection.Caption + "]" : "];";
            headerStr += inspection.InRegions.ToTextStructure();
            sBuilder.AppendLine(headerStr);
            return sBuilder.ToString();
        }
    }
}
