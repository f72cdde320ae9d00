/*
 * Turns a building block into lines of text, each starting with the lead string from the settings
 * followed by the block's text id and three-digit Id. ToTextStructure writes, in order, an
 * optional lock line, a selection-mode and flags line, a name line with regions, an optional
 * pointer line and a default-values line. It then hands the attribute list to
 * SimpleNodesExportHelper, with the name line as the attributes' lead. The region filter in
 * ExportSettings applies to default values and attributes.
 */
using InterLayer.BaseClasses;
using InterLayer.Common.CommonSimpleNodes;
using InterLayer.DBParameters.DataSets.ProfileParameters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace InterLayer.Overloaders
{
    public static class BaseBuildingBlockExporter
    {
        
        /// <summary>
        /// Each profile parameter is exported in Id order with the text id "ProfP", and the results
        /// are concatenated.
        /// </summary>
        public static string ToTextStructure(this IEnumerable<ProfileParameter> profileParameters, ExportSettings settings)
        {
            StringBuilder sb = new StringBuilder();
            foreach (var profileParameter in profileParameters.OrderBy(x => x.Id))
            {
                sb.Append(profileParameter.ToTextStructure<ProfileParameter, SimpleNode, SimpleNodes>("ProfP", settings));
            }

            return sb.ToString();
        }

        public static string ToTextStructure<TMySelf, TNode, TListT>(this BaseBuildingBlock<TMySelf, TNode, TListT> entity, string textId, ExportSettings expSettings)
            where TMySelf : BaseBuildingBlock<TMySelf, TNode, TListT>
            where TNode : SimpleNode, new()
            where TListT : IList<TNode>, IEnumerable<TNode>, IGetOperations<TNode>, IManipulateChilds<TNode>, IArangeable<TNode>, new()
        {
            // Example: LeadStr "Root", text id "ProfP" and Id 7 give "Root.ProfP[Id=007]"; a null
            // LeadStr adds nothing.
            string leadText = expSettings.LeadStr + string.Format(".{0}[Id={1:D3}]", textId, entity.Id);

            //default attributes
            string td1 = leadText + string.Format(".[SelM:{0}]", entity.SelectionMode);

            var pcVisSetting = entity.PcVisibleInSettings ? "0" : "1"; //visible is 0
            var pcEditSetting = entity.PcEditableInSettings ? "0" : "1"; //editable is 0
            var pcVisLocal = entity.PcVisibleLocal ? "0" : "1"; //visible is 0
            var pcEditLocal = entity.PcEditableLocal ? "0" : "1"; //editable is 0

            // A block visible and editable in settings but neither visible nor editable locally
            // gives "[PC:VS-0|ES-0|VL-1|EL-1]".
            td1 += ".[PC:VS-" + pcVisSetting + "|ES-" + pcEditSetting +
                   "|VL-" + pcVisLocal + "|EL-" + pcEditLocal + "]";

            var instVisSetting = entity.InstrumentVisibleInSettings ? "0" : "1"; //visible is 0
            var instEditSetting = entity.InstrumentEditableInSettings ? "0" : "1"; //editable is 0
            var instVisLocal = entity.InstrumentVisibleLocal ? "0" : "1"; //visible is 0
            var instEditLocal = entity.InstrumentEditableLocal ? "0" : "1"; //editable is 0

            td1 += ".[IN:VS-" + instVisSetting + "|ES-" + instEditSetting +
                   "|VL-" + instVisLocal + "|EL-" + instEditLocal + "]";

            StringBuilder sb = new StringBuilder();

            string td2 = leadText + ".NKC[N=" + entity.Name + "|KSN=" + entity.KeyStringName;
            // Without the caption the bracket is closed as "];" instead of "]".
            td2 += expSettings.IncludeCaption ? "|C=" + entity.Caption + "]" : "];";
            // td3 adds the block's regions to td2, while td2 itself stays free of them because it
            // becomes the lead of every attribute line.
            string td3 = td2 + DataRegionExportHelper.ToTextStructure(entity.InRegions);

            if (expSettings.IsLockedForEditing)
            {
                string isLockedPar = leadText + ".IsLockedForEditing=[True]";
                sb.AppendLine(isLockedPar);
            }

            sb.AppendLine(td1);
            sb.AppendLine(td3);

            if (entity.ParameterPointer != null)
            {
                string ownerPointer = leadText + string.Format(".OwnPT[Id={0}]", entity.ParameterPointer.Id) +
                                      DataRegionExportHelper.ToTextStructure(entity.ParameterPointer.InRegions);
                sb.AppendLine(ownerPointer);
            }

            // The copy keeps the region, lock and caption settings but lets LeadStr change without
            // altering the caller's settings.
            ExportSettings attributeSettings = new ExportSettings(expSettings);
            attributeSettings.LeadStr = td2;
            var attrVals = entity.Values.ToTextStructure<TNode, TListT>(attributeSettings);

            List<TNode> pointerLines;
            // With no region filter all default values are listed; otherwise only those whose
            // regions contain the filter.
            if (expSettings.InRegion == null)
            {
                pointerLines = new List<TNode>(entity.DefaultValues);

            }
            else
            {
                pointerLines = entity.DefaultValues.Where(a => a.InRegions.ContainsRegions(expSettings.InRegion)).ToList();
            }

            if (pointerLines.Any())
            {
                // Ids are sorted and joined, so default values 12 and 3 give ".DefVals[Id=3|12]",
                // without zero padding.
                var pointerIds = string.Join("|", pointerLines.Select(x => x.Id).OrderBy(x => x));
                pointerIds = pointerIds.TrimEnd('|');
                string defVals = leadText + ".DefVals[Id=" + pointerIds + "]";
                sb.AppendLine(defVals);
            }

            sb.Append(attrVals);


            return sb.ToString();
        }
    }
}
