using System.IO;
using System.Linq;
using System.Xml.Linq;
using Manager.AppUtility;
using Manager.Database.AffiliationFromFile;
using Manager.Database.Reports;
using Manager.Database.StructureDefinition.Parameters;
using Manager.Tests.InterLayer;
using Xunit;

namespace Manager.Tests.ProjectData
{
    public class LocalStoreTests
    {
        [Fact]
        public void LastUsedReportsAreReadAndWrittenBack()
        {
            // The user's own file is moved aside and restored in finally, so the test can write
            // its own content.
            var path = Path.Combine(Constants.ApplicationDataFolder, LastUsedReportManager.MlReportsAccesoriesFile);
            var backup = path + ".testbackup";
            Directory.CreateDirectory(Constants.ApplicationDataFolder);
            if (File.Exists(path))
                File.Move(path, backup);
            try
            {
                File.WriteAllText(path, "<Data><LastUsedReports><LastUsedReport Id=\"43\">PAT_ENG</LastUsedReport></LastUsedReports></Data>");

                var report = Assert.Single(LastUsedReportManager.LastUsedReports);
                Assert.Equal(43, report.Id);
                Assert.Equal("PAT_ENG", report.ReportName);

                LastUsedReportManager.LastUsedReports.Add(new LastUsedReport(new XElement("LastUsedReport", new XAttribute("Id", 44), "MACHINE_ENG")));
                LastUsedReportManager.SaveToXml();

                // The file is read back with the same constructor, and the added report follows
                // the existing one.
                var saved = XDocument.Load(path).Root.Element("LastUsedReports").Elements().Select(x => new LastUsedReport(x)).ToList();
                Assert.Equal(new[] { 43, 44 }, saved.Select(x => x.Id));
                Assert.Equal("MACHINE_ENG", saved[1].ReportName);
            }
            finally
            {
                File.Delete(path);
                if (File.Exists(backup))
                    File.Move(backup, path);
            }
        }

        [Fact]
        public void ContactListIsSavedAndReadBackAfterAReset()
        {
            Assert.NotNull(Catalogues.IntLayer);
            var path = Path.Combine(Constants.ApplicationDataFolder, "GenericValues.xml");
            var backup = path + ".testbackup";
            Directory.CreateDirectory(Constants.ApplicationDataFolder);
            if (File.Exists(path))
                File.Move(path, backup);
            object savedList = null;
            // The event's sender is the collection that was saved.
            System.EventHandler saved = (sender, e) => savedList = sender;
            try
            {
                // Reset reads the file again, and with no file present the collection starts
                // clean.
                AffiliationObjectCollection.ResetAffiliationObjects();
                var contacts = AffiliationObjectCollection.AffObjectColl;
                Assert.False(contacts.IsDirty);

                // Parameter 2 must exist in the catalogue's structure parameters.
                contacts.Add(new GenericValueParameter(Catalogues.IntLayer.StructureParameters.GetById(2)));
                Assert.True(contacts.IsDirty);
                AffiliationObjectCollection.AffObjectCollSaved += saved;
                AffiliationObjectCollection.Save(null);

                Assert.False(contacts.IsDirty);
                Assert.Same(contacts, savedList);
                // A second reset reloads from disk, which shows that Save wrote the added contact.
                AffiliationObjectCollection.ResetAffiliationObjects();
                Assert.Equal(new[] { 2 }, AffiliationObjectCollection.AffObjectColl.Select(x => x.ParameterId));
            }
            finally
            {
                // The handler is removed first, because the event is static and would otherwise
                // outlive the test.
                AffiliationObjectCollection.AffObjectCollSaved -= saved;
                AffiliationObjectCollection.ResetAffiliationObjects();
                File.Delete(path);
                if (File.Exists(backup))
                    File.Move(backup, path);
            }
        }

        [Fact]
        public void AContactThatCannotBeReadLeavesTheOthersInTheFile()
        {
            Assert.NotNull(Catalogues.IntLayer);
            var path = Path.Combine(Constants.ApplicationDataFolder, "GenericValues.xml");
            var backup = path + ".testbackup";
            Directory.CreateDirectory(Constants.ApplicationDataFolder);
            if (File.Exists(path))
                File.Move(path, backup);
            try
            {
                var good = new GenericValueParameter(Catalogues.IntLayer.StructureParameters.GetById(2)).ToXML(true);
                // An empty GV element comes before a readable one.
                new XDocument(new XElement("GVDataBase", new XElement("GV"), good)).Save(path);

                AffiliationObjectCollection.ResetAffiliationObjects();
                Assert.Equal(new[] { 2 }, AffiliationObjectCollection.AffObjectColl.Select(x => x.ParameterId));
                // The unreadable entry is skipped in memory but not removed from the file, so both
                // GV elements remain.
                Assert.Equal(2, XDocument.Load(path).Root.Elements("GV").Count());
            }
            finally
            {
                AffiliationObjectCollection.ResetAffiliationObjects();
                File.Delete(path);
                if (File.Exists(backup))
                    File.Move(backup, path);
            }
        }
    }
}
