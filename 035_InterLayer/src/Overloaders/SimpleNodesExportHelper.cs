/*
 * Exports attribute nodes as text lines below a lead string taken from the settings. The list
 * method walks nodes in Id order, skips nodes outside the region filter when one is set, and
 * concatenates each node's lines. A node gives one name line with its regions and, when it points
 * to a data parameter, a second line naming the target's type, id and regions.
 */
using InterLayer.Common.CommonSimpleNodes;
using InterLayer.DBParameters.DataSets.StructureParameters;
using InterLayer.Fuses;
using InterLayer.Measurements.DataSets.Parameter;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace InterLayer.Overloaders
{
    public static class SimpleNodesExportHelper
    {
        public static string ToTextStructure<TNode, TListT>(this TListT nodes, ExportSettings expSettings) where TNode : SimpleNode, new() where TListT : IList<TNode>, IEnumerable<TNode>, IGetOperations<TNode>, IManipulateChilds<TNode>, IArangeable<TNode>, new()
        {
            StringBuilder sb = new StringBuilder();
            // Nodes are visited in Id order regardless of their order in the list.
            foreach (var simpleNode in nodes.OrderBy(x => x.Id))
            {
                if (expSettings.InRegion == null)
                {
                    sb.Append(simpleNode.ToTextStructure(expSettings));
                }
                else
                {
                    if (simpleNode.InRegions.ContainsRegions(expSettings.InRegion))
                    {
                        sb.Append(simpleNode.ToTextStructure(expSettings));
                    }
                }
            }
            return sb.ToString();
        }


        public static string ToTextStructure(this SimpleNode simpleNode, ExportSettings expSettings)
        {
            StringBuilder sb = new StringBuilder();
            // Example: lead "P" and node Id 9 start the line "P.Att[Id=009].NKC[N=...".
            string leadText = expSettings.LeadStr + string.Format(".Att[Id={0:D3}]", simpleNode.Id);
            leadText += ".NKC[N=" + simpleNode.Name + "|KSN=" + simpleNode.KeyStringName;

            leadText += expSettings.IncludeCaption ? "|C=" + simpleNode.Caption + "]" : "];";

            var regionsTxt = DataRegionExportHelper.ToTextStructure(simpleNode.InRegions);
            leadText += regionsTxt;
            sb.AppendLine(leadText);

            if (simpleNode.DataParameterChild != null)
            {
                // The pointer line repeats the whole name line, then an <ID> placeholder that is
                // replaced by the target's three-digit id.
                string pointerTxt = leadText + string.Format(".AtPT[{0}].Point[Id=<ID>]", simpleNode.DataParameterChildType);

                // Only StructureParameter, MeasurementParameter and FuseType targets are handled;
                // each also appends its own regions.
                var structurePar = simpleNode.DataParameterChild as StructureParameter;
                if (structurePar != null)
                {
                    pointerTxt = pointerTxt.Replace("<ID>", structurePar.Id.ToString("D3"));
                    
                    regionsTxt = DataRegionExportHelper.ToTextStructure(structurePar.InRegions);
                    pointerTxt += regionsTxt;
                }


                var muPar = simpleNode.DataParameterChild as MeasurementParameter;
                if (muPar != null)
                {
                    pointerTxt = pointerTxt.Replace("<ID>", muPar.Id.ToString("D3"));
                    
                    regionsTxt = DataRegionExportHelper.ToTextStructure(muPar.InRegions);
                    pointerTxt += regionsTxt;
                }

                var fuseType = simpleNode.DataParameterChild as FuseType;
                if (fuseType != null)
                {
                    pointerTxt = pointerTxt.Replace("<ID>", fuseType.Id.ToString("D3"));

                    regionsTxt = DataRegionExportHelper.ToTextStructure(fuseType.InRegions);
                    pointerTxt += regionsTxt;
                }

                // A placeholder still present means the target is none of the handled types, and
                // the export stops with an exception.
                if (pointerTxt.Contains("Id=<ID>"))
                {
                    throw new Exception("simpleNode.DataParameterChildType not supported (\"Id=<ID>\")!");
                }

                sb.AppendLine(pointerTxt);
            }

            return sb.ToString();
        }

    }
}
