using System;
using System.IO;
using System.Linq;
using Manager.AppUtility;
using Manager.Database.GUIDataHelper;
using Manager.Tests.InterLayer;
using Xunit;

namespace Manager.Tests.ProjectData
{
    public class ProjectFileTests
    {
        [Fact]
        public void ProjectSavedAndOpenedAgainKeepsItsItems()
        {
            Assert.NotNull(Catalogues.IntLayer);
            var demo = Directory.GetFiles(Path.Combine(Constants.CommonMyDocumentFolder, "DemoFiles"))
                .Single(x => x.EndsWith(Constants.ZIP_FILE_EXTENSION));
            var copy = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + Constants.ZIP_FILE_EXTENSION);
            try
            {
                var list = new ListTreeViewData(new ZipFileInfo(new FileInfo(demo)));
                list.SaveAs(copy);
                list.FileArchiveInfo.ZipArchive.Dispose();
                var reopened = new ListTreeViewData(new ZipFileInfo(new FileInfo(copy)));
                reopened.FileArchiveInfo.ZipArchive.Dispose();

                Assert.NotEmpty(list);
                Assert.Equal(list.Select(x => x.Id), reopened.Select(x => x.Id));
            }
            finally
            {
                File.Delete(copy);
            }
        }
    }
}
