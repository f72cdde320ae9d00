/*
 * Opens a project window on a fresh temporary copy of the shipped demo zip and checks what a user
 * sees and does there: which view the region picks, the layout of tree and grid, drawn result
 * text, the properties panel, saving, copying and pasting nodes, attachments and the instrument
 * filter. Each test builds a ListTreeViewData with Open, may set the header's region before Show,
 * and drives the window through public calls or through reflection on BaseBrowser's non-public
 * members. It then often opens the zip again to see what was really written. Dispose clears the
 * copied data and deletes the copy after each test.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Xml.Linq;
using DevExpress.XtraGrid.Views.Base;
using InterLayer.BaseClasses.Regions;
using IxvoTro.BaseStructures;
using Manager.AppUtility;
using Manager.Controls.Browser;
using Manager.Database;
using Manager.Database.GUIDataHelper;
using Manager.Database.Interfaces;
using Manager.Helpers;
using Manager.Tests.InterLayer;
using Xunit;

namespace Manager.Tests.ProjectWindow
{
    /// <summary>
    /// The project window as the main window opens it (MyControlHelper.GetTableControl), on a copy
    /// of the shipped demo project.
    /// </summary>
    public class ProjectWindowTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own GUID-named copy
        /// and no two tests write to the same file.
        /// </summary>
        private readonly string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + Constants.ZIP_FILE_EXTENSION);

        public ProjectWindowTests()
        {
            // Fails the test at once when the catalogue layer is null, before any file is copied.
            Assert.NotNull(Catalogues.IntLayer);
            // Single throws unless the DemoFiles folder holds exactly one zip, so adding a second
            // demo project there breaks every test in this class.
            var demo = Directory.GetFiles(Path.Combine(Constants.CommonMyDocumentFolder, "DemoFiles"))
                .Single(x => x.EndsWith(Constants.ZIP_FILE_EXTENSION));
            // Tests only ever write to this copy, never to the shipped demo file.
            File.Copy(demo, path);
        }

        public void Dispose()
        {
            // SelectedDataHelper keeps copied tree data outside the window, so it is cleared here
            // to keep a node copied in one test from being pasted in another.
            SelectedDataHelper.ClearCopiedData();
            // Runs after each test whatever its outcome, because xUnit disposes the test instance.
            File.Delete(path);
        }

        private ListTreeViewData Open()
        {
            // Each call reads the zip again, so a call after SaveDatabase sees what was written to
            // disk, not the objects still in memory.
            return new ListTreeViewData(new ZipFileInfo(new FileInfo(path)));
        }

        /// <summary>
        /// A room (catalogue object 37) under the given object, added as the window's add button
        /// adds one.
        /// </summary>
        private static ITreeViewData AddRoom(ListTreeViewData list, ITreeViewData parent)
        {
            // The element follows the project XML: OID is the catalogue object, N the name and PID
            // the parent's Id, which has to match the parent passed to AddNew.
            var element = new XElement("SO", new XAttribute("Id", "room"), new XElement("OID", 37), new XElement("N", "Room 1"), new XElement("PID", parent.Id));
            return list.AddNew(element, parent);
        }

        private static BaseBrowser Show(ListTreeViewData list)
        {
            // GetTableControl picks the browser type from the list's header region, so tests that
            // need a certain view set the region before calling Show.
            var window = MyControlHelper.GetTableControl(list);
            window.Show();
            return window;
        }

        /// <summary>
        /// Only the PAT view, which cuts rows from its grid, offers to paste cut items in the tree's menu.
        /// </summary>
        [Theory]
        [InlineData(3000, typeof(TableViewControl), false)]
        [InlineData(2000, typeof(PATTableViewControl), true)]
        public void ProjectOpensInTheTableViewOfItsRegion(int masterRegion, Type view, bool pastesCutItems)
        {
            var list = Open();
            // The master region decides the view: 3000 gives a TableViewControl and 2000 a
            // PATTableViewControl, as the two InlineData rows expect.
            list.Header.DatabaseRegion = new SimpleRegion(masterRegion, 1L);
            using (var window = Show(list))
            {
                Assert.IsType(view, window);
                Assert.False(window.IsBroken);
                // Single requires the demo list to hold exactly one object, and that object's node
                // has to be the focused one once the window is shown.
                Assert.Equal(list.Single().Id, ((ITreeViewData)window.GetTreeList().GetDataRecordByNode(window.GetTreeList().FocusedNode)).Id);
                // bbiPasteCutItems is a non-public field of BaseBrowser, so it is read by
                // reflection; if the field is renamed, GetField returns null and this line throws.
                var pasteCutItems = (DevExpress.XtraBars.BarItem)typeof(BaseBrowser).GetField("bbiPasteCutItems", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(window);
                // Only BarItemVisibility.Always counts as offered; any other visibility counts as
                // hidden.
                Assert.Equal(pastesCutItems, pasteCutItems.Visibility == DevExpress.XtraBars.BarItemVisibility.Always);
            }
            // Closes the list's archive after the window, before the class's Dispose deletes the
            // file; the ?. covers an archive that was never opened.
            list.FileArchiveInfo.ZipArchive?.Dispose();
        }

        /// <summary>
        /// The window's layout comes from its resources: the tree fills its dock panel below the
        /// search bar and shows the objects' names, and the grid lies right of the tree with its
        /// columns shown.
        /// </summary>
        [Fact]
        public void TreeAndGridFillTheirPlaces()
        {
            var list = Open();
            // Region 3000 gives the plain TableViewControl, which the cast to TableViewControl
            // below needs.
            list.Header.DatabaseRegion = new SimpleRegion(3000, 1L);
            using (var window = Show(list))
            {
                var tree = window.GetTreeList();
                var grid = ((TableViewControl)window).GetGridControl();

                // Equal width and bottom edge mean the tree reaches the right and lower edges of
                // its panel. Being taller than half the panel leaves room above only for the
                // search bar.
                Assert.Equal(tree.Parent.ClientSize.Width, tree.Width);
                Assert.Equal(tree.Parent.ClientSize.Height, tree.Bottom);
                Assert.True(tree.Height > tree.Parent.ClientSize.Height / 2);
                // Columns are ordered by VisibleIndex, not by their order in the collection, so
                // this is the leftmost column the user sees.
                Assert.Equal("Name", tree.Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).First().FieldName);
                // Screen coordinates make positions comparable across controls with different
                // parents; the grid's left edge must lie at or right of the tree's right edge.
                Assert.True(grid.PointToScreen(Point.Empty).X >= tree.PointToScreen(new Point(tree.Width, 0)).X);
                Assert.True(grid.Width > tree.Width);
                // VisibleColumns belongs to ColumnView, so MainView is cast; the cast throws if
                // the main view is of another kind.
                Assert.NotEmpty(((ColumnView)grid.MainView).VisibleColumns);
            }
            list.FileArchiveInfo.ZipArchive?.Dispose();
        }

        /// <summary>
        /// An unselected results row shows its function path, also when its comment shortens the
        /// row (gridView1_CalcRowHeight).
        /// </summary>
        [Fact]
        public void UnselectedResultRowsShowTheirText()
        {
            // {0} gives each appliance's measurement its own Id (m1, m2); each holds a comment and
            // one result value.
            const string M = "<Ms><M Id=\"m{0}\"><MID>12</MID><S>1</S><C>Checked</C><Rs><R Id=\"1\"><V>0.1 Ohm</V></R></Rs></M></Ms>";
            // TestProject.Open builds this project in its own folder from the XML below, apart
            // from the demo copy; the folder is deleted recursively at the end.
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            // A site with two appliances gives two result rows, so row index 1, the second row,
            // exists and can be checked while it is not selected.
            var list = Manager.Tests.Reports.TestProject.Open(folder, "<Data><SO Id=\"s1\"><OID>0</OID><N>Workshop</N><PID>-1</PID></SO>" +
                "<SO Id=\"a1\"><OID>35</OID><N>Kettle</N><PID>s1</PID>" + string.Format(M, 1) + "</SO>" +
                "<SO Id=\"a2\"><OID>35</OID><N>Drill</N><PID>s1</PID>" + string.Format(M, 2) + "</SO></Data>");
            using (var window = Show(list))
            {
                // The result rows are in a WinForms DataGridView inside the grid control; Single
                // fails if there is none or more than one.
                var rows = ((TableViewControl)window).GetGridControl().Controls.OfType<System.Windows.Forms.DataGridView>().Single();
                // The cell shrinks by 2 pixels on each side so that borders and grid lines are not
                // taken for text; a 100×20 cell at (10,30) becomes 96×16 at (12,32).
                var cell = Rectangle.Inflate(rows.GetCellDisplayRectangle(rows.Columns["colFunctionPath"].Index, 1, false), -2, -2);
                Assert.False(rows.Rows[1].Selected);
                using (var bitmap = new Bitmap(rows.Width, rows.Height))
                {
                    rows.DrawToBitmap(bitmap, new Rectangle(Point.Empty, rows.Size));
                    // Passes when at least one pixel of the shrunk cell has a brightness under 0.3
                    // (0 is black, 1 white), which is taken as drawn text.
                    Assert.Contains(Enumerable.Range(cell.X, cell.Width), x => Enumerable.Range(cell.Y, cell.Height).Any(y => bitmap.GetPixel(x, y).GetBrightness() < 0.3));
                }
            }
            list.FileArchiveInfo.ZipArchive?.Dispose();
            // Deleted after the archive is disposed, since the project was written inside this
            // folder.
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Selecting an object shows its parameters in the properties panel: the catalogue marks
        /// them visible there.
        /// </summary>
        [Fact]
        public void SelectedObjectsParametersShowInThePropertiesPanel()
        {
            var list = Open();
            list.Header.DatabaseRegion = new SimpleRegion(3000, 1L);
            using (var window = Show(list))
            {
                // A local recursive function yields every nested control, each before its own
                // children, so the property grid is found at any depth inside the dock panels.
                System.Collections.Generic.IEnumerable<System.Windows.Forms.Control> All(System.Windows.Forms.Control c) => c.Controls.Cast<System.Windows.Forms.Control>().SelectMany(x => All(x).Prepend(x));
                var grid = All(window).OfType<DevExpress.XtraVerticalGrid.PropertyGridControl>().Single();
                // The cast fails if the panel shows anything other than a
                // PropertyParameterCollection for the focused object.
                Assert.NotEmpty(((PropertyParameterCollection)grid.SelectedObject).GetProperties(null));
            }
            list.FileArchiveInfo.ZipArchive?.Dispose();
        }

        /// <summary>
        /// Both the root's new name and the added room must survive a fresh Open of the saved zip,
        /// not just stay in memory.
        /// </summary>
        [Fact]
        public async Task SavedProjectKeepsItsNewObjectAndNameAndIsNoLongerDirty()
        {
            var list = Open();
            var root = list.Single();
            // The room is added before Show, so the window opens with it already in the list.
            var room = AddRoom(list, root);
            using (var window = Show(list))
            {
                // The rename happens after Show, so the save has to pick up changes made while the
                // window is open.
                root.Name = "Site";

                var result = await window.SaveDatabase(false);

                Assert.True(result.IsSuccess && result.Value);
                // A successful save must also clear the list's change flag.
                Assert.False(list.IsDirty);
            }
            // Items are matched by Id in the reopened list, which proves that the name and the
            // room's parent link were written.
            var reopened = Open();
            Assert.Equal("Site", reopened.Single(x => x.Id == root.Id).Name);
            Assert.Equal(root.Id, reopened.Single(x => x.Id == room.Id).ParentID);
            reopened.FileArchiveInfo.ZipArchive?.Dispose();
        }

        [Fact]
        public void CopiedNodeIsPastedAsANewChildOfTheFocusedNode()
        {
            var list = Open();
            var root = list.Single();
            var room = AddRoom(list, root);
            using (var window = Show(list))
            {
                var tree = window.GetTreeList();
                // Focus decides both sides: the room is focused when SetCopiedNode takes the copy,
                // then the root is focused as the target of PasteCopiedNode.
                tree.FocusedNode = tree.FindNodeByKeyID(room.Id);
                window.SetCopiedNode(false);
                tree.FocusedNode = tree.FindNodeByKeyID(root.Id);

                window.PasteCopiedNode(true);

                var rooms = list.Where(x => x.ParentID == root.Id).ToList();
                // The original room and the pasted copy: the copy keeps the name but gets its own
                // Id, and the paste marks the list dirty.
                Assert.Equal(2, rooms.Count);
                Assert.Equal(new[] { room.Name, room.Name }, rooms.Select(x => x.Name));
                Assert.NotEqual(rooms[0].Id, rooms[1].Id);
                Assert.True(list.IsDirty);
            }
            list.FileArchiveInfo.ZipArchive?.Dispose();
        }

        [Fact]
        public async Task AttachmentAddedInTheWindowIsSavedAndExtractedAgain()
        {
            // The source file and the extraction folder have GUID names and are removed in
            // finally, whatever the asserts do.
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(file, "site plan");
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                var list = Open();
                string entry;
                using (var window = Show(list))
                {
                    var root = list.Single();
                    window.GetTreeList().FocusedNode = window.GetTreeList().FindNodeByKeyID(root.Id);
                    // What the attachment button does once the user picked the file.
                    var addAttachment = typeof(BaseBrowser).GetMethod("AddAttachment", BindingFlags.Instance | BindingFlags.NonPublic);
                    // AddAttachment returns the name of the archive entry, which is later
                    // extracted from the reopened zip.
                    entry = (string)addAttachment.Invoke(window, new object[] { root, new FileInfo(file) });

                    Assert.Contains(entry, root.Attachments);
                    Assert.True(root.HasAttachments);
                    // Saved inside the using block, while the window still exists.
                    Assert.True((await window.SaveDatabase(false)).IsSuccess);
                }

                var reopened = Open();
                // ExtractAttachment writes the entry into folder and returns the path of the file
                // it wrote; the out value is not used here.
                var extracted = reopened.FileArchiveInfo.ExtractAttachment(entry, folder, out _);
                Assert.Equal("site plan", File.ReadAllText(extracted));
                reopened.FileArchiveInfo.ZipArchive?.Dispose();
            }
            finally
            {
                File.Delete(file);
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// The attachment cell lists the node's attachments, each opening with the desktop's program on a
        /// click, both before the project is saved and after it is saved and opened again; one deleted
        /// from the list is gone from the node and from the project after Save and reopening.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public async Task AttachmentsOpenFromTheCellsListAndADeletedOneStaysDeleted(bool reopened)
        {
            // The desktop's opener is a script first on the PATH that logs the content of each file it is given.
            var bin = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(bin);
            // Named xdg-open so that opening a file on the desktop runs this script; it appends
            // each file's content to a log next to itself ($0.log).
            var opener = Path.Combine(bin, "xdg-open");
            File.WriteAllText(opener, "#!/bin/sh\ncat \"$1\" >> \"$0.log\"\n");
            // WaitForExit makes sure the script is executable before any click starts it.
            System.Diagnostics.Process.Start("chmod", "+x " + opener).WaitForExit();
            // This local path hides the class's path field only inside this method; Open still
            // reads the field. The old PATH is kept here and restored in finally.
            var path = Environment.GetEnvironmentVariable("PATH");
            // bin goes first, before the old PATH with ':', so this script is found before any
            // installed opener.
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            try
            {
                var list = Open();
                var window = Show(list);
                window.GetTreeList().FocusedNode = window.GetTreeList().FindNodeByKeyID(list.Single().Id);
                foreach (var name in new[] { "plan", "photo" })
                {
                    // Each file's content is its name followed by ';', so the log can later be
                    // split back into names.
                    File.WriteAllText(Path.Combine(bin, name + ".txt"), name + ";");
                    // Both files go to the single object, plan first and then photo, which is the
                    // order the list has to show.
                    typeof(BaseBrowser).GetMethod("AddAttachment", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window, new object[] { list.Single(), new FileInfo(Path.Combine(bin, name + ".txt")) });
                }
                // With reopened, the attachments go through Save and a fresh Open, so the list
                // below has to come from the zip, not from memory.
                if (reopened)
                {
                    Assert.True((await window.SaveDatabase(false)).IsSuccess);
                    // The first window is disposed and its archive closed before the zip is opened
                    // again.
                    window.Dispose();
                    list.FileArchiveInfo.ZipArchive?.Dispose();
                    list = Open();
                    window = Show(list);
                    window.GetTreeList().FocusedNode = window.GetTreeList().FindNodeByKeyID(list.Single().Id);
                }
                // using on the variable disposes whichever window is current at this point, the
                // first one or the reopened one.
                using (window)
                {
                    // The button of the tree's attachment cell shows the node's attachments; a click on each opens it.
                    typeof(BaseBrowser).GetMethod("repositoryDocument_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window, new object[] { null, EventArgs.Empty });
                    var docs = (DevExpress.XtraEditors.ImageListBoxControl)typeof(BaseBrowser).GetField("docsListBoxControl", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(window);
                    var popup = (DevExpress.XtraBars.PopupControlContainer)typeof(BaseBrowser).GetField("popupControlContainerDocs", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(window);
                    Assert.True(popup.IsOpened);
                    // The list shows plain file names, while the stored entries only end in an
                    // underscore and the name, as the checks at the end show.
                    Assert.Equal(new[] { "plan.txt", "photo.txt" }, docs.Items.Cast<object>().Select(docs.GetItemText));
                    var click = typeof(BaseBrowser).GetMethod("listBoxControl_MouseClick", BindingFlags.Instance | BindingFlags.NonPublic);
                    for (int i = 0; i < 2; i++)
                    {
                        var item = docs.GetItemRectangle(i);
                        // A left click 2 pixels inside each item's rectangle hits that item; an
                        // item at (0,18) is clicked at (2,20).
                        click.Invoke(window, new object[] { docs, new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, item.X + 2, item.Y + 2, 0) });
                    }
                    // Polls every 100 ms, at most 100 times (about 10 s), until the log holds both
                    // contents; "plan;photo;" only supplies the expected length, because the two
                    // openers run as separate processes and may write in either order.
                    for (int i = 0; i < 100 && !(File.Exists(opener + ".log") && File.ReadAllText(opener + ".log").Length == "plan;photo;".Length); i++)
                        System.Threading.Thread.Sleep(100);
                    // Sorted before comparing for the same reason: the test checks that each file
                    // was opened, not the order.
                    Assert.Equal(new[] { "photo", "plan" }, File.ReadAllText(opener + ".log").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).OrderBy(x => x));

                    // The plan is deleted from the list (the user agrees), and the project saved.
                    docs.SelectedIndex = 0;
                    // DialogAnswer answers the confirmation with Yes while this using is in
                    // effect, so the delete goes ahead with no user present.
                    using (new DialogAnswer(form => { form.DialogResult = System.Windows.Forms.DialogResult.Yes; return true; }))
                        typeof(BaseBrowser).GetMethod("DeleteItem_ItemClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window, new object[] { null, new DevExpress.XtraBars.ItemClickEventArgs(new DevExpress.XtraBars.BarButtonItem(), null) });
                    Assert.Equal(new[] { "photo.txt" }, docs.Items.Cast<object>().Select(docs.GetItemText));
                    // The user's next click outside closes the list.
                    popup.HidePopup();
                    Assert.True((await window.SaveDatabase(false)).IsSuccess);
                }
                // The archive is closed before the final Open, so the checks below read the saved
                // file.
                list.FileArchiveInfo.ZipArchive?.Dispose();

                list = Open();
                // The deletion has to show in the node's Attachments, in the As/A elements of its
                // XML and in the zip's entries under the attachment folder; each Single also
                // proves the plan is gone.
                Assert.EndsWith("_photo.txt", Assert.Single(list.Single().Attachments));
                Assert.EndsWith("_photo.txt", Assert.Single(list.Single().Element.Element("As").Elements("A")).Value);
                Assert.EndsWith("_photo.txt", Assert.Single(list.FileArchiveInfo.ZipArchive.Entries, x => x.FileName.StartsWith(Constants.ATTACHMENT_FOLDER)).FileName);
                list.FileArchiveInfo.ZipArchive?.Dispose();
            }
            finally
            {
                // Restores the saved PATH, so later tests in the same process do not run the
                // script opener.
                Environment.SetEnvironmentVariable("PATH", path);
                Directory.Delete(bin, true);
            }
        }

        /// <summary>
        /// finally clears the filter for the same region object even when an assert fails, so no
        /// filter is left over for the next test.
        /// </summary>
        [Theory]
        // The catalogue's MI 3325 (profile AQAA) is made for Germany and the United Kingdom (1/3).
        [InlineData(1, 3L, true)]
        [InlineData(3000, 1L, false)]
        public void InstrumentFilterIsAppliedOnlyForAnInstrumentOfTheProjectsRegion(int masterRegion, long childMask, bool applied)
        {
            var list = Open();
            var region = new SimpleRegion(masterRegion, childMask);
            list.Header.DatabaseRegion = region;
            using (var window = Show(list))
            {
                try
                {
                    // Success depends on whether the instrument fits the project's region, and
                    // DisplayedInstrument is set only on success.
                    var result = window.TryApplyInstrumentFilter(new StructureInstrument { MiName = "MI_3325", ProfileCode = "AQAA" });

                    Assert.Equal(applied, result.IsSuccess);
                    // With no filter applied, DisplayedInstrument is null, so the ?. yields null
                    // and the expected value is null.
                    Assert.Equal(applied ? "AQAA" : null, window.DisplayedInstrument?.Profile.ProfileCode);
                }
                finally
                {
                    Constants.ClearInstrumentFilter(region);
                }
            }
            list.FileArchiveInfo.ZipArchive?.Dispose();
        }
    }
}
