/*
 * Resolves temp folders for software updates, builds one update checker for the running assembly's
 * version, and later unpacks a downloaded update package and launches its setup program. The
 * static constructor resolves the download, release-notes and setup folders once, nesting the
 * latter two under the download folder and falling back to the system temp folder when creation
 * fails, then creates the checker from them. Callers use the checker for discovery and download,
 * may verify the package with IsHashCorrect, and then call TryStartingUpdateInstallation, which
 * extracts the package into the shared setup folder and starts setup.exe from there.
 */
using Ion.Tools.Common;
using Ion.Tools.Results;
using Ion.Tools.Updates;
using Manager.AppUtility;
using Manager.Main.Updating;
using UpdateChecker = Ion.Tools.Updates.UpdateChecker;
using Manager.Util;
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Manager.Helpers
{
    public static class SoftwareUpdateHelper
    {
        /// <summary>
        /// Root folder for downloaded packages, set once by the static constructor and also handed
        /// to the update checker.
        /// </summary>
        static string downloadPath;

        /// <summary>
        /// Release-notes folder, normally a "release_notes" subfolder of downloadPath, passed to
        /// the update checker.
        /// </summary>
        static string releaseNotesDownloadPath;

        /// <summary>
        /// Folder the package is extracted into and where setup.exe is expected, normally a "setup"
        /// subfolder of downloadPath.
        /// </summary>
        static string setupPath;

        [DllImport("user32.dll")]
        static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Created at the end of the static constructor, so it exists before GetUpdateChecker can
        /// return it.
        /// </summary>
        static UpdateChecker updateChecker;

        /// <summary>
        /// An update checker useful for downloading update package only. Do not try to
        /// start via the updatechecker. Only use this updatechecker for discovery and download only.
        /// Use TryStartingUpdateInstallation(IUpdateInfo) to install accordingly.
        /// </summary>
        /// <returns></returns>
        public static UpdateChecker GetUpdateChecker()
        {
            return updateChecker;
        }

        /// <summary>
        /// Sets the update to start installation.
        /// </summary>
        /// <param name="update"></param>
        /// <returns></returns>
        public static bool TryStartingUpdateInstallation(IUpdateInfo update)
        {
            try
            {
                string sourceFile = update.DownloadedPackagePath;
                string destinationFolder = setupPath;

                // The package must hold setup.exe at its root; if it does not, Process.Start
                // throws and the catch below returns false.
                string executablePath = Path.Combine(setupPath, "setup.exe");

                // GetFullPath normalizes the root so it can be compared as a prefix against each
                // normalized entry path.
                string destinationRoot = Path.GetFullPath(destinationFolder);
                // Without the trailing separator, a sibling folder such as "setup2" would pass the
                // prefix check for "setup".
                if (!destinationRoot.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    destinationRoot += Path.DirectorySeparatorChar;
                }

                using (var inputStream = new FileStream(sourceFile, FileMode.Open))
                using (var archive = new ZipArchive(inputStream, ZipArchiveMode.Read))
                {
                    foreach (var entry in archive.Entries)
                    {
                        // Combining and then normalizing resolves ".." segments, so an entry named
                        // "../x.exe" ends up outside the setup folder and fails the check below.
                        string destinationPath = Path.GetFullPath(Path.Combine(destinationFolder, entry.FullName));
                        if (!destinationPath.StartsWith(destinationRoot, StringComparison.OrdinalIgnoreCase))
                        {
                            throw new IOException("Package entry '" + entry.FullName + "' lies outside of the setup folder.");
                        }
                        // The folder is created before the name check so that entries standing for
                        // directories still produce their folders.
                        Directory.CreateDirectory(Path.GetDirectoryName(destinationPath));
                        // ZipArchive gives directory entries, whose full name ends in a slash, an
                        // empty Name; they have nothing to extract.
                        if (string.IsNullOrEmpty(entry.Name))
                        {
                            continue;
                        }
                        // Existing files from an earlier extraction are overwritten.
                        entry.ExtractToFile(destinationPath, true);
                    }
                }

                Process process = new Process
                {
                    StartInfo = new ProcessStartInfo
                    {
                        FileName = executablePath,
                        WorkingDirectory = setupPath
                    }
                };
                process.Start();

                // WaitForInputIdle throws for a process without a window, which the catch turns
                // into false; on timeout the started setup keeps running and only the return value
                // reports failure.
                if (process.WaitForInputIdle(10000)) // Wait for the window to be created (timeout after 10 seconds)
                {
                    // Bring the new window to the front
                    SetForegroundWindow(process.MainWindowHandle);
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Every failure (unreadable package, entry outside the folder, missing setup.exe)
                // is logged and reported as false rather than thrown.
                MLogger.WriteError("Error on TryStartingUpdateInstallation", ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Get the download path.
        /// </summary>
        /// <returns></returns>
        public static string GetDownloadPath()
        {
            return downloadPath;
        }

        /// <summary>
        /// Gets the release notes download path.
        /// </summary>
        /// <returns></returns>
        public static string GetReleaseNotesDownloadPath()
        {
            return releaseNotesDownloadPath;
        }

        /// <summary>
        /// Checks the hash integrity of the software update package.
        /// </summary>
        /// <returns></returns>
        public static bool IsHashCorrect(IUpdateInfo update)
        {
            // Only an explicit true skips verification; otherwise the check is left to the
            // update's own integrity method.
            if (ApplicationInfoBase.Current.IgnoreUpdateHashChecking == true)
            {
                return true;
            }

            Result result = update.CheckDownloadedPackageIntegrity();

            if (result.IsFailed)
            {
                // The failed result is logged in full so the reason for the rejected package is
                // kept.
                MLogger.WriteError(result.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs once, before the first use of any member, so every accessor sees the same resolved
        /// folders and checker.
        /// </summary>
        static SoftwareUpdateHelper()
        {
            MLogger.WriteTrace("SoftwareUpdateHelper: Start()");
            string mesmKopaKoda = string.Empty;
            if (ApplicationInfoBase.Current != null && ApplicationInfoBase.Current.MesmKopaKoda != null)
            {
                MLogger.WriteTrace("SoftwareUpdateHelper: Resolve KopaKoda");
                mesmKopaKoda = ApplicationInfoBase.Current.MesmKopaKoda;
            }

            MLogger.WriteTrace("SoftwareUpdateHelper: KopaKoda = " + mesmKopaKoda);

            try
            {
                MLogger.WriteTrace("SoftwareUpdateHelper: Resolve downloadPath");
                // If Current is null, reading it here throws and the catch falls back to the
                // system temp folder; a null code only leaves the suffix empty. With code "ABC"
                // the folder is "<temp>\esm_sw_update_temp_ABC".
                string downloadTemp = "esm_sw_update_temp_" + ApplicationInfoBase.Current.MesmKopaKoda;
                downloadPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), downloadTemp);
                MLogger.WriteTrace("SoftwareUpdateHelper: Resolve downloadPath (" + downloadPath + ")");
                if (!System.IO.Directory.Exists(downloadPath))
                {
                    MLogger.WriteTrace("SoftwareUpdateHelper: Create downloadPath (" + downloadPath + ")");
                    System.IO.Directory.CreateDirectory(downloadPath);
                }
            }
            catch
            {
                MLogger.WriteError("SoftwareUpdateHelper: Failed create downloadPath (" + downloadPath + ")");
                // Because the later folders are combined with downloadPath, this fallback also
                // moves them directly under the system temp folder.
                downloadPath = System.IO.Path.GetTempPath();
                MLogger.WriteTrace("SoftwareUpdateHelper: Using temp downloadPath (" + downloadPath + ")");
            }

            try
            {
                MLogger.WriteTrace("SoftwareUpdateHelper: Resolving releaseNotesDownloadPath.");
                // Resolved after downloadPath, whose final value (including any fallback) this
                // depends on.
                releaseNotesDownloadPath = System.IO.Path.Combine(downloadPath, "release_notes");
                MLogger.WriteTrace("SoftwareUpdateHelper: Resolved releaseNotesDownloadPath (" + releaseNotesDownloadPath + ")");
                if (!System.IO.Directory.Exists(releaseNotesDownloadPath))
                {
                    MLogger.WriteTrace("SoftwareUpdateHelper: Create releaseNotesDownloadPath (" + releaseNotesDownloadPath + ")");
                    System.IO.Directory.CreateDirectory(releaseNotesDownloadPath);
                }
            }
            catch
            {
                MLogger.WriteTrace("SoftwareUpdateHelper: Failed create releaseNotesPath (" + releaseNotesDownloadPath + ")");
                releaseNotesDownloadPath = System.IO.Path.GetTempPath();
                MLogger.WriteTrace("SoftwareUpdateHelper: Using temp releaseNotesPath (" + releaseNotesDownloadPath + ")");
            }

            try
            {
                MLogger.WriteTrace("SoftwareUpdateHelper: Resolve setupPath");
                // Same pattern as the release notes: nested under downloadPath, with its own
                // fallback to the system temp folder.
                setupPath = System.IO.Path.Combine(downloadPath, "setup");
                MLogger.WriteTrace("SoftwareUpdateHelper: Resolve setupPath (" + setupPath + ")");
                if (!Directory.Exists(setupPath))
                {
                    MLogger.WriteTrace("SoftwareUpdateHelper: Create setupPath (" + setupPath + ")");
                    Directory.CreateDirectory(setupPath);
                }
            }
            catch
            {
                MLogger.WriteTrace("SoftwareUpdateHelper: Failed create setupPath (" + setupPath + ")");
                setupPath = System.IO.Path.GetTempPath();
                MLogger.WriteTrace("SoftwareUpdateHelper: Using temp setupPath (" + setupPath + ")");
            }


            MLogger.WriteTrace("SoftwareUpdateHelper: Get assembly.");
            // Exceptions from here on are not caught, so they would surface as a
            // TypeInitializationException on every later use of the class.
            Assembly assembly = Assembly.GetExecutingAssembly();

            MLogger.WriteTrace("SoftwareUpdateHelper: Get assembly name.");
            AssemblyName assemblyName = assembly.GetName();

            MLogger.WriteTrace("SoftwareUpdateHelper: Get assembly version.");
            Version versionNumberFull = assemblyName.Version;

            MLogger.WriteTrace($"{nameof(SoftwareUpdateHelper)}: assembly version = {versionNumberFull}.");
            MLogger.WriteTrace($"SoftwareUpdateHelper: Get assembly version (field 4).");
            string versionNumber = versionNumberFull.ToString(4);
            MLogger.WriteTrace($"SoftwareUpdateHelper: assembly version (field 4) = {versionNumber}.");

            MLogger.WriteTrace($"SoftwareUpdateHelper: Get versionNumber.");
            VersionNumber myVersion = new VersionNumber(versionNumber);

            MLogger.WriteTrace($"SoftwareUpdateHelper: Create updateChecker.");
            // Unlike the download folder name, the code here is read with a null-conditional, so a
            // null Current passes null instead of throwing.
            updateChecker = new UpdateChecker(
                UpdateCategory.Software,
                ApplicationInfoBase.Current?.MesmKopaKoda,
                myVersion,
                downloadPath,
                releaseNotesDownloadPath,
                null,
                null);

            MLogger.WriteTrace("SoftwareUpdateHelper: Exit.");
        }
    }
}
