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
using Manager.Tests.InterLayer;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Manager.Tests.MainWindow
{
    /// <summary>
    /// The main window as Program builds it: services configured, then MainForm with no file.
    /// </summary>
    public class MainWindowJobsTests : System.IDisposable
    {
        // The window saves the settings when it closes; the user's file comes back afterwards.
        private readonly string settingsBackup = ApplicationSettings.SettingsFilePath + ".mainwindowtest";

        public MainWindowJobsTests()
        {
            if (File.Exists(ApplicationSettings.SettingsFilePath))
                File.Copy(ApplicationSettings.SettingsFilePath, settingsBackup, true);
        }

        public void Dispose()
        {
            File.Delete(ApplicationSettings.SettingsFilePath);
            if (File.Exists(settingsBackup))
                File.Move(settingsBackup, ApplicationSettings.SettingsFilePath);
            ApplicationSettings.TryDeserialize();
        }

        private static MainForm StartMainForm()
        {
            Assert.NotNull(Catalogues.IntLayer);
            // A scope is stored, so the first use wizard stays closed.
            if (ApplicationSettings.ReaddRegionFromSettings() == null)
                ApplicationSettings.SetDefaultScope(Catalogues.IntLayer.DbRegions.First(x => x.IsVisible).ChildRegions.First(y => y.IsVisible));
            if (ApplicationInfoBase.Current.ServiceProvider == null)
            {
                ApplicationInfoBase.Current.ConfigureServices();
                ApplicationInfoBase.Current.Initialize();
            }
            var form = new MainForm(null);
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Closes the window as the user would, with nothing left to save, so that it ends its
        /// subscriptions.
        /// </summary>
        private static void CloseMainForm(MainForm form)
        {
            foreach (var browser in form.MdiChildren.OfType<BaseBrowser>())
                browser.DatasourceTv.IsDirty = false;
            form.Close();
            Assert.False(form.Visible);
        }

        private static string CopyDemoFile()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + Constants.ZIP_FILE_EXTENSION);
            Assert.NotNull(Catalogues.IntLayer);
            File.Copy(Path.Combine(Constants.CommonMyDocumentFolder, "DemoFiles", "Demo.solrerel"), path);
            return path;
        }

        [Fact]
        public void TheProgramStartsWithTheWelcomePage()
        {
            using (new DialogCloser())
            using (var form = StartMainForm())
            {
                Assert.IsType<WelcomePage>(form.ActiveMdiChild);
                Assert.Equal("Welcome", form.ActiveMdiChild.Tag);
                CloseMainForm(form);
            }
        }

        [Fact]
        public void NewProjectOpensAnEmptyDocument()
        {
            using (new DialogCloser())
            using (var form = StartMainForm())
            {
                typeof(MainForm).GetMethod("iNew_ItemClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, null });
                Application.DoEvents();

                var browser = Assert.IsAssignableFrom<BaseBrowser>(form.ActiveMdiChild);
                Assert.NotNull(browser.DatasourceTv);
                CloseMainForm(form);
            }
        }

        [Fact]
        public void OpeningAProjectFileShowsItAndPutsItFirstInTheRecentFiles()
        {
            string path = CopyDemoFile();
            using (new DialogCloser())
            using (var form = StartMainForm())
            {
                form.OpenDatabase(path, false);
                Application.DoEvents();

                var browser = Assert.IsAssignableFrom<BaseBrowser>(form.ActiveMdiChild);
                Assert.NotEmpty(browser.DatasourceTv);
                Assert.Equal(path, ApplicationSettings.ApplicationSettingsPoco.RecentlyUsedFiles.First(), true);
                CloseMainForm(form);
            }
        }

        [Fact]
        public void DownloadFromCloudReplacesTheLocalContactsWithTheCloudOnes()
        {
            var path = Path.Combine(Constants.ApplicationDataFolder, "GenericValues.xml");
            var backup = path + ".mainwindowtest";
            Directory.CreateDirectory(Constants.ApplicationDataFolder);
            if (File.Exists(path))
                File.Move(path, backup);
            var settings = (ApplicationSettingsBase)typeof(MainForm).Assembly.GetType("Manager.Properties.Settings").GetProperty("Default").GetValue(null);
            var inCloud = settings["ClientDataInCloud"];
            var providerProperty = typeof(ApplicationInfoBase).GetProperty("ServiceProvider");
            using (var cloud = new CloudFixture())
            using (new DialogCloser())
            using (var form = StartMainForm())
            {
                var provider = ApplicationInfoBase.Current.ServiceProvider;
                var context = System.Threading.SynchronizationContext.Current;
                try
                {
                    AffiliationObjectCollection.ResetAffiliationObjects();
                    ICloudService service = new CloudService(new HttpResolver(new DmsWsAppConfig(cloud.Server.BaseUrl)),
                        AuthService.CreateInstance(new AuthConfigData(cloud.Server.BaseUrl), Ion.Tools.IonLogger.Logger.Create(Serilog.Log.Logger)));
                    Task.Run(() => service.Login(CloudFixture.ApiKey, true).Result.Value && service.SetClientDataAsync(new[] { new ClientData { ParameterId = 2, Organization = "Acme", Name = "J. Doe" } }).Result.IsSuccess).Wait(TimeSpan.FromSeconds(30));
                    providerProperty.SetValue(ApplicationInfoBase.Current, new ServiceCollection().AddSingleton(service).BuildServiceProvider());

                    // The download continues on this thread, whose messages the loop below handles.
                    using (new WindowSynchronizationContext())
                    {
                        var download = (Task)typeof(MainForm).GetMethod("DownloadClientDataAsync", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { false });
                        for (var until = DateTime.Now.AddSeconds(30); !download.IsCompleted && DateTime.Now < until;)
                            Application.DoEvents();
                    }

                    var contact = Assert.Single(AffiliationObjectCollection.AffObjectColl);
                    Assert.Equal(2, contact.ParameterId);
                    Assert.Equal(new[] { "Acme", "J. Doe" }, contact.Values.Select(v => v.Value));
                    Assert.True((bool)settings["ClientDataInCloud"]);
                }
                finally
                {
                    providerProperty.SetValue(ApplicationInfoBase.Current, provider);
                    System.Threading.SynchronizationContext.SetSynchronizationContext(context);
                    settings["ClientDataInCloud"] = inCloud;
                    settings.Save();
                    AffiliationObjectCollection.ResetAffiliationObjects();
                    File.Delete(path);
                    if (File.Exists(backup))
                        File.Move(backup, path);
                }
                CloseMainForm(form);
            }
        }
    }
}
