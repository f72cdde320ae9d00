using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid;
using Manager.AppUtility;
using Manager.Controls.Browser;
using Manager.Database.GUIDataHelper;
using Manager.Helpers;
using Manager.ReportWizard;
using Manager.Tests.MainWindow;
using Manager.Tests.ProjectWindow;
using Reports;
using Reports.Components;
using WData;
using Xunit;

namespace Manager.Tests.Reports
{
    /// <summary>
    /// The report commands of the project window on a workshop with a kettle that passed and a
    /// drill that failed, and a lathe whose spindle motor passed, each with its R low measurement
    /// and comment.
    /// </summary>
    public class ReportJobsTests : ImportExport.MainWindow, IDisposable
    {
        private const string Data =
            "<Data>" +
            "<SO Id=\"s1\"><OID>0</OID><N>Workshop</N><PID>-1</PID></SO>" +
            "<SO Id=\"a1\"><OID>35</OID><N>Kettle</N><PID>s1</PID><Ps><P Id=\"4\"><V>Kettle</V></P><P Id=\"195\"><V>Electric kettle</V></P></Ps><Ms>" +
            "<M Id=\"m1\"><MID>12</MID><S>1</S><C>After repair</C><Rs><R Id=\"1\"><V>0.12 Ohm</V><S>1</S></R></Rs><MPs><MP Id=\"2\"><V>10 A</V></MP></MPs></M>" +
            "</Ms></SO>" +
            "<SO Id=\"a2\"><OID>35</OID><N>Drill</N><PID>s1</PID><Ps><P Id=\"4\"><V>Drill</V></P><P Id=\"195\"><V>Hammer drill</V></P></Ps><Ms>" +
            "<M Id=\"m2\"><MID>12</MID><S>2</S><C>Cable damaged</C><Rs><R Id=\"1\"><V>0.87 Ohm</V><S>2</S></R></Rs><MPs><MP Id=\"2\"><V>10 A</V></MP></MPs></M>" +
            "</Ms></SO>" +
            "<SO Id=\"l1\"><OID>109</OID><N>Lathe</N><PID>s1</PID><Ps><P Id=\"4\"><V>Lathe</V></P></Ps></SO>" +
            "<SO Id=\"p1\"><OID>111</OID><N>Spindle motor</N><PID>l1</PID><Ps><P Id=\"4\"><V>Spindle motor</V></P></Ps><Ms>" +
            "<M Id=\"m3\"><MID>12</MID><S>1</S><C>Checked</C><Rs><R Id=\"1\"><V>0.05 Ohm</V><S>1</S></R></Rs><MPs><MP Id=\"2\"><V>10 A</V></MP></MPs></M>" +
            "</Ms></SO>" +
            "</Data>";

        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private readonly ListTreeViewData list;
        private readonly Form host = new Form { IsMdiContainer = true };
        private readonly BaseBrowser window;
        // The selection lists the variations beside the program (here the test runner).
        private readonly string variations = Path.Combine(Application.StartupPath, "ReportVariations");
        private readonly bool variationsExisted;

        public ReportJobsTests()
        {
            Assert.NotNull(ReportCatalogue.IntLayer);
            ReportCatalogue.PluginsBesideHost();
            variationsExisted = Directory.Exists(variations);
            Directory.CreateDirectory(variations);
            foreach (var file in Directory.GetFiles(Path.Combine(Path.GetDirectoryName(new Uri(typeof(MlReports).Assembly.CodeBase).LocalPath), "ReportVariations")))
                File.Copy(file, Path.Combine(variations, Path.GetFileName(file)), true);
            Constants.CurrentRegion = new global::InterLayer.BaseClasses.Regions.SimpleRegion(1, 1);
            Directory.CreateDirectory(folder);
            list = TestProject.Open(folder, Data);
            window = MyControlHelper.GetTableControl(list);
            window.MdiParent = host;
            host.Show();
            window.Show();
            Focus("s1");
        }

        /// <summary>
        /// Focuses the object's node as a click on it does.
        /// </summary>
        private void Focus(string id)
        {
            window.GetTreeList().FocusedNode = window.GetTreeList().FindNodeByKeyID(id);
            window.treeList1_FocusedNodeChanged(window.GetTreeList().FocusedNode);
            Application.DoEvents();
        }

        public new void Dispose()
        {
            foreach (var wizard in Application.OpenForms.OfType<ReportWizardForm>().ToList())
                wizard.Dispose();
            list.IsDirty = false;
            window.Dispose();
            host.Dispose();
            list.FileArchiveInfo.ZipArchive?.Dispose();
            Directory.Delete(folder, true);
            if (!variationsExisted)
                Directory.Delete(variations, true);
            // The selection saved the settings when it closed.
            base.Dispose();
        }

        private void Click(string handler)
        {
            typeof(BaseBrowser).GetMethod(handler, Private).Invoke(window, new object[] { null, null });
        }

        /// <summary>
        /// Clicks the report's row in the selection, then Create (once: a selection that stays
        /// open is closed).
        /// </summary>
        private static bool Create(MlReportSelection selection, string name)
        {
            var view = (GridView)typeof(MlReportSelection).GetField("gridView1", Private).GetValue(selection);
            var row = Enumerable.Range(0, view.RowCount).First(h => ((ReportPluginGroup)view.GetRow(h)).IReport.CertificateDefinition.Name == name);
            view.FocusedRowHandle = row;
            typeof(MlReportSelection).GetMethod("gridView_RowClick", Private).Invoke(selection, new object[] { view, new RowClickEventArgs(new DXMouseEventArgs(MouseButtons.Left, 1, 0, 0, 0), row) });
            typeof(MlReportSelection).GetMethod("btnCreate_Click", Private).Invoke(selection, new object[] { null, null });
            return true;
        }

        /// <summary>
        /// The wizard that is open now, with its measurement table: name, status and comment of each row.
        /// </summary>
        private static (ReportWizardForm, string[]) Wizard()
        {
            var wizard = Application.OpenForms.OfType<ReportWizardForm>().Single(w => w.Visible);
            var rows = wizard.WizardData.WizardStructureObjectList.SelectMany(o => ((WizardObjectDataClassPAT)o.WizardObjectData).ApplianceList.Tables["Measurements"].Rows.Cast<DataRow>());
            return (wizard, rows.Select(r => $"{r["applianceid"]} {r["StatusAll"]} {r["Comment"]}").OrderBy(r => r).ToArray());
        }

        // Each shipped report, for an object it is offered for, and the lines its PDF holds: the
        // header typed into the wizard, the appliances' types (their Appliance name parameter) and
        // EETR FD's appliance name (its naming parameter, which holds an object's name), or the
        // machine's and its part's names, each measured value on a line of its own with its
        // parameter and its own status, apart from the comment under it, its line breaks drawn as
        // none of the letters; EETR PRO's APPLIANCE ID label apart from the appliance's name beside it.
        // Each tagged control of the wizard's pages finds its wizard parameter (no FillDefVals error).
        [Theory]
        [InlineData("s1", "EETR_PRO", new[] { "a1 Pass After repair", "a2 Fail Cable damaged" }, new[] { "Acme workshop", "TYPE: Electric kettle", "TYPE: Hammer drill", "R PE: 0.12 Ohm Test current: 10 A Pass", "R PE: 0.87 Ohm Test current: 10 A Fail", "After repair", "APPLIANCE", "Kettle", "Drill" })]
        [InlineData("a2", "EETR_FD_Single", new[] { "a2 Fail Cable damaged" }, new[] { "Acme workshop", "NAME: Hammer drill", "Drill", "R PE: 0.87 Ohm Test current: 10 A Fail", "Cable damaged" })]
        [InlineData("l1", "MACHINE", new[] { "l1 Pass Checked" }, new[] { "Acme workshop", "Lathe", "Spindle motor", "R PE: 0.05 Ohm Test current: 10 A Pass", "Checked" })]
        public void CreateReportShowsTheWizardOfTheProjectsMeasurements(string node, string report, string[] measurements, string[] lines)
        {
            Focus(node);
            var created = false;
            // The program's log (set up by its logger) also goes to a list while the wizard opens.
            var config = Manager.Util.MLogger.Logger.Factory.Configuration;
            var log = new NLog.Targets.MemoryTarget("wizard");
            config.AddRuleForAllLevels(log);
            NLog.LogManager.ReconfigExistingLoggers();
            try
            {
                using (new DialogAnswer(form => form is MlReportSelection selection && !created && (created = Create(selection, report))))
                    Click("CreateReport_ItemClick");
            }
            finally
            {
                config.RemoveTarget(log.Name);
                NLog.LogManager.ReconfigExistingLoggers();
            }

            Assert.DoesNotContain(log.Logs, line => line.Contains("FillDefVals"));
            var (wizard, rows) = Wizard();
            Assert.Equal(measurements, rows);
            // The header takes typed text (its field allows custom values); leaving it keeps it.
            var header = (DevExpress.XtraEditors.ComboBoxEdit)wizard.Controls.Find("comboBoxEdit0", true).First();
            Assert.Equal(DevExpress.XtraEditors.Controls.TextEditStyles.Standard, header.Properties.TextEditStyle);
            header.EditValue = "Acme workshop";
            typeof(Control).GetMethod("OnLeave", Private).Invoke(header, new object[] { EventArgs.Empty });
            var pdf = Path.Combine(folder, "report.pdf");
            Assert.False(wizard.SaveToPdf(pdf, false));
            using (var document = UglyToad.PdfPig.PdfDocument.Open(pdf))
            {
                Assert.True(document.NumberOfPages >= 2, document.NumberOfPages.ToString());
                var text = document.GetPages().SelectMany(p => p.GetWords().GroupBy(w => Math.Round(w.BoundingBox.Bottom)).Select(l => string.Join(" ", l.OrderBy(w => w.BoundingBox.Left).Select(w => w.Text)))).ToList();
                Assert.All(lines, line => Assert.Contains(text, l => $" {l} ".Contains($" {line} ")));
                Assert.DoesNotContain(text, l => l.Split(' ').Any(w => w == "a1" || w == "a2" || w == "l1"));
                Assert.DoesNotContain(document.GetPages().SelectMany(p => p.Letters), l => l.Value.Any(c => c == '\uFFFD' || char.IsControl(c)));
            }
        }

        /// <summary>
        /// The appliance table of the workshop report's second page: its test date field and the fields
        /// after it in their group are columns of the test info band.
        /// </summary>
        [Fact]
        public void TheApplianceTableHasTheTestInfoFieldsAsColumns()
        {
            var created = false;
            using (new DialogAnswer(form => form is MlReportSelection selection && !created && (created = Create(selection, "EETR_PRO"))))
                Click("CreateReport_ItemClick");
            var (wizard, _) = Wizard();
            var grid = wizard.Controls.Find("abg_gridControl1", true).OfType<DevExpress.XtraGrid.GridControl>().Single();
            var view = (DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView)grid.MainView;
            Assert.Equal(new[] { "TestDate", "58", "RetestDate", "59", "Comment", "60", "TestSite", "61" }, view.Bands["pnc_TestInfo"].Columns.Select(c => c.FieldName));
        }

        [Fact]
        public void TemplateSavedFromTheEditorMakesAReport()
        {
            var template = Path.Combine(folder, "Workshop.rtmpl");
            var created = false;
            using (new DialogAnswer(form => form is MlReportSelection selection && !created && (created = Create(selection, "EETR_PRO"))))
                Click("CreateReport_ItemClick");
            var (report, _) = Wizard();
            report.SaveTemplate(template);
            report.Dispose();

            // The template editor of the main window opens it; a header field is edited and saved.
            var main = Start();
            try
            {
                using (new DialogAnswerer(template))
                    ((DevExpress.XtraBars.BarButtonItem)typeof(MainForm).GetField("bbiTemplateEditor", Private).GetValue(main)).PerformClick();
                var (editor, _) = Wizard();
                Assert.True(editor.WizardData.IsTemplateEdit);
                var header = editor.Controls.Find("comboBoxEdit0", true).First();
                ((DevExpress.XtraEditors.BaseEdit)header).EditValue = "Acme workshop";
                // The field keeps its value when the user leaves it.
                typeof(Control).GetMethod("OnLeave", Private).Invoke(header, new object[] { EventArgs.Empty });
                editor.SaveTemplate(template);
                editor.Dispose();
            }
            finally
            {
                Close(main);
            }

            using (new DialogAnswerer(template))
                Click("CreateReportFromTemplate_ItemClick");
            var (fromTemplate, rows) = Wizard();
            Assert.Equal(new[] { "a1 Pass After repair", "a2 Fail Cable damaged" }, rows);
            Assert.Equal("Acme workshop", fromTemplate.WizardData.WizardStructureObjectList.First().WizardObjectData.WizardStoredData.GetById(0).Value);
        }
    }
}
