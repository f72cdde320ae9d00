/*
 * Drives the main window's Export popup and the export filter form as a user would, calling their
 * private handlers through reflection and checking what each produces. Each test starts a window
 * with Start, opens a copied demo project or a TestProject built from inline XML, and closes the
 * window at the end. A User made with the target path is in place while a handler runs, and its
 * Said list holds the messages shown. Timers poll the open forms, so a filter opened inside a
 * handler call is read and closed before that call returns.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using CommonControls.Forms;
using DevExpress.XtraBars;
using Export;
using InterLayer.BaseClasses.Regions;
using Manager.AppUtility;
using Manager.Database.GUIDataHelper;
using ResourceDealer.Properties;
using Xunit;

namespace Manager.Tests.ImportExport
{
    /// <summary>
    /// The main window's Export menu over the active project.
    /// </summary>
    public class ExportTests : MainWindow
    {
        [Fact]
        public void ExportMenuOpensOnlyOverAProject()
        {
            var form = Start();
            // With no project open, ShowPopup must leave the menu hidden.
            var menu = Field<PopupMenu>(form, "pmExport");
            menu.ShowPopup(System.Drawing.Point.Empty);
            Assert.False(menu.Visible);

            form.OpenDatabase(CopyDemoFile(), false);
            menu.ShowPopup(System.Drawing.Point.Empty);
            Assert.True(menu.Visible);
            // Item names are compared in link order, so adding, removing or reordering an Export
            // item changes this assertion.
            Assert.Equal(new[] { "bbiExportToExcel", "bbiExportToXML", "btnProExport" }, menu.ItemLinks.Select(l => l.Item.Name));
            menu.HidePopup();
            Close(form);
        }

        /// <summary>
        /// The plug-ins lie in ExportDlls beside the program; the test runner starts from its own
        /// folder, where there are none, so each export says it can't export.
        /// </summary>
        [Theory]
        [InlineData("bbiExportToExcel_ItemClick")]
        [InlineData("bbiExportToXML_ItemClick")]
        public void ExportWithNoPluginBesideTheProgramIsReported(string handler)
        {
            // The XML handler gets this .xlsx target too, since the test only checks that nothing
            // is written to it.
            var target = Temp(".xlsx");
            var form = Start();
            form.OpenDatabase(CopyDemoFile(), false);
            using (var user = new User(target))
            {
                Click(form, handler);

                // WaitFor gives the handler time to report instead of reading Said at once;
                // exactly one message, ExportError, is expected.
                Assert.True(User.WaitFor(() => user.Said.Count > 0));
                Assert.Equal(new[] { ErrorMessages.ExportError }, user.Said);
                Assert.False(File.Exists(target));
            }
            Close(form);
        }

        /// <summary>
        /// A Pro Export command opens the export filter over the project with its own kind of
        /// export: the structured object export offers the structure alone.
        /// </summary>
        [Fact]
        public void ProExportOpensTheExportFilterOfItsKind()
        {
            var folder = Directory.CreateDirectory(Temp("")).FullName;
            var form = Start();
            // A site holding an object with one measurement; the assertions below expect the two
            // structure objects captioned Installation and Machine.
            form.AddNewMDIAndOpen(Manager.Tests.Reports.TestProject.Open(folder,
                "<Data><SO Id=\"s1\"><OID>0</OID><N>Workshop</N><PID>-1</PID></SO>" +
                "<SO Id=\"a1\"><OID>109</OID><N>Press</N><PID>s1</PID><Ms><M Id=\"m1\"><MID>12</MID><S>1</S></M></Ms></SO></Data>"));
            ExportFilterForm.ExportFilterModel model = null;
            string[] pages = null, columns = null;
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    // Ticks before the filter is visible return at once; SingleOrDefault throws if
                    // two visible filters are open.
                    var filter = System.Windows.Forms.Application.OpenForms.OfType<ExportFilterForm>().SingleOrDefault(f => f.Visible);
                    if (filter == null)
                        return;
                    model = (ExportFilterForm.ExportFilterModel)typeof(ExportFilterForm).GetField("m_Model", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(filter);
                    // Only visible tab pages are collected, so a Structure export is expected to
                    // show tabStructureObjects alone.
                    pages = typeof(ExportFilterForm).GetField("FileterTabControl", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(filter) is DevExpress.XtraTab.XtraTabControl tabs
                        ? tabs.TabPages.Where(p => p.PageVisible).Select(p => p.Name).ToArray() : null;
                    // A checked parameter becomes a column of the export.
                    var tree = (DevExpress.XtraTreeList.TreeList)typeof(ExportFilterForm).GetField("treeListStructureObjects", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(filter);
                    // Checks the first parameter node (ObjectType P), so its caption should appear
                    // among the grid columns read next.
                    tree.FindNodeByKeyID(model.DataSourceSO.First(n => n.ObjectType == "P").Id).Checked = true;
                    columns = ((DevExpress.XtraGrid.Views.Grid.GridView)typeof(ExportFilterForm).GetField("gridView1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(filter)).Columns.Select(c => c.Caption).ToArray();
                    // Closing the filter lets the handler call return; the timer is disposed only
                    // after Click has returned.
                    filter.Close();
                };
                timer.Start();
                Click(form, "btnStructuredObjectExport_ItemClick");
            }
            Close(form);

            // These values were captured inside the tick; if the filter never became visible,
            // model stays null and this line throws.
            Assert.Equal(ExportType.Structure, model.ExportType);
            Assert.Equal(new[] { "tabStructureObjects" }, pages);
            Assert.Equal(new[] { "Installation", "Machine" }, model.DataSourceSO.Where(n => n.ObjectType == "SO").Select(n => n.Caption));
            Assert.Contains(model.DataSourceSO.First(n => n.ObjectType == "P").Caption, columns);
        }

        /// <summary>
        /// The export filter reads the structure objects above each measurement and leaves the
        /// project's records as they were: their XML, which Save writes, and their owners.
        /// </summary>
        [Fact]
        public void ProExportLeavesTheProjectAsItWas()
        {
            var form = Start();
            var list = Manager.Tests.Reports.TestProject.Open(Directory.CreateDirectory(Temp("")).FullName);
            form.AddNewMDIAndOpen(list);
            // Snapshot of each record's XML text and owner id, compared again after the export.
            var before = list.Select(x => (x.Element?.ToString(), x.DataOwner?.Id)).ToList();
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                // Closes the filter as soon as it is visible, so the records are checked against
                // what opening the filter did to them.
                timer.Tick += (s, e) => System.Windows.Forms.Application.OpenForms.OfType<ExportFilterForm>().SingleOrDefault(f => f.Visible)?.Close();
                timer.Start();
                Click(form, "btnCompleteExport_ItemClick");
            }

            Assert.Equal(before, list.Select(x => (x.Element?.ToString(), x.DataOwner?.Id)));
            Close(form);
        }

        /// <summary>
        /// The export filter's To Excel writes a workbook holding the columns of the result and the
        /// structure parameter checked in the filter; the parameter is the nearest object's.
        /// </summary>
        [Fact]
        public void ExportFilterWritesTheCheckedResultToAWorkbook()
        {
            var target = Temp(".xlsx");
            var form = Start();
            var list = Manager.Tests.Reports.TestProject.Open(Directory.CreateDirectory(Temp("")).FullName,
                "<Data><SO Id=\"s1\"><OID>0</OID><N>Workshop</N><PID>-1</PID><Ps><P Id=\"12\"><V>Level 0</V></P></Ps></SO>" +
                "<SO Id=\"a1\"><OID>109</OID><N>Press</N><PID>s1</PID><Ps><P Id=\"12\"><V>bench 2</V></P></Ps><Ms><M Id=\"m1\"><MID>12</MID><S>1</S><Rs><R Id=\"1\"><V>0.12 Ohm</V></R></Rs></M></Ms></SO></Data>");
            // The filter is built directly over the list as a Complete export, without going
            // through the main window's menu.
            using (var filter = new ExportFilterForm(new ExportFilterForm.ExportFilterModel(list) { ExportType = ExportType.Complete }))
            {
                filter.Show();
                var model = Field<ExportFilterForm.ExportFilterModel>(filter, "m_Model");
                var tree = Field<DevExpress.XtraTreeList.TreeList>(filter, "treeListMeasurements");
                // R PE in the measurements tree and Location in the structure tree are checked,
                // giving the two columns read back from the workbook.
                tree.FindNodeByKeyID(model.DataSourceMeasurements.First(n => n.Caption == "R PE").Id).Checked = true;
                Field<DevExpress.XtraTreeList.TreeList>(filter, "treeListStructureObjects").FindNodeByKeyID(model.DataSourceSO.First(n => n.Caption == "Location").Id).Checked = true;
                using (new User(target))
                    typeof(ExportFilterForm).GetMethod("btnToExcell_ItemClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(filter, new object[] { null, null });
            }
            Close(form);
            list.FileArchiveInfo.ZipArchive?.Dispose();
            using (var book = new NPOI.XSSF.UserModel.XSSFWorkbook(target))
            {
                var sheet = book.GetSheetAt(0);
                // Each cell is read as a string, so every cell in the sheet must hold text; row 0
                // holds the column captions.
                var rows = Enumerable.Range(0, sheet.PhysicalNumberOfRows).Select(i => sheet.GetRow(i).Cells.Select(c => c.StringCellValue).ToList()).ToList();
                var column = rows[0].IndexOf("R PE");
                // The measurement's row is found by its R low cell; its Location must be bench 2
                // from Press, not Level 0 from Workshop above it.
                var row = rows.Single(r => r.Contains("R low"));
                Assert.Equal("0.12 Ohm", row[column]);
                Assert.Equal("bench 2", row[rows[0].IndexOf("Location")]);
            }
        }

        /// <summary>
        /// Select all on the structure objects tab makes every parameter a column, as checking each
        /// by hand does.
        /// </summary>
        [Fact]
        public void SelectAllAddsTheStructureColumns()
        {
            var form = Start();
            var list = Manager.Tests.Reports.TestProject.Open(Directory.CreateDirectory(Temp("")).FullName,
                "<Data><SO Id=\"s1\"><OID>0</OID><N>Workshop</N><PID>-1</PID></SO><SO Id=\"a1\"><OID>109</OID><N>Press</N><PID>s1</PID></SO></Data>");
            using (var filter = new ExportFilterForm(new ExportFilterForm.ExportFilterModel(list) { ExportType = ExportType.Structure }))
            {
                filter.Show();
                typeof(ExportFilterForm).GetMethod("btnSelectAll_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(filter, new object[] { null, EventArgs.Empty });
                var parameters = Field<ExportFilterForm.ExportFilterModel>(filter, "m_Model").DataSourceSO.Where(n => n.ObjectType == "P").Select(n => n.Caption);
                // Keeps the next check from passing on an empty parameter list.
                Assert.NotEmpty(parameters);
                // Except leaves the parameter captions that no grid column has; empty means each
                // parameter became a column.
                Assert.Empty(parameters.Except(Field<DevExpress.XtraGrid.Views.Grid.GridView>(filter, "gridView1").Columns.Select(c => c.Caption)));
            }
            Close(form);
            list.FileArchiveInfo.ZipArchive?.Dispose();
        }

        [Fact]
        public void XmlExportWritesTheProjectsMeasurements()
        {
            // The plug-in is loaded from ExportDlls beside the assembly that holds ExportPlugin,
            // and its single IExporter type is instantiated.
            var folder = Path.GetDirectoryName(new Uri(typeof(ExportPlugin).Assembly.CodeBase).LocalPath);
            var plugin = Assembly.LoadFrom(Path.Combine(folder, "ExportDlls", "ExportBasicExport.dll"));
            var exporter = (IExporter)Activator.CreateInstance(plugin.GetTypes().Single(t => t.GetInterface(nameof(IExporter)) != null));
            var target = Temp(".xml");
            var form = Start();
            var project = Manager.Tests.Reports.ExportPluginTests.Project();
            project.Header = new Header(new SimpleRegion(2000, 1));
            form.AddNewMDIAndOpen(project);
            using (new User(target))
                typeof(MainForm).GetMethod("ExportToXml", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { exporter });
            Close(form);
            var written = new DataSet();
            written.ReadXml(target);
            // The written file is read back as a DataSet; its Measurements table must hold one
            // row, whose R_R_PE column is 0.12 Ohm.
            Assert.Equal("0.12 Ohm", written.Tables["Measurements"].Rows.Cast<DataRow>().Single()["R_R_PE"]);
        }
    }
}
