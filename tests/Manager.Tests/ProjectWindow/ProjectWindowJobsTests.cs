using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using Manager.Controls.Browser;
using Manager.Database;
using Manager.Database.GUIDataHelper;
using Manager.Database.Interfaces;
using Manager.Helpers;
using Manager.Tests.Reports;
using Xunit;

namespace Manager.Tests.ProjectWindow
{
    /// <summary>
    /// Acts on each modal dialog that opens while it lives: the action answers true when it
    /// handled the dialog; any other dialog is closed.
    /// </summary>
    internal sealed class DialogAnswer : IDisposable
    {
        private readonly Timer timer = new Timer { Interval = 100 };

        public DialogAnswer(Func<Form, bool> answer)
        {
            timer.Tick += (s, e) =>
            {
                foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    if (!answer(form))
                        form.Close();
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }

    /// <summary>
    /// The jobs of the project window (the table view the main window opens for a region 3000
    /// project) on the workshop project with its kettle and R low measurement.
    /// </summary>
    public class ProjectWindowJobsTests : IDisposable
    {
        // The workshop of the report tests, its kettle an appliance (40).
        private const string Data =
            "<Data>" +
            "<SO Id=\"s1\"><OID>0</OID><N>Workshop</N><PID>-1</PID></SO>" +
            "<SO Id=\"a1\"><OID>40</OID><N>Kettle</N><PID>s1</PID><Ms>" +
            "<M Id=\"m1\"><MID>12</MID><S>1</S><Rs><R Id=\"1\"><V>0.12 Ohm</V></R></Rs><MPs><MP Id=\"2\"><V>10 A</V></MP></MPs></M>" +
            "</Ms></SO>" +
            "</Data>";

        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private readonly ListTreeViewData list;
        private readonly Form host = new Form { IsMdiContainer = true };
        private readonly BaseBrowser window;

        public ProjectWindowJobsTests()
        {
            Directory.CreateDirectory(folder);
            list = TestProject.Open(folder, Data);
            // The catalogue's appliance, R low measurement and visual inspection are all made for region 1/2.
            list.Header.DatabaseRegion = new global::InterLayer.BaseClasses.Regions.SimpleRegion(1, 2L);
            window = MyControlHelper.GetTableControl(list);
            // As in the main window, the project window is a child of the main window.
            window.MdiParent = host;
            host.Show();
            window.Show();
            Focus("a1");
        }

        public void Dispose()
        {
            list.IsDirty = false;
            window.Dispose();
            host.Dispose();
            list.FileArchiveInfo.ZipArchive?.Dispose();
            Directory.Delete(folder, true);
            // The forms the test closed are finalized now, while no window is busy.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// Focuses the object's node as a click on it does (TreeList_MouseUp).
        /// </summary>
        private void Focus(string id)
        {
            window.GetTreeList().FocusedNode = window.GetTreeList().FindNodeByKeyID(id);
            window.treeList1_FocusedNodeChanged(window.GetTreeList().FocusedNode);
            Application.DoEvents();
        }

        private static object Call(object owner, string name, params object[] args)
        {
            for (var type = owner.GetType(); type != null; type = type.BaseType)
            {
                var method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (method != null)
                    return method.Invoke(owner, args);
            }
            throw new MissingMethodException(owner.GetType().Name, name);
        }

        private static T Field<T>(object owner, string name)
        {
            for (var type = owner.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (field != null)
                    return (T)field.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        private static ItemClickEventArgs Click()
        {
            return new ItemClickEventArgs(new BarButtonItem(), null);
        }

        /// <summary>
        /// Saves the measurement editor with the test current (parameter 2) set to the value.
        /// </summary>
        private static Func<Form, bool> SaveEditorWithCurrent(string current)
        {
            return form =>
            {
                if (!(form is EditFunctionNew editor))
                    return false;
                editor.viewData.Values.OfType<MvvParameter>().Single(x => x.ObjectDefinitionId == 2).TempValue = current;
                Call(editor, "btnSave_ItemClick", null, null);
                return true;
            };
        }

        /// <summary>
        /// Adds a second R low measurement under the focused object from the Add measurements list.
        /// </summary>
        private void AddRLow()
        {
            Call(window, "AddMeasurementsBarButton_ItemClick", null, Click());
            var rLow = ((System.Collections.IEnumerable)Field<DevExpress.XtraGrid.GridControl>(window, "measurementsDrowDownGridControl").DataSource).Cast<IAreaGroupItem>().First(x => x.ItemId == 12);
            using (new DialogAnswer(SaveEditorWithCurrent("25 A")))
                Call(window, "AddFromMeasurementsDropDown", rLow);
        }

        [Fact]
        public void MeasurementEditedFromItsGridRowIsWrittenAndShownAgain()
        {
            var grid = (GridView)Field<DevExpress.XtraGrid.GridControl>(window, "GridControl1").MainView;
            var row = Assert.IsType<Manager.Database.DataSets.MeasurementInterlayerObject>(grid.GetRow(0));
            grid.FocusedRowHandle = 0;
            Call(window, "GridView_RowClick", grid, new RowClickEventArgs(new DevExpress.Utils.DXMouseEventArgs(MouseButtons.Left, 1, 0, 0, 0), 0));

            using (new DialogAnswer(SaveEditorWithCurrent("16 A")))
                Call(window, "btnEditMeasurement_ItemClick", null, Click());

            var element = list.Single(x => x.Id == "m1").Element;
            Assert.Equal("16 A", element.Descendants("MP").Single(x => (string)x.Attribute("Id") == "2").Element("V").Value);
            Assert.Contains(row.RowDataSets, x => Equals(x.Value?.ToString(), "16 A"));
        }

        [Fact]
        public void MeasurementEditorShowsTheTestCurrentWithItsUnit()
        {
            var grid = (GridView)Field<DevExpress.XtraGrid.GridControl>(window, "GridControl1").MainView;
            grid.FocusedRowHandle = 0;
            Call(window, "GridView_RowClick", grid, new RowClickEventArgs(new DevExpress.Utils.DXMouseEventArgs(MouseButtons.Left, 1, 0, 0, 0), 0));
            string shown = null;

            // The test current is a number with unit: its editor shows the stored value and unit.
            using (new DialogAnswer(form =>
            {
                if (!(form is EditFunctionNew editor))
                    return false;
                var current = Field<System.ComponentModel.BindingList<Manager.Controls.Editor.CParameterEditor>>(editor, "editControls").Single(x => x.MvvValue.ObjectDefinitionId == 2);
                shown = current.Editor is Manager.Controls.Editor.CValueUnitEdit edit
                    ? edit.ComboValueEdit1.Text + " " + Field<DevExpress.XtraEditors.ComboBoxEdit>(edit, "comboUnits").Text
                    : current.Editor.GetType().Name;
                form.Close();
                return true;
            }))
                Call(window, "btnEditMeasurement_ItemClick", null, Click());

            Assert.Equal("10 A", shown);
        }

        /// <summary>
        /// A double click on a results row, the measurement's or one of its parameters' and results'
        /// under it, opens its measurement's editor, whose Save writes the change (Mono's grid raises
        /// the click without the mouse position, which the window's hit test reads; the saved change
        /// refreshes the rows, closing the detail grid clicked). The measurement's own cells lie above
        /// its detail grid.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void DoubleClickOnAResultRowOpensItsMeasurementEditor(bool detailRow)
        {
            var rows = Field<DevExpress.XtraGrid.GridControl>(window, "GridControl1").Controls.OfType<DataGridView>().Single();
            var row = rows.GetRowDisplayRectangle(0, false);
            var detail = rows.Controls.OfType<DataGridView>().Single();
            Assert.Equal(row.Bottom, detail.Bottom);
            Assert.InRange(detail.Top - row.Top, 16, row.Height);
            var cell = rows.GetCellDisplayRectangle(1, 0, false);
            cell.Height = detail.Top - cell.Top;
            if (detailRow)
            {
                rows = detail;
                cell = rows.GetCellDisplayRectangle(1, 0, false);
            }
            Cursor.Position = rows.PointToScreen(new System.Drawing.Point(cell.X + cell.Width / 2, cell.Y + cell.Height / 2));

            using (new DialogAnswer(SaveEditorWithCurrent("16 A")))
                Call(rows, "OnDoubleClick", EventArgs.Empty);

            Assert.Equal("16 A", list.Single(x => x.Id == "m1").Element.Descendants("MP").Single(x => (string)x.Attribute("Id") == "2").Element("V").Value);
        }

        /// <summary>
        /// With a second measurement under the object, the first results row keeps its cells above
        /// its detail grid and the second row its own height (the rows shared one style, so the
        /// padding for the first row's detail went to every row).
        /// </summary>
        [Fact]
        public void EachResultRowKeepsItsCellsAboveItsOwnDetail()
        {
            AddRLow();
            Focus("a1");

            var rows = Field<DevExpress.XtraGrid.GridControl>(window, "GridControl1").Controls.OfType<DataGridView>().Single();
            var detail = rows.Controls.OfType<DataGridView>().Single();
            Assert.Equal(2, rows.RowCount);
            Assert.Equal(rows.GetRowDisplayRectangle(0, false).Bottom, detail.Bottom);
            Assert.InRange(detail.Top - rows.GetRowDisplayRectangle(0, false).Top, 16, 30);
            Assert.InRange(rows.GetRowDisplayRectangle(1, false).Height, 16, 30);
        }

        [Theory]
        [InlineData("AddMeasurementsBarButton_ItemClick", 12, "25 A", "05.03.2024 09:30:00")]
        [InlineData("AddInspectionsBarButton_ItemClick", 4, null, null)]
        public void TestPickedFromTheAddListIsAddedUnderTheObject(string button, int id, string current, string date)
        {
            Call(window, button, null, Click());
            var offered = (System.Collections.IEnumerable)Field<DevExpress.XtraGrid.GridControl>(window, "measurementsDrowDownGridControl").DataSource;
            var picked = offered.Cast<IAreaGroupItem>().First(x => x.ItemId == id);

            // A measurement is added once its editor is saved, its test date (parameter 1) entered in
            // the editor's date box; an inspection at once.
            var save = SaveEditorWithCurrent(current);
            using (new DialogAnswer(form =>
            {
                if (form is EditFunctionNew editor)
                    ((DevExpress.XtraEditors.BaseEdit)Field<System.ComponentModel.BindingList<Manager.Controls.Editor.CParameterEditor>>(editor, "editControls").Single(x => x.MvvValue.ObjectDefinitionId == 1).Editor).EditValue =
                        DateTime.ParseExact(date, "dd.MM.yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                return save(form);
            }))
                Call(window, "AddFromMeasurementsDropDown", picked);

            Func<ITreeViewData, string, string> parameter = (test, mp) => test.Element.Descendants("MP").SingleOrDefault(x => (string)x.Attribute("Id") == mp)?.Element("V").Value;
            var added = list.Single(x => x.ParentID == "a1" && x.Id != "m1");
            Assert.Equal(id, added.ObjectID);
            Assert.Equal(new[] { date, current }, new[] { parameter(added, "1"), parameter(added, "2") });
            Assert.True(list.IsDirty);
            var reopened = SaveAndReopen(window, list);
            Assert.Equal(date, parameter(Assert.Single(reopened, x => x.ParentID == "a1" && x.ObjectID == id && x.Id != "m1"), "1"));
            reopened.FileArchiveInfo.ZipArchive?.Dispose();
        }

        [Fact]
        public void InspectionEditedFromItsGridRowKeepsTheChosenAnswer()
        {
            Call(window, "AddInspectionsBarButton_ItemClick", null, Click());
            var visual = ((System.Collections.IEnumerable)Field<DevExpress.XtraGrid.GridControl>(window, "measurementsDrowDownGridControl").DataSource).Cast<IAreaGroupItem>().First(x => x.ItemId == 4);
            Call(window, "AddFromMeasurementsDropDown", visual);
            var added = list.OfType<TVDInspection>().Single();
            Focus("a1");
            var grid = (GridView)Field<DevExpress.XtraGrid.GridControl>(window, "GridControl1").MainView;
            var row = Enumerable.Range(0, grid.RowCount).Single(i => grid.GetRow(i) is Manager.Database.DataSets.InspectionViewObject);
            grid.FocusedRowHandle = row;
            Call(window, "GridView_RowClick", grid, new RowClickEventArgs(new DevExpress.Utils.DXMouseEventArgs(MouseButtons.Left, 1, 0, 0, 0), row));
            Manager.Database.InterlayerTools.MPredefinedValue answer = null;
            var buttonsInside = false;

            using (new DialogAnswer(form =>
            {
                if (!(form is Manager.InspectionControls.EditInspection editor))
                    return false;
                // The user clicks the cable's Value cell, right of its name, and picks the last answer there.
                var tree = Field<DevExpress.XtraTreeList.TreeList>(editor, "treeList1");
                var rows = tree.Controls.OfType<TreeView>().Single();
                Call(rows, "OnNodeMouseClick", new TreeNodeMouseClickEventArgs(rows.Nodes[0], MouseButtons.Left, 1, rows.ClientSize.Width - 10, rows.Nodes[0].Bounds.Top + 2));
                var answers = Assert.IsType<DevExpress.XtraEditors.ComboBoxEdit>(tree.ActiveEditor).Properties.Items;
                answer = (Manager.Database.InterlayerTools.MPredefinedValue)answers[answers.Count - 1];
                tree.ActiveEditor.EditValue = answer;
                // OK and Cancel lie inside the dialog; OK is clicked.
                buttonsInside = new[] { "btnOK", "btnCancel" }.Select(name => Field<DevExpress.XtraEditors.SimpleButton>(editor, name))
                    .All(button => editor.ClientRectangle.Contains(editor.RectangleToClient(button.RectangleToScreen(button.ClientRectangle))));
                Field<DevExpress.XtraEditors.SimpleButton>(editor, "btnOK").PerformClick();
                return true;
            }))
                Call(window, "btnEditMeasurement_ItemClick", null, Click());

            Assert.Equal(answer.Value.ToString(), added.Element.Descendants("IB").Single(x => (string)x.Attribute("Id") == "5").Element("V").Value);
            Assert.True(buttonsInside);
        }

        [Theory]
        [InlineData("PrintResults_ItemClick")]
        [InlineData("btnFilteredBasicReport_ItemClick")]
        [InlineData("btnPrintTreeView_ItemClick")]
        [InlineData("btnPrintAllNodes_ItemClick")]
        public void PrintOpensAPreviewOfTheProjectsData(string button)
        {
            Call(window, button, null, Click());

            // The preview's pages carry their text as their accessible description.
            using (var preview = Application.OpenForms.Cast<Form>().Single(f => f.Text == "Print preview"))
            {
                var pages = AllControls(preview).OfType<PictureBox>().Select(p => p.AccessibleDescription).ToList();
                Assert.Contains(pages, p => p.Contains(button.StartsWith("btnPrint") ? "Kettle" : "Workshop/Kettle/R low"));
                // No designer placeholder (the results print's footer label) is printed.
                Assert.DoesNotContain(pages, p => p.Contains("Label2"));
            }
        }

        /// <summary>
        /// Print results on an object whose measurement has a comment prints the comment: the
        /// results view shows its comment column for the print and hides it again, while the
        /// grid on screen keeps painting (it painted a column the rebuilt grid no longer had). A row
        /// that was closed on screen is closed again after the print has printed its details.
        /// </summary>
        [Fact]
        public void PrintResultsPrintsTheCommentOfAMeasurement()
        {
            // A second measurement, whose row stays closed under the opened first row.
            AddRLow();
            Focus("m1");
            Call(window, "BtnAddComment_ItemClick", null, Click());
            Field<DevExpress.XtraEditors.MemoEdit>(window, "memoEdit1").Text = "Lead ok";
            Field<DevExpress.XtraBars.PopupControlContainer>(window, "popupControlContainer").HidePopup();
            Focus("a1");
            var grid = (GridView)Field<DevExpress.XtraGrid.GridControl>(window, "GridControl1").MainView;
            Exception painting = null;
            System.Threading.ThreadExceptionEventHandler failed = (s, e) => painting = e.Exception;
            Application.ThreadException += failed;
            try
            {
                Call(window, "PrintResults_ItemClick", null, Click());
                window.Refresh();
            }
            finally
            {
                Application.ThreadException -= failed;
            }

            Assert.Null(painting);
            // The print opened the closed row for its details and leaves it closed on screen.
            Assert.False(grid.GetMasterRowExpanded(1));
            using (var preview = Application.OpenForms.Cast<Form>().Single(f => f.Text == "Print preview"))
                Assert.Contains(AllControls(preview).OfType<PictureBox>(), p => p.AccessibleDescription.Contains("Lead ok"));
        }

        /// <summary>
        /// Expand all opens each results row without running its formulas, also the rows after one
        /// whose opened details it went through.
        /// </summary>
        [Fact]
        public void ExpandAllOpensEveryRowWithoutRecalculatingIt()
        {
            AddRLow();
            Focus("a1");
            var grid = (GridView)Field<DevExpress.XtraGrid.GridControl>(window, "GridControl1").MainView;
            var calculating = new List<bool>();
            CustomMasterRowEventHandler opened = (s, e) => calculating.Add(Field<bool>(window, "isCalculating"));
            grid.MasterRowExpanded += opened;
            Call(window, "BtnExpandAll_ItemClick", null, Click());
            grid.MasterRowExpanded -= opened;

            Assert.True(grid.GetMasterRowExpanded(1));
            Assert.NotEmpty(calculating);
            Assert.DoesNotContain(false, calculating);
        }

        private static IEnumerable<Control> AllControls(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c)));
        }

        [Theory]
        [InlineData(DialogResult.Yes, false)]
        [InlineData(DialogResult.No, true)]
        public void DeletingAnObjectRemovesItWithItsMeasurementsOnlyWhenConfirmed(DialogResult answer, bool kept)
        {
            using (new DialogAnswer(form =>
            {
                form.DialogResult = answer;
                return true;
            }))
                Call(window, "bbiDelete_ItemClick", null, Click());

            Assert.Equal(kept, list.Any(x => x.Id == "a1"));
            Assert.Equal(kept, list.Any(x => x.Id == "m1"));
            Assert.Equal(kept, window.GetTreeList().FindNodeByKeyID("a1") != null);
        }

        /// <summary>
        /// Saves the project from its window and opens the saved file again.
        /// </summary>
        private ListTreeViewData SaveAndReopen(BaseBrowser browser, ListTreeViewData data)
        {
            Assert.True(browser.SaveDatabase(false).GetAwaiter().GetResult().IsSuccess);
            data.FileArchiveInfo.ZipArchive?.Dispose();
            return new ListTreeViewData(new ZipFileInfo(data.FileArchiveInfo.FileInfo));
        }

        [Fact]
        public void DeletedObjectIsGoneFromTheSavedFile()
        {
            using (new DialogAnswer(form =>
            {
                form.DialogResult = DialogResult.Yes;
                return true;
            }))
                Call(window, "bbiDelete_ItemClick", null, Click());

            var reopened = SaveAndReopen(window, list);
            Assert.DoesNotContain(reopened, x => x.Id == "a1" || x.Id == "m1");
            reopened.FileArchiveInfo.ZipArchive?.Dispose();
        }

        [Fact]
        public void NameTypedInTheTreesEditorIsKeptOnTheObject()
        {
            Call(window, "bbiEdit_ItemClick", null, Click());
            var editor = AllControls(window.GetTreeList()).OfType<TextBox>().Single(b => b.Visible);
            editor.Text = "Kettle 2";
            Call(editor, "OnKeyDown", new KeyEventArgs(Keys.Enter));

            Assert.Equal("Kettle 2", list.Single(x => x.Id == "a1").Name);
            // The appliance's naming parameter Name (4) is saved with it.
            var reopened = SaveAndReopen(window, list);
            Assert.Equal("Kettle 2", reopened.Single(x => x.Id == "a1").Element.Descendants("P").Single(p => (string)p.Attribute("Id") == "4").Element("V").Value);
            reopened.FileArchiveInfo.ZipArchive?.Dispose();
        }

        [Fact]
        public void OlderFileKeepsItsResultsWhenSaved()
        {
            // The file's header has no LastUsedDatabaseVersion: opening converts it.
            Manager.Database.Parser.SolrerelParser.DoConvertFileUsingFormuls(list);

            var reopened = SaveAndReopen(window, list);
            Assert.Equal("0.12 Ohm", reopened.Single(x => x.Id == "m1").Element.Descendants("R").Single().Element("V").Value);
            reopened.FileArchiveInfo.ZipArchive?.Dispose();
        }

        [Theory]
        [InlineData("bbiCopy_ItemClick", true)]
        [InlineData("bbiCut_ItemClick", false)]
        public void ObjectCopiedOrCutToAnotherProjectIsSavedThere(string button, bool kept)
        {
            var otherFolder = Path.Combine(folder, "other");
            Directory.CreateDirectory(otherFolder);
            var other = TestProject.Open(otherFolder, "<Data><SO Id=\"o1\"><OID>0</OID><N>Office</N><PID>-1</PID></SO></Data>");
            other.Header.DatabaseRegion = list.Header.DatabaseRegion;
            var otherWindow = MyControlHelper.GetTableControl(other);
            otherWindow.MdiParent = host;
            otherWindow.Show();
            Call(window, button, null, Click());
            otherWindow.GetTreeList().FocusedNode = otherWindow.GetTreeList().FindNodeByKeyID("o1");

            Call(otherWindow, "bbiPaste_ItemClick", null, Click());

            Assert.Equal(kept, list.Any(x => x.Id == "a1"));

            var reopened = SaveAndReopen(otherWindow, other);
            var kettle = reopened.Single(x => x.Name == "Kettle");
            Assert.Equal("o1", kettle.ParentID);
            // Pasted as new, the measurement comes without its results.
            Assert.Equal(12, reopened.Single(x => x.ParentID == kettle.Id).ObjectID);
            reopened.FileArchiveInfo.ZipArchive?.Dispose();
            otherWindow.Dispose();
            SelectedDataHelper.ClearCopiedData();
        }

        /// <summary>
        /// Pasted as same into another project, an object keeps its measurement (the same record)
        /// in that project's saved file, and its own project still has it too.
        /// </summary>
        [Fact]
        public void ObjectPastedAsSameInAnotherProjectIsSavedWithItsMeasurement()
        {
            var other = TestProject.Open(Directory.CreateDirectory(Path.Combine(folder, "other")).FullName, "<Data><SO Id=\"o1\"><OID>0</OID><N>Office</N><PID>-1</PID></SO></Data>");
            other.Header.DatabaseRegion = list.Header.DatabaseRegion;
            var otherWindow = MyControlHelper.GetTableControl(other);
            otherWindow.MdiParent = host;
            otherWindow.Show();
            Call(window, "bbiCopy_ItemClick", null, Click());
            otherWindow.GetTreeList().FocusedNode = otherWindow.GetTreeList().FindNodeByKeyID("o1");

            Call(otherWindow, "PasteAsSame_ItemClick", null, Click());

            var reopened = SaveAndReopen(otherWindow, other);
            Assert.Equal("0.12 Ohm", (string)reopened.Single(x => x.Id == "m1" && x.ParentID == "a1").Element.Element("Rs").Element("R").Element("V"));
            var own = SaveAndReopen(window, list);
            Assert.Equal("a1", own.Single(x => x.Id == "m1").ParentID);
            own.FileArchiveInfo.ZipArchive?.Dispose();
            reopened.FileArchiveInfo.ZipArchive?.Dispose();
            otherWindow.Dispose();
            SelectedDataHelper.ClearCopiedData();
        }

        [Fact]
        public void FindHidesTheNodesWhoseNameAndChildrenLackTheText()
        {
            var tree = window.GetTreeList();

            Field<DevExpress.XtraEditors.SearchControl>(window, "searchControl1").EditValue = "KETT";

            Assert.True(tree.FindNodeByKeyID("s1").Visible);
            Assert.True(tree.FindNodeByKeyID("a1").Visible);
            Assert.False(tree.FindNodeByKeyID("m1").Visible);
        }

        [Fact]
        public void CommentTypedInThePopupIsKeptOnTheObject()
        {
            Call(window, "BtnAddComment_ItemClick", null, Click());
            Field<DevExpress.XtraEditors.MemoEdit>(window, "memoEdit1").Text = "Handle replaced";
            Field<DevExpress.XtraBars.PopupControlContainer>(window, "popupControlContainer").HidePopup();

            Assert.Equal("Handle replaced", list.Single(x => x.Id == "a1").Comment);
            Assert.True(list.IsDirty);
        }

        [Fact]
        public void FindTextInThePatGridFiltersItsRowsAndCountsThem()
        {
            var pat = new ListTreeViewData(new ZipFileInfo(list.FileArchiveInfo.FileInfo));
            pat.Header.DatabaseRegion = new global::InterLayer.BaseClasses.Regions.SimpleRegion(2000, 1L);
            using (var patWindow = (PATTableViewControl)MyControlHelper.GetTableControl(pat))
            {
                patWindow.MdiParent = host;
                patWindow.Show();
                var grid = (GridView)patWindow.GetGridControl().MainView;

                // The filter change handler applies the same find text again; it must end, and
                // count the rows left.
                grid.ApplyFindFilter("Kettle");

                Assert.Equal(ResourceDealer.Properties.Resources.RowCount + ": " + grid.DataRowCount, Field<DevExpress.XtraEditors.LabelControl>(patWindow, "lblRowCount").Text);
                pat.IsDirty = false;
            }
            pat.FileArchiveInfo.ZipArchive?.Dispose();
        }

        [Fact]
        public void DeletedObjectsAllComeBackOnUndoAndGoAgainOnRedo()
        {
            // A second appliance beside the kettle, both selected and deleted together.
            var two = Path.Combine(folder, "two");
            Directory.CreateDirectory(two);
            var data = TestProject.Open(two, Data.Replace("</Data>", "<SO Id=\"a2\"><OID>40</OID><N>Toaster</N><PID>s1</PID></SO></Data>"));
            data.Header.DatabaseRegion = new global::InterLayer.BaseClasses.Regions.SimpleRegion(1, 2L);
            var browser = MyControlHelper.GetTableControl(data);
            try
            {
                browser.MdiParent = host;
                browser.Show();
                var tree = browser.GetTreeList();
                tree.FocusedNode = tree.FindNodeByKeyID("a1");
                tree.Selection.Clear();
                tree.Selection.Add(tree.FindNodeByKeyID("a1"));
                tree.Selection.Add(tree.FindNodeByKeyID("a2"));
                using (new DialogAnswer(form =>
                {
                    form.DialogResult = DialogResult.Yes;
                    return true;
                }))
                    Call(browser, "bbiDelete_ItemClick", null, Click());
                Assert.Null(tree.FindNodeByKeyID("a1"));
                Assert.Null(tree.FindNodeByKeyID("a2"));

                Assert.True(browser.UserActionManager.Undo());
                Assert.NotNull(tree.FindNodeByKeyID("a1"));
                Assert.NotNull(tree.FindNodeByKeyID("a2"));
                Assert.Contains(data, x => x.Id == "m1");

                Assert.True(browser.UserActionManager.Redo());
                Assert.Null(tree.FindNodeByKeyID("a1"));
                Assert.Null(tree.FindNodeByKeyID("a2"));
                Assert.NotNull(tree.FindNodeByKeyID("s1"));
            }
            finally
            {
                data.IsDirty = false;
                browser.Dispose();
                data.FileArchiveInfo.ZipArchive?.Dispose();
            }
        }

        /// <summary>
        /// A value row left without its value (a parameter of type 47 drawn with no row to take it
        /// from) is hidden by the value view's row filter.
        /// </summary>
        [Fact]
        public void ValueRowWithoutItsValueIsHiddenByTheRowFilter()
        {
            var detail = ((GridView)Field<DevExpress.XtraGrid.GridControl>(window, "GridControl1").MainView).GetDetailView(0, 0);
            ((ITableRowData)((GridView)detail).GetRow(0)).Value = null;
            var e = new DevExpress.XtraGrid.Views.Base.RowFilterEventArgs(0, true);

            Call(window, "GridView2_CustomRowFilter", detail, e);

            Assert.True(e.Handled);
        }

        /// <summary>
        /// A cleared filter choice leaves the value views updating.
        /// </summary>
        [Fact]
        public void ClearedFilterChoiceLeavesTheValueViewsUpdating()
        {
            Field<DevExpress.XtraEditors.LookUpEdit>(window, "comboFilter").EditValue = null;

            Assert.False(Field<GridView>(window, "gridView2").IsLoading);
            Assert.False(Field<GridView>(window, "gridView5").IsLoading);
        }

        /// <summary>
        /// A graph shown as a table keeps every value of a later stream longer than the first (the
        /// catalogue here has no graph streams, so the streams are made as read from a graph).
        /// </summary>
        [Fact]
        public void GraphTableKeepsTheValuesOfALongerLaterStream()
        {
            var current = global::InterLayer.InterLayer.IntLayer.MeasurementParameters.GetById(2);
            Manager.Database.Graphs.GStream Stream(params string[] points)
            {
                var stream = (Manager.Database.Graphs.GStream)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(Manager.Database.Graphs.GStream));
                stream.StreamDefinition = new global::InterLayer.Measurements.DataSets.Graphs.MeasurementGraphStream(1, "I");
                stream.StreamDefinition.StreamAxes.Add(new global::InterLayer.Measurements.DataSets.Graphs.MeasurementGraphStreamAxis(1, "x") { AssociatedObject = current });
                stream.StreamDefinition.StreamAxes.Add(new global::InterLayer.Measurements.DataSets.Graphs.MeasurementGraphStreamAxis(2, "y") { AssociatedObject = current });
                stream.Values = new Manager.Database.Graphs.StreamValues();
                foreach (var point in points)
                    stream.Values.Add(point.Split(';').Select(v => new Manager.Util.StoredValue(v)).ToArray());
                return stream;
            }
            var graph = new Manager.Database.Graphs.Graph(null, false) { GraphStreams = new List<Manager.Database.Graphs.GStream> { Stream("1 A;2 A"), Stream("1 A;3 A", "2 A;4 A") } };

            using (var creator = new global::CommonControls.Forms.GraphForm.TableCreator(graph))
            {
                creator.LoadStream(0);
                creator.LoadStream(1);

                var table = (System.Data.DataTable)((DevExpress.XtraGrid.GridControl)creator.GraphControl).DataSource;
                Assert.Equal(2, table.Rows.Count);
                Assert.Equal(new object[] { "2 A", DBNull.Value, "4 A" }, table.Rows[1].ItemArray);
            }
        }

        /// <summary>
        /// The results print made again, as its preview makes it when the page setup changes,
        /// prints the results grid once, as the first time.
        /// </summary>
        [Fact]
        public void ResultsPrintMadeAgainPrintsTheResultsOnce()
        {
            var report = new Manager.ReportWizard.ResultsPrintPreviewHeaderXtraReport(Field<DevExpress.XtraGrid.GridControl>(window, "GridControl1"), false, new List<Tuple<UserData, Instrument>>());
            report.CreateDocument();
            report.CreateDocument();
            report.ShowPreview();

            using (var preview = Application.OpenForms.Cast<Form>().Single(f => f.Text == "Print preview"))
            {
                var text = string.Concat(AllControls(preview).OfType<PictureBox>().Select(p => p.AccessibleDescription));
                Assert.Equal(1, text.Split(new[] { "Workshop/Kettle/R low" }, StringSplitOptions.None).Length - 1);
            }
        }
    }
}
