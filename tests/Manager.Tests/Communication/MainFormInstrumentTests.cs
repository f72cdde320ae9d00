using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using InstrumentStandIn;
using Manager.AppUtility;
using Manager.Autotests;
using Manager.Communication;
using Manager.Controls;
using Manager.Controls.Browser;
using Manager.Database;
using Manager.Database.GUIDataHelper;
using Manager.Main.Communication;
using Manager.WindowsComponents;
using Manager.Tests.Instruments;
using Xunit;

namespace Manager.Tests.Communication
{
    /// <summary>
    /// The main window's instrument commands, clicked as the user clicks them, against the
    /// stand-in as an MI 3325 (the catalogue's instrument) that speaks IPP 1.7.
    /// </summary>
    public class MainFormInstrumentTests : ImportExport.MainWindow
    {
        /// <summary>
        /// Plays the user in the dialogs that a command opens: starts the communication dialog,
        /// unchecks the unpicked project where it lists the instrument's projects, merges
        /// duplicates using the open project, opens the first entry the connect form lists,
        /// answers Yes where asked and closes every other dialog; Seen names them (a message box
        /// by its text).
        /// </summary>
        private sealed class User : IDisposable
        {
            private readonly Timer timer = new Timer { Interval = 200 };
            private readonly HashSet<Form> handled = new HashSet<Form>();
            public readonly List<string> Seen = new List<string>();

            public User(string unpicked = null)
            {
                timer.Tick += (s, e) =>
                {
                    foreach (var form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (form is CommunicationDialog && handled.Add(form))
                            Call(form, "startButton_Click", null, null);
                        else if (form is CommunicationDialog && Controls(form).OfType<ProjectListControl>().FirstOrDefault(c => c.WaitForUser) is ProjectListControl list)
                        {
                            var projects = list.Controls.OfType<CheckedListBoxControl>().Single();
                            projects.SetItemChecked(projects.Items.IndexOf(unpicked), false);
                            list.Controls.OfType<SimpleButton>().Single().PerformClick();
                        }
                        else if (form is TripleButtonDialog merge)
                            merge.Controls.OfType<Button>().Single(b => b.Text == ResourceDealer.Properties.Messages.MergeDuplicatesUsingDest).PerformClick();
                        else if (form is ConnectForm connect && connect.Model != null && !Application.OpenForms.OfType<CommunicationDialog>().Any())
                        {
                            Field<ListBoxControl>(connect, "storageList").SelectedIndex = 0;
                            Call(connect, "OpenSelected");
                            connect.Close();
                        }
                        else if (form.Modal && !(form is CommunicationDialog) && !(form is ConnectForm))
                        {
                            Seen.Add(form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form) as string ?? form.GetType().Name);
                            if (form.Controls.OfType<Button>().Any(b => b.Text == "Yes"))
                                form.DialogResult = DialogResult.Yes;
                            form.Close();
                        }
                    }
                };
                timer.Start();
            }

            public void Dispose() => timer.Dispose();

            private static IEnumerable<Control> Controls(Control parent) => parent.Controls.Cast<Control>().SelectMany(c => Controls(c).Prepend(c));
        }

        private readonly InstrumentServer instrument;
        private readonly MainForm form;

        public MainFormInstrumentTests()
        {
            // The window reads the settings file as it starts; the instrument's address comes after.
            form = Start();
            instrument = StandIn.StartAsMi3325();
        }

        public override void Dispose()
        {
            foreach (var child in Application.OpenForms.OfType<AutotestFormContainer>().ToList())
                child.Close();
            Close(form);
            instrument.Dispose();
            base.Dispose();
        }

        private static object Call(object owner, string method, params object[] args) =>
            owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);

        /// <summary>
        /// Clicks the ribbon item's handler and lets the window run a moment after it returns.
        /// </summary>
        private List<string> Click(string handler, string unpicked = null)
        {
            using (var user = new User(unpicked))
            {
                Call(form, handler, null, null);
                var clock = Stopwatch.StartNew();
                while (clock.Elapsed < TimeSpan.FromSeconds(1))
                    Application.DoEvents();
                return user.Seen;
            }
        }

        /// <summary>
        /// On a first start no catalogue language is locked (Program.ini names none); the download
        /// still opens the instrument's project in a new window, as the Connect form does.
        /// </summary>
        [Fact]
        public void DownloadAndConnectOpenTheInstrumentsProjectWithNoLanguageLocked()
        {
            var layer = global::InterLayer.InterLayer.IntLayer;
            var locked = layer.GetType().GetProperty("_lockedLanguage", BindingFlags.NonPublic | BindingFlags.Instance);
            var before = locked.GetValue(layer);
            var program = typeof(MainForm).Assembly.GetType("Manager.Program");
            var myApp = program.GetField("MyApp");
            // Connect parents the opened project to the application's shell: this window.
            var app = Activator.CreateInstance(program.GetNestedType("App", BindingFlags.NonPublic), BindingFlags.Instance | BindingFlags.Public, null, new object[] { new global::CommonControls.Helper.InputArguments() }, null);
            app.GetType().BaseType.GetProperty("MainForm", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(app, form);
            locked.SetValue(layer, null);
            myApp.SetValue(null, app);
            try
            {
                Assert.Empty(Click("downloadBtn_ItemClick"));
                Assert.Empty(Click("BtnConnect_ItemClick"));

                var opened = form.MdiChildren.OfType<BaseBrowser>().ToList();
                Assert.Equal(new[] { "MI_3325", "Site A" }, opened.Select(b => b.DatasourceTv.Name));
                Assert.All(opened, b => Assert.Contains(b.DatasourceTv, node => node.Name == "Kitchen"));
            }
            finally
            {
                locked.SetValue(layer, before);
                myApp.SetValue(null, null);
            }
        }

        /// <summary>
        /// Download lists the instrument's projects; the picked ones come into one window, whose
        /// save keeps every object's measurement with the instrument's ids. A second download,
        /// merged using the open project, finds those objects, adds none of them twice and keeps
        /// the open project's data.
        /// </summary>
        [Fact]
        public void PickedProjectsAreDownloadedSavedAndMergedIntoTheOpenProjectOnce()
        {
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            foreach (var site in new[] { "Workshop", "Store" })
            {
                var project = Manager.Tests.Reports.TestProject.Open(Directory.CreateDirectory(Path.Combine(folder, site)).FullName, $"<Data><SO Id=\"{site}\"><OID>0</OID><N>{site}</N><PID>-1</PID></SO>" +
                    $"<SO Id=\"{site}1\"><OID>40</OID><N>Kettle</N><PID>{site}</PID><Ms><M Id=\"{site}M\"><MID>12</MID><S>1</S></M></Ms></SO></Data>");
                project.FileArchiveInfo.ZipArchive.Dispose();
                instrument.Data.WriteFile($@".\__MOS__\PROJECTS\{site}.solrerel", File.ReadAllBytes(project.FileArchiveInfo.FileInfo.FullName));
            }
            var saved = Path.Combine(folder, "Sites.solrerel");

            Click("downloadBtn_ItemClick", "Site A");
            var browser = Assert.Single(form.MdiChildren.OfType<BaseBrowser>());
            using (new ImportExport.User(saved))
                Assert.True(browser.SaveDatabase(false).GetAwaiter().GetResult().IsSuccess);
            browser.DatasourceTv.Single(x => x.Id == "Store1").Name = "Blue kettle";
            Click("downloadBtn_ItemClick", "Site A");

            var reopened = new ListTreeViewData(new ZipFileInfo(new FileInfo(saved)));
            reopened.FileArchiveInfo.ZipArchive.Dispose();
            Assert.Equal(new[] { "Store1", "Workshop1" }, reopened.OfType<TVDMeasurement>().Select(x => x.ParentID).OrderBy(x => x));
            Assert.DoesNotContain(reopened, x => x.Name == "Site A");
            Assert.Equal(new[] { "StoreM", "WorkshopM" }, browser.DatasourceTv.OfType<TVDMeasurement>().Select(x => x.Id).OrderBy(x => x));
            Assert.Equal(new[] { "Blue kettle", "Kettle" }, browser.DatasourceTv.Where(x => x.ObjectID == 40).Select(x => x.Name).OrderBy(x => x));
        }

        /// <summary>
        /// With the instrument gone, Get instrument info tells the user that it did not answer.
        /// </summary>
        [Fact]
        public void GetInstrumentInfoSaysThatTheInstrumentDidNotAnswer()
        {
            instrument.Dispose();

            var seen = Click("OnBtnGetInstrumentInfoItemClick");

            Assert.Contains(StepStateHelper.Translate(StepState.InstrumentNoAnswer), Assert.Single(seen));
        }

        /// <summary>
        /// The instrument's project Site A becomes a project of the given data.
        /// </summary>
        private void PutSiteAOnTheInstrument(string data)
        {
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            Manager.Tests.Reports.TestProject.Open(folder, data);
            instrument.Data.WriteFile(@".\__MOS__\PROJECTS\Site A.solrerel", File.ReadAllBytes(Path.Combine(folder, "Workshop.solrerel")));
        }

        /// <summary>
        /// A downloaded measurement keeps its comment and its instrument, whose data the project
        /// window's Instrument data shows.
        /// </summary>
        [Fact]
        public void ADownloadedMeasurementKeepsItsCommentAndInstrumentData()
        {
            PutSiteAOnTheInstrument("<Data><SO Id=\"s1\"><OID>0</OID><N>Workshop</N><PID>-1</PID></SO>" +
                "<SO Id=\"a1\"><OID>40</OID><N>Kettle</N><PID>s1</PID><Ms><M Id=\"m1\"><MID>12</MID><S>1</S><IGuId>12130592-x-1.2.3-2.0-AQAA</IGuId><C>After repair</C></M></Ms></SO></Data>");

            Click("downloadBtn_ItemClick");
            var browser = Assert.Single(form.MdiChildren.OfType<BaseBrowser>());
            var measurement = Assert.Single(browser.DatasourceTv, x => x.ObjectID == 12);
            Assert.Equal("After repair", measurement.Comment);
            browser.GetTreeList().FocusedNode = browser.GetTreeList().FindNodeByKeyID(measurement.Id);
            using (var user = new User())
            {
                typeof(BaseBrowser).GetMethod("GetInstrumentData_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(browser, new object[] { null, null });
                Assert.Contains("12130592", Assert.Single(user.Seen));
            }
        }

        /// <summary>
        /// A visual inspection on an appliance comes with the download, with its status and the
        /// answer of its sub-inspection.
        /// </summary>
        [Fact]
        public void ADownloadedInspectionKeepsItsStatusAndAnswers()
        {
            PutSiteAOnTheInstrument("<Data><SO Id=\"s1\"><OID>0</OID><N>Workshop</N><PID>-1</PID></SO>" +
                "<SO Id=\"a1\"><OID>40</OID><N>Kettle</N><PID>s1</PID><Ms><IT Id=\"i1\"><Type>0</Type><IID>4</IID><S>2</S><IBs><IB Id=\"5\"><V>2</V></IB></IBs></IT></Ms></SO></Data>");

            Click("downloadBtn_ItemClick");

            var inspection = Assert.Single(Assert.Single(form.MdiChildren.OfType<BaseBrowser>()).DatasourceTv.OfType<TVDInspection>());
            Assert.Equal(new[] { "i1", "a1", "4", "2", "2" }, new[] { inspection.Id, inspection.ParentID, inspection.ObjectID.ToString(), (string)inspection.Element.Element("S"), (string)inspection.Element.Descendants("IB").Single(x => (string)x.Attribute("Id") == "5").Element("V") });
        }

        /// <summary>
        /// Filter / Ask instrument sets the connected instrument as the filter (and its region as
        /// the current one); Filter / Clear takes it away.
        /// </summary>
        [Fact]
        public void TheAskedInstrumentBecomesTheFilterUntilItIsCleared()
        {
            var region = Constants.CurrentRegion;
            try
            {
                Assert.Equal(new[] { ResourceDealer.Properties.Messages.Instrument_filter_successfully_set }, Click("bbiAskInstrument_ItemClick"));
                Assert.Equal("AQAA", Constants.CurrentInstrument.Profile.ProfileCode);

                Click("bbiClearInstrument_ItemClick");

                Assert.Null(Constants.CurrentInstrument);
            }
            finally
            {
                Constants.SetCurrentRegion(region);
            }
        }

        /// <summary>
        /// Custom lists / Download reads the instrument's lists; where it keeps none, the dialog
        /// says that it failed. (Upload asks its question from the dialog's worker thread, which
        /// Mono's windowing does not bear, so it is left to the SDK aggregator's test.)
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void CustomListsAreDownloadedWhereTheInstrumentKeepsThem(bool kept)
        {
            if (kept)
                instrument.Data.WriteFile(@".\__MOS__\CUSTOM_LISTS.json", System.Text.Encoding.UTF8.GetBytes("[{\"ParameterId\":12,\"Values\":[\"Kitchen\"]}]"));

            var seen = Click("btnCustomListDownload_ItemClick");

            Assert.Equal(kept ? new string[0] : new[] { ResourceDealer.Properties.ErrorMessages.FinishFailed }, seen);
        }

        /// <summary>
        /// Autotests opens the autotest window once and brings it back on a second click; its
        /// drop-down item opens the MI 3309 autosequence editor.
        /// </summary>
        [Fact]
        public void AutotestsOpensOneAutotestWindowAndItsMenuTheMi3309Editor()
        {
            Click("bbiAutotests_ItemClick");
            Click("bbiAutotests_ItemClick");
            Assert.Single(Application.OpenForms.OfType<AutotestFormContainer>());

            Assert.Equal(new[] { "MI3309AutosequenceEditor" }, Click("barButtonItem2_ItemClick"));
        }

        private class Update : Ion.Tools.Updates.IUpdateInfo
        {
            public string SoftwareVersion => "9.9.9.9";
            public Ion.Tools.Updates.UpdateImportance Importance => default(Ion.Tools.Updates.UpdateImportance);
            public string DownloadedPackagePath => null;
            public string DownloadedReleaseNotesPath => null;
            public Ion.Tools.Results.Result CheckDownloadedPackageIntegrity() => Ion.Tools.Results.Result.Ok();
        }

        /// <summary>
        /// A found software update shows the status bar item, which opens the About box with the
        /// update.
        /// </summary>
        [Fact]
        public void AFoundUpdateIsOfferedInTheStatusBar()
        {
            Call(form, "OnUpdateCheckerUpdateCheckCompleted", new Update());

            Assert.Equal(BarItemVisibility.Always, Field<BarStaticItem>(form, "barItemUpdateAvailable").Visibility);
            Assert.Equal(new[] { nameof(XtraAbouForm) }, Click("barItemUpdateAvailable_ItemClick"));
        }
    }
}
