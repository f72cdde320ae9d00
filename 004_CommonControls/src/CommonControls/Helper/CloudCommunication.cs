/*
 * Opens and uploads cloud files while a DevExpress overlay shows percentage progress and a cancel
 * button over the given control. Both the open and the save-as paths first renew the shared
 * cancellation source if it has already been cancelled. They then hand its token to the cloud
 * calls, so that CancelClicked on the overlay stops whichever operation is running. Opening a file
 * first waits out any download of the same file already listed in the agent's activity log, then
 * opens it through the cache. Outcomes are returned as Result values, and failures and cancels
 * also raise an error message box.
 */
using DevExpress.XtraSplashScreen;
using Ion.Cloud.Service.Models;
using Ion.Tools.Results;
using Manager.Cloud;
using Manager.Database;
using Manager.Database.FileSystemItem;
using Manager.Database.GUIDataHelper;
using Manager.Util;
using Manager.WindowsComponents;
using RenleMex;
using RenleMex.Events;
using ResourceDealer.Properties;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using Ion.Cloud.Service.Models.Delegates;
using Ion.Tools.Common;

using CommonControls.ExtendedControls;
using CommonControls.Forms.WinExplorer;

using ErrorMessages = ResourceDealer.Properties.ErrorMessages;


namespace CommonControls.Helper
{
    public class CloudCommunication
    {
        /// <summary>
        /// Replaced with a fresh source when an open or upload starts after a cancel, so a
        /// cancel affects only the operation it was clicked for.
        /// </summary>
        CancellationTokenSource cts = new CancellationTokenSource();

        /// <summary>
        /// A null control means no overlay is shown and progress is not displayed. On success the
        /// result pairs the path returned by the cache with the same IonFile that was passed in.
        /// </summary>
        public async Task<Result<(string filePath, IonFile ionFile)>> OpenSelectedCloudFile(CloudFileItem fileItem, Control control)
        {
            if (fileItem is null)
            {
                return Result.Fail("File not provided");
            }
            if (cts.IsCancellationRequested)
            {
                cts = new CancellationTokenSource();
            }

            OverlayWindowCompositePainterTool overlay = null;
            IOverlaySplashScreenHandle overlayHandle = null;
            if (control != null)
            {
                overlay = new OverlayWindowCompositePainterTool();
                overlayHandle = SplashScreenManager.ShowOverlayForm(control, customPainter: overlay.GetOverlayPainter(CancelClicked));
            }
            try
            {
                overlayHandle?.QueueFocus(IntPtr.Zero);
                // If the activity log already lists this file as downloading, the method waits for
                // that download to end before asking the cache to open the file. Progress during
                // that wait goes to the same overlay label.
                var activity = Manager.Cloud.CloudAgent.ActivityLog.FirstOrDefault(item => item.File.IsCloudFile(fileItem.IonFile));
                if (activity != null && activity.Status == FileStatus.DownloadInProgress)
                {
                    await WaitDownloadToFinish(activity, (current, total) =>
                    {
                        var progress = MMath.CalculatePercentToDouble(current, total ?? 0);
                        if (overlay != null)
                        {
                            // A progress of 42.5 is shown as "42.5%". A null total is passed on as
                            // 0.
                            overlay.OverlayLabel.Text = progress.ToString("0.0") + "%";
                        }
                    });
                }
                var result = await CloudAgent.Cache.OpenFromCloud(fileItem.IonFile, (current, total) =>
                {
                    var progress = MMath.CalculatePercentToDouble(current, total ?? 0);
                    if (overlay != null)
                    {
                        overlay.OverlayLabel.Text = progress.ToString("0.0") + "%";
                    }
                }, cts.Token);
                // This check runs after the call returns, whatever its result, so a cancel reports
                // DownloadCanceled rather than a download failure.
                if (cts.IsCancellationRequested)
                {
                    Prompt.ShowMessageBoxError(Messages.DownloadCanceled);
                    return Result.Fail("Operation cancelled");
                }
                if (result.IsFailed)
                {
                    // A token error is only traced to the log, and the user still sees the generic
                    // download failure. The cache's reasons are kept on the returned Result.
                    if (result.HasError<Ion.Tools.Results.Error.TokenError>())
                    {
                        MLogger.WriteTrace("Token Error");
                    }
                    Prompt.ShowMessageBoxError(ErrorMessages.DownloadFailed);
                    return Result.Fail("Download failed").WithReasons(result.Reasons);
                }

                return Result.Ok((result.Value, fileItem.IonFile));
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                // The exception is rethrown to the caller, and the finally block still closes the
                // overlay.
                throw;
            }
            finally
            {
                if (overlayHandle != null)
                {
                    SplashScreenManager.CloseOverlayForm(overlayHandle);
                }
            }
        }

        /// <summary>
        /// Blocks a pool thread until this file leaves DownloadInProgress or cancel is clicked.
        /// A status change that happened before the subscription also ends the wait.
        /// </summary>
        private async Task WaitDownloadToFinish(CloudActivityLogItem activityLogItem, StreamProgressDelegate progressDelegate = null)
        {
            // The token is read before Task.Run, so the wait keeps listening to the source that
            // existed when it started.
            var token = cts.Token;
            await Task.Run(() =>
            {
                List<IDisposable> subscription = new List<IDisposable>();
                AutoResetEvent progressFinished = new AutoResetEvent(false);
                try
                {
                    // Events are matched to this file by full name. Payload items 3 and 4 are
                    // forwarded as the current and total progress values.
                    subscription.Add(Event.Get<FileProgressChanged>().Where(e => e.Payload.Item2.Fullname == activityLogItem.File.Fullname).Subscribe((e) =>
                    {
                        progressDelegate?.Invoke(e.Payload.Item3, e.Payload.Item4);
                    }));
                    // Any status other than DownloadInProgress for this file releases the wait,
                    // including a failed or finished download.
                    subscription.Add(Event.Get<FileStatusChanged>().Where(e => e.Payload.Item2.Fullname == activityLogItem.File.Fullname && e.Payload.Item3 != FileStatus.DownloadInProgress).Subscribe((e) =>
                    {
                        progressFinished.Set();
                    }));
                    if (activityLogItem.Status != FileStatus.DownloadInProgress)
                    {
                        progressFinished.Set();
                    }
                    // A cancel also returns from here without throwing. The caller then checks the
                    // cancelled token once the cache call returns.
                    WaitHandle.WaitAny(new WaitHandle[] { progressFinished, token.WaitHandle });
                }
                finally
                {
                    // Both subscriptions are disposed however the wait ends, so events stop
                    // reaching the delegate and the overlay label after the wait.
                    subscription.DisposeAll();
                }
            });
        }

        private void CancelClicked()
        {
            try
            {
                // Any exception from Cancel is swallowed, so a click on the overlay button never
                // throws into the painter.
                if (cts.Token.CanBeCanceled)
                {
                    cts.Cancel();
                }
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Saves through the cache without an overlay and without the cancellation token. A failed
        /// save returns only the first error. Only an exception shows a message box to the user.
        /// </summary>
        public async Task<Result<bool>> SaveToCloud(CloudFileInformation cloudFileInfo, FileInfo fi)
        {
            try
            {
                var res = await CloudAgent.Cache.SaveToCloud(fi.FullName, cloudFileInfo.FolderName, cloudFileInfo.FileName, cloudFileInfo.ProjectKey, false, null);
                if (res.IsSuccess)
                {
                    return Result.Ok(true);
                }
                else
                {
                    return Result.Fail(res.Errors.FirstOrDefault());
                }
            }
            catch (Exception e)
            {
                MLogger.WriteError("SaveAsToCloud: " + e.Message);
                Prompt.ShowMessageBoxError(Messages.SavingError + Environment.NewLine + e.Message);
                return Result.Fail(e.Message);
            }
        }

        /// <summary>
        /// Uploads the local file newFileFullName under the name cloudFileInfo.FileName in the
        /// given folder. Unlike the open path, this method always creates an overlay on the
        /// control.
        /// </summary>
        public async Task<Result<bool>> SaveAsToCloud(CloudFileInformation cloudFileInfo, Control control, string newFileFullName)
        {
            if (cts.IsCancellationRequested)
            {
                cts = new CancellationTokenSource();
            }
            OverlayWindowCompositePainterTool overlay = new OverlayWindowCompositePainterTool();
            var overlayHandle = SplashScreenManager.ShowOverlayForm(control, customPainter: overlay.GetOverlayPainter(CancelClicked));
            try
            {
                overlayHandle.QueueFocus(IntPtr.Zero);
                // The upload is awaited inside the try block, so upload exceptions become a failed
                // Result, and the overlay stays open until the upload completes.
                return await SendFileToCloud(cloudFileInfo.FolderName, cloudFileInfo.ProjectKey, new FileInfo(newFileFullName), cloudFileInfo.FileName, (current, total) =>
                {
                    var progress = MMath.CalculatePercentToDouble(current, total ?? 0);
                    overlay.OverlayLabel.Text = progress.ToString("0.0") + "%";
                });
            }
            catch (Exception e)
            {
                MLogger.WriteError("SaveAsToCloud: " + e.Message);
                Prompt.ShowMessageBoxError(Messages.SavingError + Environment.NewLine + e.Message);
                return Result.Fail(e.Message);
            }
            finally
            {
                SplashScreenManager.CloseOverlayForm(overlayHandle);
            }

        }

        /// <summary>
        /// The filePath argument receives the target folder name. With a non-empty project key, the
        /// folder is combined under that key and sent to project storage. Otherwise the plain
        /// upload is used with the folder as given.
        /// </summary>
        private Task<Result<bool>> SendFileToCloud(string filePath, string projectKey, FileInfo file, string targetFileName, StreamProgressDelegate progressHandler)
        {
            try
            {
                Console.WriteLine("Uploading file: " + file.FullName);
                if (string.IsNullOrEmpty(projectKey))
                {
                    return CloudAgent.CloudService.UploadFileAsync(file, filePath, targetFileName, 0, progressHandler, cts.Token);
                }
                else
                {
                    return CloudAgent.CloudService.UploadProjectFileAsync(file, MPath.CombineDirectoryPath(projectKey, filePath), targetFileName, 0, progressHandler, cts.Token);
                }
            }
            catch (Exception ex)
            {
                MLogger.WriteError(ex.Message);
                // Only exceptions thrown while starting the upload reach this handler. Faults
                // inside the returned task surface where it is awaited, which is in
                // SaveAsToCloud's try block.
                return Task.FromResult(Result.Fail<bool>(ex.Message).WithValue(false));
            }
        }

    }
}
