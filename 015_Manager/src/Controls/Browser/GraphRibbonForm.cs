/*
 * Shows one graph row as a ribbon form whose body is either a line chart or a table of values,
 * built from the row's XML. The constructor builds a ribbon with a Table toggle and a Print
 * button, then shows the chart. Each toggle rebuilds the body through ShowGraph, which swaps out
 * the previous creator. The creator field is the shared state that printing, GetPrintableControls
 * and Dispose read. Build errors are logged rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CommonControls.Forms.GraphForm;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraPrinting;
using Manager.Database.Graphs;
using Manager.Database.Interfaces;
using Manager.Database.GUIDataHelper;
using Manager.Util;

namespace Manager.Controls.Browser
{
    /// <summary>
    /// One graph of a measurement (a graph row of the results), shown as a chart or as a table of
    /// its values, in the measurement editor's container.
    /// </summary>
    public class GraphRibbonForm : RibbonForm
    {
        private readonly RibbonControl ribbon;
        private readonly BarCheckItem btnTable;
        private readonly BarButtonItem btnPrint;
        /// <summary>
        /// Builds the control that is shown. It is replaced on each toggle and stays null until a
        /// graph has been built.
        /// </summary>
        private IGraphCreator creator;

        /// <summary>
        /// The graph row this form shows.
        /// </summary>
        public ITableRowData TableRowGraph { get; }

        public GraphRibbonForm(ITableRowData tableRowGraph)
        {
            TableRowGraph = tableRowGraph;

            ribbon = new RibbonControl();
            btnTable = new BarCheckItem { Caption = "Table", Id = 1, Name = "btnTable" };
            btnPrint = new BarButtonItem { Caption = "Print", Id = 2, Name = "btnPrint" };
            var page = new RibbonPage { Name = "graphPage", Text = tableRowGraph?.Caption };
            var group = new RibbonPageGroup { Name = "graphGroup", Text = tableRowGraph?.Caption };
            group.ItemLinks.Add(btnTable);
            group.ItemLinks.Add(btnPrint);
            page.Groups.Add(group);
            ribbon.Items.AddRange(new BarItem[] { btnTable, btnPrint });
            ribbon.Pages.Add(page);
            btnTable.CheckedChanged += new ItemClickEventHandler(btnTable_CheckedChanged);
            btnPrint.ItemClick += new ItemClickEventHandler(btnPrint_ItemClick);

            ClientSize = new Size(800, 500);
            Controls.Add(ribbon);
            Ribbon = ribbon;
            Name = "GraphRibbonForm";
            Text = tableRowGraph?.Caption;

            // Starts on the chart, matching the Table check item, which starts unchecked.
            ShowGraph(false);
        }

        /// <summary>
        /// Replaces the shown control with the chart or the table of all the graph's streams.
        /// </summary>
        private void ShowGraph(bool asTable)
        {
            try
            {
                // Without XML there is nothing to build, so the current body and creator are left
                // as they are.
                if (TableRowGraph?.Xml == null)
                {
                    return;
                }
                if (creator != null)
                {
                    // The old control is taken off the form before its creator is disposed, so the
                    // form never holds a disposed control.
                    Controls.Remove(creator.GraphControl);
                    creator.Dispose();
                }
                var graph = new Graph(TableRowGraph.Xml, true);
                creator = asTable ? new TableCreator(graph) : (IGraphCreator)new LineGraphCreator(graph);
                // Every stream is loaded by index; a graph with three streams gets LoadStream(0),
                // LoadStream(1) and LoadStream(2).
                for (int i = 0; i < graph.GraphStreams.Count; i++)
                {
                    creator.LoadStream(i);
                }
                if (creator.GraphControl != null)
                {
                    creator.GraphControl.Dock = DockStyle.Fill;
                    Controls.Add(creator.GraphControl);
                    // Brought to the front so that it is docked last and Fill takes only the space
                    // the ribbon leaves.
                    creator.GraphControl.BringToFront();
                }
            }
            catch (Exception ex)
            {
                // Logged, not rethrown, so a bad graph leaves the form open.
                MLogger.WriteError("GraphRibbonForm.ShowGraph", ex);
            }
        }

        private void btnTable_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            ShowGraph(btnTable.Checked);
        }

        private void btnPrint_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Only a control that implements IPrintable can be previewed; otherwise the click does
            // nothing.
            if (creator?.GraphControl is IPrintable printable)
            {
                // Each click wraps the shown control in a new printing system for the preview.
                var link = new PrintableComponentLink(new PrintingSystem()) { Component = printable };
                link.ShowRibbonPreviewDialog(DevExpress.LookAndFeel.UserLookAndFeel.Default);
            }
        }

        /// <summary>
        /// The shown chart or table, for printing with the results; none when nothing is shown.
        /// </summary>
        public List<IPrintable> GetPrintableControls()
        {
            var printables = new List<IPrintable>();
            if (creator?.GraphControl is IPrintable printable)
            {
                printables.Add(printable);
            }
            return printables;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The form owns the creator it last built, so it releases it here.
                creator?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
