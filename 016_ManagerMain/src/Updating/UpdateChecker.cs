/*
 * Checks an update repository in the background for a software or firmware update newer than a
 * known current version. CheckForUpdate moves the checker from Idle to CheckingForUpdate and runs
 * FindUpdate on a worker task. FindUpdate refreshes the stored repository path, narrows the
 * repository by each category in turn, takes its latest update and tries to unpack that update's
 * release notes. A continuation on the caller's scheduler stores the result, returns the state to
 * Idle and raises UpdateCheckCompleted. IsNewVersionUpdate decides whether the result counts as
 * newer, applying extra hardware-version or serial-number rules to some firmware instrument names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using Manager.AppUtility;
using Manager.Main.Properties;
using Manager.Util;
using RenreNex;
using Ionic.Zip;
using System.IO;
using System.Threading;

namespace Manager.Main.Updating
{
    public class UpdateChecker
    {
        /// <summary>
        /// Thrown by CheckForUpdate when a check is already running.
        /// </summary>
        public class NotInIdleStateException : Exception
        {
            public NotInIdleStateException()
                : base("Not in idle state!")
            {
            }
        }

        public class NoUpdateAvailableException : Exception
        {
            public NoUpdateAvailableException()
                : base("No available update!")
            {
            }
        }

        public class UpdateCheckEventArgs : EventArgs
        {
            private IUpdate update;

            /// <summary>
            /// True only when the args carry an update; CheckForUpdate passes null whenever the
            /// found update is not newer than the current version.
            /// </summary>
            public bool FoundUpdate
            {
                get { return update != null; }
            }

            public IUpdate Update
            {
                get { return update; }
            }

            public UpdateCheckEventArgs(IUpdate update)
            {
                this.update = update;
            }
        }

        public enum UpdateCheckerState
        {
            Idle,
            CheckingForUpdate
        }

        public event EventHandler<UpdateCheckEventArgs> UpdateCheckCompleted;

        /// <summary>
        /// Written only by the check continuation; it keeps whatever FindUpdate returned, even an
        /// update that is not newer.
        /// </summary>
        private IUpdate latestUpdate;
        private UpdateCheckerState currentState;
        /// <summary>
        /// Guards reads and writes of currentState and latestUpdate, which the worker continuation
        /// and the caller may touch from different threads.
        /// </summary>
        private readonly object locker;
        private readonly List<string> listOfCategories;
        private readonly string temporaryPath;
        private readonly Category category;

        private readonly VersionNumber currentVersionNumber;
        /// <summary>
        /// Required for firmware checks and matched by substring against the filter lists below.
        /// </summary>
        private readonly string miName;
        private readonly string hwVersion;
        private readonly string serialNumber;

        /// <summary>
        /// Firmware instruments whose name contains any of these strings also need a hardware
        /// version number of at least 3.
        /// </summary>
        private static readonly string[] miNameHwVersionFilter = new string[]
        {
            "3152",
            "KING TEST",
            "MB 3152",
            "Sefram MW 9665"
        };

        /// <summary>
        /// Firmware instruments whose name contains this string also need a serial number above
        /// 17470920.
        /// </summary>
        private static readonly string[] miNameSerialNumberFilter = new string[]
        {
            "3360"
        };

        /// <summary>
        /// Returns the repository's latest update whether or not it is newer; IsNewVersionUpdate
        /// makes that decision later.
        /// </summary>
        private IUpdate FindUpdate()
        {
            HtmlUpdater manager = null;
            try
            {
                manager = new HtmlUpdater(ApplicationInfoBase.Current.UpdateFolder);

				// A repository path that differs from the stored one is saved to the settings, so
				// later statistics posts go to the new path.
				if (manager.LatestPath != Settings.Default.BaseHttpUpdateRepositoryPath)
				{
					string previousPath = Settings.Default.BaseHttpUpdateRepositoryPath;
					Settings.Default.BaseHttpUpdateRepositoryPath = manager.LatestPath;
					Settings.Default.Save();
					MLogger.WriteTrace("Http path to the repository has changed from " + previousPath + " to " + manager.LatestPath + ".");
				}
            }
            catch (LatestPathNotFoundException ex)
            {
                MLogger.WriteTrace(ex.Message);
                MLogger.WriteError("Cannot find update", true);
            }


            // manager stays null only when the LatestPathNotFoundException branch ran.
            if (manager == null) 
                return null;

            IRepository repository = manager.GetRepository();

            // Each category narrows the result of the previous filter, so the order of categories
            // matches the order in which they were given.
            foreach (var current in listOfCategories)
            {
                repository = repository.Filter(current);
            }

            try
            {
                IUpdate latestUpdate = repository.GetLatestUpdate();
                MLogger.WriteTrace("Found update version: " + GetLatesVersionNumber(latestUpdate) + ".");
                MLogger.WriteTrace("Current version: " + currentVersionNumber + ".");

                try
                {
                    var releaseNotesDownload = latestUpdate.ReleaseNotesDownload;
                    releaseNotesDownload.Start(temporaryPath);
                    // Polls once per second on the worker thread; the loop ends only when the
                    // download reports it has finished.
                    while (!releaseNotesDownload.HasDownloadFinished)
                    {
                        Thread.Sleep(1000);
                    }
                    ZipFile zipFile = new ZipFile(Path.Combine(temporaryPath, latestUpdate.ReleaseNotesFileName));
                    ExtractAllInsideFolder(zipFile, temporaryPath);
                }
                catch
                {
                    // A failure with the release notes is logged, but the update is still
                    // returned.
                    MLogger.WriteError("There was a problem with downloading or extracting release notes.", true);
                }

                return latestUpdate;
            }
            catch (Exception ex2)
            {
                MLogger.WriteTrace(ex2.Message);
                MLogger.WriteTrace(ex2.StackTrace);
                MLogger.WriteError("Cannot update with latest version!", true);
            }

            return null;
        }

        /// <summary>
        /// Checks every entry before extracting any, so one entry resolving outside targetPath
        /// throws IOException and nothing is extracted; the trailing separator stops a sibling
        /// folder whose name starts the same way from passing.
        /// </summary>
        private static void ExtractAllInsideFolder(ZipFile zipFile, string targetPath)
        {
            string basePath = Path.GetFullPath(targetPath);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                basePath += Path.DirectorySeparatorChar;

            foreach (ZipEntry entry in zipFile)
            {
                string entryPath = Path.GetFullPath(Path.Combine(basePath, entry.FileName));
                if (!entryPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                    throw new IOException("Zip entry points outside the target folder: " + entry.FileName);
            }
            zipFile.ExtractAll(targetPath, ExtractExistingFileAction.OverwriteSilently);
        }

        /// <summary>
        /// A null update is never newer, which makes IsUpdateAvailable false during a check and
        /// after a failed one.
        /// </summary>
        private bool IsNewVersionUpdate(IUpdate update)
        {
            if (update == null)
                return false;

            if (this.category == Category.Firmware)
            {
                // The hardware-version list is checked first, so a name matching both lists goes
                // only through the hardware rule.
                if (miNameHwVersionFilter.Any(name => this.miName.Contains(name)))
                {
                    // Takes the first run of digits in hwVersion: "HW 4.1" gives 4, which passes,
                    // while "rev2" gives 2, which fails.
                    Match match = Regex.Match(hwVersion, @"(\d+)");

                    int hwVersionNumber; //HWVersion parsed to int

                    // No digits, or a digit run too long for int, makes TryParse fail and the
                    // result false.
                    return match.Success && int.TryParse(match.Groups[0].Value, out hwVersionNumber) && hwVersionNumber >= 3
                        && this.GetLatesVersionNumber(update).CompareTo(currentVersionNumber) > 0;
                }
                else if (miNameSerialNumberFilter.Any(name => this.miName.Contains(name)))
                {
                    // serialNumber may be null, and then the empty string gives no match and the
                    // result is false. Example: "SN17470921" yields 17470921, which passes the
                    // threshold.
                    Match match = Regex.Match(serialNumber ?? "", @"(\d+)");

                    int serialNum;

                    return match.Success && int.TryParse(match.Groups[0].Value, out serialNum)
                        && serialNum > 17470920
                        && this.GetLatesVersionNumber(update).CompareTo(currentVersionNumber) > 0;
                }
            }

            // Software updates, and firmware whose name matches neither list, need only a higher
            // version number.
            return this.GetLatesVersionNumber(update).CompareTo(currentVersionNumber) > 0;
        }

        /// <summary>
        /// Reads SoftwareVersion or FirmwareVersion depending on the checker's category; any other
        /// category keeps the default of 0.0.
        /// </summary>
        private VersionNumber GetLatesVersionNumber(IUpdate update)
        {
            VersionNumber updateVersionNumber = new VersionNumber("0.0");

            if (this.category == Category.Software)
            {
                updateVersionNumber = new VersionNumber(update.SoftwareVersion);
            }
            else if (this.category == Category.Firmware)
            {
                updateVersionNumber = new VersionNumber(update.FirmwareVersion);
            }

            return updateVersionNumber;
        }

        #region Public properties
        public UpdateCheckerState State
        {
            private set
            {
                lock (locker)
                {
                    currentState = value;
                }
            }

            get
            {
                lock (locker)
                {
                    return currentState;
                }
            }
        }

        /// <summary>
        /// Recomputed on each read from LatestUpdate with the same rules used to build the event
        /// args.
        /// </summary>
        public bool IsUpdateAvailable
        {
            get
            {
                return this.IsNewVersionUpdate(LatestUpdate);
            }
        }

        public IUpdate LatestUpdate
        {
            private set
            {
                lock (locker)
                {
                    latestUpdate = value;
                }
            }

            get
            {
                lock (locker)
                {
                    return latestUpdate;
                }
            }
        }

        #endregion
        #region Public Methods

        public void CheckForUpdate()
        {
            // FromCurrentSynchronizationContext throws InvalidOperationException on a thread
            // without a synchronization context, so this overload must be called from a thread
            // that has one, such as a UI thread.
            CheckForUpdate(TaskScheduler.FromCurrentSynchronizationContext());
        }
        public void CheckForUpdate(TaskScheduler scheduler)
        {
            // The state is read and then set in two separate locked steps.
            if (State != UpdateCheckerState.Idle)
                throw new NotInIdleStateException();

            State = UpdateCheckerState.CheckingForUpdate;
            // Clearing the update first makes IsUpdateAvailable false for as long as the check
            // runs.
            LatestUpdate = null;
            // FindUpdate runs on the default scheduler, and only the continuation runs on the
            // given scheduler.
            Task<IUpdate>.Factory.StartNew(FindUpdate).ContinueWith(value =>
            {
                // A faulted or cancelled task leaves LatestUpdate null instead of rethrowing from
                // Result.
                LatestUpdate = value.Status != TaskStatus.RanToCompletion ? null : value.Result;

                // The state returns to Idle before the event is raised, so a handler may start
                // another check right away.
                State = UpdateCheckerState.Idle;

                UpdateCheckEventArgs up = this.IsNewVersionUpdate(LatestUpdate) ? new UpdateCheckEventArgs(LatestUpdate) : new UpdateCheckEventArgs(null);
                OnUpdateCheckCompleted(up);
            }, scheduler);
        }

        #endregion
        #region Event invocations

        protected virtual void OnUpdateCheckCompleted(UpdateCheckEventArgs args)
        {
            var handler = UpdateCheckCompleted;
            if (handler != null)
                handler(this, args);
        }
        #endregion

        /// <summary>
        /// The categories are copied, so later changes to the caller's sequence do not affect
        /// filtering.
        /// </summary>
        public UpdateChecker(IEnumerable<string> categories, VersionNumber currentVersionNumber, Category category, string temporaryPath, 
            string miName = null, string hwVersion = null, string serialNumber = null)
        {
            listOfCategories = new List<string>(categories);

            this.currentVersionNumber = currentVersionNumber;
            this.category = category;
            this.temporaryPath = temporaryPath;

            locker = new object();
            latestUpdate = null;
            currentState = UpdateCheckerState.Idle;

            // A firmware check needs hwVersion and miName for IsNewVersionUpdate, so either being
            // null throws here.
            if (category == Category.Firmware && hwVersion == null)
                throw new ArgumentNullException("hwVersion", "Hardware version number required when checking for firmware update.");
            if (category == Category.Firmware && miName == null)
                throw new ArgumentNullException("miName", "MiName required when checking for firmware update.");

            this.miName = miName;
            this.hwVersion = hwVersion;
            this.serialNumber = serialNumber;
        }
    }
}
