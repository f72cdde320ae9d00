/*
 * Covers the export filter in two ways. The model test reads the demo project zip, copies its
 * first object and checks that the structure object tree offers the SO kind once. The form test
 * opens a test project in a fresh temp folder and shows the form for measured values. It reaches
 * the private tree and grid view by reflection, then checks and unchecks one result node while
 * watching the grid columns and the preview.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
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
            // Touching the catalogue loads it before any list is read.
            Assert.NotNull(Catalogues.IntLayer);
            // Single fails the test unless the demo folder holds exactly one zip.
            var demo = Directory.GetFiles(Path.Combine(Constants.CommonMyDocumentFolder, "DemoFiles"))
                .Single(x => x.EndsWith(Constants.ZIP_FILE_EXTENSION));
            var list = new ListTreeViewData(new ZipFileInfo(new FileInfo(demo)));
            // The archive is closed as soon as the list is read; the rest of the test works on the
            // loaded list.
            list.FileArchiveInfo.ZipArchive.Dispose();
            // The parameters offered under each object are those of the current region.
            Constants.CurrentRegion = list.Header.DatabaseRegion;
            // A second object of the same kind, below the first.
            list.Add(new XElement(list[0].Element), list[0], true);

            var model = new ExportFilterForm.ExportFilterModel(list) { ExportType = ExportType.Structure };

            // Two selected objects: the original and its copy.
            Assert.Equal(2, model.Selection.Count());
            // Despite the two objects of kind SO, the tree holds one node for that kind, at the
            // root with ParentId -1.
            var node = Assert.Single(model.DataSourceSO, n => n.ObjectType == "SO");
            Assert.Equal("Installation", node.Caption);
            Assert.Equal("-1", node.ParentId);
        }

        /// <summary>
        /// A measured values export of the workshop: checking the R low result puts its column at the
        /// filter's place for results (after the four leading columns); unchecking it while the preview
        /// is scrolled to its last column leaves a preview that still draws.
        /// </summary>
        [Fact]
        public void AResultColumnComesInAtItsPlaceAndGoesWhileThePreviewIsScrolled()
        {
            // A new folder per run, deleted in the finally block even if the test fails.
            var folder = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var list = Reports.TestProject.Open(folder);
            Constants.CurrentRegion = list.Header.DatabaseRegion;
            try
            {
                using (var form = new ExportFilterForm(new ExportFilterForm.ExportFilterModel(list) { ExportType = ExportType.MeasuredValues }))
                {
                    form.Show();
                    // Both fields are private and looked up by name, so renaming them in the form
                    // breaks this test.
                    var tree = (DevExpress.XtraTreeList.TreeList)typeof(ExportFilterForm).GetField("treeListMeasurements", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                    var view = (DevExpress.XtraGrid.Views.Grid.GridView)typeof(ExportFilterForm).GetField("gridView1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                    // The ParentNode?.ParentNode check skips R nodes in the top two levels and
                    // takes one lying at least two levels down.
                    var result = tree.FindNode(n => ((StructureObjectNode)tree.GetDataRecordByNode(n)).ObjectType == "R" && n.ParentNode?.ParentNode != null);
                    result.Checked = true;
                    // VisibleIndex 4 puts the column right after the four leading columns (0 to
                    // 3).
                    Assert.Equal(4, view.Columns.Single(c => c.Tag as string == "R1").VisibleIndex);

                    var preview = view.GridControl.Controls.OfType<DataGridView>().Single();
                    // Moves to the last column, so the column removed next may be the one the
                    // current cell sits in.
                    preview.CurrentCell = preview.Rows[0].Cells[preview.ColumnCount - 1];
                    Application.DoEvents();
                    result.Checked = false;
                    Assert.DoesNotContain(view.Columns, c => c.Tag as string == "R1");
                    // DrawToBitmap makes the preview paint, so an error in drawing after the
                    // removal fails here.
                    using (var picture = new Bitmap(preview.Width, preview.Height))
                        preview.DrawToBitmap(picture, new Rectangle(0, 0, preview.Width, preview.Height));
                }
            }
            finally
            {
                // The archive may be null, hence the ?. before Dispose.
                list.FileArchiveInfo.ZipArchive?.Dispose();
                Directory.Delete(folder, true);
            }
        }
    }
}
