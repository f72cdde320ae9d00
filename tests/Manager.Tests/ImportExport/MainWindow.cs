using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Manager.AppUtility;
using Manager.Controls.Browser;
using Manager.Tests.InterLayer;
using Xunit;

namespace Manager.Tests.ImportExport
{
    /// <summary>
    /// The main window as Program builds it, for the commands of its import and export menus; the
    /// user's settings file comes back when the test ends.
    /// </summary>
    public abstract class MainWindow : IDisposable
    {
        private readonly string settingsBackup = ApplicationSettings.SettingsFilePath + ".importexporttest";

        protected MainWindow()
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

        protected static MainForm Start()
        {
            Assert.NotNull(Catalogues.IntLayer);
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
        /// Closes the window with nothing left to save.
        /// </summary>
        protected static void Close(MainForm form)
        {
            foreach (var browser in form.MdiChildren.OfType<BaseBrowser>())
                browser.DatasourceTv.IsDirty = false;
            form.Close();
            form.Dispose();
        }

        /// <summary>
        /// Clicks a command of the ribbon or a menu, as its designer wires it.
        /// </summary>
        protected static void Click(MainForm form, string handler)
        {
            typeof(MainForm).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, null });
        }

        protected static string Data(params string[] path)
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "tests", "Manager.Tests")))
                dir = dir.Parent;
            return Path.Combine(new[] { dir.FullName, "tests", "Manager.Tests" }.Concat(path).ToArray());
        }

        protected static string Temp(string extension)
        {
            return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + extension);
        }
    }
}
