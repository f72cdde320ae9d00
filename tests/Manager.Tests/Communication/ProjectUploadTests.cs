using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using InstrumentStandIn;
using IxvoTro.BaseStructures;
using Manager.AppUtility;
using Manager.Communication;
using Manager.Controls.Browser;
using Manager.Tests.Instruments;
using Xunit;

namespace Manager.Tests.Communication
{
    /// <summary>
    /// The project window's Upload, clicked with a project open in the main window, against the
    /// stand-in as an MI 3325 (made for Germany and the United Kingdom) that speaks IPP 1.7.
    /// </summary>
    public class ProjectUploadTests : ImportExport.MainWindow
    {
        private readonly string path = CopyDemoFile();
        private readonly InstrumentServer instrument;
        private readonly MainForm form;

        public ProjectUploadTests()
        {
            // The window reads the settings file as it starts; the instrument's address comes after.
            form = Start();
            instrument = StandIn.StartAsMi3325();
        }

        public override void Dispose()
        {
            Close(form);
            instrument.Dispose();
            File.Delete(path);
            base.Dispose();
        }

        /// <summary>
        /// A changed project of the instrument's region is saved and its file sent; the user
        /// starts the communication dialog, agrees that the instrument's data is replaced (the
        /// catalogue's MI 3325 is of the old generation) and sees nothing else.
        /// </summary>
        [Fact]
        public void UploadSavesTheOpenProjectAndSendsItsFileToTheInstrument()
        {
            form.OpenDatabase(path, false);
            Application.DoEvents();
            var browser = Assert.IsAssignableFrom<BaseBrowser>(form.ActiveMdiChild);
            browser.DatasourceTv.Header.DatabaseRegion = new StructureInstrument { ProfileCode = "AQAA" }.GetInstrumentChildRegion();
            browser.DatasourceTv.IsDirty = true;
            var seen = new List<string>();
            using (var user = new Timer { Interval = 200 })
            {
                var started = new HashSet<Form>();
                user.Tick += (s, e) =>
                {
                    foreach (var open in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        if (open is CommunicationDialog && started.Add(open))
                            open.GetType().GetMethod("startButton_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(open, new object[] { null, null });
                        else if (!(open is CommunicationDialog))
                        {
                            seen.Add(open.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(open) as string ?? open.GetType().Name);
                            if (open.Controls.OfType<Button>().Any(b => b.Text == "Yes"))
                                open.DialogResult = DialogResult.Yes;
                            open.Close();
                        }
                    }
                };
                user.Start();
                var upload = (DevExpress.XtraBars.BarItem)typeof(BaseBrowser).GetField("uploadBarButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(browser);
                Assert.Equal(DevExpress.XtraBars.BarItemVisibility.Always, upload.Visibility);
                upload.PerformClick();
                for (var clock = Stopwatch.StartNew(); clock.Elapsed < TimeSpan.FromSeconds(1);)
                    Application.DoEvents();
            }

            Assert.Equal(new[] { ResourceDealer.Properties.Messages.UploadReplaceDataMessage }, seen);
            Assert.False(browser.DatasourceTv.IsDirty);
            var sent = Assert.Single(instrument.Data.WrittenFiles);
            Assert.Equal(@".\__MOS__\PROJECTS\" + Path.GetFileName(path), sent.Key);
            // The instrument keeps it in its storage: read there, and listed again after a restart.
            Assert.Equal(sent.Value, File.ReadAllBytes(instrument.Data.MapFile(sent.Key)));
            Assert.Contains("PROJECT=" + sent.Key, InstrumentData.Load(instrument.Data.Folder).StorageRows);
            using (var zip = new System.IO.Compression.ZipArchive(new MemoryStream(sent.Value)))
            using (var reader = new StreamReader(zip.Entries.Single().Open()))
            {
                // The region set before the click went with it: the project was saved first.
                var project = reader.ReadToEnd();
                Assert.Contains("<RegionId>1</RegionId>", project);
                Assert.Contains("<N>Demo</N>", project);
            }
        }
    }
}
