/*
 * Runs a first-use wizard whose pages follow the designer's order: welcome, instrument info,
 * manual workscope, upgrade and completion. The Connect and Upgrade buttons each fetch instrument
 * data through InstrumentData.Get on a background task into the shared model field, then return to
 * the UI thread to update their page. The upgrade page builds an UpdateChecker from the
 * instrument's firmware version and drives a status label and an action link through the check,
 * download and upload states as checker and download events arrive. Canceller and Worker are
 * shared by both buttons and the Next handler, which cancels an unfinished fetch before the page
 * moves on. stopWatch is created on Load, before any download event can use it.
 */
using System;
using DevExpress.XtraWizard;
using Manager.Communication;
using ResourceDealer.Properties;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Manager.AppUtility;
using Manager.WindowsComponents;
using Manager.Util;
using Manager.Main;
using Manager.Main.Updating;
using System.IO;
using RenreNex;
using System.Reflection;
using System.Collections.Generic;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System.Diagnostics;

namespace CommonControls.Wizards {
    public partial class FirstUseWizard : DevExpress.XtraEditors.XtraForm {
        
        #region Members

        /// <summary>
        /// Reset to false when each background fetch starts and set to true when that fetch's
        /// thread is aborted through cancellation.
        /// </summary>
        public bool WasAborted { get; private set; } = false;
        /// <summary>
        /// Replaced on every Connect or Upgrade click; the Next handler cancels it, and the
        /// callback registered on its token aborts the worker thread.
        /// </summary>
        private System.Threading.CancellationTokenSource Canceller { get; set; }
        /// <summary>
        /// Latest background fetch; stays null until a button is clicked, and the Next handler
        /// waits on IsCompleted before leaving a page.
        /// </summary>
        private System.Threading.Tasks.Task Worker { get; set; }

        /// <summary>
        /// Null while a fetch runs, after a failed or cancelled fetch, and after Next cancels;
        /// non-null only when the last fetch returned data. Most update handlers dereference
        /// model.Data, so they rely on it being set.
        /// </summary>
        private InstrumentData model;
        /// <summary>
        /// Used for the update-control visibility checks and for the single-region page skip.
        /// </summary>
        private Manager.AppUtility.DealerSpecificPropertiesBase DealerSpecificProperties = Manager.AppUtility.DealerSpecificPropertiesBase.Current;

        private Manager.Helpers.WizardHelper.ListWizardPageHelper wizardPageList = new Manager.Helpers.WizardHelper.ListWizardPageHelper();

        /// <summary>
        /// Created only in ContinueWithUpgrade when model is non-null; the update and link handlers
        /// dereference it, so they must not run before an upgrade fetch succeeds.
        /// </summary>
        private Manager.Main.Updating.UpdateChecker updateChecker;
        /// <summary>
        /// Throttles download progress text to about one label update per 100 ms.
        /// </summary>
        private  System.Diagnostics.Stopwatch stopWatch;

        private readonly Manager.AppUtility.DealerSpecificPropertiesBase dealerSpecificProperties = Manager.AppUtility.DealerSpecificPropertiesBase.Current;

        /// <summary>
        /// KopaItemCode of the instrument definition; used as an update key next to "firmware" and
        /// sent with download statistics.
        /// </summary>
        private string kopaKoda;
        /// <summary>
        /// Firmware version parsed from SwVersion; compared with an update's compatible version
        /// before uploading.
        /// </summary>
        private RenreNex.VersionNumber currentVersionNumber;

        /// <summary>
        /// Original Next caption, restored whenever another handler has replaced it with the Skip
        /// text.
        /// </summary>
        private string nextText;

        #endregion Members

        #region Constructor
        /// <summary>
        /// Shows the upgrade page only when the dealer setting allows it.
        /// </summary>
        public FirstUseWizard() {
            this.InitializeComponent();
            // Captured right after InitializeComponent, before any handler can change the caption.
            nextText = this.wizardControl.NextText;
            // Only use of this readonly field; a hidden page is left out of the wizard's
            // navigation.
            wizardPageUpgrade.Visible = dealerSpecificProperties.ShowFirstUseWizard_FW_UpgradePage;
        }

        #endregion Constructor

        /// <summary>
        /// Switches the instrument page to a busy state and starts the fetch. The outer catches
        /// only see exceptions raised while starting the task; failures inside the task are handled
        /// in the lambda.
        /// </summary>
        private void BtnConnect_Click(object sender, EventArgs e) {

            try {

                this.marqueeProgressBarControl1.Visible = true;
                this.lblConnectedWith.Visible = true;
                this.lblConnectedWith.Text = ResourceDealer.Properties.Resources.ReadingInstrumentData;
                this.btnConnect.Visible = false;
                // Back stays disabled until updateSetDefaultWizardPage restores it.
                this.wizardPageInstrumentInfo.AllowBack = false;
                this.WasAborted = false;

                // A fresh source per click, so a Cancel issued for an earlier fetch does not
                // affect this one.
                Canceller = new CancellationTokenSource();
                // Passing the token means a task cancelled before it starts never runs its body.
                this.Worker = Task.Factory.StartNew(() => {
                    try {
                        // Thread.CurrentThread is read here, on the pool thread, so Cancel aborts
                        // this worker; the abort surfaces as the ThreadAbortException caught
                        // below.
                        var ctr = Canceller.Token.Register(Thread.CurrentThread.Abort);
                        try {
                            // Cleared first so that an aborted or failed fetch leaves no earlier
                            // instrument behind.
                            model = null;
                            this.model = InstrumentData.Get(Canceller);
                            // Called from the worker thread; the method marshals itself onto the
                            // UI thread.
                            updateSetDefaultWizardPage();
                        } finally {
                            // Unregistering after the fetch keeps a later Cancel from aborting the
                            // pool thread once it runs other work.
                            ctr.Dispose();
                        }

                    } catch (ThreadAbortException) {
                        // This path does not restore the page controls; the Next handler queues
                        // updateSetDefaultWizardPage as a continuation instead.
                        this.WasAborted = true;
                    }
                    catch (Exception ex)
                    {
                        // On failure the page is still restored, with model null, so the label
                        // shows the not-able-to-connect text.
                        Prompt.ShowMessageBoxError(ResourceDealer.Properties.Messages.NotAbleToConnect + Environment.NewLine + ex.Message);
                        MLogger.WriteError("Can not connect to insturment", ex);
                        updateSetDefaultWizardPage();
                    }
                }, Canceller.Token);
            }
            catch (InstrumentData.DataTransferException dataEx)
            {
                // Reached only for exceptions thrown synchronously while the task is being
                // started.
                Prompt.ShowMessageBoxError(dataEx.Message);
            }
            catch (InstrumentData.InstrumentException instrEx)
            {
                Prompt.ShowMessageBoxInfo(instrEx.Message);
            }
            catch (Exception ex)
            {
                MLogger.WriteError(ex.Message, ex);
            }
        }

        /// <summary>
        /// Puts the instrument page back in its idle state after a fetch. With a model the label
        /// reads ConnectedWith, name, FWVersion and version, e.g. "&lt;ConnectedWith&gt; X
        /// &lt;FWVersion&gt;:1.2" for name X and version 1.2, and the default scope is set from the
        /// instrument's child region; without one it shows the connect-failure text.
        /// </summary>
        private void updateSetDefaultWizardPage()
        {
            // Invoke is synchronous, so the worker thread waits here until the UI update has run.
            if (this.marqueeProgressBarControl1.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    updateSetDefaultWizardPage();
                }));
                return;
            }
            if (this.model != null) {

                this.lblConnectedWith.Text = ResourceDealer.Properties.Resources.ConnectedWith +
                    " " + this.model.Data.MiName +
                    " " + ResourceDealer.Properties.Resources.FWVersion + ":" + this.model.Data.SwVersion;
                Manager.AppUtility.ApplicationSettings.SetDefaultScope(InterlayerUtils.GetInstrumentChildRegion(this.model.Data));
            } else {
                this.lblConnectedWith.Text = ResourceDealer.Properties.Messages.NotAbleToConnect;
            }
            // Undoes the Skip caption set when the page was entered without a model.
            this.wizardControl.NextText = this.nextText;
            this.marqueeProgressBarControl1.Visible = false;
            this.btnConnect.Visible = true;
            this.wizardPageInstrumentInfo.AllowNext = true;
            this.wizardPageInstrumentInfo.AllowBack = true;
        }

        /// <summary>
        /// Same fetch pattern as the Connect button, but for the upgrade page; it finishes in
        /// ContinueWithUpgrade rather than updateSetDefaultWizardPage.
        /// </summary>
        private void BtnUpgradeFW_Click(object sender, EventArgs e)
        {
            try
            {
                this.btnUpgradeFW.Visible = false;

                this.marqueeProgressBarControl2.Visible = true;
                this.labelControlUpdateStatus.Text = ResourceDealer.Properties.Resources.SearchingForFirmware;
                this.labelControlUpdateStatus.Visible = true;
                this.marqueeProgressBarControl2.Visible = true;
                this.wizardPageUpgrade.AllowBack = false;
                this.WasAborted = false;

                Canceller = new CancellationTokenSource();
                this.Worker = Task.Factory.StartNew(() =>
                {
                    try
                    {
                        var ctr = Canceller.Token.Register(Thread.CurrentThread.Abort);
                        try
                        {
                            model = null;
                            this.model = InstrumentData.Get(Canceller);
                            ContinueWithUpgrade();
                        }
                        finally
                        {
                            ctr.Dispose();
                        }

                    }
                    catch (ThreadAbortException)
                    {
                        this.WasAborted = true;
                    }
                    catch (Exception ex)
                    {
                        Prompt.ShowMessageBoxError(ResourceDealer.Properties.Messages.NotAbleToConnect + Environment.NewLine + ex.Message);
                        MLogger.WriteError("Can not connect to insturment", ex);
                        // Continuing with model null only restores the page controls; no checker
                        // is created.
                        ContinueWithUpgrade();
                    }
                }, Canceller.Token);
            }
            catch (InstrumentData.DataTransferException dataEx)
            {
                Prompt.ShowMessageBoxError(dataEx.Message);
            }
            catch (InstrumentData.InstrumentException instrEx)
            {
                Prompt.ShowMessageBoxInfo(instrEx.Message);
            }
            catch (Exception ex)
            {
                MLogger.WriteError(ex.Message, ex);
            }
        }

        /// <summary>
        /// Runs on the UI thread. With a model it parses the firmware version, builds an
        /// UpdateChecker and starts a check; in every case it then restores the upgrade page
        /// controls.
        /// </summary>
        private void ContinueWithUpgrade()
        {

            if (this.marqueeProgressBarControl2.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    ContinueWithUpgrade();
                }));
                return;
            }

            if (this.model != null)
            {
                try
                {
                    // Version is the SwVersion text before the first ':', e.g. "1.4.2:17" gives
                    // "1.4.2". Without a ':' IndexOf returns -1 and Substring throws, which sends
                    // control to the fallback.
                    this.currentVersionNumber =
                        new RenreNex.VersionNumber(model.Data.SwVersion.Substring(0, model.Data.SwVersion.IndexOf(':') ));
                }
                catch
                {
                    string versionFromLabel = model.Data.SwVersion.Substring(model.Data.SwVersion.LastIndexOf(':') + 1);
                    MLogger.WriteError("Can not read fw version" + model.Data.SwVersion);
                    this.currentVersionNumber = new RenreNex.VersionNumber("0.0.0."+ versionFromLabel);
                }
                this.kopaKoda = InterlayerUtils.GetInstrumentDefinition(model.Data).KopaInfoData.KopaItemCode;
                // Keyed by "firmware" and the item code, with the current version, the firmware
                // category, the release-notes path and the instrument name, hardware version and
                // serial number.
                this.updateChecker = new UpdateChecker(new List<string> { "firmware", kopaKoda }, currentVersionNumber, RenreNex.Category.Firmware,
                                                           FirmwareUpdateHelper.GetReleaseNotesDownloadPath(), model.Data.MiName, model.Data.HwVersion, model.Data.SerialNumber);
                // Subscribed before CheckForUpdate so that the completion event is not missed.
                updateChecker.UpdateCheckCompleted += OnUpdateCheckerUpdateCheckCompleted;
                // Old-generation instruments get a checker but no automatic check.
                if (!InterlayerUtils.IsOldGenerationInstrument(model.Data))
                {
                    updateChecker.CheckForUpdate();
                }
            }

            this.wizardControl.NextText = this.nextText;

            this.labelControlUpdateStatus.Text = "";
            this.marqueeProgressBarControl2.Visible = false;
            this.btnUpgradeFW.Visible = true;
            this.wizardPageUpgrade.AllowNext = true;
            this.wizardPageUpgrade.AllowBack = true;
        }

        /// <summary>
        /// Wires download events when an update exists, then redraws the status controls.
        /// </summary>
        private void OnUpdateCheckerUpdateCheckCompleted(object sender, UpdateChecker.UpdateCheckEventArgs e)
        {
            CheckAndConnectDownloadEvents();
            UpdateUpdateControls();

            Refresh();
        }

        /// <summary>
        /// Download events are subscribed only when the checker reports an available update, since
        /// LatestUpdate is used to reach the download.
        /// </summary>
        private void CheckAndConnectDownloadEvents()
        {
            if (updateChecker.IsUpdateAvailable == true)
            {
                updateChecker.LatestUpdate.Download.DownloadStarted += OnDownloadDownloadStarted;
                updateChecker.LatestUpdate.Download.DownloadProgressChange += OnDownloadDownloadProgressChange;
                updateChecker.LatestUpdate.Download.DownloadFinished += OnDownloadDownloadFinished;
            }
        }

        /// <summary>
        /// Sets the label only after 100 ms have passed since the last update. E.g. events at 0, 50
        /// and 100 ms: the first starts the watch if it is stopped, the third writes the percentage
        /// and restarts it. BeginInvoke keeps the raising thread from waiting on the UI.
        /// </summary>
        private void OnDownloadDownloadProgressChange(object sender, DownloadProgressEventArgs e)
        {
            Action update = () =>
            {
                if (!stopWatch.IsRunning)
                {
                    stopWatch.Restart();
                }

                if (stopWatch.ElapsedMilliseconds >= 100)
                {
                    labelControlUpdateStatus.Text = Messages.Downloading + e.ProgressPercentage + "%";
                    labelControlUpdateStatus.Refresh();
                    stopWatch.Restart();
                }
            };
            if (this.InvokeRequired == true)
            {
                this.BeginInvoke(update);
            }
            else
            {
                update.Invoke();
            }
        }

        /// <summary>
        /// Restarting the watch makes the first progress text wait 100 ms after the start text is
        /// shown.
        /// </summary>
        private void OnDownloadDownloadStarted(object sender, StartedDownloadEventArgs e)
        {
            Action update = () =>
            {
                stopWatch.Restart();
                UpdateUpdateControls();

                Refresh();
            };
            if (this.InvokeRequired == true)
            {
                this.BeginInvoke(update);
            }
            else
            {
                update.Invoke();
            }
        }

        /// <summary>
        /// Maps checker and download state to the label, the action link and the release-notes
        /// link. Order: download running; download finished (ready to upload, cancelled, or
        /// failed); update not yet downloaded; then, with no update, idle or still checking. Link
        /// visibility follows the dealer setting for this instrument, and most branches dereference
        /// model.Data.
        /// </summary>
        private void UpdateUpdateControls()
        {
            if (updateChecker.IsUpdateAvailable == true)
            {
                IUpdateDownload download = updateChecker.LatestUpdate.Download;

                if (download.IsDownloadInProgress == true)
                {
                    labelControlUpdateStatus.Text = Messages.StartingDownload;
                    hyperLinkEditUpdateAction.Text = Messages.Cancel;
                    hyperLinkEditUpdateAction.Visible = DealerSpecificProperties.InstrumentInfo_showUpdateControls(this.model.Data);

                    hyperLinkEditViewReleaseNotes.Visible = false;
                }
                else if (download.HasDownloadFinished == true)
                {
                    hyperLinkEditUpdateAction.Visible = DealerSpecificProperties.InstrumentInfo_showUpdateControls(this.model.Data);
                    hyperLinkEditViewReleaseNotes.Visible = false;
                    // A download that succeeded but fails the hash check falls through to the
                    // error text.
                    if (download.WasDownloadSuccessful == true && FirmwareUpdateHelper.IsHashCorrect(updateChecker.LatestUpdate) == true)
                    {
                        labelControlUpdateStatus.Text = Messages.NewUpdateReady;
                        hyperLinkEditUpdateAction.Text = Messages.UploadFirmwareToInstrument;
                    }
                    else if(download.WasDownloadCanceled == true)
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
                else
                {
                    // Critical updates get a separate message; both messages append the update's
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
                    hyperLinkEditUpdateAction.Visible = DealerSpecificProperties.InstrumentInfo_showUpdateControls(this.model.Data);

                    string releaseNotesDocument = FirmwareUpdateHelper.GetReleaseNotesDocumentFileFullPath();
                    if (File.Exists(releaseNotesDocument) == true)
                    {
                        hyperLinkEditViewReleaseNotes.Visible = true;
                        hyperLinkEditViewReleaseNotes.Text = releaseNotesDocument;
                    }
                    else
                    {
                        hyperLinkEditViewReleaseNotes.Visible = false;
                    }
                }
            }
            else
            {
                if (updateChecker.State == UpdateChecker.UpdateCheckerState.Idle)
                {
                    labelControlUpdateStatus.Text = Messages.NoUpdatesAvailable;
                    hyperLinkEditUpdateAction.Text = Messages.CheckForNewUpdates;
                    hyperLinkEditUpdateAction.Visible = DealerSpecificProperties.InstrumentInfo_showUpdateControls(this.model.Data);

                    string releaseNotesDocument = FirmwareUpdateHelper.GetReleaseNotesDocumentFileFullPath();
                    // Old-generation instruments never show the release-notes link in this branch.
                    if (!InterlayerUtils.IsOldGenerationInstrument(this.model.Data) && File.Exists(releaseNotesDocument) == true)
                    {
                        hyperLinkEditViewReleaseNotes.Visible = DealerSpecificProperties.InstrumentInfo_showUpdateControls(this.model.Data);
                        hyperLinkEditViewReleaseNotes.Text = releaseNotesDocument;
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

        /// <summary>
        /// Reset stops and zeroes the watch so the next progress event restarts it. If Next has
        /// cleared model, it returns before any model.Data access; otherwise it redraws and reports
        /// item code, current version, downloaded version and serial number.
        /// </summary>
        private void OnDownloadDownloadFinished(object sender, FinishedDownloadEventArgs e)
        {
            Action update = () =>
            {
                 stopWatch.Reset();
                if (this.model == null)
                {
                    return;
                }
                UpdateUpdateControls();

                Refresh();
                UpdateStatistics.SendToServerAsync(new FirmwareDownloadUpdateStatistics(this.kopaKoda, currentVersionNumber.ToString(), updateChecker.LatestUpdate.FirmwareVersion, this.model.Data.SerialNumber));
            };
            if(InvokeRequired == true)
            {
                BeginInvoke(update);
            }
            else
            {
                update.Invoke();
            }
        }

        /// <summary>
        /// Next on the manual page is disabled by the designer and enabled only while a node is
        /// focused.
        /// </summary>
        private void TreeListScopes1_FocusedNodeChanged(object sender, EventArgs e) {
            var tl = sender as DevExpress.XtraTreeList.TreeList;
            wizardPageWorkscopeManually.AllowNext = (tl.FocusedValue != null);
        }

        /// <summary>
        /// For the instrument and upgrade pages, it waits on the UI thread until any running fetch
        /// has completed, calling Cancel on every pass, and attaches one continuation that restores
        /// the page. For the manual page it commits the selected scope.
        /// </summary>
        private void WizardControl_NextClick(object sender, WizardCommandButtonClickEventArgs e) {
            if (e.Page == wizardPageInstrumentInfo) {
                if (this.model != null) {
                    
                    // A successful fetch makes manual scope selection unnecessary, so that page is
                    // hidden.
                    this.wizardPageWorkscopeManually.Visible = false;
                }
                if (this.Worker != null) {
                    var updateExecuted = false;
                    while (!this.Worker.IsCompleted) {
                        model = null;
                        this.Canceller.Cancel();
                        if (updateExecuted == false)
                        {
                            // updateExecuted ensures the continuation is attached once; it runs on
                            // the UI context after this handler returns and restores the controls
                            // that the abort path leaves untouched.
                            this.Worker.ContinueWith(t =>
                            {
                                updateSetDefaultWizardPage();
                            }, TaskScheduler.FromCurrentSynchronizationContext());
                            updateExecuted = true;
                        }
                    }
                }
            } else if (e.Page == wizardPageWorkscopeManually) {
                this.treeListScopes1.Commit();
            }
            else if (e.Page == wizardPageUpgrade)
            {
                // Same cancel-and-wait pattern, restoring the upgrade page through
                // ContinueWithUpgrade.
                if (this.Worker != null)
                {
                    var updateExecuted = false;
                    while (!this.Worker.IsCompleted)
                    {
                        model = null;
                        this.Canceller.Cancel();
                        if (updateExecuted == false)
                        {
                            this.Worker.ContinueWith(t =>
                            {
                                ContinueWithUpgrade();
                            }, TaskScheduler.FromCurrentSynchronizationContext());
                            updateExecuted = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles the condition where Wizard Pages are skipped 
        /// </summary>
        private void wizardControl_SelectedPageChanging(object sender, WizardPageChangingEventArgs e) {
            // Every page change restores the Next caption before the checks below can change it.
            wizardControl.NextText = this.nextText;
            if (e.Page == this.wizardPageWorkscopeManually) {
                // A region already set lets the user go past the manual page without picking a
                // node.
                if (Manager.AppUtility.Constants.CurrentRegion != null) {
                    wizardPageWorkscopeManually.AllowNext = true;
                }
                // When only one region is configured, the manual page is skipped by moving to the
                // adjacent page in the Pages order, in the direction of travel.
                if (this.DealerSpecificProperties.isOnlyOneRegionSet) {
                    // With the designer order welcome 0, info 1, manual 2, upgrade 3, completion
                    // 4: forward from info gives index 3 (upgrade), backward from upgrade gives 1
                    // (info).
                    int index = this.wizardControl.Pages.IndexOf((BaseWizardPage)e.Page);
                    index = e.Direction == DevExpress.XtraWizard.Direction.Backward ? index - 1 : index + 1;
                    e.Page = this.wizardControl.Pages[index];
                }

            } else if (e.Page == this.wizardPageInstrumentInfo && this.model == null) {
                // Entering the instrument page with no data labels Next as Skip;
                // updateSetDefaultWizardPage restores it.
                this.wizardControl.NextText = Resources.Skip;
            }
        }

        /// <summary>
        /// Performs the action the link currently shows, then redraws so the link text matches the
        /// new state.
        /// </summary>
        private void OnHyperLinkEditUpdateActionOpenLink(object sender, OpenLinkEventArgs e)
        {
            ExecuteUpdateAction();
            UpdateUpdateControls();
        }

        /// <summary>
        /// Uses the same state order as UpdateUpdateControls, so the action matches the link text:
        /// cancel a running download, upload a verified one, restart a failed or cancelled one,
        /// start a new one, or check again when idle.
        /// </summary>
        private void ExecuteUpdateAction()
        {
            if (this.updateChecker.IsUpdateAvailable == true)
            {
                IUpdateDownload download = updateChecker.LatestUpdate.Download;
                if (download.IsDownloadInProgress == true)
                {
                    updateChecker.LatestUpdate.Download.Cancel();
                }
                else if (download.HasDownloadFinished == true)
                {
                    if (download.WasDownloadSuccessful == true && FirmwareUpdateHelper.IsHashCorrect(updateChecker.LatestUpdate) == true)
                    {
                        UploadUpdate(updateChecker.LatestUpdate);
                    }
                    else
                    {
                        download.Start(FirmwareUpdateHelper.GetDownloadPath());
                    }
                }
                else
                {
                    download.Start(FirmwareUpdateHelper.GetDownloadPath());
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
        /// Upload goes ahead only after two version checks; either one can end it with no upload.
        /// </summary>
        private void UploadUpdate(IUpdate update)
        {
            UpdateUpdateControls();
            Refresh();
           
            RenreNex.VersionNumber updateVersion = new VersionNumber(update.CompatibleVersion);
            
            // Current firmware older than the update's compatible version needs the user's
            // confirmation; declining ends here.
            if (currentVersionNumber.CompareTo(updateVersion) < 0)
            {
                if(Prompt.ShowMessageBoxQuestion(Messages.UpdateDeystroyUserData) == false)
                {
                    return;
                }
            }
         
            VersionNumber softwareVersion = new VersionNumber(Assembly.GetExecutingAssembly().GetName().Version.ToString(4));
            RenreNex.VersionNumber neededSoftwareVersion = new RenreNex.VersionNumber(update.SoftwareVersion);

            if (softwareVersion.CompareTo(neededSoftwareVersion) < 0)
            {
                Prompt.ShowMessageBoxError(string.Format(Messages.WrongSoftwareVersionNumber, neededSoftwareVersion.ToString(), softwareVersion.ToString()));
                return;
            }
           
            FirmwareUpdateHelper.TryStartingUpdateUpload(update);
        }

        /// <summary>
        /// Creating the stopwatch here makes it available before any download event handler runs.
        /// </summary>
        private void FirstUseWizard_Load(object sender, EventArgs e)
        {
            stopWatch = new Stopwatch();
            hyperLinkEditViewReleaseNotes.Properties.Caption = Messages.ViewReleaseNotes;
        }

        /// <summary>
        /// Hides Cancel each time the buttons are customized; the pages also disallow cancelling.
        /// </summary>
        private void wizardControl_CustomizeCommandButtons(object sender, CustomizeCommandButtonsEventArgs e)
        {
            e.CancelButton.Visible = false;
        }
    }
}
