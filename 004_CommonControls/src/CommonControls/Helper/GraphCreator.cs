/*
 * Builds DevExpress chart controls from a Graph's streams, with one series per Y axis and a shared
 * X (argument) axis. LoadStream creates the ChartControl on first use. For each Y axis of a stream
 * it then creates a series, configures the axis titles and types, and fills the series with
 * points, in that order. Createdseries and SecAxisY always hold the most recently created series
 * and secondary axis. loadPoints therefore fills whichever series CreateNewSeries produced last.
 * The axis helpers cast GraphControl to ChartControl and its Diagram to XYDiagram, so they need
 * the control created by CreateChartControl.
 */
using CommonControls.Forms.GraphForm;
using DevExpress.Utils;
using DevExpress.XtraCharts;
using InterLayer.Common.UnitsAndPrefixes;
using InterLayer.Core;
using InterLayer.Measurements.DataSets.Graphs;
using InterLayer.Measurements.DataSets.Result;
using Manager.Database.Graphs;
using Manager.Util;
using System;
using System.Linq;
using System.Windows.Forms;

namespace CommonControls.Helper
{
    public abstract class GraphCreator : IDisposable, IGraphCreator
    {
        public Graph GraphData { get; private set; }
        public Control GraphControl { get; set; }
        /// <summary>
        /// Most recent series from CreateNewSeries, and the one loadPoints clears and refills.
        /// </summary>
        public Series Createdseries { get; set; }
        /// <summary>
        /// Most recent secondary Y axis added by setAxisTitles; it is replaced on each call with
        /// yOs of 2 or more.
        /// </summary>
        public SecondaryAxisY SecAxisY { get; set; }
        /// <summary>
        /// View type for every series CreateNewSeries builds; this class never assigns it, so a
        /// derived class must set it before series are created.
        /// </summary>
        protected ViewType viewType;

        /// <summary>
        /// Loads stream i: one series per Y axis against axis 0, the third and later axes on their
        /// own secondary Y axes. Derived classes may build the series and axes otherwise with the
        /// helpers below. The chart control is created on the first call only.
        /// </summary>
        public virtual void LoadStream(int i)
        {
            if (GraphControl == null)
            {
                GraphControl = CreateChartControl(GraphData);
            }

            // Axis 0 is the argument axis, so Y axes start at 1. For example, four stream axes
            // give j = 1, 2, 3, and axes 2 and 3 go on secondary Y axes.
            for (int j = 1; j < GraphData.GraphStreams[i].StreamDefinition.StreamAxes.Count; j++)
            {
                CreateNewSeries(GraphData.GraphStreams[i], 0, j);
                setAxisTitles(GraphData.GraphStreams[i], i, j);
                loadPoints(i, j);
            }
        }

        /// <summary>
        /// Only stores the graph; no chart control exists until LoadStream or a derived class
        /// creates one.
        /// </summary>
        public GraphCreator(Graph _graph)
        {
            GraphData = _graph;
        }

        /// <summary>
        /// Returns a docked, fill-sized chart titled with the graph caption, printing zoomed to
        /// fit. Its crosshair labels are pinned 12 pixels in from the top-right corner.
        /// </summary>
        protected ChartControl CreateChartControl(Graph graph)
        {
            ChartControl graph0 = new ChartControl();
            ChartTitle chartTitle1 = new ChartTitle();
            chartTitle1.Dock = ChartTitleDockStyle.Top;
            chartTitle1.Text = graph.GraphDefinition.Caption;
            graph0.Titles.Add(chartTitle1);
            graph0.CrosshairOptions.ShowGroupHeaders = false;
            graph0.OptionsPrint.SizeMode = DevExpress.XtraCharts.Printing.PrintSizeMode.Zoom;
            graph0.Dock = DockStyle.Fill;
            CrosshairFreePosition crosshairFreePosition1 = new CrosshairFreePosition();
            crosshairFreePosition1.DockCorner = DockCorner.RightTop;
            crosshairFreePosition1.OffsetX = 12;
            crosshairFreePosition1.OffsetY = 12;
            graph0.CrosshairOptions.CommonLabelPosition = crosshairFreePosition1;
            return graph0;
        }

        internal void CreateNewSeries(GStream stream, int v, int yOs)
        {
            // The series name is the stream caption, " - ", then the title of the Y axis at index
            // yOs.
            Createdseries = new Series(stream.StreamDefinition.Caption + " - " + GraphCreatorHelper.GetAxisTitle(stream.StreamDefinition.StreamAxes[yOs]), viewType);
            Createdseries.ArgumentScaleType = ScaleType.Numerical;
            Createdseries.LabelsVisibility = DefaultBoolean.False;

            // The crosshair shows argument and value, each followed by its axis unit string. An
            // axis with no resolvable unit adds nothing after the number.
            string str = "{A} " + getAxisUnitString(stream.StreamDefinition.StreamAxes[0]) + " : {V} " + getAxisUnitString(stream.StreamDefinition.StreamAxes[yOs]);

            Createdseries.CrosshairLabelPattern = str;

            // This later assignment replaces the Numerical scale set above, so arguments end up on
            // a TimeSpan scale.
            Createdseries.ArgumentScaleType = ScaleType.TimeSpan;
            ((ChartControl)GraphControl).Series.Add(Createdseries);
        }

        /// <summary>
        /// Gives a unit string only when the axis is tied to a MeasurementResult. The lookup key is
        /// the default prefix's coded value followed by the unit's coded value. It returns "" for
        /// other objects or when the lookup finds nothing.
        /// </summary>
        private string getAxisUnitString(MeasurementGraphStreamAxis axis)
        {
            if (axis.AssociatedObject is MeasurementResult)
            {
                var result = axis.AssociatedObject as MeasurementResult;
                var unitPrefix = UnitsAndPrefixesHashHelpers.GetUnitAndPrefix(result.UnitAndPrefix.DefaultPrefix.CodedValue + result.UnitAndPrefix.Unit.CodedValue);
                if (unitPrefix != null)
                {
                    return unitPrefix.CodedUnitPrefixStr;
                }
            }
            return "";
        }

        /// <summary>
        /// Y axes 2 and up get their own secondary axis, while axis 1 uses the primary Y axis
        /// together with X axis 0. Only the first stream (i == 0) titles the X axis and clears the
        /// Y title. Later streams append ", " before the axis-1 title is added again.
        /// </summary>
        internal void setAxisTitles(GStream stream, int i, int yOs)
        {
            //assuming that our YStreamAxis are all set
            if (yOs >= 2)
            {

                // An obsolete axis returns before any title work, so neither the secondary axis
                // nor the primary Y title is touched for it.
                if (stream.StreamDefinition.StreamAxes[yOs].IsObsolete)
                {
                    return;
                }

                SecAxisY = new SecondaryAxisY(stream.StreamDefinition.StreamAxes[yOs]?.Name);
                setAxisType(SecAxisY, stream.StreamDefinition.StreamAxes[yOs]);

                (((ChartControl)GraphControl).Diagram as XYDiagram).SecondaryAxesY.Add(SecAxisY);
                //Setting at the end of this process to avoid shoing the unit in the graphform
                GraphCreatorHelper.AddAxisTitleAndType(SecAxisY, stream.StreamDefinition.StreamAxes[yOs], "");
                // Visibility and zero-level are set after the title helper runs and the axis is
                // already in the diagram.
                SecAxisY.Title.Visibility = DefaultBoolean.True;
                SecAxisY.WholeRange.AlwaysShowZeroLevel = false;


            }
            else
            {
                setAxisType((((ChartControl)GraphControl).Diagram as XYDiagram).AxisX, stream.StreamDefinition.StreamAxes[0]);
                setAxisType((((ChartControl)GraphControl).Diagram as XYDiagram).AxisY, stream.StreamDefinition.StreamAxes[1]);
            }
            if (i == 0)
            {
                (((((ChartControl)GraphControl).Diagram as XYDiagram).AxisX) as Axis2D).Title.Visibility = DefaultBoolean.True;
                GraphCreatorHelper.AddAxisTitleAndType((((ChartControl)GraphControl).Diagram as XYDiagram).AxisX, stream.StreamDefinition.StreamAxes[0], "");
            }
            (((((ChartControl)GraphControl).Diagram as XYDiagram).AxisY) as Axis2D).Title.Visibility = DefaultBoolean.True;

            (((ChartControl)GraphControl).Diagram as XYDiagram).AxisY.WholeRange.AlwaysShowZeroLevel = false;

            if (i == 0)
            {
                ((((ChartControl)GraphControl).Diagram as XYDiagram).AxisY as Axis2D).Title.Text = "";
            }
            else
            {
                // One title for the right axis, other for the left axis
                ((((ChartControl)GraphControl).Diagram as XYDiagram).AxisY as Axis2D).Title.Text += ", ";
            }
            GraphCreatorHelper.AddAxisTitleAndType((((ChartControl)GraphControl).Diagram as XYDiagram).AxisY, stream.StreamDefinition.StreamAxes[1], "");

        }

        /// <summary>
        /// Puts all Y axes of a stream on the primary Y axis. yOs == 1 sets the axis types, titles
        /// X and clears the Y title. Each later axis appends ", " and passes the current title text
        /// to the helper.
        /// </summary>
        internal void setAxisTitlesForSingleYType(GStream stream, int i, int yOs)
        {
            //assuming that our YStreamAxis are all set
            if (yOs == 1)
            {
                setAxisType((((ChartControl)GraphControl).Diagram as XYDiagram).AxisX, stream.StreamDefinition.StreamAxes[0]);
                setAxisType((((ChartControl)GraphControl).Diagram as XYDiagram).AxisY, stream.StreamDefinition.StreamAxes[1]);
                #region Scaling tweaks
                ((((ChartControl)GraphControl).Diagram as XYDiagram).AxisX as Axis2D).Title.Visibility = DefaultBoolean.True;
                GraphCreatorHelper.AddAxisTitleAndType((((ChartControl)GraphControl).Diagram as XYDiagram).AxisX, stream.StreamDefinition.StreamAxes[0], "");
                (((ChartControl)GraphControl).Diagram as XYDiagram).AxisY.Title.Text = "";
                (((ChartControl)GraphControl).Diagram as XYDiagram).AxisY.Title.Visibility = DefaultBoolean.True;
                (((ChartControl)GraphControl).Diagram as XYDiagram).AxisY.WholeRange.AlwaysShowZeroLevel = false;

                #endregion Scaling tweaks
            }
            else
            {
                // One title for the right axis, other for the left axis
                (((ChartControl)GraphControl).Diagram as XYDiagram).AxisY.Title.Text += ", ";
            }

            GraphCreatorHelper.AddAxisTitleAndType((((ChartControl)GraphControl).Diagram as XYDiagram).AxisY, stream.StreamDefinition.StreamAxes[yOs], (((ChartControl)GraphControl).Diagram as XYDiagram).AxisY.Title.Text);
        }



        /// <summary>
        /// DOUBLE leaves the axis linear, and LOG makes it base-10 logarithmic. Any other type id
        /// throws, which aborts the series and axis setup in progress.
        /// </summary>
        private void setAxisType(Axis axis, MeasurementGraphStreamAxis streamAxis)
        {
            switch (streamAxis.ValueDataType.Id)
            {
                case (int)Manager.Database.Graphs.DataTypes.graphStreamAxesDataTypes.DOUBLE:
                    {

                        break;
                    }
                case (int)Manager.Database.Graphs.DataTypes.graphStreamAxesDataTypes.LOG:
                    {
                        axis.Logarithmic = true;
                        axis.LogarithmicBase = 10;
                        axis.WholeRange.AlwaysShowZeroLevel = false;
                        break;
                    }
                default:
                    {

                        throw new Exception("Unknown Axis type");
                    }
            }
        }

        /// <summary>
        /// Rebuilds the points of Createdseries from stream i, using column 0 as X and column Yos
        /// as Y. It does nothing when no series exists yet.
        /// </summary>
        public void loadPoints(int i, int Yos)
        {
            GStream streamLoaded = GraphData.GraphStreams[i];
            if (Createdseries != null)
            {
                // Batches the clear and adds so the chart applies them together at EndUpdate.
                this.Createdseries.Points.BeginUpdate();
                this.Createdseries.Points.Clear();
                // With no values the series is left cleared but empty.
                if (streamLoaded.Values != null)
                {
                    // Needs at least an X and one Y column; fewer columns throw.
                    if (streamLoaded.Values.Columns.Count < 2)
                    {
                        throw new Exception("Wrong stream point length");
                    }
                    for (int i0 = 0; i0 < streamLoaded.Values.Count; i0++)
                    {
                        // Rows that fail IsValidValue are skipped rather than plotted.
                        if (streamLoaded.Values.IsValidValue(i0))
                        {
                            SeriesPoint point1 = new SeriesPoint((object)(streamLoaded.Values[i0].GetValue(0) as StoredValue).ToBaseNumberValue(), (object)(streamLoaded.Values[i0].GetValue(Yos) as StoredValue).ToBaseNumberValue()); // Coordinates are in the format -> (x,y) where x = arg
                            this.Createdseries.Points.Add(point1);
                        }
                    }
                }
                this.Createdseries.Points.EndUpdate();
            }
        }

        #region IDisposable Support

        /// <summary>
        /// Only marks the instance as disposed; later calls do nothing more.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                disposedValue = true;
            }
        }
        private bool disposedValue = false;

        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
}
