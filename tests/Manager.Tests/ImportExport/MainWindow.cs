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
    /// The main window as Program builds it, for the tests of its commands; the window saves the
    /// settings when it closes, and the user's settings file comes back when the test ends.
    /// </summary>
    public abstract class MainWindow : IDisposable
    {
        private readonly string settingsBackup = ApplicationSettings.SettingsFilePath + ".mainwindowtest";

        protected MainWindow()
        {
            if (File.Exists(ApplicationSettings.SettingsFilePath))
                File.Copy(ApplicationSettings.SettingsFilePath, settingsBackup, true);
            // Mono's WindowsFormsSynchronizationContext posts to a control of the first thread that
            // used it, in a full run another test's thread whose messages no one handles; what the
            // windows post or await then never runs, and a send waits for it for ever. It posts to
            // this test's thread, as to the program's one window thread.
            var target = typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.Static | BindingFlags.NonPublic);
            if (target != null && ((Control)target.GetValue(null)).InvokeRequired)
            {
                var control = new Control();
                control.CreateControl();
                target.SetValue(null, control);
            }
        }

        public virtual void Dispose()
        {
            File.Delete(ApplicationSettings.SettingsFilePath);
            if (File.Exists(settingsBackup))
                File.Move(settingsBackup, ApplicationSettings.SettingsFilePath);
            ApplicationSettings.TryDeserialize();
        }

        /// <summary>
        /// What Program sets up before the window: the catalogue, a stored scope (so the first use
        /// wizard stays closed) and the services. It reads the settings file anew.
        /// </summary>
        protected static void Prepare()
        {
            Assert.NotNull(Catalogues.IntLayer);
            if (ApplicationSettings.ReaddRegionFromSettings() == null)
                ApplicationSettings.SetDefaultScope(Catalogues.IntLayer.DbRegions.First(x => x.IsVisible).ChildRegions.First(y => y.IsVisible));
            if (ApplicationInfoBase.Current.ServiceProvider == null)
            {
                ApplicationInfoBase.Current.ConfigureServices();
                ApplicationInfoBase.Current.Initialize();
            }
        }

        protected static MainForm Start()
        {
            Prepare();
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

        protected static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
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

        /// <summary>
        /// A copy of the demo project that the program ships, in the temp folder.
        /// </summary>
        internal static string CopyDemoFile()
        {
            string path = Temp(Constants.ZIP_FILE_EXTENSION);
            Assert.NotNull(Catalogues.IntLayer);
            File.Copy(Path.Combine(Constants.CommonMyDocumentFolder, "DemoFiles", "Demo.solrerel"), path);
            return path;
        }
    }
}
