using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using Manager.AppUtility;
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
        [Fact]
        public void ImportedUsrxListsComeBackInTheNextExport()
        {
            var names = new[] { "GenericValues.xml", "Lists.xml", "StructureNames.xml" };
            var stored = names.Select(n => Path.Combine(Constants.ApplicationDataFolder, n)).ToArray();
            var kept = stored.Select(p => File.Exists(p) ? File.ReadAllText(p) : null).ToArray();
            string imported = Temp(".usrx"), exported = Temp(".usrx");
            using (var archive = ZipFile.Open(imported, ZipArchiveMode.Create))
            using (var writer = new StreamWriter(archive.CreateEntry("Lists.xml").Open()))
                writer.Write("<Lists><P Id=\"7\" Culture=\"en\"><V>Ladder</V><V>Stool</V></P></Lists>");
            var form = Start();
            try
            {
                using (new User(imported, exported))
                {
                    Click(form, "btnImportUsrx_ItemClick");
                    Assert.Equal(new[] { "Ladder", "Stool" }, CLists.Parameters.Single(p => p.ParameterId == 7).Values.Select(v => v.SValue));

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
                for (int i = 0; i < names.Length; i++)
                {
                    if (kept[i] == null)
                        File.Delete(stored[i]);
                    else
                        File.WriteAllText(stored[i], kept[i]);
                }
                AffiliationObjectCollection.ResetAffiliationObjects();
                CLists.ResetCLists();
                CStructureNames.ResetStructureNames();
                Close(form);
            }
        }

        [Fact]
        public void StructureDefinitionsAreListedWithTheirParameterIds()
        {
            var folder = Directory.CreateDirectory(Temp("")).FullName;
            var current = Environment.CurrentDirectory;
            var form = Start();
            try
            {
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
            var project = new ListTreeViewData(new ZipFileInfo(new FileInfo(Path.ChangeExtension(padf, ".solrerel"))));
            Assert.NotEmpty(project);
        }
    }
}
