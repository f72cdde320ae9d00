/*
 * Drives the real main window's cloud commands against a CloudFixture server. The constructor sets
 * aside the local contacts file and the ClientDataInCloud setting, signs a CloudService in to the
 * fixture, and swaps in a service provider that holds it. It also clears CloudAgent's cached
 * service and stores the API key in the application settings. Dispose undoes these steps. Each
 * test starts the window with Start, answers modal dialogs from a timer through Answer, pumps
 * messages with WaitUntil, and checks the outcome by asking the service directly.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using CommonControls.Forms.UserControls;
using CommonControls.Forms.WinExplorer;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraSplashScreen;
using Ion.Cloud.Auth;
using Ion.Cloud.Auth.Models;
using Ion.Cloud.Service;
using Ion.Cloud.Service.Models.Configuration;
using Ion.Cloud.Service.Models.HttpResolver;
using Ion.Cloud.Service.RestApi;
using Manager.AppUtility;
using Manager.Cloud;
using Manager.Controls;
using Manager.Controls.Browser;
using Manager.Database.AffiliationFromFile;
using Manager.Database.FileSystemItem;
using Manager.Database.GUIDataHelper;
using Manager.Database.StructureDefinition.Parameters;
using Manager.ReportWizard;
using Manager.Tests.MainWindow;
using Microsoft.Extensions.DependencyInjection;
using RenleMex;
using RenleMex.Events;
using Xunit;

namespace Manager.Tests.Cloud
{
    /// <summary>
    /// The main window's cloud commands against the stand-in: the window starts as Program starts it,
    /// with the session's cloud service addressed to the stand-in and the API key in the settings.
    /// </summary>
    public class MainWindowCloudTests : ImportExport.MainWindow
    {
        /// <summary>
        /// ApplicationInfoBase's ServiceProvider, written through reflection to swap the test
        /// provider in and back out.
        /// </summary>
        private static readonly PropertyInfo ProviderProperty = typeof(ApplicationInfoBase).GetProperty("ServiceProvider");
        // Held off here: the contacts download that the agent's state changes start (MainWindowJobsTests tests the download).
        private static readonly PropertyInfo PendingCloudSync = typeof(MainForm).GetNestedType("Contacts", BindingFlags.NonPublic).GetProperty("PendingCloudSync");

        /// <summary>
        /// If a local contacts file exists, the constructor moves it aside under a .cloudtest name.
        /// Dispose deletes whatever the test wrote and moves the original back.
        /// </summary>
        private readonly string contactsPath = Path.Combine(Constants.ApplicationDataFolder, "GenericValues.xml");
        /// <summary>
        /// The Settings.Default singleton of the main assembly, reached by reflection and used
        /// through its string indexer.
        /// </summary>
        private readonly ApplicationSettingsBase settings = (ApplicationSettingsBase)typeof(MainForm).Assembly.GetType("Manager.Properties.Settings").GetProperty("Default").GetValue(null);
        /// <summary>
        /// ClientDataInCloud as it was before the test; Dispose restores it and saves.
        /// </summary>
        private readonly object inCloud;
        /// <summary>
        /// The program's own provider, restored in Dispose.
        /// </summary>
        private readonly IServiceProvider provider;
        private readonly object pendingCloudSync = PendingCloudSync.GetValue(null);
        /// <summary>
        /// Field initializers run before the constructor body, so the server is already listening
        /// when BaseUrl is read below.
        /// </summary>
        private readonly CloudFixture cloud = new CloudFixture();
        private readonly ICloudService service;

        public MainWindowCloudTests()
        {
            Directory.CreateDirectory(Constants.ApplicationDataFolder);
            if (File.Exists(contactsPath))
                File.Move(contactsPath, contactsPath + ".cloudtest");
            inCloud = settings["ClientDataInCloud"];

            Prepare();

            // The program's services, but for the cloud service and its auth service, which are addressed to the stand-in.
            var auth = AuthService.CreateInstance(new AuthConfigData(cloud.Server.BaseUrl), Ion.Tools.IonLogger.Logger.Create(Serilog.Log.Logger));
            service = new CloudService(new HttpResolver(new DmsWsAppConfig(cloud.Server.BaseUrl)), auth);
            // Run executes Login on a pool thread and waits at most 30 s; it must succeed before
            // anything else is set up.
            Assert.True(Run(() => service.Login(CloudFixture.ApiKey, true)).Value);
            IServiceCollection services = new ServiceCollection();
            // Copies every registration from ApplicationInfoBase's private services field. The two
            // AddSingleton calls come after these copies, so when a single service is resolved,
            // the test's cloud service and auth service win over the program's.
            foreach (var registration in (IServiceCollection)typeof(ApplicationInfoBase).GetField("services", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ApplicationInfoBase.Current))
                services.Add(registration);
            provider = ApplicationInfoBase.Current.ServiceProvider;
            ProviderProperty.SetValue(ApplicationInfoBase.Current, services.AddSingleton(service).AddSingleton(auth).BuildServiceProvider());
            // CloudAgent keeps the service it first resolved; clearing it makes the agent resolve
            // from the new provider.
            ForgetAgentsService();
            // Keeps the window from starting a pending contacts download; tests that need one set
            // this to true themselves.
            PendingCloudSync.SetValue(null, false);
            // The window's agent signs in with this stored key; Serialize persists it before any
            // window starts.
            ApplicationSettings.ApplicationSettingsPOCO.CloudPwd = CloudFixture.ApiKey;
            ApplicationSettings.Serialize();
            // Drops the contact list already loaded, so it is read again from the file state set
            // up above.
            AffiliationObjectCollection.ResetAffiliationObjects();
        }

        public override void Dispose()
        {
            // The program's provider goes back first, so that the agent restarted below is not
            // left holding the test's service.
            ProviderProperty.SetValue(ApplicationInfoBase.Current, provider);
            ApplicationSettings.ApplicationSettingsPOCO.CloudPwd = null;
            // Without a key the agent stops.
            CloudAgent.Restart();
            ForgetAgentsService();
            PendingCloudSync.SetValue(null, pendingCloudSync);
            // The server stops only after the agent has been stopped and its cached service
            // cleared.
            cloud.Dispose();
            settings["ClientDataInCloud"] = inCloud;
            settings.Save();
            AffiliationObjectCollection.ResetAffiliationObjects();
            // Removes the contacts that tests wrote, then moves the original file back, if there
            // was one.
            File.Delete(contactsPath);
            if (File.Exists(contactsPath + ".cloudtest"))
                File.Move(contactsPath + ".cloudtest", contactsPath);
            // The base class's cleanup runs last, after all state changed here is restored.
            base.Dispose();
        }

        /// <summary>
        /// The agent keeps the service of the provider it first asked; it asks the test's one anew.
        /// </summary>
        private static void ForgetAgentsService()
        {
            // Both are static fields of CloudAgent. If either one is renamed, GetField returns
            // null and the SetValue call throws.
            foreach (var name in new[] { "cloudService", "cache" })
                typeof(CloudAgent).GetField(name, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        }

        private static T Run<T>(Func<Task<T>> call)
        {
            // A pool thread, so the call can finish without the test thread pumping messages.
            var task = Task.Run(call);
            // Fails the test after 30 s instead of hanging. Result rethrows a fault wrapped in an
            // AggregateException.
            Assert.True(task.Wait(TimeSpan.FromSeconds(30)));
            return task.Result;
        }

        private static void WaitUntil(Func<bool> done)
        {
            // Pumps the message loop so that timers, dialogs and UI continuations run while the
            // test waits. After 30 s it gives up silently, so callers assert the outcome
            // afterwards.
            for (var until = DateTime.Now.AddSeconds(30); !done() && DateTime.Now < until;)
                Application.DoEvents();
        }

        /// <summary>
        /// Answers each modal window (message box or dialog) that opens meanwhile; after 30 s it
        /// closes them.
        /// </summary>
        private static IDisposable Answer(Action<Form> answer)
        {
            var until = DateTime.Now.AddSeconds(30);
            // A Windows Forms timer ticks on the UI thread every 100 ms and runs only while
            // WaitUntil or a modal loop pumps messages. The returned timer stops when it is
            // disposed.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // The list is copied before answering, because answering can close forms and
                // change OpenForms. A dialog that stays open is answered again on the next tick,
                // so callbacks must handle repeats.
                foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    // The 30 s deadline counts from the call to Answer, not from when each dialog
                    // opens.
                    if (DateTime.Now < until)
                        answer(form);
                    else
                        form.Close();
                }
            };
            timer.Start();
            return timer;
        }

        private static void ClickYes(Form box)
        {
            // Mono's message box sets its result from the click of the button named Yes.
            foreach (var button in box.Controls.OfType<Button>().Where(b => b.Text.Replace("&", "") == "Yes"))
                button.PerformClick();
        }

        private static ClientData Contact(string organization)
        {
            // Contact with parameter id 2 and a fixed name; tests vary only the organization.
            return new ClientData { ParameterId = 2, Organization = organization, Name = "J. Doe" };
        }

        /// <summary>Puts the contact into the local list the way the program converts a cloud contact.</summary>
        private static void AddLocalContact(string organization)
        {
            // The out parameter of TryConvertToParameter comes back in arguments[1] after Invoke.
            var convert = typeof(MainForm).GetNestedType("Contacts", BindingFlags.NonPublic).GetMethod("TryConvertToParameter");
            var arguments = new object[] { Contact(organization), null };
            Assert.True((bool)convert.Invoke(null, arguments));
            // Inserted as if the contact had arrived from the cloud, so the list holds exactly one
            // converted parameter.
            AffiliationObjectCollection.InsertAffiliationsFromCloud(new[] { (GenericValueParameter)arguments[1] });
        }

        [Fact]
        public void OpenFromCloudListsProjectsAndFilesAndOpensThePickedFileAsAProject()
        {
            var demo = new FileInfo(Path.Combine(Constants.CommonMyDocumentFolder, "DemoFiles", "Demo.solrerel"));
            // A file and a project at the root, so the open dialog has to list both.
            Assert.True(Run(() => service.UploadFileAsync(demo, "", "site.solrerel", null)).Value);
            Assert.True(Run(() => service.CreateProjectAsync("Plant")).IsSuccess);
            string[] listed = null;

            using (new WindowSynchronizationContext())
            using (Answer(dialog =>
            {
                // Returns until the dialog's OK button is enabled; since the timer calls again
                // every 100 ms, returning early only waits for the next tick.
                if (!(dialog is CloudOpenDialog) || !Field<SimpleButton>(dialog, "btnOK").Enabled)
                    return;
                // The names as the dialog's grid shows them; then the file is picked.
                var view = Field<ExplorerView>(dialog, "explorerView1");
                var grid = view.Controls.OfType<GridControl>().Single().Controls.OfType<DataGridView>().Single();
                // The first column's formatted values, which are the names the user sees.
                listed = grid.Rows.Cast<DataGridViewRow>().Select(row => (string)row.Cells[0].FormattedValue).ToArray();
                // Focusing the only CloudFileItem picks the file, not the project.
                view.FocusedItem = view.GetDataSourceItems().OfType<CloudFileItem>().Single();
                Field<SimpleButton>(dialog, "btnOK").PerformClick();
            }))
            using (var form = Start())
            {
                // The agent that the window starts signs in with the key and offers the command.
                var command = Field<BarButtonItem>(form, "btnOpenFromCloud");
                // The command is enabled once the agent has signed in with the stored key.
                WaitUntil(() => command.Enabled);
                command.PerformClick();
                // The opened project appears as a BaseBrowser MDI child.
                WaitUntil(() => form.ActiveMdiChild is BaseBrowser);

                var project = Assert.IsAssignableFrom<BaseBrowser>(form.ActiveMdiChild).DatasourceTv;
                Assert.Equal(DataStorageType.Cloud, project.DataStorageType);
                Assert.Equal("site.solrerel", project.CloudFileInfo.FileName);
                Assert.NotEmpty(project);
                // Sorted, because the dialog's order is not part of the check.
                Assert.Equal(new[] { "Plant", "site.solrerel" }, listed.OrderBy(name => name));
                // The loading splash screen must be gone once the project is open.
                Assert.False(SplashScreenManager.Default.IsSplashFormVisible);
                Close(form);
            }
        }

        /// <summary>
        /// A project stored on this computer is saved to the cloud first, once the user agrees.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void WebReportListsTheCloudsTemplatesForACloudProject(bool inCloud)
        {
            var demo = new FileInfo(Path.Combine(Constants.CommonMyDocumentFolder, "DemoFiles", "Demo.solrerel"));
            Assert.True(Run(() => service.UploadFileAsync(demo, "", "site.solrerel", null)).Value);
            // Templates are read from WebReports/Templates, so both folders are created before the
            // upload.
            Run(() => service.CreateFolderAsync("", "WebReports"));
            Run(() => service.CreateFolderAsync("WebReports", "Templates"));
            Assert.True(Run(() => service.UploadFileAsync(demo, "WebReports/Templates", "Inspection.rpt", null)).Value);
            // The web-report service is addressed to the stand-in by the setting the program reads.
            typeof(NameObjectCollectionBase).GetProperty("IsReadOnly", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(ConfigurationManager.AppSettings, false);
            ConfigurationManager.AppSettings["CloudWrEndpoint"] = cloud.Server.BaseUrl;
            string[] listed = null;

            using (new WindowSynchronizationContext())
            using (Answer(dialog =>
            {
                // With a local project, saving asks for a cloud name; the dialog is given
                // local.solrerel.
                if (dialog is CloudSaveDialog && Field<SimpleButton>(dialog, "btnOK").Enabled)
                {
                    Field<TextEdit>(dialog, "txtFileName").Text = "local.solrerel";
                    Field<SimpleButton>(dialog, "btnOK").PerformClick();
                }
                else if (!(dialog is CloudSaveDialog) && !(dialog is WebReportSelection))
                    ClickYes(dialog);
                // Only a WebReportSelection whose template list is loaded is read; until then the
                // callback returns.
                if (!(dialog is WebReportSelection selection) || selection.IsCertificateCollectionEmpty)
                    return;
                var view = Field<GridView>(selection, "templatesGridView");
                // The Name column shows "Inspection" for the uploaded Inspection.rpt, so the list
                // is compared without the extension.
                listed = Enumerable.Range(0, view.RowCount).Select(row => (string)view.GetRowCellValue(row, "Name")).ToArray();
                selection.Close();
            }))
            using (var form = Start())
            {
                WaitUntil(() => CloudAgent.IsConnected);
                if (inCloud)
                {
                    // In the cloud case the uploaded file is opened; in the other case a local
                    // copy of the demo is opened.
                    var opened = form.OpenDatabase(new CloudFileInformation("", "site.solrerel"));
                    WaitUntil(() => opened.IsCompleted);
                }
                else
                    form.OpenDatabase(CopyDemoFile(), false);
                Field<BarButtonItem>(Assert.IsAssignableFrom<BaseBrowser>(form.ActiveMdiChild), "webReportsBarButton").PerformClick();
                WaitUntil(() => listed != null);

                Assert.Equal(new[] { "Inspection" }, listed);
                // Worked case: with inCloud true, nothing is saved, so Any is false and the
                // negation gives true. With inCloud false, the local project was saved as
                // local.solrerel, so Any is true and the negation gives false.
                Assert.Equal(inCloud, !Run(() => service.GetFolderContentAsync("")).Value.Any(item => item.Name == "local.solrerel"));
                Close(form);
            }
        }

        [Fact]
        public void SavingAFileOpenedFromACloudProjectMakesANewVersionInPlace()
        {
            var demo = new FileInfo(Path.Combine(Constants.CommonMyDocumentFolder, "DemoFiles", "Demo.solrerel"));
            Assert.True(Run(() => service.CreateProjectAsync("Plant")).IsSuccess);
            var key = Run(() => service.GetProjectsAsync()).Value.Single().ProjectKey;
            Assert.True(Run(() => service.UploadProjectFileAsync(demo, key, "", "site.solrerel", null)).Value);
            // The project's only file, opened below with the project name "Plant".
            var file = (Ion.Cloud.Service.Models.IonFile)Run(() => service.GetProjectFolderContentAsync(key, "")).Value.Single();
            // Every modal form that opens is collected and closed at once; the test expects none.
            var shown = new System.Collections.Generic.List<Form>();

            using (new WindowSynchronizationContext())
            using (Answer(dialog => { shown.Add(dialog); dialog.Close(); }))
            using (var form = Start())
            {
                WaitUntil(() => CloudAgent.IsConnected);
                var opened = form.OpenDatabase(new CloudFileInformation(file, "Plant"));
                WaitUntil(() => opened.IsCompleted);
                var saved = Assert.IsAssignableFrom<BaseBrowser>(form.ActiveMdiChild).SaveDatabase(false);
                WaitUntil(() => saved.IsCompleted);

                // Neither "File cannot be found on cloud." nor the save dialog.
                Assert.Empty(shown);
                Assert.True(saved.Result.Value);
                // The upload made version 1 and the save in place made version 2, under the same
                // project path.
                Assert.Equal(2, ((Ion.Cloud.Service.Models.IonFile)Run(() => service.GetProjectContentInfoAsync(key + "/site.solrerel")).Value).Version);
                Close(form);
            }
        }

        [Fact]
        public void SaveAsToTheCloudUploadsANewProject()
        {
            using (new WindowSynchronizationContext())
            using (Answer(dialog =>
            {
                // Only the cloud save dialog is answered, once its OK button is enabled.
                if (!(dialog is CloudSaveDialog) || !Field<SimpleButton>(dialog, "btnOK").Enabled)
                    return;
                Field<TextEdit>(dialog, "txtFileName").Text = "new.solrerel";
                Field<SimpleButton>(dialog, "btnOK").PerformClick();
            }))
            using (var form = Start())
            {
                WaitUntil(() => CloudAgent.IsConnected);
                // iNew opens a new empty project as the active MDI child.
                Field<BarButtonItem>(form, "iNew").PerformClick();
                // The empty path targets the root folder; the dialog supplies the name
                // new.solrerel.
                var saved = Assert.IsAssignableFrom<BaseBrowser>(form.ActiveMdiChild).SaveDatabaseToCloud("");
                WaitUntil(() => saved.IsCompleted);

                Assert.True(saved.Result.Value);
                Assert.Contains(Run(() => service.GetFolderContentAsync("")).Value, item => item.Name == "new.solrerel");
                Close(form);
            }
        }

        [Fact]
        public void CheckConnectionShowsWhetherTheKeyIsAccepted()
        {
            using (new WindowSynchronizationContext())
            using (new DialogCloser())
            using (var host = new Form())
            using (var settings = new SettingsControl())
            {
                host.Controls.Add(settings);
                host.Show();
                var tabs = Field<DevExpress.XtraTab.XtraTabControl>(settings, "xtraTabControl1");
                tabs.SelectedTabPage = Field<DevExpress.XtraTab.XtraTabPage>(settings, "tabCloud");
                var picture = Field<PictureEdit>(settings, "picLoginStatus");
                var images = Field<DevExpress.Utils.ImageCollection>(settings, "imageCollection1").Images;
                Image Check(string key)
                {
                    Field<TextEdit>(settings, "txtCloudPwd").Text = key;
                    Field<SimpleButton>(settings, "btnCheckComm").PerformClick();
                    // The tabs are disabled while the check runs, so their being enabled again
                    // marks the end of the check.
                    WaitUntil(() => tabs.Enabled);
                    return picture.Image;
                }

                // Image 0 shows a refused key and image 1 an accepted one.
                Assert.Same(images[0], Check("wrong key"));
                Assert.Same(images[1], Check(CloudFixture.ApiKey));
                // Both images must be non-null, so Assert.Same cannot pass only because both sides
                // are null.
                Assert.NotNull(images[0]);
                Assert.NotNull(images[1]);
            }
        }

        [Fact]
        public void UploadToCloudSendsTheLocalContactsOnceConfirmed()
        {
            using (new WindowSynchronizationContext())
            using (Answer(ClickYes))
            using (var form = Start())
            {
                // One local contact after the window has started; ClickYes confirms the upload
                // question.
                AddLocalContact("Acme");

                var command = Field<BarButtonItem>(form, "btnUploadToCloud");
                WaitUntil(() => command.Enabled);
                command.PerformClick();
                // The setting turning true marks the end of the upload.
                WaitUntil(() => (bool)settings["ClientDataInCloud"]);

                var contact = Assert.Single(Run(() => service.GetClientDataAsync()).Value);
                // The cloud holds the contact exactly as converted locally, with its organization
                // and name.
                Assert.Equal(new[] { "Acme", "J. Doe" }, new[] { contact.Organization, contact.Name });
                Close(form);
            }
        }

        [Fact]
        public void UploadToCloudThatTheCloudRefusesLeavesTheContactsLocal()
        {
            // Starts from false, so a wrong switch to true would show.
            settings["ClientDataInCloud"] = false;
            using (new WindowSynchronizationContext())
            using (Answer(ClickYes))
            using (var form = Start())
            {
                AddLocalContact("Acme");

                var command = Field<BarButtonItem>(form, "btnUploadToCloud");
                WaitUntil(() => command.Enabled);
                // The cloud refuses the program's token: the upload answers with a failed result.
                cloud.Server.ExpireTokens();
                command.PerformClick();
                // A 5 s cap instead of 30, since the expected outcome is that the setting never
                // changes.
                var until = DateTime.Now.AddSeconds(5);
                WaitUntil(() => (bool)settings["ClientDataInCloud"] || DateTime.Now > until);

                Assert.False((bool)settings["ClientDataInCloud"]);
                Close(form);
            }
        }

        [Fact]
        public void SwitchToLocalDbClearsTheCloudContactsAndOffersTheUploadAgain()
        {
            // Contacts kept in the cloud: one stored there, and the setting says so.
            Assert.True(Run(() => service.SetClientDataAsync(new[] { Contact("Acme") })).IsSuccess);
            settings["ClientDataInCloud"] = true;

            using (new WindowSynchronizationContext())
            using (new DialogCloser())
            using (var form = Start())
            {
                Field<BarButtonItem>(form, "btnSwitchToLocalDb").PerformClick();
                WaitUntil(() => !(bool)settings["ClientDataInCloud"]);

                Assert.False((bool)settings["ClientDataInCloud"]);
                Assert.Empty(Run(() => service.GetClientDataAsync()).Value);
                // Once the cloud list is cleared, the upload command is offered again.
                Assert.True(Field<BarButtonItem>(form, "btnUploadToCloud").Enabled);
                Close(form);
            }
        }

        [Fact]
        public void AfterTheSwitchToLocalDbTheClearLocalContactsQuestionComesOnce()
        {
            // Local contacts and none in the cloud, as after the switch, and the first download of the start pending.
            AddLocalContact("Acme");
            // A set, so the same box answered on several ticks counts once.
            var questions = new System.Collections.Generic.HashSet<Form>();

            using (new WindowSynchronizationContext())
            using (Answer(box => { questions.Add(box); box.Close(); }))
            using (var form = Start())
            {
                // Set after the window has started, so that the next status change is handled as
                // the first download.
                PendingCloudSync.SetValue(null, true);
                // Each sync pass tells the cloud state anew.
                for (var pass = 0; pass < 3; pass++)
                    Event.Publish(new CloudStatusChanged(CloudStatus.UpToDate));
                // Waits for the first question, then keeps pumping for 3 s so that any repeated
                // question would also be caught.
                WaitUntil(() => questions.Count > 0);
                var until = DateTime.Now.AddSeconds(3);
                WaitUntil(() => DateTime.Now > until);

                Assert.Single(questions);
                Close(form);
            }
        }

        [Fact]
        public void CloudStatusOpensTheActivityLogAboveTheStatusBar()
        {
            using (new WindowSynchronizationContext())
            using (new DialogCloser())
            using (var form = Start())
            {
                // The cloud status item on the status bar; clicking it opens the activity log
                // popup.
                var status = Field<BarButtonItem>(form, "barCloudStatus");
                status.PerformClick();

                var popup = Field<PopupControlContainer>(form, "popupControlContainer1");
                Assert.True(popup.IsOpened);
                // The item is on the status bar, and its log opens above it.
                var item = status.Links[0].ScreenBounds;
                Assert.False(item.IsEmpty);
                // The popup's top edge lies above the item's top edge.
                Assert.True(popup.PointToScreen(Point.Empty).Y < item.Y);
                Assert.IsType<CloudActivityLogControl>(Assert.Single(popup.Controls.Cast<Control>()));
                // Hidden, the popup no longer belongs to the window; it goes here, not in a finalizer.
                popup.HidePopup();
                popup.Dispose();
                Close(form);
            }
        }
    }
}
