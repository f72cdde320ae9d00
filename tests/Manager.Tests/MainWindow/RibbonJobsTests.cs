/*
 * Starts the main window through the inherited Start helper and clicks its ribbon items and menus
 * as a user would. Each click is followed by one pass of the message queue. A DialogAnswerer,
 * created before the window, handles each modal dialog on a 100 ms timer: it types a given file
 * into file dialogs, presses OK on message boxes when asked, closes the rest, and records each
 * dialog's type name and text for the asserts. Tests that need folders beside the program create
 * them under Application.StartupPath and delete them afterwards only if they did not exist before.
 * Tests that change the current region, the instrument filter or PATH set them back in finally
 * blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Manager.AppUtility;
using Manager.AppUtility.InstrumentFilter;
using InterLayer.BaseClasses.Regions;
using Manager.Controls;
using Manager.ReportWizard;
using Manager.Database;
using Manager.Helpers;
using Manager.Controls.Browser;
using Manager.Tests.InterLayer;
using Xunit;

namespace Manager.Tests.MainWindow
{
    /// <summary>
    /// Answers the modal dialogs a command shows (their owner loop ticks this timer): a file
    /// dialog gets the given file, a message box OK when asked, everything else is closed; the text
    /// of each is kept.
    /// </summary>
    public sealed class DialogAnswerer : IDisposable
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
        private readonly Timer timer = new Timer { Interval = 100 };
        /// <summary>
        /// Each handled dialog is recorded as its form type name, a colon and its text, in the
        /// order the timer found them. Tests assert on this list once the command has returned.
        /// </summary>
        public readonly List<string> Shown = new List<string>();

        public DialogAnswerer(string file = null, bool ok = false)
        {
            // The program's start makes its documents folder, where its file dialogs open; Mono's
            // dialog opened elsewhere takes no typed path when its fallback folder is missing.
            if (file != null)
                Directory.CreateDirectory(CommonData.GetDefaultFolder());
            timer.Tick += (s, e) =>
            {
                // The modal forms are copied into a list first, because answering or closing a
                // form changes Application.OpenForms during the loop.
                foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    // A form with this private field yields its message. A form without it falls
                    // back to its title, and its null text also keeps the OK branch below from
                    // answering it.
                    var text = form.GetType().GetField("msgbox_text", Private)?.GetValue(form);
                    Shown.Add(form.GetType().Name + ": " + (text ?? form.Text));
                    // Mono's file dialog is a form whose owner holds the file name box and the Open button.
                    var owner = form.GetType().GetField("owner", Private)?.GetValue(form);
                    // A form whose owner is a FileDialog gets the file typed into its name box and
                    // its Open button pressed, so the dialog returns that path. When no file was
                    // given, such dialogs are closed.
                    if (file != null && owner is FileDialog)
                    {
                        ((Control)typeof(FileDialog).GetField("fileNameComboBox", Private).GetValue(owner)).Text = file;
                        ((Button)typeof(FileDialog).GetField("openSaveButton", Private).GetValue(owner)).PerformClick();
                    }
                    else if (ok && text != null)
                        form.DialogResult = DialogResult.OK;
                    else
                        form.Close();
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }

    /// <summary>
    /// The main window's ribbon commands, clicked as the user clicks them.
    /// </summary>
    public class RibbonJobsTests : ImportExport.MainWindow
    {
        /// <summary>
        /// Hides the inherited Click. The item is found by the name of the form's private field.
        /// The DoEvents pass lets the work queued by the click run before the caller asserts.
        /// </summary>
        internal static new void Click(MainForm form, string item)
        {
            Field<BarItem>(form, item).PerformClick();
            Application.DoEvents();
        }

        [Fact]
        public void WindowCommandsTileAndCloseTheDocumentsAndWelcomeOpensItsPageAgain()
        {
            using (new DialogAnswerer())
            using (var form = Start())
            {
                // A new project is opened first, so there is a document for the tile commands to
                // arrange and for Close All to close.
                Click(form, "iNew");
                var view = Field<DevExpress.XtraBars.Docking2010.Views.Tabbed.TabbedView>(form, "tabbedView1");
                bool resized = false;
                // VerticalResize is static, so the handler is removed right after the click and
                // does not outlive this test.
                EventHandler onResize = (s, e) => resized = true;
                MainForm.VerticalResize += onResize;

                Click(form, "btnTileHorz");
                MainForm.VerticalResize -= onResize;
                Assert.Equal(Orientation.Horizontal, view.Orientation);
                Assert.True(resized);
                var horizontal = form.ActiveMdiChild.Bounds;
                Click(form, "btnTileVert");
                Assert.Equal(Orientation.Vertical, view.Orientation);
                // The documents lie one above the other, then side by side.
                var vertical = form.ActiveMdiChild.Bounds;
                // Horizontal tiling stacks the documents, so its child is wider and lower than
                // under vertical tiling. The message shows both sets of bounds if the check fails.
                Assert.True(horizontal.Width > vertical.Width && horizontal.Height < vertical.Height, horizontal + " " + vertical);

                // The new project is marked clean, so Close All closes it without asking to save.
                form.MdiChildren.OfType<BaseBrowser>().Single().DatasourceTv.IsDirty = false;
                Click(form, "btnCloseAll");
                Assert.Empty(form.MdiChildren);

                Click(form, "iWelcome");
                Assert.IsType<WelcomePage>(form.ActiveMdiChild);
                Click(form, "iExit");
                Assert.False(form.Visible);
            }
        }

        [Theory]
        [InlineData("iAbout", "XtraAbouForm")]
        [InlineData("bbiSettings", "SettingsForm")]
        [InlineData("btnMerge", "MergeFilesForm")]
        public void CommandOpensItsDialog(string item, string dialog)
        {
            using (var dialogs = new DialogAnswerer())
            using (var form = Start())
            {
                Click(form, item);

                // Single requires exactly one modal dialog during the click. Its record must start
                // with the expected form type name, for example "SettingsForm:".
                Assert.StartsWith(dialog + ":", dialogs.Shown.Single());
                Close(form);
            }
        }

        [Fact]
        public void HelpWithoutAHelpFolderNamesTheFileItLookedFor()
        {
            using (var dialogs = new DialogAnswerer())
            using (var form = Start())
            {
                Click(form, "iHelp");

                // The message must name the help PDF for the current culture's two-letter code,
                // for example Help_en.pdf under en-GB.
                Assert.Contains("Help_" + System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName + ".pdf", dialogs.Shown.Single());
                Close(form);
            }
        }

        /// <summary>
        /// Import From Excel hands the converter's address to the desktop's opener (a script first
        /// on the PATH that keeps what it is given) and the window stays.
        /// </summary>
        [Fact]
        public void ImportFromExcelOpensTheConvertersAddress()
        {
            // A new temp folder holds a script named xdg-open. The folder is put first on PATH, so
            // the program's request to open an address runs this script.
            var bin = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(bin);
            var opener = Path.Combine(bin, "xdg-open");
            // The script writes its first argument to a .part file and then renames it to .opened.
            // The file the test waits for is therefore complete as soon as it exists.
            File.WriteAllText(opener, "#!/bin/sh\necho \"$1\" > \"$0.part\" && mv \"$0.part\" \"$0.opened\"\n");
            // chmod makes the script executable. Waiting for it keeps the click from running
            // before the bit is set.
            System.Diagnostics.Process.Start("chmod", "+x " + opener).WaitForExit();
            var path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            try
            {
                using (var form = Start())
                {
                    Click(form, "btnImportFromExcel");
                    // The opener runs as a separate process, so the test polls up to 100 times at
                    // 100 ms, 10 seconds in all.
                    for (int i = 0; i < 100 && !File.Exists(opener + ".opened"); i++)
                        System.Threading.Thread.Sleep(100);
                    // Trim removes the newline that echo adds, leaving exactly the address the
                    // program passed.
                    Assert.Equal("https://excel-to-solrerel.elsalix-cloud.com/", File.ReadAllText(opener + ".opened").Trim());
                    Assert.True(form.Visible);
                    Close(form);
                }
            }
            finally
            {
                // PATH is process-wide, so it and the folder are put back even when an assert
                // fails.
                Environment.SetEnvironmentVariable("PATH", path);
                Directory.Delete(bin, true);
            }
        }

        [Fact]
        public void HelpShipsAOnePagePdfForEachLanguageTheSettingsOffer()
        {
            // Each culture the settings offer must have its help file in the Help folder of the
            // test output. A missing file makes Open throw, and the test fails.
            foreach (var culture in DealerSpecificPropertiesBase.Current.GetSupportedCultures())
            {
                var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Help", "Help_" + culture.TwoLetterISOLanguageName + ".pdf");
                // Import mode opens the document for reading. It must have exactly one page.
                Assert.Equal(1, PdfSharp.Pdf.IO.PdfReader.Open(file, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import).PageCount);
            }
        }

        [Theory]
        [InlineData("iOpen")]
        [InlineData("btnOpenFromPC")]
        public void OpenCommandOpensTheProjectChosenInTheFileDialog(string item)
        {
            // The copy's path is what the answerer types into the file dialog and what the opened
            // browser must report.
            string path = CopyDemoFile();
            using (new DialogAnswerer(path))
            using (var form = Start())
            {
                Click(form, item);

                var browser = Assert.IsAssignableFrom<BaseBrowser>(form.ActiveMdiChild);
                Assert.Equal(path, browser.DatasourceTv.FileArchiveInfo.FileInfo.FullName);
                Close(form);
            }
        }

        /// <summary>
        /// Open clicked in the File menu opens the project; the menu, which stays open as its Open
        /// item has a drop-down of its own, closes as the project's window merges its pages.
        /// </summary>
        [Fact]
        public void OpenInTheFileMenuOpensTheProjectAndClosesTheMenu()
        {
            string path = CopyDemoFile();
            using (new DialogAnswerer(path))
            using (var form = Start())
            {
                // This local recursive function flattens the control tree, listing each control
                // followed by all its descendants, so tool strips nested inside panels are found
                // too.
                IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
                // Single requires exactly one drop-down button named File across all tool strips.
                var file = All(form).OfType<ToolStrip>().SelectMany(s => s.Items.OfType<ToolStripDropDownButton>()).Single(b => b.Text == "File");
                // The menu is opened first, so the closed menu checked below shows that opening
                // the project closed it.
                file.ShowDropDown();
                file.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == "Open").PerformClick();
                Application.DoEvents();

                Assert.Equal(path, Assert.IsAssignableFrom<BaseBrowser>(form.ActiveMdiChild).DatasourceTv.FileArchiveInfo.FileInfo.FullName);
                Assert.False(file.DropDown.Visible);
                Close(form);
            }
        }
    
        [Fact]
        public void InstrumentFilterListsTheRegionsInstrumentsAndTheChosenOneBecomesTheFilter()
        {
            Assert.NotNull(Catalogues.IntLayer);
            // The catalogue's MI 3325 (profile AQAA) is made for Germany (1/1).
            ApplicationSettings.SetDefaultScope(new SimpleRegion(1, 1L));
            using (new DialogAnswerer())
            using (var form = Start())
            {
                try
                {
                    // The click fills the instruments drop-down, whose grid view is then searched
                    // for the row with profile AQAA.
                    Click(form, "btnInstrumentFilter");
                    var view = Field<DevExpress.XtraGrid.Views.Grid.GridView>(form, "instrumentsDropDownGridView");
                    // First throws if no row holds a FullInstrumentProfile with code AQAA, so a
                    // missing instrument fails the test here.
                    int row = Enumerable.Range(0, view.DataRowCount)
                        .First(r => (view.GetRow(r) as IAreaGroupItem)?.GetItem() is FullInstrumentProfile p && p.Profile.ProfileCode == "AQAA");

                    // The private row-click handler is invoked with a single left click on that
                    // row, as the grid would raise it.
                    typeof(MainForm).GetMethod("instrumentsDropDownGridView_RowClick", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(form, new object[] { view, new DevExpress.XtraGrid.Views.Grid.RowClickEventArgs(new DevExpress.Utils.DXMouseEventArgs(MouseButtons.Left, 1, 0, 0, 0), row) });

                    Assert.Equal("AQAA", InstrumentHelper.GetInstrumentForRegion(Constants.CurrentRegion).Value.Profile.ProfileCode);
                }
                finally
                {
                    // The filter is cleared in finally, so later tests in the same process see the
                    // region without a filter.
                    Constants.ClearInstrumentFilter(Constants.CurrentRegion);
                    Close(form);
                }
            }
        }

        [Fact]
        public void DefaultScopeListsTheOfferedRegionAndTheChosenScopeBecomesTheDefaultInBold()
        {
            Assert.NotNull(Catalogues.IntLayer);
            // It starts from Germany (1/1), a region this dealer does not offer.
            ApplicationSettings.SetDefaultScope(new SimpleRegion(1, 1L));
            using (new DialogAnswerer())
            using (var form = Start())
            {
                try
                {
                    var menu = Field<PopupMenu>(form, "pmScopeWork");
                    // The scope menu must hold exactly one link, a sub-menu for the one region
                    // offered. The first item of that sub-menu is the scope that gets clicked.
                    var region = (BarSubItem)Assert.Single(menu.ItemLinks).Item;
                    region.ItemLinks.First().Item.PerformClick();
                    Application.DoEvents();
                    // After the click, the popup is shown and hidden once before the bold font is
                    // read.
                    menu.ShowPopup(System.Drawing.Point.Empty);
                    menu.HidePopup();

                    // Choosing the scope must store 3000 as the default, and the current region
                    // must then allow the autotest editor.
                    Assert.Equal(3000, ApplicationSettings.ApplicationSettingsPoco.DefaultScope);
                    Assert.True(DealerSpecificPropertiesBase.Current.AllowAutotestEditor(Constants.CurrentRegion));
                    Assert.True(region.ItemAppearance.Normal.Font.Bold);
                }
                finally
                {
                    Close(form);
                }
            }
        }

        [Fact]
        public void SchedulerListsTheRetestsOfTheComingMonthFromTheSchedulerDatabase()
        {
            // The scheduler keeps its database beside the program (here the test runner).
            var data = Path.Combine(Application.StartupPath, "Data");
            // Whether the folder existed is remembered, so it is deleted afterwards only if this
            // test created it.
            bool existed = Directory.Exists(data);
            using (new DialogAnswerer())
            using (var form = Start())
            {
                using (var db = new SchedulerDataLayer.SqliteConnector())
                {
                    // Both tables are emptied first, so only the rows added below decide what the
                    // scheduler lists.
                    db.ExecuteNonQuery("DELETE FROM Files; DELETE FROM RetestDates;");
                    // One project file, id 1, in the current region. Every retest row below points
                    // to it.
                    db.ExecuteNonQuery("INSERT INTO Files (Id, FullPath, CreatedDate, ModifiedDate, Size, RegionId) VALUES (1, '/tmp/a.solrerel', '2026-01-01T00:00:00', '2026-01-01T00:00:00', '1', " + Constants.CurrentRegion.Id + ")");
                    // Retests fall due 10, 20 and 60 days from today. The first two lie within the
                    // coming month and the third does not, so only "soon" and "also" should be
                    // listed.
                    foreach (var (id, days) in new[] { ("soon", 10), ("also", 20), ("later", 60) })
                        db.ExecuteNonQuery("INSERT INTO RetestDates (FileId, SOUniqueId, RetestDate, TestDate, Caption, AppID, Location, Description) VALUES (1, '" + id + "', '" +
                                           DateTime.Today.AddDays(days).ToString("yyyy-MM-ddTHH:mm:ss") + "', '2026-01-01T00:00:00', 'Drill', 'A1', 'Workshop', 'description')");
                }
                try
                {
                    Click(form, "btnScheduler");
                    // Single requires exactly one scheduler form to be open after the click.
                    var scheduler = Application.OpenForms.OfType<CommingRetest.schedulerForm>().Single();
                    var view = Field<DevExpress.XtraGrid.Views.Grid.GridView>(scheduler, "gridView1");

                    // Two retests of one project, both due.
                    Assert.Equal(new object[] { "soon", "also" }, Enumerable.Range(0, view.DataRowCount).Select(r => view.GetRowCellValue(r, "SOUniqueId")));
                    scheduler.Close();
                }
                finally
                {
                    Close(form);
                    if (!existed)
                        Directory.Delete(data, true);
                }
            }
        }
    
        [Theory]
        [InlineData("demoFilesView")]
        [InlineData("recentOpentFilesView")]
        public void WelcomePageLinkOpensItsProject(string list)
        {
            string path = CopyDemoFile();
            using (new DialogAnswerer())
            using (var form = Start())
            {
                // Settings > Cancel reads the settings file anew; the page's recent files still
                // follow the settings, so the file opened later is the one shown first.
                ApplicationSettings.TryDeserialize();
                // The copy is added after the settings are read again, so it comes first in the
                // recent-files list.
                SettingsHelper.AddFileToRecentOpened(path);
                var view = Field<Control>(form.ActiveMdiChild, list);
                // The first item, clicked on its text (left of the delete mark).
                var point = new System.Drawing.Point(20, view.Padding.Top + 5);
                // The mouse move is raised first and then the click, both at the same point, as a
                // real pointer would produce them. Both go through the control's non-public
                // handlers.
                foreach (var (name, args) in new[] { ("OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, point.X, point.Y, 0)), ("OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, point.X, point.Y, 0)) })
                    view.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view, new object[] { args });
                Application.DoEvents();

                var opened = Assert.IsAssignableFrom<BaseBrowser>(form.ActiveMdiChild).DatasourceTv.FileArchiveInfo.FileInfo.Name;
                // The demo list's first item is the demo project, and the recent list's first item
                // is the copy added above.
                Assert.Equal(list == "demoFilesView" ? "Demo.solrerel" : Path.GetFileName(path), opened);
                // The opened file must also be the first entry of the feed of the list that was
                // clicked.
                Assert.Equal(opened, Path.GetFileName(((Manager.ExtendedControls.NiceListView)view).Feed.First()));
                Close(form);
            }
        }
    
        [Fact]
        public void XmlExportDropDownListsThePluginsAndTheChosenOneExports()
        {
            // The export plug-ins are looked for beside the program (here the test runner).
            var plugins = Path.Combine(Application.StartupPath, "ExportDlls");
            // Whether the folder existed is remembered, so it is deleted afterwards only if this
            // test created it.
            bool existed = Directory.Exists(plugins);
            Directory.CreateDirectory(plugins);
            // The built plugins are copied from the test output's ExportDlls into the folder the
            // program searches, overwriting any copies already there.
            foreach (var dll in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ExportDlls"), "*.dll"))
                File.Copy(dll, Path.Combine(plugins, Path.GetFileName(dll)), true);
            string xml = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xml");
            try
            {
                using (var form = Start())
                {
                    // A project is opened first, so the export has data to export.
                    form.OpenDatabase(CopyDemoFile(), false);
                    Assert.Equal(DevExpress.XtraBars.BarButtonStyle.DropDown, Field<BarButtonItem>(form, "bbiExportToXML").ButtonStyle);
                    var menu = Field<PopupMenu>(form, "pmExportXml");
                    // The popup is shown once so its item links can be read, then hidden again.
                    menu.ShowPopup(System.Drawing.Point.Empty);
                    var items = menu.ItemLinks.Select(l => l.Item).ToList();
                    menu.HidePopup();
                    // The names are sorted, so the order in which plugins load does not matter.
                    Assert.Equal(new[] { "BasicExport", "PATExport" }, items.Select(i => i.Name).OrderBy(n => n));
                    // The answerer lives only around this click, so the save dialog the export
                    // shows gets the temp xml path.
                    using (new DialogAnswerer(xml))
                        items.Single(i => i.Name == "PATExport").PerformClick();
                    Application.DoEvents();

                    Assert.Equal("NewDataSet", System.Xml.Linq.XDocument.Load(xml).Root.Name.LocalName);
                    // The chosen plugin must be recorded as the last used export for the xml
                    // extension.
                    Assert.Equal("PATExport", ApplicationSettings.ApplicationSettingsPoco.LastUsedExports.Single(x => x.ExportExtension == "xml").Name);
                    Close(form);
                }
            }
            finally
            {
                if (!existed)
                    Directory.Delete(plugins, true);
                File.Delete(xml);
            }
        }
    
        /// <summary>
        /// Structure names lists the objects of the current region (those linked to a parent in it,
        /// and their parents); a name typed into an object's Custom cell is its name, and Erase puts
        /// back the default names.
        /// </summary>
        [Fact]
        public void StructureNamesOfTheRegionAreRenamedAndErasedInTheListsOrganizer()
        {
            Assert.NotNull(Catalogues.IntLayer);
            // The object's catalogue caption is read before any rename; Erase must bring the name
            // back to it.
            var machine = Catalogues.IntLayer.StructureObjects.GetById(109);
            var region = Constants.CurrentRegion;
            // With ok set, message boxes shown while this test runs are answered with OK instead
            // of being closed.
            using (new DialogAnswerer(ok: true))
            using (var form = Start())
            {
                try
                {
                    // Region 3000 is set on the running window. The region read before is restored
                    // in finally.
                    Constants.CurrentRegion = new SimpleRegion(3000, 1);
                    // Selecting the ribbon page and then pumping the queue shows the lists
                    // organizer before its navigation bar is used.
                    form.Ribbon.SelectedPage = Field<DevExpress.XtraBars.Ribbon.RibbonPage>(form, "ListOrganizerPage");
                    Application.DoEvents();
                    var organizer = Field<ListOrganizer>(form, "listOrganizer1");
                    Field<DevExpress.XtraNavBar.NavBarGroup>(organizer, "navBarStructureNames").ItemLinks.First().PerformClick();
                    var view = (DevExpress.XtraGrid.Views.Grid.GridView)Field<StructureNameControl>(organizer, "structureNameControl1").gridControlDefNames.MainView;
                    var rows = Enumerable.Range(0, view.RowCount).Select(r => (DefaultNameClass)view.GetRow(r)).ToList();
                    // Sorted, the region's object ids must be exactly 0, 35, 74, 109 and 111.
                    Assert.Equal(new[] { 0, 35, 74, 109, 111 }, rows.Select(r => r.Id).OrderBy(id => id));

                    // The Custom cell of the row for id 109 is set through the view, and the new
                    // name must take effect at once.
                    view.SetRowCellValue(rows.FindIndex(r => r.Id == 109), "CustomCaption", "Lathe");

                    Assert.Equal("Lathe", CStructureNames.GetName(109));
                    Click(form, "bbtnErase");
                    // After Erase, the name must again be the catalogue caption read at the start.
                    Assert.Equal(machine.Caption, CStructureNames.GetName(109));
                }
                finally
                {
                    Constants.CurrentRegion = region;
                    Close(form);
                }
            }
        }
    
        [Fact]
        public void LicenceManagerRefusesAKeyTheLicenceCheckDoesNotAccept()
        {
            Assert.NotNull(Catalogues.IntLayer);
            using (new DialogAnswerer())
            using (var host = new Form())
            using (var manager = new LicenseManager())
            {
                host.Controls.Add(manager);
                host.Show();
                Application.DoEvents();
                Field<Control>(manager, "txtSerial").Text = "12345678";
                Field<Control>(manager, "txtKey").Text = "0AAAA-LINK-1234567";

                // The private add handler is invoked as the button's click would call it.
                typeof(LicenseManager).GetMethod("btnAddNewLicense_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(manager, new object[] { null, EventArgs.Empty });

                // A stored key clears the fields and thanks for the purchase.
                Assert.Equal("0AAAA-LINK-1234567", Field<Control>(manager, "txtKey").Text);
                // The refused key must not be found among the stored licences.
                Assert.False(global::AppUtility.Licenses.PomocnikZaDovoljenja.Licenses.ContainsLicenseKey("0AAAA-LINK-1234567"));
            }
        }
    
        /// <summary>
        /// A report variation as the report templates ship: a zip holding the template zip (its
        /// metadata and the images of its pages).
        /// </summary>
        private static void WriteVariation(string path)
        {
            // One page image: a blank 20 by 30 bitmap saved as PNG into memory. The same bytes
            // serve for all six page entries.
            var page = new MemoryStream();
            using (var bitmap = new System.Drawing.Bitmap(20, 30))
                bitmap.Save(page, System.Drawing.Imaging.ImageFormat.Png);
            // The inner zip, protected with ZipPass, holds the metadata (template 48, de-DE), the
            // template name and pages 1 to 6.
            var inner = new MemoryStream();
            using (var zip = new Ionic.Zip.ZipFile())
            {
                zip.Password = Ml2Rep.CConst.ZipPass;
                zip.AddEntry("MetaData.xml", "<MetaData><TemplateEnumId>48</TemplateEnumId><Language>de-DE</Language></MetaData>", System.Text.Encoding.UTF8);
                zip.AddEntry("TemplateNameData.xml", "<TemplateNameData><TemplateName>EETR PRO</TemplateName></TemplateNameData>", System.Text.Encoding.UTF8);
                for (int number = 1; number <= 6; number++)
                    zip.AddEntry("EETR_PRO_DEU_" + number + ".jpg", page.ToArray());
                zip.Save(inner);
            }
            // The outer zip, protected with ZipPassRoot, wraps the inner zip as a single entry
            // named EETR_PRO_DEU. That is the variation name the template's header uses.
            using (var zip = new Ionic.Zip.ZipFile())
            {
                zip.Password = Ml2Rep.CConst.ZipPassRoot;
                zip.AddEntry("EETR_PRO_DEU", inner.ToArray());
                zip.Save(path);
            }
        }

        [Fact]
        public void TemplateEditorOpensTheReportWizardOnTheChosenTemplate()
        {
            Manager.Tests.Reports.ReportCatalogue.PluginsBesideHost();
            // The wizard data's header names certificate 48 and variation EETR_PRO_DEU, matching
            // the variation written below.
            var xml = "<WizardData><Header><CertificateId>48</CertificateId><CertificateName>EETR_PRO_DEU</CertificateName><CertificateCreatorId></CertificateCreatorId>" +
                      "<CertificateVersion>PAT_1</CertificateVersion></Header><StoredParameterData><GuiSettings /><GlobalParameters /><SavedByPageParameters /><SO Id=\"s1\"><OID>0</OID><N>Workshop</N><PID>-1</PID></SO></StoredParameterData></WizardData>";
            // The program stamps a template with the checksum of its content (root Id).
            var crc = new Manager.Util.CRCheck();
            var template = System.Xml.Linq.XDocument.Parse(xml);
            // The checksum is computed over the content taken from the xml and stored as the
            // root's Id attribute.
            template.Root.SetAttributeValue("Id", crc.ComputeCRC(crc.getContentForElsalixReportCrcChecking(xml)));
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".rtmpl");
            template.Save(path);
            // The report variations are looked for beside the program (here the test runner).
            var variations = Path.Combine(Application.StartupPath, "ReportVariations");
            // Whether the folder existed is remembered, so it is deleted afterwards only if this
            // test created it.
            bool existed = Directory.Exists(variations);
            Directory.CreateDirectory(variations);
            WriteVariation(Path.Combine(variations, "EETR_PRO_DEU.mlrep"));
            // A new lazy instance makes the report catalogue read the variations folder again,
            // this time including the variation just written.
            global::Reports.Components.MlReports.LazyMlReports = new Lazy<global::Reports.Components.MlReports>();
            try
            {
                // The answerer types the template's path into the file dialog that the Template
                // Editor command shows.
                using (new DialogAnswerer(path))
                using (var form = Start())
                {
                    Click(form, "bbiTemplateEditor");
                    Application.DoEvents();

                    // The wizard edits the chosen template, with the report its header names.
                    var wizard = Application.OpenForms.OfType<ReportWizardForm>().Single();
                    Assert.Equal(path, wizard.WizardData.FileInfo.FullName);
                    Assert.True(wizard.WizardData.IsTemplateEdit);
                    Assert.Equal(48, wizard.WizardData.Header.CertificateId);
                    wizard.Close();
                    Close(form);
                }
            }
            finally
            {
                if (!existed)
                    Directory.Delete(variations, true);
                // The variations read here are not the program's: the next selection reads them anew.
                global::Reports.Components.MlReports.LazyMlReports = new Lazy<global::Reports.Components.MlReports>();
            }
        }
    }
}
