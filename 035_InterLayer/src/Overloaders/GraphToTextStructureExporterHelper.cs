/*
 * Writes a measurement graph as text lines. The graph header line is followed by one block per
 * stream, in Id order, and each stream block is a stream header line followed by one line per
 * axis. Every line begins with a dotted prefix built from the caller's lead plus the graph and
 * stream ids, so each line carries its full path. Ids are padded to three digits.
 */
using System.Linq;
using System.Text;
using InterLayer.Common.CommonSimpleNodes;
using InterLayer.Measurements.DataSets.Graphs;

namespace InterLayer.Overloaders
{
    public static class GraphToTextStructureExporterHelper
    {
        public static string ToTextStructure(this MeasurementGraph graph, string textId, string leadStr = "", bool includeCaption = true)
        {
            StringBuilder sBuilder = new StringBuilder();
            string initLeadStr = leadStr + "." + textId + "[Id=" + graph.Id.ToString("D3") + "]";
            string headerStr = initLeadStr + ".NKC[N=" + graph.Name + "|KSN=" + graph.KeyStringName;
            // When captions are excluded, the NKC segment is closed with "];" instead of a "|C="
            // part and "]".
            headerStr += includeCaption ? "|C=" + graph.Caption + "]" : "];";
            headerStr += graph.InRegions.ToTextStructure();
            sBuilder.AppendLine(headerStr);
            foreach (var graphStream in graph.GraphStreams.OrderBy(x => x.Id))
            {
                // The stream's prefix starts from the graph's own prefix, so a stream line reads
                // like "SM[Id=004].Grp[Id=001].Grp[Id=002]..." when the measurement passes "Grp"
                // as textId.
                sBuilder.Append(graphStream.ToTextStructure(initLeadStr, includeCaption));
            }
            return sBuilder.ToString();
        }
        public static string ToTextStructure(this MeasurementGraphStream stream, string leadStr = "", bool includeCaption = true)
        {
            StringBuilder sBuilder = new StringBuilder();
            string initLeadStr = leadStr + ".Grp[Id=" + stream.Id.ToString("D3") + "]";
            string headerStr = initLeadStr + ".NKC[N=" + stream.Name + "|KSN=" + stream.KeyStringName;
            headerStr += includeCaption ? "|C=" + stream.Caption + "]" : "];";
            string headerWithRegionsStr = headerStr + stream.InRegions.ToTextStructure();
            sBuilder.AppendLine(headerWithRegionsStr);
            foreach (var streamAxe in stream.StreamAxes.OrderBy(x => x.Id))
            {
                var axeHeaderStr = initLeadStr + ".Axe[N=" + streamAxe.Name + "|KSN=" + streamAxe.KeyStringName;
                axeHeaderStr += includeCaption ? "|C=" + streamAxe.Caption + "]" : "];";
                // After its own NKC segment, each axis line repeats the stream's NKC header and
                // the stream's regions, not regions of the axis.
                axeHeaderStr += headerStr + stream.InRegions.ToTextStructure();
                sBuilder.AppendLine(axeHeaderStr);
            }
            return sBuilder.ToString();
        }
    }
}
