/*
 * Shows an about dialog filled from application info and dealer-specific properties and, when the
 * dealer allows update checks, drives one action link through a check, download and install cycle
 * on an update checker. The constructor builds the designer controls and then applies dealer
 * settings and creates the checker. Load fills the labels, subscribes to download progress and
 * sets the first status. Each link click runs ExecuteUpdateActionAsync, which branches on the
 * checker's state. UpdateUpdateControls then recomputes the status text and link captions from the
 * same state. Closing the form cancels any download and unsubscribes.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Ion.Tools.Common;
using Ion.Tools.Results;
using static Ion.Tools.Results.Error;
using Ion.Tools.Telemetry;
using Ion.Tools.Updates;
using Manager.AppUtility;
using Manager.AppUtility.Telemetry.Software;
using Manager.Helpers;
using Manager.Main.Updating;
using UpdateChecker = Ion.Tools.Updates.UpdateChecker;
using Manager.Util;
using Manager.WindowsComponents;
using Microsoft.Extensions.DependencyInjection;
using ResourceDealer.Properties;
using Application = System.Windows.Forms.Application;
using MessageBox = System.Windows.Forms.MessageBox;

namespace Manager.Controls
{
    public partial class XtraAbouForm : XtraForm
    {
        /// <summary>
        /// Created only when the dealer's CheckForUpdates is true and null otherwise; code that
        /// reads it either checks for null or is reached only through the progress subscription
        /// made after that guard.
        /// </summary>
        private UpdateChecker updateChecker;
        /// <summary>
        /// Replaced with a new source for each download; cancelling it is how both the Cancel link
        /// and closing the form stop a running download.
        /// </summary>
        private CancellationTokenSource downloadCts;
        /// <summary>
        /// Resolved only outside design mode, so it stays null in the designer.
        /// </summary>
        private ITelemetryQueue telemetryQueue;

        /// <summary>
        /// InitializeComponent must run first because InitializeComponent2 sets visibility on the
        /// controls it creates.
        /// </summary>
        public XtraAbouForm()
        {
            InitializeComponent();
            InitializeComponent2();
        }

        protected override void OnClosed(EventArgs e)
        {
            // Stops any running download and detaches the progress handler so later progress
            // events no longer post work to this closed form.
            this.downloadCts?.Cancel(true);
            if (this.updateChecker != null)
                this.updateChecker.DownloadProgress.PropertyChanged -= this.DownloadProgress_PropertyChanged;
            base.OnClosed(e);
        }

        private void DownloadProgress_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            string propertyName = e.PropertyName;
            // Only IsBusy and Value changes affect the shown percentage; all other notifications
            // are ignored.
            if (!(propertyName == "IsBusy") && !(propertyName == "Value"))
                return;
            this.OnDownloadUpdateProgressChange();
        }

        private void XtraAbouForm_Load(object sender, EventArgs e)
        {
            this.Icon = this.DealerSpecificProperties.DealerIcon;
            this.lblName.Text = ApplicationInfoBase.Current.AppName;
            this.lblVersion.Text = Messages.Version + " " + ApplicationInfoBase.Current.InformationalVersion;
            this.lblCompany.Text = ApplicationInfoBase.Current.Company;
            this.hyperLinkEdit1.Text = ApplicationInfoBase.Current.Url;
            // Picks the icon frame closest to 64x64 from the dealer icon and shows it as a bitmap.
            this.pictureEdit1.Image = (Image) IconHelper.GetBestFitIcon(this.DealerSpecificProperties.DealerIcon, new Size(64, 64)).ToBitmap();
            this.hyperLinkEditReleaseNotesView.Properties.Caption = Messages.ViewReleaseNotes;
            // Widens the form so the name label plus a 25-pixel margin fits, e.g. a label ending
            // at 400 on a 380-wide form gives width 425; the width is never reduced.
            if (this.Width < this.lblName.Right + 25)
                this.Width = this.lblName.Right + 25;
            this.lblCopyright.Text = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).LegalCopyright;
            // Runs after the labels are filled; subscribes to progress and sets the initial update
            // status.
            this.LoadUpdateChecker();
            this.Refresh();
        }

        private void OnUpdateCheckerUpdateCheckCompleted()
        {
            this.UpdateUpdateControls();
            this.Refresh();
        }

        private void OnDownloadUpdateFinished()
        {
            if (this.InvokeRequired)
                this.BeginInvoke((Delegate) new Action(UpdateUi));
            else
                UpdateUi();

            void UpdateUi()
            {
                this.UpdateUpdateControls();
                this.Refresh();
            }
        }

        private void OnDownloadUpdateProgressChange()
        {
            // Always posted with BeginInvoke because progress may be raised off the UI thread;
            // IsBusy is read when the posted action runs, so a notification arriving after the
            // download ended leaves the final status untouched. The "##.#" format turns 42.57 into
            // "42.6".
            this.BeginInvoke(new Action(() =>
            {
                if (!this.updateChecker.DownloadProgress.IsBusy)
                    return;
                this.labelControlUpdateStatus.Text = Messages.Downloading + this.updateChecker.DownloadProgress.ValuePercent.ToString("##.#") + "%";
            }));
        }

        private void OnDownloadUpdateStarted()
        {
            if (this.InvokeRequired)
                this.BeginInvoke((Delegate) new Action(UpdateUi));
            else
                UpdateUi();

            void UpdateUi()
            {
                this.UpdateUpdateControls();
                this.Refresh();
            }
        }

        /// <summary>
        /// As an async void handler, any exception is caught and logged here instead of escaping to
        /// the UI thread; the controls are refreshed again once the action completes.
        /// </summary>
        private async void OnHyperLinkEditUpdateActionOpenLink(object sender, OpenLinkEventArgs e)
        {
            try
            {
                await this.ExecuteUpdateActionAsync();
                this.UpdateUpdateControls();
            }
            catch (Exception ex)
            {
                MLogger.WriteError(ex.Message, false);
            }
        }

        private void OnHyperLinkEditReleaseNotesViewOpenLink(object sender, OpenLinkEventArgs e)
        {
        }

        /// <summary>
        /// The installer isn't started here: it is queued as Program.CloseAction and the app is
        /// closed. An existing CloseAction is kept, so this one is queued only when none is set; if
        /// the installer cannot start, an error box is shown.
        /// </summary>
        private void InstallUpdate(IUpdateInfo update)
        {
            this.UpdateUpdateControls();
            this.Refresh();
            if (Program.CloseAction == null)
            {
                Program.CloseAction = () =>
                {
                    if (SoftwareUpdateHelper.TryStartingUpdateInstallation(update))
                        return;
                    Prompt.ShowMessageBoxError(Messages.CouldntStartTheInstaller, null);
                };
            }
            Program.MyApp.Close();
        }

        private async Task ExecuteUpdateActionAsync()
        {
            // With update checks disabled, the link does nothing.
            if (this.updateChecker == null)
                return;
            IUpdateInfo foundUpdate = this.updateChecker.FoundUpdate;
            IProgressIndicator downloadProgress = this.updateChecker.DownloadProgress;
            Result lastDownloadResult = this.updateChecker.LastDownloadResult;
            // One link does four jobs by state: cancel a running download, install a verified
            // download, start a download, or check again when no update is known.
            if(foundUpdate != null)
            {
                if(downloadProgress.IsBusy)
                {
                    this.downloadCts?.Cancel(true);
                    this.UpdateUpdateControls();
                    return;
                }
                // Installing needs both a successful last download and a matching hash; otherwise
                // it falls through and downloads again.
                if(lastDownloadResult != null && lastDownloadResult.IsSuccess && SoftwareUpdateHelper.IsHashCorrect(foundUpdate))
                {
                    this.InstallUpdate(this.updateChecker.FoundUpdate);
                    return;
                }
                // A fresh token per download, so a download cancelled earlier has no effect on
                // this one.
                this.downloadCts = new CancellationTokenSource();
                Task<Result> task = this.updateChecker.DownloadUpdateAsync(this.downloadCts.Token);
                // Refreshes the controls while the download task is still pending, before it is
                // awaited.
                this.OnDownloadUpdateStarted();
                // Telemetry is sent only for a successful download when the user allows telemetry;
                // a cancelled or failed download records nothing.
                if((await task).IsSuccess && ApplicationInfoBase.Current.SendTelemetry)
                    this.telemetryQueue.Enqueue(new Downloaded(foundUpdate.SoftwareVersion));
                this.OnDownloadUpdateFinished();
            }
            else if(this.updateChecker.State == UpdateChecker.UpdateCheckerState.Ready)
            {
                // With no update found, a check starts only from the Ready state; the status first
                // switches to checking with both links hidden, then waits 500 ms before the check
                // runs.
                this.OnCheckForUpdates();
                await Task.Delay(500);
                await this.updateChecker.CheckForUpdateAsync(CancellationToken.None);
                this.OnUpdateCheckerUpdateCheckCompleted();
            }
        }

        private void OnCheckForUpdates()
        {
            this.labelControlUpdateStatus.Text = Messages.CheckingForUpdates;
            this.hyperLinkEditUpdateAction.Visible = false;
            this.hyperLinkEditReleaseNotesView.Visible = false;
        }

        /// <summary>
        /// Follows the same branches as ExecuteUpdateActionAsync so the link caption names what a
        /// click will do: Cancel, Install, DownloadAgain, TryDownloadAgain, Download or
        /// CheckForNewUpdates.
        /// </summary>
        private void UpdateUpdateControls()
        {
            if (this.updateChecker == null)
                return;
            IUpdateInfo foundUpdate = this.updateChecker.FoundUpdate;
            IProgressIndicator downloadProgress = this.updateChecker.DownloadProgress;
            Result lastDownloadResult = this.updateChecker.LastDownloadResult;
            if(foundUpdate != null)
            {
                if(downloadProgress.IsBusy)
                {
                    this.labelControlUpdateStatus.Text = Messages.StartingDownload;
                    this.hyperLinkEditUpdateAction.Text = Messages.Cancel;
                    this.hyperLinkEditUpdateAction.Visible = true;
                    this.hyperLinkEditReleaseNotesView.Visible = false;
                    return;
                }
                if(lastDownloadResult != null)
                {
                    this.hyperLinkEditUpdateAction.Visible = true;
                    this.hyperLinkEditReleaseNotesView.Visible = false;
                    if(lastDownloadResult.IsSuccess && SoftwareUpdateHelper.IsHashCorrect(this.updateChecker.FoundUpdate))
                    {
                        this.labelControlUpdateStatus.Text = Messages.NewUpdateReady;
                        this.hyperLinkEditUpdateAction.Text = Messages.Install;
                        return;
                    }
                    // A cancelled download is told apart from other failures by an
                    // OperationCanceledError in the result.
                    if(lastDownloadResult.HasError<OperationCanceledError>())
                    {
                        this.labelControlUpdateStatus.Text = Messages.DownloadCanceled;
                        this.hyperLinkEditUpdateAction.Text = Messages.DownloadAgain;
                        return;
                    }
                    this.labelControlUpdateStatus.Text = Messages.ErrorWhenDownloading;
                    this.hyperLinkEditUpdateAction.Text = Messages.TryDownloadAgain;
                    return;
                }
                // Critical updates get their own heading; both headings append the found version.
                if(foundUpdate.Importance == UpdateImportance.Critical)
                    this.labelControlUpdateStatus.Text = Messages.NewCriticalUpdateAvailable + " " + Messages.Version + ": " + this.updateChecker.FoundUpdate.SoftwareVersion;
                else
                    this.labelControlUpdateStatus.Text = Messages.NewUpdateAvailable + " " + Messages.Version + ": " + this.updateChecker.FoundUpdate.SoftwareVersion;
                this.hyperLinkEditUpdateAction.Text = Messages.Download;
                this.hyperLinkEditUpdateAction.Visible = true;
                // The release notes link appears only when the notes file exists on disk, and its
                // text becomes that path.
                if(File.Exists(foundUpdate.DownloadedReleaseNotesPath))
                {
                    this.hyperLinkEditReleaseNotesView.Visible = true;
                    this.hyperLinkEditReleaseNotesView.Text = foundUpdate.DownloadedReleaseNotesPath;
                    return;
                }
                this.hyperLinkEditReleaseNotesView.Visible = false;
            }
            else
            {
                // Nothing found and the checker not Ready is shown as a check in progress.
                if(this.updateChecker.State != UpdateChecker.UpdateCheckerState.Ready)
                {
                    this.OnCheckForUpdates();
                    return;
                }
                this.labelControlUpdateStatus.Text = Messages.NoUpdatesAvailable;
                this.hyperLinkEditUpdateAction.Text = Messages.CheckForNewUpdates;
                this.hyperLinkEditUpdateAction.Visible = true;
                this.hyperLinkEditReleaseNotesView.Visible = false;
            }
        }

        /// <summary>
        /// Initial visibility of the status label and both links comes from dealer settings,
        /// applied before any update state is known.
        /// </summary>
        private void InitializeComponent2()
        {
            if (!this.DesignMode)
                this.telemetryQueue = ApplicationInfoBase.Current.ServiceProvider.GetRequiredService<ITelemetryQueue>();
            this.Icon = this.DealerSpecificProperties.DealerIcon;
            this.labelControlUpdateStatus.Visible = this.DealerSpecificProperties.AboutForm_labelControlUpdateStatusVisible;
            this.hyperLinkEditReleaseNotesView.Visible = this.DealerSpecificProperties.AboutForm_hyperLinkEditReleaseNotesViewVisible;
            this.hyperLinkEditUpdateAction.Visible = this.DealerSpecificProperties.AboutForm_hyperLinkEditUpdateActionVisible;
            if (!this.DealerSpecificProperties.CheckForUpdates)
                return;
            this.updateChecker = SoftwareUpdateHelper.GetUpdateChecker();
        }

        /// <summary>
        /// Called from Load; relies on the constructor having created the checker under the same
        /// CheckForUpdates guard.
        /// </summary>
        private void LoadUpdateChecker()
        {
            if (!this.DealerSpecificProperties.CheckForUpdates)
                return;
            this.updateChecker.DownloadProgress.PropertyChanged += this.DownloadProgress_PropertyChanged;
            this.UpdateUpdateControls();
        }
    }
}
