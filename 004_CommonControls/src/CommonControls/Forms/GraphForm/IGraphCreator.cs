using System;
using System.Windows.Forms;
using Manager.Database.Graphs;

namespace CommonControls.Forms.GraphForm
{
    /// <summary>
    /// Builds the control that shows a measurement graph (a chart or a table), one stream at a time.
    /// </summary>
    public interface IGraphCreator : IDisposable
    {
        Graph GraphData { get; }

        Control GraphControl { get; set; }

        void LoadStream(int i);
    }
}
