/*
 * Shows one instrument's read-only details in a property grid and runs a firmware update flow next
 * to it: check for an update, download it, verify its hash, then upload it. The constructor wraps
 * the instrument data in an All or Selection view, depending on dealer settings. It parses the
 * firmware version, builds an UpdateChecker and, for newer instruments, starts a check. Checker
 * and download events all end in UpdateUpdateControls, which rebuilds the status label and link
 * visibility from the current checker and download state. The action link calls
 * ExecuteUpdateAction, which picks the next step from that same state. Download callbacks are
 * moved to the UI thread when needed, and closing cancels any running download.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Ion.Tools.Common;
using ResourceDealer.Properties;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using Manager.AppUtility;
using Manager.AppUtility.Licenses;
using Manager.Database.GUIDataHelper;
using Manager.Main;
using Manager.Main.Updating;
using Manager.Util;
using Manager.WindowsComponents;
using RenreNex;
using Debug = System.Diagnostics.Debug;
using DevExpress.XtraEditors.DXErrorProvider;
using IxvoTro.StructureTranslator.Models;
using DevExpress.XtraVerticalGrid.Events;
using License = Manager.AppUtility.Licenses.License;

namespace Manager.Forms
{
    /// <summary>
    /// Callers use the public constructor that takes instrument data. The private parameterless
    /// constructor only builds the controls.
    /// </summary>
    public class InstrumentInfoForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Read once from Current when the form is created. Every visibility decision, and whether
        /// checks run at all, comes from this instance.
        /// </summary>
        private AppUtility.DealerSpecificPropertiesBase DealerSpecificProperties = AppUtility.DealerSpecificPropertiesBase.Current;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraVerticalGrid.PropertyGridControl propGridInstrumentInfo;
        private DevExpress.XtraEditors.SimpleButton buttonClose;
        private DevExpress.XtraEditors.LabelControl labelControlUpdateStatus;
        private DevExpress.XtraEditors.HyperLinkEdit hyperLinkEditUpdateAction;
        private DevExpress.XtraEditors.HyperLinkEdit hyperLinkEditViewReleaseNotes;

        /// <summary>
        /// Wrappers that give the property grid read-only getters, so no row can be edited. Row
        /// captions come from resource keys through LocalizedDisplayName. Each getter reads the
        /// wrapped Instrument again on every access.
        /// </summary>
        public static class InstrumentProperties
        {
            /// <summary>
            /// The full view; it adds Manufacturer to the rows that Selection shows.
            /// </summary>
            public class All
            {
                private readonly Instrument instrument;

                [LocalizedDisplayName(typeof(ResourceDealer.Properties.Resources), "Name")]
                public string Name
                {
                    get { return instrument.Name; }
                }

                [LocalizedDisplayName(typeof(ResourceDealer.Properties.Resources), "MIName")]
                public string MIName
                {
                    get { return instrument.MIName; }
                }

                [LocalizedDisplayName(typeof(ResourceDealer.Properties.Resources), "FWVersion")]
                public string FWVersionForDisplay
                {
                    get { return instrument.FWVersionForDisplay; }
                }

                [LocalizedDisplayName(typeof(ResourceDealer.Properties.Resources), "HWVersion")]
                public string HWVersion
                {
                    get { return instrument.HWVersion; }
                }

                [LocalizedDisplayName(typeof(ResourceDealer.Properties.Resources), "Serial")]
                public string Serial
                {
                    get { return instrument.Serial; }
                }

                [LocalizedDisplayName(typeof(ResourceDealer.Properties.Resources), "Manufacturer")]
                public string Manufacturer
                {
                    get { return instrument.Manufacturer; }
                }

                [LocalizedDisplayName(typeof(ResourceDealer.Properties.Resources), "CalibrationDate")]
                public DateTime? CalibrationDate
                {
                    get { return instrument.CalibrationDate; }
                }

                [LocalizedDisplayName(typeof(ResourceDealer.Properties.Resources), "ProfilCode")]
                public string ProfilCode
                {
                    get { return instrument.ProfilCode; }
                }


                /// <summary>
                /// Only keeps the reference. With a null instrument, each getter would throw a
                /// NullReferenceException when the grid reads it.
                /// </summary>
                public All(Instrument instrument)
                {
                    this.instrument = instrument;
                }
            }

            /// <summary>
            /// The reduced view: the same rows as All, without Manufacturer.
            /// </summary>
            public class Selection
            {
                private readonly Instrument instrument;

                [LocalizedDisplayName(typeof(ResourceDealer.Properties.Resources), "Name")]
                public string Name
                {
                    get { return instrument.Name; }
                }

                [LocalizedDisplayName(typeof(ResourceDealer.Properties.Resources), "MIName")]
                public string MIName
                {
                    get { return instrument.MIName; }
                }

                [LocalizedDisplayName(typeof(ResourceDealer.Properties.Resources), "FWVersion")]
                public string FWVersionForDisplay
                {
                    get { return instrument.FWVersionForDisplay; }
                }

                [LocalizedDisplayName(typeof(ResourceDealer.Properties.Resources), "HWVersion")]
                public string HWVersion
                {
                    get { return instrument.HWVersion; }
                }

                [LocalizedDisplayName(typeof(ResourceDealer.Properties.Resources), "Serial")]
                public string Serial
                {
                    get { return instrument.Serial; }
                }

                [LocalizedDisplayName(typeof(ResourceDealer.Properties.Resources), "CalibrationDate")]
                public DateTime? CalibrationDate
                {
                    get { return instrument.CalibrationDate; }
                }

                [LocalizedDisplayName(typeof(ResourceDealer.Properties.Resources), "ProfilCode")]
                public string ProfilCode
                {
                    get { return instrument.ProfilCode; }
                }


                public Selection(Instrument instrument)
                {
                    this.instrument = instrument;
                }
            }
        }

        /// <summary>
        /// Stays null if reading the firmware version throws before the checker is built.
        /// UpdateUpdateControls then hides the action link, so the methods that dereference it are
        /// not reached from the link.
        /// </summary>
        private UpdateChecker updateChecker;

        private InstrumentInfoForm()
        {
            using (new WaitCursor())
            {
                InitializeComponent();
            }
        }

        /// <summary>
        /// Throttles progress text updates to at most one per 100 ms. It is reset when a download
        /// finishes.
        /// </summary>
        Stopwatch stopWatch;
        /// <summary>
        /// The instrument's firmware version, parsed from the text before the first colon. It is
        /// compared with an update's compatible version and sent with download statistics.
        /// </summary>
        RenreNex.VersionNumber currentVersionNumber;
        IxvoTro.BaseStructures.StructureInstrument instrumentData;
        /// <summary>
        /// The item code from the instrument definition. It is null when the definition lookup
        /// returns null. It is passed to the checker as a product key and sent with statistics.
        /// </summary>
        string kopaKoda;

        /// <summary>
        /// The chained this() call runs InitializeComponent first, so the grid exists before
        /// SelectedObject is set below.
        /// </summary>
        public InstrumentInfoForm(IxvoTro.BaseStructures.StructureInstrument _instrumentData)
            : this ()
        {
            using (new WaitCursor())
            {
                instrumentData = _instrumentData;

                stopWatch = new Stopwatch();

                propGridInstrumentInfo.SelectedObject = this.DealerSpecificProperties.InstrumentInfo_ShowAllProperties ?
                    (object)new InstrumentProperties.All(new Instrument(instrumentData))
                    : new InstrumentProperties.Selection(new Instrument(instrumentData));

                // An exception while parsing the version or building the checker is logged and
                // swallowed. The dialog still opens with the properties shown, and updateChecker
                // may stay null. A null SwVersion also ends up here, because Contains throws.
                try
                {
                    // Only the part before the first colon is parsed: for "1.2.3:x", Substring(0,
                    // 5) gives "1.2.3".
                    if (instrumentData.SwVersion.Contains(":"))
                    {
                        currentVersionNumber = new VersionNumber(instrumentData.SwVersion.Substring(0, instrumentData.SwVersion.IndexOf(':')));
                    } else
                    {
                        currentVersionNumber = new VersionNumber(instrumentData.SwVersion);
                    }
                    

                    if (currentVersionNumber != null)
                    {
                        kopaKoda = AppUtility.InterlayerUtils.GetInstrumentDefinition(instrumentData)?.KopaInfoData.KopaItemCode;

                        // The checker gets the product keys "firmware" and kopaKoda, the current
                        // version and the Firmware category. It also gets the release-notes
                        // download path and the MI name, hardware version and serial.
                        updateChecker = new UpdateChecker(new List<string>() {"firmware", kopaKoda }, currentVersionNumber, RenreNex.Category.Firmware
                                                                 , FirmwareUpdateHelper.GetReleaseNotesDownloadPath(), instrumentData.MiName, instrumentData.HwVersion, instrumentData.SerialNumber);
                        // Subscribed before any check starts, so a completion cannot be missed.
                        updateChecker.UpdateCheckCompleted += OnUpdateCheckerUpdateCheckCompleted;

                        // Old-generation instruments get a checker but no automatic check.
                        // ExecuteUpdateAction can still start one later when the checker is Idle.
                        if (InterlayerUtils.IsOldGenerationInstrument(instrumentData) == false)
                        {
                            checkForUpdates();
                        }
                    }
                }
                catch
                {
                    MLogger.WriteError("Can not read fw version" + instrumentData.SwVersion, true);

                }

                // Runs after the try block, so the three update controls get their dealer
                // visibility even when parsing failed. OnLoad then calls UpdateUpdateControls,
                // which overrides these values.
                InitializeComponent2();
            }
        }

        /// <summary>
        /// Fixes the row order. The designer sets PropertySort to NoSort, so the order given here
        /// is the one the grid shows.
        /// </summary>
        private void propGridInstrumentInfo_CustomPropertyDescriptors(object sender, CustomPropertyDescriptorsEventArgs e)
        {
            e.Properties = e.Properties.Sort(new string[] {
               "Name", "MIName", "Serial", "FWVersionForDisplay", "ProfilCode", "HWVersion", "CalibrationDate" });
        }


        private void InitializeComponent2()
        {
            hyperLinkEditViewReleaseNotes.Visible = DealerSpecificProperties.InstrumentInfo_hyperLinkEditViewReleaseNotesVisible(instrumentData);
            hyperLinkEditUpdateAction.Visible = DealerSpecificProperties.InstrumentInfo_hyperLinkEditUpdateActionVisible(instrumentData);
            labelControlUpdateStatus.Visible = DealerSpecificProperties.InstrumentInfo_labelControlUpdateStatusVisible(instrumentData);
        }

        /// <summary>
        /// Does nothing when the dealer turns checks off. The result of a check comes back through
        /// UpdateCheckCompleted.
        /// </summary>
        private void checkForUpdates()
        {
            if (DealerSpecificProperties.CheckForUpdates)
            {
                updateChecker.CheckForUpdate();
            }
        }

        /// <summary>
        /// Hooks the download events only when an update exists. Those events are what drive the
        /// status label during a download.
        /// </summary>
        private void CheckAndConnectDownloadEvents()
        {
            if (updateChecker.IsUpdateAvailable)
            {
                updateChecker.LatestUpdate.Download.DownloadStarted += OnDownloadDownloadStarted;
                updateChecker.LatestUpdate.Download.DownloadProgressChange += OnDownloadDownloadProgressChange;
                updateChecker.LatestUpdate.Download.DownloadFinished += OnDownloadDownloadFinished;
            }
        }

        /// <summary>
        /// Two gates come before the upload. First, if the instrument's version is below
        /// update.CompatibleVersion (for example 2.0 against 3.0, so CompareTo gives less than 0),
        /// the user is warned about losing user data and can stop. Second, this application's own
        /// version must be at least update.SoftwareVersion.
        /// </summary>
        private void UploadUpdate(IUpdate update)
        {
            // Controls are repainted before the blocking prompts, so the dialog behind them shows
            // the current state.
            UpdateUpdateControls();
            Refresh();

            VersionNumber instrumentVersion = new VersionNumber(update.CompatibleVersion);

            if (currentVersionNumber.CompareTo(instrumentVersion) < 0)
            {
                bool proceed = Prompt.ShowMessageBoxQuestion(Messages.UpdateDeystroyUserData);;

                if (proceed == false)
                {
                    return;
                }
            }

            VersionNumber replaceCurrentVersion = new VersionNumber(Assembly.GetExecutingAssembly().GetName().Version.ToString(4));
            VersionNumber updateVersion = new VersionNumber(update.SoftwareVersion);
            if (replaceCurrentVersion.CompareTo(updateVersion) < 0)
            {
                Prompt.ShowMessageBoxError(string.Format(Messages.WrongSoftwareVersionNumber, updateVersion.ToString(), replaceCurrentVersion.ToString()));
                return;
            }

            FirmwareUpdateHelper.TryStartingUpdateUpload(update);
        }

        /// <summary>
        /// The action link's single action depends on the state. If a download is running, it
        /// cancels it. If the download finished, succeeded and its hash matches, it uploads. In
        /// every other case (not started, failed, canceled, wrong hash) it starts a download. With
        /// no update available, it starts a new check only when the checker is Idle; while a check
        /// is running it does nothing.
        /// </summary>
        private void ExecuteUpdateAction()
        {
            if (updateChecker.IsUpdateAvailable)
            {
                var download = updateChecker.LatestUpdate.Download;

                if (download.IsDownloadInProgress)
                {
                    updateChecker.LatestUpdate.Download.Cancel();
                }
                else
                {
                    // The hash check is repeated here, so a file that downloaded without error but
                    // fails verification is downloaded again rather than uploaded.
                    if (download.HasDownloadFinished == true && download.WasDownloadSuccessful == true && FirmwareUpdateHelper.IsHashCorrect(updateChecker.LatestUpdate))
                    {
                        UploadUpdate(updateChecker.LatestUpdate);
                    }
                    else
                    {
                        DownloadStart(download);
                    }
                }
            }
            else
            {
                if (updateChecker.State == UpdateChecker.UpdateCheckerState.Idle)
                {
                    updateChecker.CheckForUpdate();
                }
            }
        }

        /// <summary>
        /// If any licence's SwSet is "SDKA", the user is asked once, at the first match. Saying no
        /// stops the download from starting. Licences without that value start the download with no
        /// prompt.
        /// </summary>
        private void DownloadStart(RenreNex.IUpdateDownload download)
        {
            // Each License is built from the entry's Value while the loop runs, because Select is
            // lazy.
            var licenses = instrumentData.Licences.Select(x => new License(x.Value));

            foreach (License lic in licenses)
            {
                if (lic.SwSet == "SDKA")
                {
                    bool isSDKAToBeReplacedByNewMCA = Prompt.ShowMessageBoxQuestion(Messages.SDKALicenseMessage);
                    if (!isSDKAToBeReplacedByNewMCA)
                        return;

                    break;
                }
            }

            download.Start(FirmwareUpdateHelper.GetDownloadPath());
        }

        /// <summary>
        /// The one place that turns checker and download state into UI. The branches are: update
        /// available (download running, finished, or not started); no checker; and no update (Idle,
        /// or still checking). It is called on load, when a check completes, when a download starts
        /// or finishes, and after a link click.
        /// </summary>
        private void UpdateUpdateControls()
        {
            if (updateChecker?.IsUpdateAvailable == true)
            {
                var download = updateChecker.LatestUpdate.Download;

                if (download.IsDownloadInProgress == true)
                {
                        // Shows this starting text until the first progress event that passes the
                        // throttle replaces it with a percentage.
                        labelControlUpdateStatus.Text = Messages.StartingDownload;
                        hyperLinkEditUpdateAction.Text = Messages.Cancel;

                        hyperLinkEditUpdateAction.Visible = DealerSpecificProperties.InstrumentInfo_showUpdateControls(instrumentData);
                        hyperLinkEditViewReleaseNotes.Visible = false;
                }
                else if (download.HasDownloadFinished == true)
                {
                    hyperLinkEditUpdateAction.Visible = DealerSpecificProperties.InstrumentInfo_showUpdateControls(instrumentData);
                    hyperLinkEditViewReleaseNotes.Visible = false;

                    // A download that succeeded but fails the hash check falls through to the
                    // error text, unless it was canceled.
                    if (download.WasDownloadSuccessful == true && FirmwareUpdateHelper.IsHashCorrect(updateChecker.LatestUpdate))
                    {
                        labelControlUpdateStatus.Text = Messages.NewUpdateReady;
                        hyperLinkEditUpdateAction.Text = Messages.UploadFirmwareToInstrument;
                    }
                    else
                    {
                        if (download.WasDownloadCanceled == true)
                        {
                            labelControlUpdateStatus.Text = Messages.DownloadCanceled;
                            hyperLinkEditUpdateAction.Text = Messages.DownloadAgain;
                        }
                        else
                        {
                            labelControlUpdateStatus.Text = Messages.ErrorWhenDownloading;
                            hyperLinkEditUpdateAction.Text = Messages.TryDownloadAgain;
                        }
                    }
                }
                else
                {
                    // A critical update gets different wording. Both texts add the update's
                    // firmware version.
                    if (updateChecker.LatestUpdate.Importance == Importance.Critical)
                    {
                        labelControlUpdateStatus.Text = Messages.NewCriticalUpdateAvailable + " " + Messages.Version + ": " + updateChecker.LatestUpdate.FirmwareVersion;
                    }
                    else
                    {
                        labelControlUpdateStatus.Text = Messages.NewUpdateAvailable + " " + Messages.Version + ": " + updateChecker.LatestUpdate.FirmwareVersion;
                    }

                    hyperLinkEditUpdateAction.Text = Messages.Download;

                    hyperLinkEditUpdateAction.Visible = DealerSpecificProperties.InstrumentInfo_showUpdateControls(instrumentData);

                    var releaseNotesDocumentFileFullPath = FirmwareUpdateHelper.GetReleaseNotesDocumentFileFullPath();
                    // The release-notes link is shown only when the document exists locally. The
                    // link text is its full path.
                    if (File.Exists(releaseNotesDocumentFileFullPath) == true)
                    {
                        hyperLinkEditViewReleaseNotes.Visible = true;
                        hyperLinkEditViewReleaseNotes.Text = releaseNotesDocumentFileFullPath;
                    }
                    else
                    {
                        hyperLinkEditViewReleaseNotes.Visible = false;
                    }
                }
            }
            else if (updateChecker == null)
            {
                labelControlUpdateStatus.Text = string.Empty;
                hyperLinkEditUpdateAction.Visible = false;
                hyperLinkEditViewReleaseNotes.Visible = false;
            }
            else
            {
                // Idle means the check finished with no update. Any other state means a check is
                // still running, so the actions are hidden and a checking message is shown.
                if (updateChecker?.State == UpdateChecker.UpdateCheckerState.Idle)
                {
                    labelControlUpdateStatus.Text = Messages.NoUpdatesAvailable;
                    hyperLinkEditUpdateAction.Text = Messages.CheckForNewUpdates;

                    hyperLinkEditUpdateAction.Visible = DealerSpecificProperties.InstrumentInfo_showUpdateControls(instrumentData);

                    var releaseNotesDocumentFileFullPath = FirmwareUpdateHelper.GetReleaseNotesDocumentFileFullPath();
                    // When there is no update, old-generation instruments never show the
                    // release-notes link.
                    if (false == InterlayerUtils.IsOldGenerationInstrument(instrumentData) && File.Exists(releaseNotesDocumentFileFullPath) == true)
                    {
                        hyperLinkEditViewReleaseNotes.Visible = DealerSpecificProperties.InstrumentInfo_showUpdateControls(instrumentData);
                        hyperLinkEditViewReleaseNotes.Text = releaseNotesDocumentFileFullPath;
                    }
                    else
                    {
                        hyperLinkEditViewReleaseNotes.Visible = false;
                    }
                }
                else
                {
                    labelControlUpdateStatus.Text = Messages.CheckingForUpdates;
                    hyperLinkEditUpdateAction.Visible = false;
                    hyperLinkEditViewReleaseNotes.Visible = false;
                }
            }
        }

        private void OnButtonCloseClick(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Hooks the download events first, so a download started from the refreshed controls
        /// reports its progress. Refresh repaints the form immediately.
        /// </summary>
        private void OnUpdateCheckerUpdateCheckCompleted(object sender, UpdateChecker.UpdateCheckEventArgs e)
        {
            CheckAndConnectDownloadEvents();
            UpdateUpdateControls();
            Refresh();
        }

        /// <summary>
        /// The work is posted to the UI thread when the event arrives from another thread;
        /// BeginInvoke does not block the caller. Statistics are sent after every finish, whether
        /// the download succeeded, failed or was canceled.
        /// </summary>
        private void OnDownloadDownloadFinished(object sender, FinishedDownloadEventArgs e)
        {
            Action action = () =>
            {
                // Reset timer so that event isn't triggered right after call cancel or min 100 ms. 
                stopWatch.Reset();

                UpdateUpdateControls();
                Refresh();

                Manager.Main.UpdateStatistics.SendToServerAsync(new FirmwareDownloadUpdateStatistics(kopaKoda, currentVersionNumber.ToString(), updateChecker.LatestUpdate.FirmwareVersion, instrumentData.SerialNumber));
            };

            if (InvokeRequired)
            {
                BeginInvoke(action);
            }
            else
            {
                action();
            }
        }

        /// <summary>
        /// Throttles the label. If the timer is stopped it is restarted, and events less than 100
        /// ms after the last restart are dropped. Example: after a restart, events at 40 ms and 120
        /// ms lead to 40 being skipped and 120 being shown, and the timer restarts. Only the label
        /// is repainted, which keeps each update cheap.
        /// </summary>
        private void OnDownloadDownloadProgressChange(object sender, DownloadProgressEventArgs e)
        {
            Action action = () =>
            {
                if (stopWatch.IsRunning == false)
                {
                    stopWatch.Restart();
                }

                if (stopWatch.ElapsedMilliseconds < 100)
                {
                    return;
                }

                labelControlUpdateStatus.Text = Messages.Downloading + e.ProgressPercentage + "%";
                labelControlUpdateStatus.Refresh();

                stopWatch.Restart();
            };

            if (InvokeRequired)
            {
                BeginInvoke(action);
            }
            else
            {
                action();
            }
        }

        /// <summary>
        /// Restarting the timer here means progress events in the first 100 ms are dropped.
        /// UpdateUpdateControls switches the link to Cancel.
        /// </summary>
        private void OnDownloadDownloadStarted(object sender, StartedDownloadEventArgs e)
        {
            Action action = () =>
            {
                stopWatch.Restart();
                UpdateUpdateControls();
                Refresh();
            };

            if (InvokeRequired)
            {
                BeginInvoke(action);
            }
            else
            {
                action();
            }
        }

        /// <summary>
        /// Refreshes right after the action, so a cancel or a download start shows at once.
        /// </summary>
        private void OnHyperLinkEditUpdateActionOpenLink(object sender, OpenLinkEventArgs e)
        {
            ExecuteUpdateAction();
            UpdateUpdateControls();
        }

        /// <summary>
        /// The release-notes caption is set here. When this runs, the first check may still be in
        /// progress, in which case the checking text is shown.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            hyperLinkEditViewReleaseNotes.Properties.Caption = Messages.ViewReleaseNotes;

            UpdateUpdateControls();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Cancel download when closing form.
            if (updateChecker?.IsUpdateAvailable == true && updateChecker.LatestUpdate.Download.IsDownloadInProgress == true)
            {
                updateChecker.LatestUpdate.Download.Cancel();
            }

            // The completion handler is removed after the base closing logic, so a check that
            // completes afterwards no longer calls into this form.
            base.OnClosing(e);

            if (updateChecker != null)
            {
                updateChecker.UpdateCheckCompleted -= OnUpdateCheckerUpdateCheckCompleted;
            }
        }

        /// <summary>
        /// Disposes the designer components container together with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: sizes, texts and fonts come from the form's resources. It wires the
        /// grid's row-descriptor event, the close button and the update-action link. The
        /// release-notes link gets no handler here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InstrumentInfoForm));
            this.propGridInstrumentInfo = new DevExpress.XtraVerticalGrid.PropertyGridControl();
            this.buttonClose = new DevExpress.XtraEditors.SimpleButton();
            this.labelControlUpdateStatus = new DevExpress.XtraEditors.LabelControl();
            this.hyperLinkEditUpdateAction = new DevExpress.XtraEditors.HyperLinkEdit();
            this.hyperLinkEditViewReleaseNotes = new DevExpress.XtraEditors.HyperLinkEdit();
            ((System.ComponentModel.ISupportInitialize)(this.propGridInstrumentInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hyperLinkEditUpdateAction.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hyperLinkEditViewReleaseNotes.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // propGridInstrumentInfo
            // 
            this.propGridInstrumentInfo.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.propGridInstrumentInfo, "propGridInstrumentInfo");
            this.propGridInstrumentInfo.Name = "propGridInstrumentInfo";
            this.propGridInstrumentInfo.OptionsBehavior.PropertySort = DevExpress.XtraVerticalGrid.PropertySort.NoSort;
            this.propGridInstrumentInfo.OptionsView.ShowRootCategories = false;
            this.propGridInstrumentInfo.CustomPropertyDescriptors += new DevExpress.XtraVerticalGrid.Events.CustomPropertyDescriptorsEventHandler(this.propGridInstrumentInfo_CustomPropertyDescriptors);
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Click += new System.EventHandler(this.OnButtonCloseClick);
            // 
            // labelControlUpdateStatus
            // 
            this.labelControlUpdateStatus.AllowHtmlString = true;
            this.labelControlUpdateStatus.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelControlUpdateStatus.Appearance.Font")));
            this.labelControlUpdateStatus.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.labelControlUpdateStatus, "labelControlUpdateStatus");
            this.labelControlUpdateStatus.Name = "labelControlUpdateStatus";
            // 
            // hyperLinkEditUpdateAction
            // 
            resources.ApplyResources(this.hyperLinkEditUpdateAction, "hyperLinkEditUpdateAction");
            this.hyperLinkEditUpdateAction.Name = "hyperLinkEditUpdateAction";
            this.hyperLinkEditUpdateAction.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.hyperLinkEditUpdateAction.Properties.Appearance.Options.UseBackColor = true;
            this.hyperLinkEditUpdateAction.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.hyperLinkEditUpdateAction.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.OnHyperLinkEditUpdateActionOpenLink);
            // 
            // hyperLinkEditViewReleaseNotes
            // 
            resources.ApplyResources(this.hyperLinkEditViewReleaseNotes, "hyperLinkEditViewReleaseNotes");
            this.hyperLinkEditViewReleaseNotes.Name = "hyperLinkEditViewReleaseNotes";
            this.hyperLinkEditViewReleaseNotes.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.hyperLinkEditViewReleaseNotes.Properties.Appearance.Options.UseBackColor = true;
            this.hyperLinkEditViewReleaseNotes.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            // 
            // InstrumentInfoForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.hyperLinkEditViewReleaseNotes);
            this.Controls.Add(this.hyperLinkEditUpdateAction);
            this.Controls.Add(this.labelControlUpdateStatus);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.propGridInstrumentInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InstrumentInfoForm";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.propGridInstrumentInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hyperLinkEditUpdateAction.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hyperLinkEditViewReleaseNotes.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
