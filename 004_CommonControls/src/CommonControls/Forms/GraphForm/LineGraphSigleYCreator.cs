/*
 * A line-chart creator that draws each axis after the first of a stream as its own series over
 * axis 0, with titles set for a single shared Y axis.
 */
namespace CommonControls.Forms.GraphForm
{
    using DevExpress.XtraCharts;
    using Manager.Database.Graphs;

    public class LineGraphSigleYCreator : CommonControls.Helper.GraphCreator, IGraphCreator
    {
        public LineGraphSigleYCreator(Graph _graph)
            : base(_graph)
        {
            this.viewType = ViewType.Line;
        }

        public override void LoadStream(int i)
        {
            if (this.GraphControl == null)
            {
                this.GraphControl = this.CreateChartControl(this.GraphData);
            }

            // Starts at 1 because axis 0 holds the X values for every series, so a stream with
            // axes 0, 1 and 2 gets two series. The chart is created on the first call only and
            // reused afterwards.
            for (int j = 1; j < this.GraphData.GraphStreams[i].StreamDefinition.StreamAxes.Count; j++)
            {
                this.CreateNewSeries(this.GraphData.GraphStreams[i], 0, j);
                this.setAxisTitlesForSingleYType(this.GraphData.GraphStreams[i], i, j);
                this.loadPoints(i, j);
            }
        }
    }
}
