/*
 * These tests drive the main window's list organizer and developer tools through their private
 * handlers, with User filling each file dialog and answering each message box a command raises.
 * Each test starts its own window with Start and closes it at the end or in a finally block. Each
 * also puts back what it changes outside the window: the stored list files in the application data
 * folder, the current culture or the current directory. The .usrx test also resets the static
 * lists, structure names and affiliation objects, so later tests load them again from the restored
 * files.
 */
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraNavBar;
using Manager.AppUtility;
using Manager.Controls;
using Manager.Controls.Browser;
using Manager.Database;
using Manager.Database.AffiliationFromFile;
using Manager.Database.GUIDataHelper;
using Xunit;

namespace Manager.Tests.ImportExport
{
    /// <summary>
    /// The lists organizer's .usrx archive and the developer tools of the main window.
    /// </summary>
    public class ListsAndToolsTests : MainWindow
    {
        /// <summary>
        /// The contacts and custom lists of an imported archive are listed in the organizer's
        /// groups (a contact group shows its own contacts), Delete Item removes the focused entry,
        /// and the lists come back in the next export.
        /// </summary>
        [Fact]
        public void ImportedUsrxListsComeBackInTheNextExport()
        {
            // The names are already in sorted order, so they can be compared directly with the
            // exported archive's entries once those are sorted by name.
            var names = new[] { "GenericValues.xml", "Lists.xml", "StructureNames.xml" };
            var stored = names.Select(n => Path.Combine(Constants.ApplicationDataFolder, n)).ToArray();
            // A null entry marks a file that did not exist before the test, so the finally block
            // deletes it instead of writing it back.
            var kept = stored.Select(p => File.Exists(p) ? File.ReadAllText(p) : null).ToArray();
            string imported = Temp(".usrx"), exported = Temp(".usrx");
            using (var archive = ZipFile.Open(imported, ZipArchiveMode.Create))
            {
                // The archive holds only two of the three files, yet the export check below
                // expects all three entries.
                using (var writer = new StreamWriter(archive.CreateEntry("Lists.xml").Open()))
                    writer.Write("<Lists><P Id=\"7\" Culture=\"en\"><V>Ladder</V><V>Stool</V><V>Kettle</V></P></Lists>");
                // The second contacts link is expected to show only Acme, so the value under the
                // other parameter must not appear in that view.
                using (var writer = new StreamWriter(archive.CreateEntry("GenericValues.xml").Open()))
                    writer.Write("<GVDataBase><GV><ParameterId>1</ParameterId><V AtId=\"0\">Acme</V></GV><GV><ParameterId>2</ParameterId><V AtId=\"1\">J. Doe</V></GV></GVDataBase>");
            }
            // The lists of the program's language (its first start: English) are shown.
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("en-GB");
            var form = Start();
            try
            {
                // Paths are used in queue order: the import dialog gets the built archive, and the
                // export dialog gets the target file.
                using (new User(imported, exported))
                {
                    Click(form, "btnImportUsrx_ItemClick");
                    var organizer = Field<ListOrganizer>(form, "listOrganizer1");
                    // For each group, the captions of its item links in display order; one
                    // sequence per group.
                    var groups = new[] { "navbarContacts", "navbarCustomList" }.Select(g => Field<NavBarGroup>(organizer, g).ItemLinks.Select(l => l.Item.Caption));
                    Assert.Equal(new[] { new[] { "Locations addresses", "Client", "Responsible persons", "Address of location" }, new[] { "Location", "Description" } }, groups);
                    // The grid's hidden rows stay in the collection, so the check below keeps only
                    // the visible ones.
                    var rows = Field<GridControl>(organizer, "gridControl1").Controls.OfType<DataGridView>().Single().Rows;
                    Field<NavBarGroup>(organizer, "navbarContacts").ItemLinks[1].PerformClick();
                    Assert.Equal(new[] { "Acme" }, rows.Cast<DataGridViewRow>().Where(r => r.Visible).Select(r => r.Cells[0].FormattedValue));
                    Field<NavBarGroup>(organizer, "navbarCustomList").ItemLinks[1].PerformClick();
                    // Row handle 2 is the third value, Kettle, which Delete Item removes, leaving
                    // Ladder and Stool.
                    Field<GridView>(organizer, "gridView1").FocusedRowHandle = 2;

                    Click(form, "btnDeleteItem_ItemClick");

                    Assert.Equal(new[] { "Ladder", "Stool" }, CLists.Parameters.Single(p => p.ParameterId == 7).Values.Select(v => v.SValue));
                    // Leaving the page saves the list without the deleted value.
                    organizer.SaveLists();
                    // stored[1] is Lists.xml in the application data folder.
                    Assert.DoesNotContain("Kettle", File.ReadAllText(stored[1]));

                    Click(form, "btnExportUsrx_ItemClick");
                }
                using (var archive = ZipFile.OpenRead(exported))
                {
                    Assert.Equal(names, archive.Entries.Select(e => e.FullName).OrderBy(n => n));
                    var lists = XDocument.Load(archive.GetEntry("Lists.xml").Open());
                    Assert.Equal(new[] { "Ladder", "Stool" }, lists.Descendants("V").Select(v => v.Value));
                }
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
                for (int i = 0; i < names.Length; i++)
                {
                    if (kept[i] == null)
                        File.Delete(stored[i]);
                    else
                        File.WriteAllText(stored[i], kept[i]);
                }
                // These static collections still hold the test's lists; resetting them makes the
                // next reader load the restored files.
                AffiliationObjectCollection.ResetAffiliationObjects();
                CLists.ResetCLists();
                CStructureNames.ResetStructureNames();
                Close(form);
            }
        }

        /// <summary>
        /// Reloads of the organizer leave it one handler of the saved contacts, which closing the
        /// window removes.
        /// </summary>
        [Fact]
        public void ReloadedOrganizerListensOnceToSavedContactsUntilClosed()
        {
            // The handlers of the static saved-contacts event are read through its private backing
            // field; Handlers returns 0 when the field is null.
            var saved = typeof(AffiliationObjectCollection).GetField("AffObjectCollSaved", BindingFlags.Static | BindingFlags.NonPublic);
            int Handlers() => ((Delegate)saved.GetValue(null))?.GetInvocationList().Length ?? 0;
            var before = Handlers();
            var form = Start();
            try
            {
                var organizer = Field<ListOrganizer>(form, "listOrganizer1");
                organizer.ReloadListOrganizer();
                organizer.ReloadListOrganizer();
                // Start and two reloads together may add only one handler to the count taken
                // before the window existed.
                Assert.Equal(before + 1, Handlers());
            }
            finally
            {
                Close(form);
            }
            // After Close the count must be back where it started.
            Assert.Equal(before, Handlers());
        }

        /// <summary>
        /// The Export DD handler writes test.txt into the current directory, one line per structure
        /// object in Id order: the Id, a colon, the name, "--&gt;", then the sorted parameter ids,
        /// each followed by a comma. For example, object 3 named X with parameters 5 and 2 gives
        /// "3:X--&gt;2,5,".
        /// </summary>
        [Fact]
        public void StructureDefinitionsAreListedWithTheirParameterIds()
        {
            var folder = Directory.CreateDirectory(Temp("")).FullName;
            var current = Environment.CurrentDirectory;
            var form = Start();
            try
            {
                // This is set after Start, so only the export itself writes into the temp folder;
                // the finally block restores the old directory.
                Environment.CurrentDirectory = folder;
                Click(form, "btnExportDD_ItemClick");

                var lines = File.ReadAllLines(Path.Combine(folder, "test.txt"));
                var objects = global::InterLayer.InterLayer.IntLayer.StructureObjects.OrderBy(x => x.Id).ToList();
                Assert.Equal(objects.Count, lines.Length);
                var first = objects[0];
                Assert.Equal($"{first.Id}:{first.Name}-->" + string.Concat(first.Parameters.Select(p => p.Parameter.Id).OrderBy(id => id).Select(id => id + ",")), lines[0]);
            }
            finally
            {
                Environment.CurrentDirectory = current;
                Close(form);
            }
        }

        /// <summary>
        /// The .padf entry is taken from the shipped demo project, and its path is typed into the
        /// file dialog. The command is expected to write a project file with the same name and the
        /// project extension beside it, with a single message shown.
        /// </summary>
        [Fact]
        public void FileFixerPacksADataFileIntoAProjectFile()
        {
            var padf = Temp(".padf");
            var form = Start();
            using (var demo = ZipFile.OpenRead(Path.Combine(Constants.CommonMyDocumentFolder, "DemoFiles", "Demo.solrerel")))
                demo.Entries.Single(e => e.FullName.EndsWith(".padf")).ExtractToFile(padf);
            using (var user = new User(padf))
            {
                Click(form, "btnFileFixer_ItemClick");

                Assert.Equal(new[] { "Narejeno" }, user.Said);
            }
            Close(form);
            // This is read only after the window is closed; a non-empty result means the packed
            // project holds data.
            var project = new ListTreeViewData(new ZipFileInfo(new FileInfo(Path.ChangeExtension(padf, ".solrerel"))));
            Assert.NotEmpty(project);
        }
    }
}
