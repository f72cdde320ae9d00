/*
 * Builds report PDFs the way the report selection does, then checks both the wizard data and the
 * file written to disk. Variation packs a template variation into a password-protected zip that
 * holds a second password-protected zip. KettleProReport loads that variation into the plug-in the
 * plug-in manager yields and builds a ReportInfoHolder over one object of an opened test project.
 * Each PDF test first touches ReportCatalogue.IntLayer, puts the plug-ins beside the host and sets
 * the current region. It then works in a fresh temporary folder, which its finally block deletes
 * after releasing the project's zip archive.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Ionic.Zip;
using Manager.AppUtility;
using Manager.Database.GUIDataHelper;
using Ml2Rep;
using PdfSharp.Pdf.IO;
using Reports;
using Reports.Components;
using Reports.Helper;
using WData;
using Xunit;

namespace Manager.Tests.Reports
{
    /// <summary>
    /// A report made as the report selection makes one: the plug-in from the plug-in manager with
    /// its template variation, the wizard data built from the selected appliance of a project,
    /// and the pages saved as one PDF.
    /// </summary>
    public class ReportPdfTests
    {
        /// <summary>
        /// Writes "&lt;name&gt;.mlrep" into the folder and returns its path. The defaults give the
        /// German EETR PRO variation with template id 48, and the machine test passes its own name,
        /// id, language and caption.
        /// </summary>
        private static string Variation(string folder, string name = "EETR_PRO_DEU", int id = 48, string language = "de-DE", string caption = "EETR PRO")
        {
            var path = Path.Combine(folder, name + ".mlrep");
            // The inner archive is built in memory so that its bytes can become a single entry of
            // the outer archive.
            using (var inner = new MemoryStream())
            {
                using (var zip = new ZipFile())
                {
                    // Each layer gets its own password: CConst.ZipPass for the inner entries and
                    // CConst.ZipPassRoot for the outer one.
                    zip.Password = CConst.ZipPass;
                    // MetaData.xml carries the template enum id and the language, and
                    // TemplateNameData.xml carries the caption shown for the variation.
                    zip.AddEntry("MetaData.xml", $"<MetaData><TemplateEnumId>{id}</TemplateEnumId><Language>{language}</Language></MetaData>", Encoding.UTF8);
                    zip.AddEntry("TemplateNameData.xml", $"<TemplateNameData><TemplateName>{caption}</TemplateName></TemplateNameData>", Encoding.UTF8);
                    // The inner archive must be saved into the memory stream before
                    // inner.ToArray() reads it, or the outer entry would hold no archive.
                    zip.Save(inner);
                }
                using (var zip = new ZipFile())
                {
                    zip.Password = CConst.ZipPassRoot;
                    // The outer entry is named after the variation without its extension and holds
                    // the whole inner zip as bytes.
                    zip.AddEntry(name, inner.ToArray());
                    zip.Save(path);
                }
            }
            return path;
        }

        /// <summary>
        /// The EETR PRO DEU report of the test project's kettle, over the variation made in the folder.
        /// </summary>
        private static ReportInfoHolder KettleProReport(string folder, ListTreeViewData project)
        {
            // Single throws unless exactly one plug-in has this certificate name, so a missing or
            // duplicated plug-in fails the test here.
            var plugin = new ReportPluginManager().ReportPlugins.Single(p => p.CertificateName == "EETR_PRO_DEU");
            var variation = Variation(folder);
            using (var stream = File.OpenRead(variation))
            using (var template = new CMlRepProjectExtractor().GetResult(stream))
            {
                // MlReport is built while the file stream and the extracted template are still
                // open, and IReport links the report back to its plug-in.
                plugin.MlReport = new MlReport(template, variation) { IReport = plugin };
            }
            // The Kettle object is the only selection; the holder also gets the project turned
            // into a tree, the flat project itself and the plug-in.
            return new ReportInfoHolder(new[] { project.Single(x => x.Name == "Kettle") }, RecursiveTreeViewData.FlatObjectsToRecursiveObjects(project, true), project, plugin);
        }

        [Fact]
        public void ProReportOfAnApplianceIsSavedAsPdf()
        {
            _ = ReportCatalogue.IntLayer;
            ReportCatalogue.PluginsBesideHost();
            Constants.CurrentRegion = new global::InterLayer.BaseClasses.Regions.SimpleRegion(1, 1);
            // A folder named by a new GUID keeps repeated or parallel runs from sharing files.
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // Declared outside the try so the finally block can release the archive; the
            // null-conditional calls cover an Open that threw.
            ListTreeViewData project = null;
            try
            {
                // With no XML given, TestProject.Open uses its default project, which holds the
                // Kettle object this test selects.
                project = TestProject.Open(folder);

                var holder = KettleProReport(folder, project);
                // The PDF is written into the folder under the selected object's name, which is
                // why the file "Kettle" is opened below.
                PdfCreator.SaveToPDF(folder, holder);

                // One selected object gives exactly one wizard structure object; its data is cast
                // to the PAT class to reach the Measurements table.
                var measurements = ((WizardObjectDataClassPAT)holder.WizardData.WizardStructureObjectList.Single().WizardObjectData).ApplianceList.Tables["Measurements"];
                var row = measurements.Rows.Cast<DataRow>().Single();
                // The single measurement row carries its name, overall status, comment and row
                // type as text.
                Assert.Equal(new[] { "R low", "Pass", "After repair", "Measurement" }, new[] { row["Name"], row["StatusAll"], row["Comment"], row["RowType"] });
                Assert.Equal("a1", row["applianceid"]);
                Assert.Equal(new[] { "EETR_PRO_1", "EETR_PRO_2" }, holder.Pages.Select(p => p.CertificatePageType.Name));
                using (var pdf = PdfReader.Open(Path.Combine(folder, "Kettle"), PdfDocumentOpenMode.Import))
                {
                    // At least two pages are required, matching the two page types; the message
                    // shows the actual count on failure.
                    Assert.True(pdf.PageCount >= 2, pdf.PageCount.ToString());
                }
            }
            finally
            {
                project?.FileArchiveInfo?.ZipArchive?.Dispose();
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void MachineReportOfAMachineIsSavedAsPdf()
        {
            _ = ReportCatalogue.IntLayer;
            ReportCatalogue.PluginsBesideHost();
            Constants.CurrentRegion = new global::InterLayer.BaseClasses.Regions.SimpleRegion(1, 1);
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            ListTreeViewData project = null;
            try
            {
                // A workshop holds a lathe, which holds a spindle motor carrying one measurement
                // with a result value and a measured parameter value.
                project = TestProject.Open(folder,
                    "<Data>" +
                    "<SO Id=\"s1\"><OID>0</OID><N>Workshop</N><PID>-1</PID></SO>" +
                    "<SO Id=\"l1\"><OID>109</OID><N>Lathe</N><PID>s1</PID></SO>" +
                    "<SO Id=\"p1\"><OID>111</OID><N>Spindle motor</N><PID>l1</PID><Ms>" +
                    "<M Id=\"m1\"><MID>12</MID><S>1</S><C>After repair</C><Rs><R Id=\"1\"><V>0.12 Ohm</V></R></Rs><MPs><MP Id=\"2\"><V>10 A</V></MP></MPs></M>" +
                    "</Ms></SO>" +
                    "</Data>");
                // Here the plug-in is found by its certificate definition name rather than by
                // certificate name.
                var plugin = new ReportPluginManager().ReportPlugins.Single(p => p.CertificateDefinition.Name == "MACHINE");
                var variation = Variation(folder, "MACHINE_ENG", 53, "en-GB", "MACHINE");
                using (var stream = File.OpenRead(variation))
                using (var template = new CMlRepProjectExtractor().GetResult(stream))
                {
                    plugin.MlReport = new MlReport(template, variation) { IReport = plugin };
                }
                var lathe = project.Single(x => x.Name == "Lathe");

                // Only the lathe is selected, although the measurement sits on its child, the
                // spindle motor.
                var holder = new ReportInfoHolder(new[] { lathe }, RecursiveTreeViewData.FlatObjectsToRecursiveObjects(project, true), project, plugin);
                PdfCreator.SaveToPDF(folder, holder);

                var row = ((WizardObjectDataClassPAT)holder.WizardData.WizardStructureObjectList.Single().WizardObjectData).ApplianceList.Tables["Measurements"].Rows.Cast<DataRow>().Single();
                // The row is filed under the lathe's id "l1", and its name, checked next, includes
                // the child's name.
                Assert.Equal(new[] { "l1", "Pass", "After repair" }, new[] { row["applianceid"], row["StatusAll"], row["Comment"] });
                Assert.Contains("Spindle motor", (string)row["Name"]);
                Assert.Equal(new[] { "MACHINE_1", "MACHINE_2", "MACHINE_3" }, holder.Pages.Select(p => p.CertificatePageType.Name));
                // The machine report has three page types, so the PDF named after the lathe needs
                // at least three pages.
                using (var pdf = PdfReader.Open(Path.Combine(folder, "Lathe"), PdfDocumentOpenMode.Import))
                {
                    Assert.True(pdf.PageCount >= 3, pdf.PageCount.ToString());
                }
            }
            finally
            {
                project?.FileArchiveInfo?.ZipArchive?.Dispose();
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// A page whose variation holds no image for it is shown without a background.
        /// </summary>
        [Fact]
        public void PageWithoutItsImageInTheVariationIsShown()
        {
            _ = ReportCatalogue.IntLayer;
            ReportCatalogue.PluginsBesideHost();
            Constants.CurrentRegion = new global::InterLayer.BaseClasses.Regions.SimpleRegion(1, 1);
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            ListTreeViewData project = null;
            try
            {
                project = TestProject.Open(folder);
                // Only the first page info of the Kettle report is used; the variation built by
                // Variation holds no image entries.
                var pageInfo = KettleProReport(folder, project).Pages.First();

                // The page type is created by reflection with its page info as the constructor
                // argument, just as the type list names it.
                using (var page = (CertificatePage)Activator.CreateInstance(pageInfo.CertificatePageType, pageInfo))
                {
                    // Filling the page controls is the step that would set a background, so the
                    // null check below runs after it.
                    page.FillAndModifyPageControls();

                    Assert.Null(page.BackgroundImage);
                }
            }
            finally
            {
                project?.FileArchiveInfo?.ZipArchive?.Dispose();
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Undo of an edit in a page's rich text puts back the text it had before the edit.
        /// </summary>
        [Fact]
        public void RichTextEditOnAPageIsUndone()
        {
            using (var page = new CertificatePage())
            using (var edit = new DevExpress.XtraRichEdit.RichEditControl())
            {
                // The page's handler is wired to the editor so that each text change is recorded
                // in the page's UserActionManager, which the Undo below uses.
                edit.RtfTextChanged += page.OnRtfTextChanged;
                edit.Text = "first";
                edit.Text = "second";

                // Undo reverts only the latest change, so "second" goes back to "first".
                page.UserActionManager.Undo();

                Assert.Equal("first", edit.Text);
            }
        }

        /// <summary>
        /// A date picked on a report page is kept, when the field is left, in the project's date
        /// format, so the page shows it again and the PDF prints it.
        /// </summary>
        [Fact]
        public void DatePickedOnAPageIsKeptWhenTheFieldIsLeft()
        {
            // The stored value is day-first text with a time, with id 7.
            var stored = new StoredData(7, "14.12.2026 00:00:00");
            using (var edit = new DevExpress.XtraEditors.DateEdit())
            {
                // setEditValue parses the stored text into the DateEdit; the assert checks the day
                // and month were not swapped.
                ReportUtils.setEditValue(null, stored, edit, null);
                Assert.Equal(new DateTime(2026, 12, 14), edit.EditValue);
                edit.EditValue = new DateTime(2026, 12, 15);
                // OnLeave is protected, so it is invoked by reflection to act as the field losing
                // focus, which writes the date back into the stored value.
                typeof(System.Windows.Forms.Control).GetMethod("OnLeave", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(edit, new object[] { EventArgs.Empty });
            }
            Assert.Equal("15.12.2026 00:00:00", stored.Value);
        }
    }
}
