/*
 * Covers how cloud objects become tree items and how downloaded users merge into a project.
 * FileSystemFactory.Create maps a cloud file or project to a typed item and returns null for
 * anything else. The file item exposes its location through ICloudFileInfo. Users are compared by
 * UserDataComparer, so Except keeps only the downloaded users whose GUID the project lacks.
 */
using System.Linq;
using System.Xml.Linq;
using Common;
using Ion.Cloud.Service.Models;
using Manager.Database.FileSystemItem;
using Manager.Database.GUIDataHelper;
using Xunit;

namespace Manager.Tests.ProjectData
{
    public class CloudTreeAndUsersTests
    {
        [Fact]
        public void CloudFileBecomesATreeItemThatOpensAsAProjectFile()
        {
            // The path "/site/a.solrerel" must split into folder "/site/" and the file name, and
            // the second argument becomes the project name.
            var item = FileSystemFactory.Create(new IonFile("PRJ", "c1", "/site/a.solrerel", "a.solrerel", "h", null, null, 10, 1), "Site");

            var file = Assert.IsType<CloudFileItem>(item);
            Assert.Equal(FileSystemItemType.File, file.ItemType);
            Assert.Equal("c1", file.Id);
            ICloudFileInfo info = file;
            Assert.Equal("/site/", info.FolderName);
            Assert.Equal("a.solrerel", info.FileName);
            Assert.Equal("PRJ", info.ProjectKey);
            Assert.Equal("Site", info.ProjectName);
        }

        [Fact]
        public void CloudProjectIsATreeItemAndOtherObjectsAreNot()
        {
            var project = FileSystemFactory.Create(new IonProject("PRJ", "p1", "Site"));

            Assert.Equal(FileSystemItemType.Project, project.ItemType);
            Assert.Equal("Site", project.ProjectName);
            // A plain string and null both fall outside the cloud types and must yield null rather
            // than an exception.
            Assert.Null(FileSystemFactory.Create("a.solrerel"));
            Assert.Null(FileSystemFactory.Create(null));
        }

        [Fact]
        public void MergedUsersCountOnceByGuidEvenWhenRenamed()
        {
            UserData User(string guid, string name) =>
                new UserData(new XElement("U", new XElement("UGuId", guid), new XElement("N", name)));
            var inProject = new[] { User("g1", "Ana"), User("g2", "Bor") };
            // g1 comes back under a new name and g3 is new; with the comparer going by GUID, only
            // g3 counts as added.
            var downloaded = new[] { User("g1", "Ana Novak"), User("g3", "Cene") };

            var added = downloaded.Except(inProject, new UserDataComparer()).ToList();

            Assert.Equal("g3", Assert.Single(added).GuId);
            // ToXML must give back exactly the GUID and name elements the user was built from, in
            // that order.
            Assert.Equal("<U><UGuId>g3</UGuId><N>Cene</N></U>", added[0].ToXML().ToString(SaveOptions.DisableFormatting));
        }
    }
}
