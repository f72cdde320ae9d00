/*
 * Drives MainForm through its menu handlers and methods: the start page, a new project, opening a
 * file, the add change-time-parameter job and a client-data download from a test cloud server.
 * Start, Click, Close and CopyDemoFile come from the ImportExport.MainWindow base class. Each test
 * keeps a DialogCloser or a ProjectWindow.DialogAnswer active while the form is open, and most end
 * by closing the form and checking that it is hidden.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Ion.Cloud.Auth;
using Ion.Cloud.Auth.Models;
using Ion.Cloud.Service;
using Ion.Cloud.Service.Models.Configuration;
using Ion.Cloud.Service.Models.HttpResolver;
using Ion.Cloud.Service.RestApi;
using Manager.AppUtility;
using Manager.Controls;
using Manager.Controls.Browser;
using Manager.Database.AffiliationFromFile;
using Manager.Tests.Cloud;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Manager.Tests.MainWindow
{
    /// <summary>
    /// The main window as Program builds it: services configured, then MainForm with no file.
    /// </summary>
    public class MainWindowJobsTests : ImportExport.MainWindow
    {
        [Fact]
        public void TheProgramStartsWithTheWelcomePage()
        {
            using (new DialogCloser())
            using (var form = Start())
            {
                Assert.IsType<WelcomePage>(form.ActiveMdiChild);
                Assert.Equal("Welcome", form.ActiveMdiChild.Tag);
                Close(form);
                Assert.False(form.Visible);
            }
        }

        [Fact]
        public void NewProjectOpensAnEmptyDocument()
        {
            using (new DialogCloser())
            using (var form = Start())
            {
                // Click is given the handler's method name, here the New item; DoEvents then lets
                // the new child window appear before it is checked.
                Click(form, "iNew_ItemClick");
                Application.DoEvents();

                var browser = Assert.IsAssignableFrom<BaseBrowser>(form.ActiveMdiChild);
                Assert.NotNull(browser.DatasourceTv);
                Close(form);
                Assert.False(form.Visible);
            }
        }

        [Fact]
        public void OpeningAProjectFileShowsItAndPutsItFirstInTheRecentFiles()
        {
            string path = CopyDemoFile();
            using (new DialogCloser())
            using (var form = Start())
            {
                form.OpenDatabase(path, false);
                Application.DoEvents();

                var browser = Assert.IsAssignableFrom<BaseBrowser>(form.ActiveMdiChild);
                Assert.NotEmpty(browser.DatasourceTv);
                // After OpenDatabase the path must head the recent-files list; the comparison
                // ignores case.
                Assert.Equal(path, ApplicationSettings.ApplicationSettingsPoco.RecentlyUsedFiles.First(), true);
                Close(form);
                Assert.False(form.Visible);
            }
        }

        [Fact]
        public void AddChangeTimeParameterCancelledInItsFolderDialogDoesNothing()
        {
            using (new DialogCloser())
            using (var form = Start())
            {
                // With only the DialogCloser active the folder dialog gets no folder, and the test
                // passes as long as neither the click nor closing the form throws.
                Click(form, "addChecheTimeParameter_ItemClick");
                Close(form);
            }
        }

        [Fact]
        public void AddChangeTimeParameterSavesACopyOfEachTemplateInTheChosenFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // The folder holds one template, a.atmpx, whose single item is Kettle; the job is
            // expected to write copy_a.atmpx beside it.
            File.Copy(Autotests.AutotestEditorTests.NewCollectionFile("Kettle"), Path.Combine(folder, "a.atmpx"));
            // Mono's folder dialog is a form whose owner is the dialog.
            using (new ProjectWindow.DialogAnswer(dialog =>
            {
                // The answerer sees every dialog form: it returns false for any form whose private
                // owner field is not a FolderBrowserDialog, and otherwise sets the temp folder,
                // answers OK and returns true.
                if (!(dialog.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(dialog) is FolderBrowserDialog owner))
                    return false;
                owner.SelectedPath = folder;
                dialog.DialogResult = DialogResult.OK;
                return true;
            }))
            using (var form = Start())
            {
                Click(form, "addChecheTimeParameter_ItemClick");
                Close(form);
            }

            // The copy must hold exactly one item, still named Kettle.
            using (var copy = new Manager.Database.Autotests.AutotestTemplate(Path.Combine(folder, "copy_a.atmpx")))
                Assert.Equal("Kettle", Assert.Single(copy.AutotestItems).Name);
        }

        [Fact]
        public void DownloadFromCloudReplacesTheLocalContactsWithTheCloudOnes()
        {
            // Any existing GenericValues.xml is moved to a backup, and the finally block deletes
            // the file the test leaves and moves the backup back.
            var path = Path.Combine(Constants.ApplicationDataFolder, "GenericValues.xml");
            var backup = path + ".mainwindowtest";
            Directory.CreateDirectory(Constants.ApplicationDataFolder);
            if (File.Exists(path))
                File.Move(path, backup);
            // The settings object is reached by reflection; ClientDataInCloud is kept so that the
            // finally block can restore and save it.
            var settings = (ApplicationSettingsBase)typeof(MainForm).Assembly.GetType("Manager.Properties.Settings").GetProperty("Default").GetValue(null);
            var inCloud = settings["ClientDataInCloud"];
            // ServiceProvider is replaced by reflection below, so the form resolves the cloud
            // service that points at the fixture server.
            var providerProperty = typeof(ApplicationInfoBase).GetProperty("ServiceProvider");
            using (var cloud = new CloudFixture())
            using (new DialogCloser())
            using (var form = Start())
            {
                var provider = ApplicationInfoBase.Current.ServiceProvider;
                var context = System.Threading.SynchronizationContext.Current;
                try
                {
                    // The contacts are cleared first, so Single below counts only what the
                    // download brings.
                    AffiliationObjectCollection.ResetAffiliationObjects();
                    ICloudService service = new CloudService(new HttpResolver(new DmsWsAppConfig(cloud.Server.BaseUrl)),
                        AuthService.CreateInstance(new AuthConfigData(cloud.Server.BaseUrl), Ion.Tools.IonLogger.Logger.Create(Serilog.Log.Logger)));
                    // Login and storing one contact block on Result inside a thread-pool task, not
                    // on this UI thread; the 30-second wait fails the test if either step fails or
                    // never finishes.
                    var stored = Task.Run(() => service.Login(CloudFixture.ApiKey, true).Result.Value && service.SetClientDataAsync(new[] { new ClientData { ParameterId = 2, Organization = "Acme", Name = "J. Doe" } }).Result.IsSuccess);
                    Assert.True(stored.Wait(TimeSpan.FromSeconds(30)) && stored.Result);
                    // The new provider resolves ICloudService to the service just logged in.
                    providerProperty.SetValue(ApplicationInfoBase.Current, new ServiceCollection().AddSingleton(service).BuildServiceProvider());

                    // The download continues on this thread, whose messages the loop below handles.
                    using (new WindowSynchronizationContext())
                    {
                        // The method is private and is invoked by reflection with false, keeping
                        // its Task so the loop below can pump messages until it completes or 30
                        // seconds pass.
                        var download = (Task)typeof(MainForm).GetMethod("DownloadClientDataAsync", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { false });
                        for (var until = DateTime.Now.AddSeconds(30); !download.IsCompleted && DateTime.Now < until;)
                            Application.DoEvents();
                    }

                    var contact = Assert.Single(AffiliationObjectCollection.AffObjectColl);
                    Assert.Equal(2, contact.ParameterId);
                    // Empty values are dropped, leaving the organization and the name in that
                    // order.
                    Assert.Equal(new[] { "Acme", "J. Doe" }, contact.Values.Where(v => v.Value != "").Select(v => v.Value));
                    Assert.True((bool)settings["ClientDataInCloud"]);
                }
                finally
                {
                    // The provider, synchronization context, setting, contact list and data file
                    // are restored, so later tests see the state from before.
                    providerProperty.SetValue(ApplicationInfoBase.Current, provider);
                    System.Threading.SynchronizationContext.SetSynchronizationContext(context);
                    settings["ClientDataInCloud"] = inCloud;
                    settings.Save();
                    AffiliationObjectCollection.ResetAffiliationObjects();
                    File.Delete(path);
                    if (File.Exists(backup))
                        File.Move(backup, path);
                }
                Close(form);
                Assert.False(form.Visible);
            }
        }
    }
}
