/*
 * Starts the desktop application. Main turns command-line arguments into an InputArguments object:
 * a zip file path taken from the first argument, plus flags set when an argument's MD5 digest
 * matches one of four fixed values. It then builds App and runs it. App is a single-instance
 * WindowsFormsApplicationBase, so a later launch raises StartupNextInstance, which hands that
 * launch's first argument to the running main form. OnCreateMainForm copies the flags into
 * Constants, initializes services, shows a splash, applies skin, culture and folders, then assigns
 * the MainForm the base class displays.
 */
using System;
using System.Linq;
using System.Text;
using Manager.WindowsComponents;
using Manager.Util;
using Manager.AppUtility;
using System.Windows.Forms;
using ResourceDealer.Properties;
using System.Globalization;
using Manager.Helpers;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;
using DevExpress.Utils.Localization;
using CommonControls.Helper;

namespace Manager
{
    static class Program
    {
        public static App MyApp = null;
        /// <summary>
        /// Invoked once after Run returns, which with ShutdownMode AfterMainFormCloses is after the
        /// main form has closed; when it is left null nothing runs.
        /// </summary>
        public static Action CloseAction = null;

        public static bool isShowQuestForm = true;

        [STAThread]
        static void Main(string[] args)
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            InputArguments input = new InputArguments();
            try
            {
                // Only the first argument is treated as a file. It is kept only if it exists and
                // its lower-cased extension ends with Constants.ZIP_FILE_EXTENSION; otherwise
                // FileName stays unset.
                if (args.Length != 0)
                {
                    System.IO.FileInfo file = new System.IO.FileInfo(args[0]);
                    if (file.Exists && file.Extension.ToLower().EndsWith(Constants.ZIP_FILE_EXTENSION))
                    {
                        input.FileName = file.FullName;
                    }
                }
            
                // Every argument, including the file path, is trimmed and hashed. The else-if
                // chain lets one argument set at most one flag, but several arguments can set
                // several flags. Arguments matching no digest are ignored.
                if (args.Any())
                {
                    foreach (string arg in args)
                    {
                        MD5Hash(arg.Trim());
                        if (MD5Hash(arg.Trim()).Equals("8b6678c02834fa6620bb5ee66fd77cfe"))
                        {
                            input.IsNadstandard = true;
                        }
                        else if (MD5Hash(arg.Trim()).Equals("cddff1d7d72f494ba544866d3b36536a"))
                        {
                            input.IsForDALVORIX = true;
                        }
                        else if (MD5Hash(arg.Trim()).Equals("88ff011188eb312a50f2b06735613c97"))
                        {
                            input.IsDemo = true;
                        }
                        else if (MD5Hash(arg.Trim()).Equals("16084700f73f0343da18c9b3b465aef6"))
                        {
                            input.IsFileFixer = true;
                        }
                    }
                }
            
                MyApp = new App(input);
                // Run blocks for the life of the application in the first instance; in a second
                // instance the base class forwards the arguments to the running one instead.
                MyApp.Run(args);
                if (CloseAction != null)
                    CloseAction();
            }
            catch (Exception ex)
            {
                // Catches anything escaping construction or Run; the error is logged before the
                // user sees the generic message box.
                MLogger.WriteError("Error Occured ", ex, true);
                Prompt.ShowMessageBoxError(Messages.ErrorOccured, null);
            }
        }

        /// <summary>
        /// Returns the lowercase hex MD5 of the ASCII bytes of text. Encoding.ASCII turns non-ASCII
        /// characters into '?', so arguments that differ only in such characters hash alike.
        /// </summary>
        private static string MD5Hash(string text)
        {
            var md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            //compute hash from the bytes of text
            md5.ComputeHash(Encoding.ASCII.GetBytes(text));

            //get hash result after compute it
            byte[] result = md5.Hash;

            // The "x2" format pads each byte to two lowercase digits, so a 16-byte digest always
            // gives 32 characters. A byte 0x0A becomes "0a", not "a", which keeps the string
            // comparable with the literals in Main.
            StringBuilder strBuilder = new StringBuilder();
            for (int i = 0; i < result.Length; i++)
            {
                //change it into 2 hexadecimal digits
                //for each byte
                strBuilder.Append(result[i].ToString("x2"));
            }

            return strBuilder.ToString();
        }

        internal class App : Microsoft.VisualBasic.ApplicationServices.WindowsFormsApplicationBase
        {
            MainForm applicationMainForm;
            private InputArguments _input;

            #region Properties

            public System.Windows.Forms.Form Shell
            {
                // Returns the base-class MainForm, which stays null until OnCreateMainForm assigns
                // it.
                get { return MainForm; }
            }

            #endregion
            public App(InputArguments input)
            {
                // With IsSingleInstance, a second launch does not open another window; it raises
                // StartupNextInstance in this process.
                this.IsSingleInstance = true;
                this.EnableVisualStyles = true;
                this.ShutdownStyle = Microsoft.VisualBasic.ApplicationServices.ShutdownMode.AfterMainFormCloses;

                _input = input;
                // Assigining Extended Localizers
                GridLocalizer.Active = new ExtendedGridLocalizer();
                // The DevExpress localizers are replaced in the constructor, before any form
                // exists, so controls created later use the extended strings.
                Localizer.Active = new LocalLocalizer();
                DevExpress.Dialogs.Core.Localization.DialogsLocalizer.Active = new DialogTextLocalizer();
                XtraLocalizer<StringId>.Active = new EditorLocalizerEx();

                this.StartupNextInstance +=
                    new Microsoft.VisualBasic.ApplicationServices.StartupNextInstanceEventHandler(SIApp_StartupNextInstance);
            }

            private void SIApp_StartupNextInstance(object sender,
                Microsoft.VisualBasic.ApplicationServices.StartupNextInstanceEventArgs e)
            {
                // The second launch is ignored unless it has a non-empty first argument naming an
                // existing file. Unlike Main, no extension check is made here, so any existing
                // file is passed to OpenDatabase without forcing a reload.
                if (e.CommandLine.Count > 0 && !string.IsNullOrEmpty(e.CommandLine[0]) && new System.IO.FileInfo(e.CommandLine[0]).Exists)
                {
                    (MainForm as MainForm).OpenDatabase(e.CommandLine[0], false);
                }
            }

            public void Close()
            {
                // Closing the main form ends the application because ShutdownStyle is
                // AfterMainFormCloses.
                MainForm.Close();
            }

            /// <summary>
            /// Called by the base class during Run. Errors are logged and swallowed, so a failure
            /// at any step leaves MainForm unassigned.
            /// </summary>
            protected override void OnCreateMainForm()
            {
                try
                {
                    // The launch flags reach Constants before services are configured and before
                    // MainForm is constructed.
                    Constants.Nadstandard = _input.IsNadstandard;
                    Constants.DALVORIX = _input.IsForDALVORIX;
                    Constants.DEMO = _input.IsDemo;
                    Constants.FileFixer = _input.IsFileFixer;
                    // Reset to true on every start, whatever was set in a previous run.
                    Constants.IsShowRowHeighQuestion = true;

                    ApplicationInfoBase.Current.ConfigureServices();
                    ApplicationInfoBase.Current.Initialize();

                    // The splash appears only after service setup; the steps that follow report
                    // progress through CustomSplashScreen.StatusText.
                    ShowStartupAnimation();

                    // Making app work in touch mode
                    // Skin
                    DevExpress.XtraEditors.WindowsFormsSettings.TouchUIMode = DevExpress.LookAndFeel.TouchUIMode.True;
                    DevExpress.Skins.SkinManager.EnableFormSkins();
                    DevExpress.UserSkins.BonusSkins.Register();
                    DealerSpecificAppearance.SetApplicationSkin();
                    Constants.LookAndFeel = DevExpress.LookAndFeel.UserLookAndFeel.Default;
                    // Reload re-reads persisted settings, replacing any in-memory values set
                    // earlier.
                    Properties.Settings.Default.Reload();

                    // Setting up culture
                    SetCurrentCulture();

                    // Loading main form
                    CustomSplashScreen.StatusText = Messages.LoadingDefaultSettings;
                    // Checking if folders exist or not
                    SetDefaultSettings();

                    CustomSplashScreen.StatusText = Messages.LoadingMainForm;
                    applicationMainForm = new MainForm(_input.FileName);

                    MainForm = applicationMainForm;
                    // The splash screen is given the finished main form once setup completes.
                    CustomSplashScreen.Form = MainForm;
                }
                catch (Exception ex)
                {
                    MLogger.WriteError("Error occured ONCreateMainForm", ex, true);
                }
            }
            #region -- Private Methods --


            private static void ShowStartupAnimation()
            {
                CustomSplashScreen.ShowSplash();

                // DoEvents pumps pending messages so the splash can paint before the long setup
                // continues on the same thread.
                Application.DoEvents();
            }

            /// <summary>
            /// Sets the default settings
            /// </summary>
            private static void SetDefaultSettings()
            {
                try
                {
                    // Creating template folder if not exists
                    if (!System.IO.Directory.Exists(System.IO.Path.Combine(CommonData.GetMyDocumentsFolder(), ResourceDealer.Properties.Resources.Template)))
                    {
                        // The template folder sits under My Documents and is created only when
                        // missing. Any failure is logged rather than thrown, so startup continues.
                        System.IO.Directory.CreateDirectory(System.IO.Path.Combine(CommonData.GetMyDocumentsFolder(), ResourceDealer.Properties.Resources.Template));
                    }
                    // Check and create application data folder if not exists
                    if (!System.IO.Directory.Exists(Constants.ApplicationDataFolder))
                    {
                        System.IO.Directory.CreateDirectory(Constants.ApplicationDataFolder);
                    }
                }
                catch (Exception ex)
                {
                    MLogger.WriteError("Error set default settings", ex, true);
                }
            }

            /// <summary>
            /// Sets the culture.
            /// </summary>
            private static void SetCurrentCulture()
            {
                // read the last set language from ini file and apply the to application
                try
                {
                    // If no Language entry exists, null reaches new CultureInfo, which throws, and
                    // the catch applies English. For example, "de-DE" accepted by
                    // SetInterlayerLanguage makes both defaults de-DE, while a false return falls
                    // back to English.
                    string language = new IniFile(Constants.ApplicationDataFolder + "\\Program.ini").Read("Language", null);
                    if (InterlayerUtils.SetInterlayerLanguage(new CultureInfo(language)))
                    {
                        CultureInfo.DefaultThreadCurrentCulture = new CultureInfo(language);
                        CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo(language);
                    }
                    else
                    {
                        // en-GB governs number and date formatting, while the neutral "en" selects
                        // user-interface resources.
                        CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("en-GB");
                        CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo("en");
                    }
                }
                catch
                {
                    MLogger.WriteError("Error setting culture", true);
                    CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("en-GB");
                    CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo("en");
                }
                // Clears the splash status after every path, including the fallback.
                CustomSplashScreen.StatusText = string.Empty;
            }

            /// <summary>
            /// Sets the current region.
            /// </summary>
            private static void SetCurrentRegion()
            {
                try
                {
                    // Any failure here is replaced by an Exception with a fixed message; the
                    // original exception is not attached.
                    ApplicationSettings.TryDeserialize();
                }
                catch
                {
                    throw new Exception("Incorrect Region set");
                }
            }
            #endregion
        }
    }
}
