/*
 * Builds a throwaway project in a temporary folder holding a workshop and one machine, opens its
 * PAT table view as an MDI child of a host form, focuses the machine's node and checks the grid
 * filled from it. xUnit creates a new instance for each test, so the constructor gives every test
 * its own project and window, and Dispose removes them. Tests call private handlers through
 * reflection and answer modal dialogs with DialogAnswer. They then check the grid cells, the
 * stored parameter values and the dirty flag.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using Manager.Controls.Browser;
using Manager.Database;
using Manager.Database.GUIDataHelper;
using Manager.Helpers;
using Manager.Tests.Reports;
using Xunit;
using SelectDurationForm = global::CommonControls.Forms.SelectDurationForm;

namespace Manager.Tests.ProjectWindow
{
    /// <summary>
    /// The PAT table view (region 2000) of a workshop with one machine (109) that carries the
    /// appliance parameters of the PAT grid.
    /// </summary>
    public class PatGridTests : IDisposable
    {
        /// <summary>
        /// The retest test moves parameters 215 and 257 away from these values, starting from the
        /// date in 261.
        /// </summary>
        private const string Data =
            "<Data>" +
            "<SO Id=\"s1\"><OID>0</OID><N>Workshop</N><PID>-1</PID></SO>" +
            "<SO Id=\"a1\"><OID>109</OID><N>Drill</N><PID>s1</PID><Ps>" +
            "<P Id=\"195\"><V>Drill press</V></P><P Id=\"212\"><V>Bench 3</V></P>" +
            "<P Id=\"215\"><V>12</V></P><P Id=\"261\"><V>2026-01-15T00:00:00</V></P><P Id=\"257\"><V>2027-01-15T00:00:00</V></P>" +
            "</Ps></SO>" +
            "</Data>";

        /// <summary>
        /// A GUID-named folder keeps each instance's project files apart; Dispose deletes it
        /// recursively.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private readonly ListTreeViewData list;
        private readonly Form host = new Form { IsMdiContainer = true };
        private readonly PATTableViewControl window;
        private readonly GridView grid;

        public PatGridTests()
        {
            Directory.CreateDirectory(folder);
            list = TestProject.Open(folder, Data);
            // The region is set before GetTableControl is called, and the next line casts that
            // call's result to PATTableViewControl.
            list.Header.DatabaseRegion = new global::InterLayer.BaseClasses.Regions.SimpleRegion(2000, 1L);
            window = (PATTableViewControl)MyControlHelper.GetTableControl(list);
            window.MdiParent = host;
            host.Show();
            window.Show();
            window.GetTreeList().FocusedNode = window.GetTreeList().FindNodeByKeyID("a1");
            // The focus-changed handler is called directly after FocusedNode is set, and DoEvents
            // runs queued messages before MainView is read.
            window.treeList1_FocusedNodeChanged(window.GetTreeList().FocusedNode);
            Application.DoEvents();
            grid = (GridView)window.GetGridControl().MainView;
        }

        public void Dispose()
        {
            // Tests such as the retest one leave the project dirty, so the flag is cleared before
            // the window is disposed.
            list.IsDirty = false;
            window.Dispose();
            host.Dispose();
            // The archive is released before the recursive delete so its file is no longer held
            // open.
            list.FileArchiveInfo.ZipArchive?.Dispose();
            Directory.Delete(folder, true);
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        [Fact]
        public void GridShowsTheApplianceWithItsParameterColumns()
        {
            Assert.Equal(1, grid.DataRowCount);
            Assert.Equal("Drill press", grid.GetRowCellDisplayText(0, "195"));
            Assert.Equal("Bench 3", grid.GetRowCellDisplayText(0, "212"));
            Assert.True(grid.Columns.ColumnByFieldName("212").Visible);
            // ColumnByFieldName returns null for an unknown field, so this line also needs a
            // column 193 to exist.
            Assert.False(grid.Columns.ColumnByFieldName("193").Visible);
        }

        [Fact]
        public void FocusedSiteListsTheAppliancesBelowIt()
        {
            // Focusing the workshop instead of the machine still gives the single machine row
            // below it.
            window.GetTreeList().FocusedNode = window.GetTreeList().FindNodeByKeyID("s1");
            window.treeList1_FocusedNodeChanged(window.GetTreeList().FocusedNode);

            Assert.Equal(1, grid.DataRowCount);
            Assert.Equal("Drill press", grid.GetRowCellDisplayText(0, "195"));
        }

        [Fact]
        public void RetestPeriodSetInTheDialogMovesTheRetestDate()
        {
            // The timer behind DialogAnswer polls every 100 ms. For SelectDurationForm it sets the
            // private month spinner to 6 and accepts with OK; any other modal form returns false
            // and is closed.
            using (new DialogAnswer(form =>
            {
                if (!(form is SelectDurationForm))
                    return false;
                ((SpinEdit)typeof(SelectDurationForm).GetField("spinMonths", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).Value = 6;
                form.DialogResult = DialogResult.OK;
                return true;
            }))
            {
                // The handler is invoked with a null sender and blocks in its modal dialog until
                // the timer answers it.
                typeof(PATTableViewControl).GetMethod("setRetestDurationButton_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window, new object[] { null, EventArgs.Empty });
            }

            var appliance = (TVDStructureObject)list.Single(x => x.Id == "a1");
            Assert.Equal("6", appliance.GetXElementValue("215"));
            // The 261 date 2026-01-15 plus the 6 months chosen gives 2026-07-15.
            Assert.Equal("2026-07-15T00:00:00", appliance.GetXElementValue("257"));
            Assert.True(list.IsDirty);
        }

        [Fact]
        public void PrintSelectedWithNoSelectedRowPrintsNothing()
        {
            // With no row selected, the print handler must open no form titled Print preview.
            grid.ClearSelection();

            typeof(PATTableViewControl).GetMethod("contextBtnPrintSelected_ItemClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window, new object[] { null, new DevExpress.XtraBars.ItemClickEventArgs(new DevExpress.XtraBars.BarButtonItem(), null) });

            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f.Text == "Print preview");
        }
    }
}
