/*
 * A graph creator that only sets the chart view type to Line; all loading comes from GraphCreator.
 */
using DevExpress.XtraCharts;
using Manager.Database.Graphs;

namespace CommonControls.Forms.GraphForm
{
    public class LineGraphCreator : CommonControls.Helper.GraphCreator, IGraphCreator
    {
        public LineGraphCreator(Graph _graph)
            : base(_graph)
        {
            viewType = ViewType.Line;
        }
    }
}
