/*
 * A DevExpress form base for document browsers that save a tree-view data source either to a local
 * file or to cloud storage. The public save methods all call the protected SaveDatabase core. That
 * core refreshes the file info, writes instruments and users into the XML, and then either uploads
 * to the cloud (directly or through a save dialog) or saves locally. Cloud uploads run through
 * SaveToCloud while holding a one-slot semaphore, and an overlay shows upload progress. Closing
 * the form asks about unsaved changes, may cancel the close to save asynchronously and then
 * re-issue it, and releases the archive info once the close goes ahead. Subclasses fill in the
 * virtual hooks for XML sorting, save-as to cloud, layout saving and node deletion.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;

using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

using Common;
using CommonControls;
using CommonControls.Cloud;
using CommonControls.ExtendedControls;
using CommonControls.Forms.WinExplorer;

using Ion.Tools;
using Ion.Tools.Results;
using Ion.Cloud.Service.Models.WebApi;

using InterLayer.BaseClasses.Regions;

using Manager.AppUtility;
using Manager.Database;
using Manager.Database.GUIDataHelper;
using Manager.DevHelper;
using Manager.Helpers;
using Manager.Util;
using Manager.WindowsComponents;

using ResourceDealer.Properties;

using static Manager.Database.GUIDataHelper.ListTreeViewData;
using static Manager.Util.MStructure;
using DevExpress.XtraSplashScreen;
using Manager.Database.Interfaces;
using Ion.Cloud.Service.Models.Delegates;
using static RenleMex.Services.Cache.CacheService;
using Manager.Cloud;
using Result = Ion.Tools.Results.Result;
using Message = Ion.Tools.Results.Message;


namespace Manager.Controls.Browser
{
    public class Browser: DevExpress.XtraEditors.XtraForm,IBrowser
    {
        private IContainer components = null;

        public SelectedProperties PropertyItems { get; set; } = new SelectedProperties();
        /// <summary>
        /// The public save wrappers and the closing handler pass this same object as the datasource
        /// argument, so for those calls the parameter and this property are one object inside
        /// SaveDatabase.
        /// </summary>
        public Manager.Database.GUIDataHelper.ListTreeViewData DatasourceTv { get; set; } = new ListTreeViewData();
        public SimpleRegion CurrentRegion
        {
            get
            {
                // Falls back to Constants.CurrentRegion when DatasourceTv, its Header or its
                // DatabaseRegion is null.
                return DatasourceTv?.Header?.DatabaseRegion ?? Constants.CurrentRegion;
            }
        }

        /// <summary>
        /// Starts at construction time and is updated by SaveLayout; the closing handler compares
        /// against it to avoid saving the layout twice within one second.
        /// </summary>
        private DateTime layoutSavedAt = DateTime.Now;

        public bool SaveToDefaultIfNotSet
        {
            // Cloud documents default to cloud and Computer documents to local; any other storage
            // type uses the cloud-as-default setting, but only if the dealer supports cloud for
            // the current region.
            get
            {
                if (DatasourceTv.DataStorageType == DataStorageType.Cloud)
                {
                    return true;
                }
                if (DatasourceTv.DataStorageType == DataStorageType.Computer) {
                    return false;
                }
                return ApplicationSettings.ApplicationSettingsPoco.CloudAsDefaultSaveLocation && DealerSpecificPropertiesBase.Current.IsCloudSupporting(CurrentRegion);
            }
        }

        public Browser()
        {
            InitializeComponent();
        }

        public virtual async Task<Result<Boolean>> SaveDatabase()
        {
            // Passes showSaveDialog as true, so the core always opens a location dialog on this
            // path.
            return await SaveDatabase(true, DatasourceTv, SaveToDefaultIfNotSet);
        }

        public virtual async Task<Result<Boolean>> SaveDatabaseToCloud(String dialogCaption)
        {
            return await SaveDatabase(true, DatasourceTv, true, dialogCaption);
        }

        protected async Task<Result<Boolean>> SaveDatabaseToComp(String dialogCaption)
        {
            return await SaveDatabase(true, DatasourceTv, false, dialogCaption);
        }

        /// <summary>
        /// Returns Ok(true) when something was saved, Ok(false) when the user cancelled or
        /// declined, and Fail when an exception occurred or a cloud upload failed.
        /// </summary>
        protected async Task<Result<Boolean>> SaveDatabase(Boolean showSaveDialog, ListTreeViewData datasource,
            Boolean saveToCloud, String dialogCaption = "")
        {
            // Set only when a cloud save without a dialog finds no file in the cloud; the finally
            // block awaits it to clear that file name's cache entry, even if the user then cancels
            // the dialog.
            DevExpress.Utils.Function<Task<Result>> clearCacheEntryAsync = null;

            // update data source file info in case it is different from file presence on disk
            datasource.FileArchiveInfo?.FileInfo?.Refresh();

            // fill xml with data from due to clicking on Save button
            try
            {
                // Runs the virtual sort hook and fills the XML before any location is chosen, so
                // both save paths write current data; a failure here returns before any file is
                // written.
                ReSortXMLElements();
                datasource.AddInstrumentsToXML();
                datasource.AddUsersToXML();
            }
            catch (Exception ex)
            {
                MLogger.Logger.Error("Document can not be saved: " + ex.StackTrace);
                Prompt.ShowMessageBoxError(Messages.SavingError + Environment.NewLine + ex.Message);
                return Result.Fail(ex.Message);
            }


            try
            {
                // && binds tighter than ||. Example: a local file that exists, with no
                // CloudFileInfo and IsVirtual true, still forces the dialog.
                if (!datasource.FileArchiveInfo.FileInfo.Exists || DatasourceTv.CloudFileInfo == null && DatasourceTv.FileArchiveInfo.IsVirtual)
                {
                    showSaveDialog = true;
                }

                if(saveToCloud)
                {
                    if (CloudAgent.IsConnected)
                    {
                        Boolean fileExists = false;
                        // Existence is checked only when no dialog is forced, and a failed check
                        // counts as not existing.
                        if (!showSaveDialog)
                        {
                            var tryExists = await datasource.CloudFileInfo.CheckIfExists();
                            fileExists = tryExists.IsSuccess && tryExists.Value;
                        }
                        if (!showSaveDialog && fileExists)
                        {
                            // Writes locally first; the upload then reads its input path from
                            // DatasourceTv.FileArchiveInfo and is serialized by the semaphore.
                            datasource.Save();
                            await saveToCloudSemaphore.WaitAsync();
                            var result = await SaveToCloud();
                            saveToCloudSemaphore.Release();
                            if (result.IsFailed)
                            {
                                // The upload asks for a modified-date comparison, and this error
                                // type makes the user reopen the document instead of overwriting a
                                // newer cloud copy.
                                if (result.HasError(error => error.MessageType == Message.PredefinedType.NovalidModifiedDate))
                                {
                                    Prompt.ShowMessageBoxError(Messages.NewVersionExistInCloud + Environment.NewLine +
                                                                   Messages.PleaseReopenToEdit);
                                    return result;
                                }
                            }

                            //cloud storage is full!
                            if (result.IsFailed & result.HasError(error => error.Status == (int)StatusCode.StorageQuotaExceededError))
                            {
                                Prompt.ShowMessageBoxError(Messages.CloudStorageFull, this);
                            }                            

                            return result;
                        }

                        // Reached when a dialog is forced or when the file was not found in the
                        // cloud.
                        if (!showSaveDialog)
                        {
                            clearCacheEntryAsync = () => CloudAgent.Cache.ClearEntry(datasource.CloudFileInfo.FileName);
                            // inform user about file is not found in cloud, but he wants to sace file to the cloud
                            Prompt.ShowMessageBoxInfo(Messages.FileCannotBeFoundOnCloud);
                        }

                        // show save dialog box
                        using (var view = new CloudSaveDialog(DatasourceTv, ".solrerel"))
                        {
                            if (!String.IsNullOrEmpty(dialogCaption))
                            {
                                view.Text = dialogCaption;
                            }
                            // Cancelling the dialog saves nothing and returns Ok(false).
                            if (view.ShowDialog() != DialogResult.OK)
                            {
                                return Result.Ok(false);
                            }

                            // Held across both branches and released in finally, so a throwing
                            // upload does not block later saves.
                            await saveToCloudSemaphore.WaitAsync();
                            Result<Boolean> saveResult;
                            try
                            {

                            // The local file is copied to a temp file and FileArchiveInfo is
                            // pointed at it. Save then runs and SaveToCloud uploads that temp
                            // path. The temp file is deleted afterwards, and FileInfo is replaced
                            // with the one derived from the chosen cloud file.
                            if (view.OverwriteFile)
                            {
                                //temporary set CloudLocation to Input source
                                DatasourceTv.CloudFileInfo = view.CloudFileInfo;

                                //working with fileInfo as it is temporary file.
                                FileInfo tempFileInfo = new FileInfo(Path.GetTempFileName());

                                File.Copy(DatasourceTv.FileArchiveInfo.FileInfo.FullName, tempFileInfo.FullName, true);
                                DatasourceTv.FileArchiveInfo.FileInfo = tempFileInfo;
                                datasource.Save();
                                saveResult = await SaveToCloud();
                                File.Delete(tempFileInfo.FullName);

                                using (new WaitCursor())
                                {
                                    DatasourceTv.FileArchiveInfo.FileInfo = await view.CloudFileInfo.ToFileInfo();
                                }
                            }
                            else
                            {
                                // The base SaveAsToCloud returns Ok(false), which is not a
                                // failure, so the code below still runs unless a subclass
                                // overrides it.
                                saveResult = await SaveAsToCloud(view.CloudFileInfo);
                            }
                            }
                            finally
                            {
                                saveToCloudSemaphore.Release();
                            }

                            // On failure the document keeps its previous name and storage type.
                            if (saveResult.IsFailed)
                            {
                                //cloud storage is full!
                                if (saveResult.HasError(error => error.Status == (int)StatusCode.StorageQuotaExceededError))
                                {
                                    Prompt.ShowMessageBoxError(Messages.CloudStorageFull, this);
                                }
                                return saveResult;
                            }

                            // After a successful upload the document takes the cloud file name and
                            // is marked as cloud, clean and no longer virtual.
                            DatasourceTv.Name = view.CloudFileInfo.FileName;
                            DatasourceTv.DataStorageType = DataStorageType.Cloud;
                            DatasourceTv.IsDirty = false;
                            DatasourceTv.FileArchiveInfo.IsVirtual = false;
                        }

                        return Result.Ok(true);
                    }

                    // When the cloud is unreachable, the user is asked through a check-box prompt
                    // keyed by this name to save locally; declining returns Ok(false).
                    if (!Prompt.ShowMessageBoxCheck("cloudUnavailable_SaveToComputer", ErrorMessages.CloudUnreachable + Environment.NewLine + Messages.FileWantToSaveLocal, Resources.ErrorCaption, true))
                    {
                        return Result.Ok(false);
                    }

                    // Accepting leads to the local save dialog and then falls through to the
                    // computer save below.
                    if (!BrowserHelper.SaveSolrerelFileDialog(this.MdiParent as MainForm, datasource, Text, dialogCaption, out _))
                    {
                        return Result.Ok(false);
                    }

                }
                else if (showSaveDialog && !BrowserHelper.SaveSolrerelFileDialog(this.MdiParent as MainForm, datasource, Text, dialogCaption, out _))
                {
                    return Result.Ok(false);
                }

                // Clearing CloudFileInfo detaches the document from its cloud location, so the
                // checks in later saves treat it as local.
                datasource.DataStorageType = DataStorageType.Computer;
                datasource.CloudFileInfo = null;
                datasource.Save();
                using (new WaitCursor())
                {
                    DatasourceTv.FileArchiveInfo.IsVirtual = false;
                    DatasourceTv.IsDirty = false;
                    this.Text = DatasourceTv.FileArchiveInfo.FileInfo.Name;
                    // Records the full local path in the recent-files list after the title is
                    // updated.
                    SettingsHelper.AddFileToRecentOpened(datasource.FileArchiveInfo.FileInfo.FullName);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged with their stack trace and shown to the user; the finally
                // block still runs the pending cache clear.
                MLogger.Logger.Error("Document can not be saved: " + ex.StackTrace);
                Prompt.ShowMessageBoxError(Messages.SavingError + Environment.NewLine + ex.Message);
                return Result.Fail(ex.Message);
            }
            finally
            {
                if (clearCacheEntryAsync != null)
                {
                    await clearCacheEntryAsync();
                }
            }
            return Result.Ok(true);
        }

        /// <summary>
        /// Base hook for a save-as into a new cloud location; it reports nothing saved.
        /// </summary>
        protected virtual async Task<Result<Boolean>> SaveAsToCloud(Manager.Database.GUIDataHelper.CloudFileInformation cloudFileInfo) {

            return await Task.FromResult(Result.Ok(false));
        }

        protected async Task<Result<Boolean>> SaveToCloud()
        {
            // The overlay is shown over this form without a cancel button; its label is updated
            // with progress during the upload.
            CommonControls.ExtendedControls.OverlayWindowCompositePainterTool overlay = new CommonControls.ExtendedControls.OverlayWindowCompositePainterTool();
            IOverlaySplashScreenHandle overlayHandle = SplashScreenManager.ShowOverlayForm(this, customPainter: overlay.GetOverlayPainterWithoutCancel());

            try
            {
                if (CloudAgent.IsConnected) {

                    // Uploads the local file at FileArchiveInfo into the folder, name and project
                    // key taken from CloudFileInfo, so both must be set before this call.
                    var result = await CloudAgent.Cache.SaveToCloud(this.DatasourceTv.FileArchiveInfo.FileInfo.FullName,   //input file
                                        this.DatasourceTv.CloudFileInfo.FolderName,      //cloud location
                                        this.DatasourceTv.CloudFileInfo.FileName,         //file name
                                        this.DatasourceTv.CloudFileInfo.ProjectKey,       //project key
                                        true, // compare modified date
                                        (current, total) =>
                                        {
                                            // A null total is passed as 0. The label uses one
                                            // decimal, so a percentage of 25 becomes "25.0%".
                                            var percent = MMath.CalculatePercentToDouble(current, total ?? 0);
                                            overlay.OverlayLabel.Text = percent.ToString("0.0") + "%";
                                        }
                                       );

                    if (result.IsFailed)
                    {
                        // Only the first error is passed on, so the caller's HasError checks see
                        // just that one.
                        return Result.Fail(result.Errors.FirstOrDefault());
                    }
                    if (result.IsSuccess)
                    {
                        // A successful upload marks the document clean and cloud-stored and adds
                        // it to the recent cloud files.
                        DatasourceTv.IsDirty = false;
                        DatasourceTv.DataStorageType = DataStorageType.Cloud;
                        SettingsHelper.AddCloudFileToRecentlyOpened(DatasourceTv.CloudFileInfo);
                    }
                    return Result.Ok(true);
                }
                else
                {
                    return Result.Fail(ErrorMessages.CloudUnreachable);
                }
            }
            catch (Exception ex)
            {
                MLogger.WriteError("SaveToCloud -- " + ex.Message, true);
                return Result.Fail(ex.Message);
            }
            finally
            {
                // The overlay is closed on every path, including exceptions.
                DevExpress.XtraSplashScreen.SplashScreenManager.CloseOverlayForm(overlayHandle);
            }

        }


        /// <summary>
        /// Called by SaveDatabase before instruments and users are written to the XML; the base
        /// does nothing.
        /// </summary>
        protected virtual void ReSortXMLElements()
        {
        }

        public virtual void DeleteSelectedNodes()
        {
        }

        protected IEnumerable<XElement> GetObjects(String id)
        {
            // Matches descendants whose attribute named by Id.ToString() equals id; the query is
            // deferred and runs when enumerated.
            return DatasourceTv.XDataSource.XData.Descendants().Where(b => b.Attribute(Id.ToString()).Value == id);
        }


        /// <summary>
        /// The handler is async void, so WinForms reads e.Cancel when the first await yields.
        /// Closing must therefore be cancelled before saving and re-issued afterwards.
        /// </summary>
        private async void Browser_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = false;

            try
            {
                // With no data source, nothing is prompted or disposed.
                if (DatasourceTv == null)
                {
                    return;
                }

                if (DatasourceTv.IsDirty)
                {
                    this.Activate();
                    // Text fills the format placeholder in the modified-file message.
                    DialogResult dr = XtraMessageBox.Show(String.Format(Messages.FileWasModifed + Environment.NewLine + Messages.FileWantToSave, Text), Resources.FileModified, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                    if (dr == DialogResult.Yes)
                    {
                        // Set before the await so the close is held while the save runs; if the
                        // save does not succeed, the form stays open.
                        e.Cancel = true;
                        var save = await SaveDatabase(false, DatasourceTv, SaveToDefaultIfNotSet);

                        // On success the archive is released and the layout saved before the close
                        // is re-issued; IsDirty is now false, so the second pass does not prompt.
                        if (save.Value)
                        {
                            DatasourceTv.IsDirty = false;
                            DatasourceTv.FileArchiveInfo.Dispose();

                            SaveLayout();

                            if (e.CloseReason == CloseReason.UserClosing)
                            {
                                // A user close re-closes this form, while an MDI-parent close
                                // re-closes the parent and so repeats the sequence for every
                                // child.
                                Close();
                            }
                            else if (e.CloseReason == CloseReason.MdiFormClosing)
                            {
                                ParentForm.Close();
                            }

                            return;
                        }

                    }
                    else if (dr == DialogResult.Cancel)
                    {
                        // Cancel keeps the form open and leaves the archive info undisposed.
                        e.Cancel = true;
                    }
                    else if (dr == DialogResult.No)
                    {
                        // No discards the changes, releases the archive and hides the form while
                        // the close goes ahead.
                        DatasourceTv.FileArchiveInfo.Dispose();
                        this.Visible = false;
                    }
                }

                // Skips a second layout save. For example, after the Yes path called SaveLayout
                // and re-closed within one second, this check fails and the layout is not saved
                // again.
                if (DateTime.Now.Subtract(layoutSavedAt).TotalSeconds > 1)
                {
                    SaveLayout();
                }

            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed; the finally block still decides on disposal
                // from e.Cancel.
                MLogger.Logger.Error(ex, "Browser_FormClosing");
                return;
            }
            finally
            {
                // Runs on every exit from the handler; the archive info is released here unless
                // the close was cancelled and the form stays open.
                if (!e.Cancel)
                {
                    DatasourceTv?.FileArchiveInfo?.Dispose();
                }
            }
        }

        private void Browser_FormClosed(Object sender, FormClosedEventArgs e)
        {
           
        }

        /// <summary>
        /// Overrides that do not call the base leave layoutSavedAt unchanged, which changes the
        /// one-second check in the closing handler.
        /// </summary>
        protected virtual void SaveLayout()
        {
            layoutSavedAt = DateTime.Now;
        }

        /// <summary>
        /// A single slot, so at most one cloud upload from this form runs at a time.
        /// </summary>
        private SemaphoreSlim saveToCloudSemaphore = new SemaphoreSlim(1, 1);

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Applies form resources and wires the closing and closed handlers.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Browser));
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "Browser";
            this.FormClosing += new FormClosingEventHandler(this.Browser_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.Browser_FormClosed);
            this.ResumeLayout(false);
        }
    }

}
