using System.IO;
using System.Linq;
using System.Xml.Linq;
using CommonControls.Forms;
using Manager.AppUtility;
using Manager.Database.GUIDataHelper;
using Manager.Tests.InterLayer;
using Xunit;

namespace Manager.Tests.CommonControls
{
    public class ExportFilterTests
    {
        [Fact]
        public void TheFilterOffersEachKindOfStructureObjectOnce()
        {
            Assert.NotNull(Catalogues.IntLayer);
            var demo = Directory.GetFiles(Path.Combine(Constants.CommonMyDocumentFolder, "DemoFiles"))
                .Single(x => x.EndsWith(Constants.ZIP_FILE_EXTENSION));
            var list = new ListTreeViewData(new ZipFileInfo(new FileInfo(demo)));
            list.FileArchiveInfo.ZipArchive.Dispose();
            // The parameters offered under each object are those of the current region.
            Constants.CurrentRegion = list.Header.DatabaseRegion;
            // A second object of the same kind, below the first.
            list.Add(new XElement(list[0].Element), list[0], true);

            var model = new ExportFilterForm.ExportFilterModel(list) { ExportType = ExportType.Structure };

            Assert.Equal(2, model.Selection.Count());
            var node = Assert.Single(model.DataSourceSO, n => n.ObjectType == "SO");
            Assert.Equal("Installation", node.Caption);
            Assert.Equal("-1", node.ParentId);
        }
    }
}
