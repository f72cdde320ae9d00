/*
 * Opens, imports, creates, merges, saves and edits tree data sets, and shows each one as an MDI
 * child browser of the main ribbon form. Local zip files, cloud downloads and converted .apat
 * exports all become a ListTreeViewData, which AddNewMDIAndOpen or AddNewMDI wraps in a
 * BaseBrowser before setting the current region from its header and showing it. Before a local or
 * cloud file is read, OpenExistingForm looks for a browser already showing the same path or cloud
 * folder and file name and activates that one instead. Ribbon page changes switch side panels and
 * the quick-access toolbar, and they save or commit the list organizer's edits.
 */
using Common;
using CommonControls;
using CommonControls.Forms.WinExplorer;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using IndependentControls;
using Ion.Cloud.Service.Models;
using Ion.Tools.Results;
using Manager.AppUtility;
using Manager.Controls;
using Manager.Controls.Browser;
using Manager.Database.FileSystemItem;
using Manager.Database.GUIDataHelper;
using Manager.Database.Parser;
using Manager.Helpers;
using Manager.Util;
using Manager.WindowsComponents;
using ResourceDealer.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using static Manager.Util.MLogger;
using Constants = Manager.AppUtility.Constants;
using Cursor = System.Windows.Forms.Cursor;
using Cursors = System.Windows.Forms.Cursors;
using Exception = System.Exception;
using FileInfo = System.IO.FileInfo;
using CloudAgent = Manager.Cloud.CloudAgent;
using CloudTools = CommonControls.Cloud.CloudTools;

namespace Manager
{
    public partial class MainForm : RibbonForm
    {
        /// <summary>
        /// Export Pat and EULs from .apat file.
        /// </summary>
        /// <param name="path">Path for apat file.</param>
        /// <returns>True and message if successful. False pus error message if exceptions occured.</returns>
        private async Task<Tuple<bool, string>> OpenAPATExportFile(string path)
        {
            // fileofpat is built before the existence check so that the final not-exists message
            // can still report its full path.
            FileInfo fileofpat = new FileInfo(path);
            FileInfo temp = null;
            // The cursor in effect on entry is kept so that both the success path and the finally
            // block can restore it.
            var current = Cursor.Current;

            if (fileofpat.Exists)
            {
                try
                {
                    Cursor.Current = Cursors.WaitCursor;
                    // The factory is disposable, so the parse and the opening of its result all
                    // happen inside this using block.
                    using (var sdkInterface = new IxvoTro.StructureTranslator.SdkAggregator.SdkLegacyAggregatorFactory())
                    {
                        string sFile = Path.GetTempPath();
                        // The parse output goes to a new file in the system temp folder, named
                        // from a fresh GUID plus the zip extension, so each import gets its own
                        // file name.
                        var tempfile = new FileInfo(Path.Combine(sFile, Guid.NewGuid() + Constants.ZIP_FILE_EXTENSION));
                        temp = tempfile;
                        var wrapper = await sdkInterface.ParseAPatFromFile(fileofpat, tempfile);

                        // A failed parse returns false with the collected reasons followed by the
                        // empty-or-corrupted message, and string.Format puts the file's full path
                        // into that message's placeholder.
                        if (wrapper.IsFailed)
                        {
                            var helper = new Common.ErrorHandlerHelper(wrapper.Reasons);
                            return new Tuple<bool, string>(false, string.Format(helper.ErrorBuilder?.ToString() + Environment.NewLine + Messages.FileIsEmptyOrCorrupted, fileofpat.FullName));
                        }
                        // The predicate accepts every warning, so any warning at all brings up the
                        // OK/Cancel prompt; OK continues the import and Cancel returns false with
                        // the cancel text.
                        if (wrapper.HasWarning(w => true) && !Prompt.ShowMessageBoxOKCancel(new ErrorHandlerHelper(wrapper.Reasons).ErrorBuilder.ToString(), Resources.WarningCaption))
                        {
                            return new Tuple<bool, string>(false, Resources.OperationCanceledByUser);
                        }
                        // The parsed value is turned into a tree data set with the second argument
                        // true, the same call the cloud open paths make.
                        var listVousr = Manager.Database.Parser.SolrerelParser.OpenSolrerel(wrapper.Value, true);
                        // The region comes from the profile of the first instrument in the parsed
                        // data. Index 0 needs at least one region. Any exception here reaches the
                        // catch below and is reported to the user as an empty or corrupted file.
                        listVousr.Header.DatabaseRegion = InterLayer.InterLayer.IntLayer.InstrumentProfiles.GetByCode(listVousr.Instruments.FirstOrDefault()?.ProfilCode).InRegions[0];
                        // The document name is the source file name without its extension, passed
                        // through RemoveSpecialCharacters.
                        listVousr.Name = MString.RemoveSpecialCharacters(MFile.NameWithouExtension(fileofpat));
                        // Marked virtual because the data comes from a converted export and not
                        // from a zip file opened in place.
                        listVousr.FileArchiveInfo.IsVirtual = true;
                        // openExistingForm is false, so no open browser is searched for a matching
                        // path before the new view is created.
                        AddNewMDIAndOpen(listVousr, false);
                        // IsDirty is set after the browser is added, so the imported data counts
                        // as changed from the start.
                        listVousr.IsDirty = true;
                    }

                    Cursor.Current = current;
                    return new Tuple<bool, string>(true, "");
                }
                catch (Exception ex2)
                {
                    WriteError("Error opening pat file", ex2);
                    return new Tuple<bool, string>(false, string.Format(Messages.FileIsEmptyOrCorrupted, fileofpat.FullName));
                }
                finally
                {
                    // PleaseWait.Hide runs on every exit from the try, including the failed-parse
                    // and cancel returns.
                    PleaseWait.Hide();
                    Cursor.Current = current;
                }
            }

            // Reached only when the path does not exist on disk.
            return new Tuple<bool, string>(false, string.Format(Messages.FileNotExists, fileofpat.FullName));
        }

        private void btnImportStructure_ItemClick(object sender, ItemClickEventArgs e)
        {
            OpenEUL();
        }

        private async void btnImportFromPATLink_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Both import buttons call the same ImportFromEUL and differ only in the opener
            // delegate and the file extension they pass.
            await ImportFromEUL(OpenPATLinkExportFile, Constants.PATLINK_EXPORT_FILE_EXTENSION);
        }

        private async void btnImportAPAT_ItemClick(object sender, ItemClickEventArgs e)
        {        
            await ImportFromEUL(OpenAPATExportFile, Constants.APAT_EXPORT_FILE_EXTENSION);
        }

        private async void iOpen_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // The local dialog is used when the dealer settings do not support cloud for the
                // current region or when cloud is not the default save location; the cloud dialog
                // opens only when both hold.
                if (!dealerSpecificProperties.IsCloudSupporting(Constants.CurrentRegion) || ApplicationSettings.ApplicationSettingsPoco.CloudAsDefaultSaveLocation == false)
                {
                    OpenDatabase();
                    return;
                }
                await OpenCloudDatabase();
            }
            catch (Exception x)
            {
                // Exceptions from either open path are only logged, with no message to the user.
                MLogger.Logger.Error(x, "iOpen_ItemClick");
            }
        }

        /// <summary>
        /// Lets the user pick a local data file and opens it.
        /// </summary>
        public void OpenDatabase()
        {
            // dialogResult and fileName are copied out so that the dialog is disposed before the
            // chosen file is parsed.
            DialogResult dialogResult = DialogResult.None;
            var fileName = "";
            try
            {
                using (var file = new XtraOpenFileDialog())
                {
                    file.DefaultExt = Constants.ZIP_FILE_EXTENSION;
                    // {0} appears twice, so an extension E gives a filter of the form "DataFiles
                    // label (*E)|*E".
                    file.Filter = string.Format(Manager.Properties.Resources.DataFiles + " (*{0})|*{0}", Constants.ZIP_FILE_EXTENSION);
                    file.Title = Resources.Open;
                    file.InitialDirectory = CommonData.GetDefaultFolder();
                    dialogResult = file.ShowDialog();
                    fileName = file.FileName;
                }

                if (dialogResult == DialogResult.OK)
                {
                    OpenDatabase(fileName);
                }
            }
            catch (Exception x)
            {
                // The error box is shown through Invoke so it runs on the form's thread, and the
                // exception is logged afterwards.
                this.Invoke(new Action(() =>
                {
                    Prompt.ShowMessageBoxError(Messages.ParsingFileError, null);
                }));
                 MLogger.WriteError("Can not open file -- ", x);
            }
        }

        public async Task OpenCloudDatabase()
        {
            try
            {
                // Any default wait form that is still open is closed first, so ShowForm starts
                // with none shown.
                if (SplashScreenManager.Default != null)
                {
                    SplashScreenManager.CloseDefaultWaitForm();
                }
                SplashScreenManager.ShowForm(typeof(WaitFormAutoWidth));
                SplashScreenManager.Default.SetWaitFormCaption(Resources.PleaseWait);
                SplashScreenManager.Default.SetWaitFormDescription(Messages.ConnectionToCloud);
                // The ribbon stays disabled for the whole operation, and the finally block
                // re-enables it on every exit, including the early returns.
                ribbonControl.Enabled = false;
                // A status other than OK is turned into localized text through the Messages
                // resource manager, shown as an error, and ends the method.
                var connectivityStatus = CloudTools.CheckIfAvailable();
                if (connectivityStatus != CloudTools.CloudConnectivityStatus.OK)
                {
                    Prompt.ShowMessageBoxError(Util.EnumToHumanReadableConverter.StringFor(connectivityStatus, Messages.ResourceManager), null);
                    return;
                }
                // The dialog is created with the .solrerel extension, and only an OK result
                // continues.
                CloudOpenDialog cf = new CloudOpenDialog(".solrerel");

                if (cf.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // On success, Value.Item1 is a local file path that is parsed below, and Item2
                // goes into CloudFileInformation; a failed result ends the method without a
                // message here.
                var result = await new CommonControls.Helper.CloudCommunication().OpenSelectedCloudFile(cf.FocusedCloudFile, this);

                if (result.IsFailed)
                {
                    return;
                }

                using (new WaitCursor())
                {
                    FileInfo temp = new FileInfo(result.Value.Item1);
                    ListTreeViewData r = SolrerelParser.OpenSolrerel(temp, true);
                    r.Name = temp.Name;
                    // Cloud documents are marked not virtual and not dirty, and they are added to
                    // the recent cloud list before the browser is created.
                    r.DataStorageType = DataStorageType.Cloud;
                    r.CloudFileInfo = new CloudFileInformation(result.Value.Item2, cf.FocusedCloudFile.ProjectName);
                    r.IsDirty = false;
                    r.FileArchiveInfo.IsVirtual = false;
                    SettingsHelper.AddCloudFileToRecentlyOpened(r.CloudFileInfo);
                    // AddNewMDI is called instead of AddNewMDIAndOpen, so the local-path duplicate
                    // check, the IsBroken close and the Explorer panel step do not run here.
                    AddNewMDI(r);
                }
            }
            catch (Exception x)
            {
                MLogger.WriteError(x.Message);
                if (SplashScreenManager.Default != null)
                {
                    SplashScreenManager.CloseDefaultWaitForm();
                }
                // The lost-connection message appears only when the agent reports it is
                // disconnected; other failures are only logged.
                if (CloudAgent.IsConnected == false)
                {
                    Prompt.ShowMessageBoxError(Messages.ConnectionCloudLost, null);
                }
            }
            finally
            {
                ribbonControl.Enabled = true;
                if (SplashScreenManager.Default != null)
                {
                    SplashScreenManager.CloseDefaultWaitForm();
                }
            }
        }

        /// <summary>
        /// Opens file depending on the input.
        /// </summary>
        /// <param name="path">Input path.</param>
        /// <param name="isVirtual">Sets opened file to isVirtual.</param>
        public void OpenDatabase(string path, bool isVirtual = false)
        {
            FileInfo fInfo = new FileInfo(path);

            // A missing file shows a warning and returns before the cursor is changed.
            if (!fInfo.Exists)
            {
                MessageBox.Show(string.Format(Messages.FileNotExists, fInfo.FullName), Resources.WarningCaption
                    , MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return;
            }
            var current = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            // String Equals compares the given path with each browser's FullName ordinally and
            // case-sensitively; on a match that browser is activated and the file is not read
            // again.
            var exsistingBrowser = OpenExistingForm(path);
            if (exsistingBrowser != null)
            {
                return;
            }
            // The file goes into the recent list before parsing, so it is listed even if the parse
            // below fails.
            SettingsHelper.AddFileToRecentOpened(path);
            try
            {
                ListTreeViewData listTvDS;
                using (var zipFileInfo = new ZipFileInfo(new FileInfo(path)))
                {
                    // A zip whose layout fails CheckFileStructure shows the structure error and
                    // returns without building a data set.
                    if (!zipFileInfo.CheckFileStructure())
                    {
                        Prompt.ShowMessageBoxError(ErrorMessages.FileStructureIncorrectness);
                        zipFileInfo.Dispose();
                        return;
                    }
                    zipFileInfo.IsVirtual = isVirtual;
                    // The data set is built while the zip wrapper is still inside its using block.
                    listTvDS = new ListTreeViewData(zipFileInfo);
                }
                listTvDS.DataStorageType = DataStorageType.Local;
                // If the instrument ids are flagged as broken (Item1 true), the document opens
                // already marked dirty.
                listTvDS.IsDirty = listTvDS.IsInstrumentIdsBroken.Item1;
                // The formula conversion runs on the data set before any browser is created for
                // it.
                SolrerelParser.DoConvertFileUsingFormuls(listTvDS);
                AddNewMDIAndOpen(listTvDS);
                Cursor.Current = current;
                // With Constants.Nadstandard set, the loaded XML is validated after the document
                // is shown; on failure, the validator's error text and the full document XML are
                // written to a new folder.
                if (Constants.Nadstandard)
                {
                    using var validator = new global::IOUtils.XmlValidator(listTvDS.XDataSource.XDoc);
                    if (!validator.ValidateXML())
                    {
                        // The folder name joins the document name and the current time formatted
                        // by the current culture, then removes characters that are not allowed in
                        // file names, so each failed validation gets its own folder.
                        string fold = MString.PrepareForFileSystemRemoveSpecialCharacters(listTvDS.Name + "_" + DateTime.Now.ToString());

                        MFile.CreateDirectoryWithFullAccess($@"\\fileserver.example\Public\Razvoj\MESM\XsdError\{fold}");
                        File.WriteAllText($@"\\fileserver.example\Public\Razvoj\MESM\XsdError\{fold}\{fold}.txt", validator.Error.ToString());
                        File.WriteAllText($@"\\fileserver.example\Public\Razvoj\MESM\XsdError\{fold}\{listTvDS.Name}", listTvDS.XDataSource.XDoc.ToString());
                    }
                }
            }
            catch (Exception x)
            {
                // Any failure in parsing, showing or validating is traced and reported as an empty
                // or corrupted file.
                WriteTrace("Open Database" + x.Message);
                Prompt.ShowMessageBoxError(Messages.FileIsEmptyOrCorrupted);
            }
        }

        public async Task OpenDatabase(ICloudFileInfo file)
        {
            // The duplicate check by folder and file name runs first, so an already open document
            // needs no network call.
            if (OpenExistingForm(file))
            {
                return;
            }
            var connectivityStatus = CloudTools.CheckIfAvailable();
            if (connectivityStatus != CloudTools.CloudConnectivityStatus.OK)
            {
                Prompt.ShowMessageBoxError(Util.EnumToHumanReadableConverter.StringFor(connectivityStatus, Messages.ResourceManager), null);
                return;
            }
            // Content metadata is fetched before the download; on failure the error messages are
            // joined with "; " into one log line (errors A and B log "A; B") and the user sees
            // nothing.
            var meta = await file.GetContentInfo();
            if (meta.IsFailed)
            {
                WriteError("Failed to open file.");
                WriteError(String.Join("; ", meta.Errors.Select(a => a.Message)));
                return;
            }
            // The metadata value is cast to IonFile and wrapped with the project name. It is then
            // downloaded as in OpenCloudDatabase, but with no wait form and no try/catch, so
            // exceptions reach the caller.
            var result = await new CommonControls.Helper.CloudCommunication().OpenSelectedCloudFile(new CloudFileItem((IonFile)meta.Value, file.ProjectName), this);

            if (result.IsFailed)
            {
                return;
            }

            using (new WaitCursor())
            {
                FileInfo temp = new FileInfo(result.Value.Item1);
                ListTreeViewData listVousr = SolrerelParser.OpenSolrerel(temp, true);
                listVousr.Name = temp.Name;
                listVousr.DataStorageType = DataStorageType.Cloud;
                listVousr.CloudFileInfo = new CloudFileInformation(result.Value.Item2, file.ProjectName);
                listVousr.IsDirty = false;
                listVousr.FileArchiveInfo.IsVirtual = false;
                SettingsHelper.AddCloudFileToRecentlyOpened(listVousr.CloudFileInfo);
                AddNewMDI(listVousr);
            }

        }
        
        private BaseBrowser OpenExistingForm(string path)
        {
            // Only BaseBrowser children are scanned, and the first one whose archive FullName
            // equals path is activated with the Explorer panel expanded and returned; null means
            // no match.
            foreach (BaseBrowser existingForm in MdiChildren.OfType<BaseBrowser>()) //Prevents file from opening again
            {
                try
                {
                    // A child whose data set, archive info or FileInfo is null throws here, and
                    // the catch logs it and moves on to the next child. A null path never matches,
                    // because Equals(null) is false.
                    if (existingForm.DatasourceTv.FileArchiveInfo.FileInfo.FullName.Equals(path))
                    {
                        existingForm.Activate();
                        ShowPanel("Explorer", explorerExpand: true);
                        return existingForm;
                    }
                }
                catch { WriteError("Can not open database"); }
            }
            return null;
        }

        private bool OpenExistingForm(ICloudFileInfo fileInfo)
        {
            // Children without cloud info are filtered out, then Path.Combine(folder, file) is
            // compared ordinally, so names that differ only in case do not match.
            BaseBrowser existingForm = MdiChildren.OfType<BaseBrowser>().Where(a => a.DatasourceTv?.CloudFileInfo is not null).FirstOrDefault(a => string.CompareOrdinal(Path.Combine(fileInfo.FolderName, fileInfo.FileName), Path.Combine(a.DatasourceTv.CloudFileInfo.FolderName, a.DatasourceTv.CloudFileInfo.FileName)) == 0); //Prevents file from opening again
            if (existingForm != null)
            {
                existingForm.Activate();
                ShowPanel("Explorer", explorerExpand: true);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Handles new data base event. Adds new mdi and opens a workspace.
        /// </summary>
        private void iNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            CreateNewDatabase();
        }

        public void CreateNewDatabase()
        {
            ListTreeViewData nDatasourceTv = DatasourceHelper.NewDatasource(true);
            // New data sets go through AddNewMDIAndOpen, so the Explorer panel is expanded as it
            // is for opened files.
            AddNewMDIAndOpen(nDatasourceTv);
        }

        public BaseBrowser AddNewMDIAndOpen(ListTreeViewData dsTV, bool openExistingForm = true)
        {
            try
            {
                if (openExistingForm)
                {
                    // The archive path is looked up with null propagation, so a data set without
                    // archive info passes null, which matches no browser.
                    var existingForm = OpenExistingForm(dsTV.FileArchiveInfo?.FileInfo?.FullName);
                    if (existingForm != null)
                    {
                        return existingForm;
                    }
                }

                var hybridView = AddNewMDI(dsTV);

                if (hybridView == null)
                {
                    return null;
                }

                // A browser that reports IsBroken after creation is closed and null is returned,
                // so callers do not receive a broken view.
                if (hybridView.IsBroken)
                {
                    hybridView.Close();
                    return null;
                }

                ShowPanel("Explorer", explorerExpand: true);
                return hybridView;
            }
            catch (Exception ex)
            {
                // Any exception is logged and turned into an info message, and the caller gets
                // null as with the other failures.
                WriteError("Error ocurred", ex);
                Prompt.ShowMessageBoxInfo(Messages.OperationCanNotComplete);
                return null;
            }
        }

        private BaseBrowser AddNewMDI(ListTreeViewData dsTV)
        {

            BaseBrowser hybridView = null;

            // Off the UI thread, the method re-runs itself through Invoke and returns the browser
            // that the lambda captured; Invoke blocks until that call finishes, so the value is
            // set before the return.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => { hybridView = AddNewMDI(dsTV); }));
                return hybridView;
            }
            try
            {
                // GetTableControl builds the browser for the data set, and a null result means no
                // view can be shown.
                hybridView = MyControlHelper.GetTableControl(dsTV);

                if (hybridView == null)
                {
                    return null;
                }
                if (dsTV.FileArchiveInfo.IsVirtual)
                {
                    hybridView.Text = dsTV.Name;
                }
                else
                {
                    hybridView.Text = dsTV.Name;
                }
            }
            catch (Exception e)
            {
                // CloseView checks for null, so it can be called even when GetTableControl itself
                // threw.
                CloseView(hybridView);
                WriteError("Can not add document! ", e);
                return null;
            }

            //Setup of new MdiChild
            if (hybridView.DatasourceTv == null)
            {
                CloseView(hybridView);
            }
            else if (hybridView.DatasourceTv != null)
            {
                try
                {
                    // The global current region is switched to this document's header region
                    // before the child is attached and shown.
                    Constants.SetCurrentRegion(hybridView.DatasourceTv.Header.DatabaseRegion);
                    // Setting MdiParent before Show makes the browser open as a child window of
                    // this form.
                    hybridView.MdiParent = this;
                    hybridView.Show();
                }
                catch (Exception exception)
                {
                    WriteTrace(exception.Message);
                    CloseView(hybridView);
                    return null;
                }
            }


            return hybridView;
        }

        private void CloseView(BaseBrowser hybridView)
        {
            if (hybridView != null)
            {
                // Close is followed by Dispose, so the view's resources are released even if
                // closing leaves the form allocated.
                hybridView.Close();
                hybridView.Dispose();
            }
        }

        private bool AddNewMDI(string page)
        {
            try
            {
                // Only the "Welcome" page is supported, and any other value returns false.
                if (page == "Welcome")
                {
                    // An existing child tagged "Welcome" is activated instead of a second welcome
                    // page being created.
                    foreach (var child in MdiChildren)
                    {
                        try
                        {
                            // An untagged child has a null Tag, and the empty catch skips it so
                            // the scan continues.
                            if (child.Tag.Equals("Welcome"))
                            {
                                child.Activate();
                                ShowPanel("Explorer", false, false);
                                return true;
                            }
                        }
                        catch { }
                    }

                    mainPanelControl.Visible = true;
                    var welcomePage = new WelcomePage {Text = Resources.HomeCaption, Tag = "Welcome", MdiParent = this};
                    welcomePage.Show();
                    welcomePage.Activate();
                    ShowPanel("Explorer", false, false);
                    return true;
                }
                return false;
            }
            catch (Exception x)
            {
                WriteError("Add new mdi error", x);
                return false;
            }
        }

        private async Task<Result<bool>> Save()
        {
            try
            {
                (ActiveMdiChild as BaseBrowser)?.GetTreeList().Focus();
                Focus();
                // Returns the active browser's own save result; an exception is logged with its
                // stack trace and turned into a failed Result that carries its message.
                return await (ActiveMdiChild as BaseBrowser)?.SaveDatabase();
            }
            catch (Exception x)
            {
                WriteError("error on saving database -- " + x.StackTrace);
                return Result.Fail(x.Message);
            }
        }

        private void iExit_ItemClick(object sender, ItemClickEventArgs e)
        {
            Close();
        }

        private void btnCalendar_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The clicked item's Tag names the panel to show, so every item wired to this handler
            // must have a Tag.
            ShowPanel(e.Item.Tag.ToString(), true, false);
        }

        private void ribbonControl_SelectedPageChanging(object sender, RibbonPageChangingEventArgs e)
        {
            try
            {
                // This runs in the changing event, so SelectedPage is still the page being left,
                // and leaving "Lists Organizer" saves its lists.
                var page = (sender as RibbonControl)?.SelectedPage?.Tag as string;

                if (string.IsNullOrEmpty(page))
                {
                    return;
                }
                if (page.Equals("Lists Organizer"))
                {
                    listOrganizer1.SaveLists();
                }
            }
            catch (Exception x)
            {
                WriteError("Error on SelectedPageChanged-->", x);
            }
        }

        private void RibbonCntrl_SelectedPageChanged(object sender, EventArgs e)
        {
            // Layout is suspended during the switch and resumed with a refresh in finally, also
            // after the early return for an untagged page.
            SuspendLayout();

            try
            {
                var page = (sender as RibbonControl)?.SelectedPage.Tag as string;

                if (string.IsNullOrEmpty(page))
                {
                    return;
                }
                // Home, Structure and View focus the active tree, show the page's panel with
                // false, show the toolbar and commit organizer changes. Lists Organizer hides the
                // toolbar, Debug and Settings show no panel, and every other tag shows its panel
                // with true.
                if (page.Equals("Home") || page.Equals("Structure") || page.Equals("View"))
                {
                    (ActiveMdiChild as BaseBrowser)?.GetTreeList()?.Focus();
                    ShowPanel(page, false);
                    EnableUpperStaticBar(true);
                    listOrganizer1.CommitChanges();
                }
                else if (page.Equals("Lists Organizer"))
                {
                    (ActiveMdiChild as BaseBrowser)?.Focus();
                    EnableUpperStaticBar(false);
                    ShowPanel(page, true);
                }
                else if (!page.Equals("Debug") && !page.Equals("Settings"))
                {
                    ShowPanel(page, true);
                }
            }
            catch (Exception x)
            {
                WriteError("Error on SelectedPageChanged-->", x);
            }
            finally
            {
                ResumeLayout();
                Refresh();
            }
        }

        private void EnableUpperStaticBar(bool enable)
        {
            // Every item link on the quick-access toolbar gets the same visibility.
            foreach (BarItemLink item in ribbonControl.Toolbar.ItemLinks)
            {
                item.Visible = enable;
            }
        }

        private void bbiSettings_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The Welcome page is opened and the Home ribbon page selected before the modal
            // settings dialog runs.
            AddNewMDI("Welcome");
            ribbonControl.SelectedPage = homeRibbonPage;

            using (var settings = new SettingsForm())
            {
                settings.ShowDialog();
            }

            // After the dialog closes, the list organizer is reloaded and the child-activation
            // handler runs again with null arguments.
            listOrganizer1.ListOrganizer_Load(null, null);
            MainForm_MdiChildActivate(null, null);
            if (dealerSpecificProperties.IsCloudSupporting(Constants.CurrentRegion))
            {
                EvaluateCloudStatus();    // This way we will make sure cloud button's status is relevant to the status of logged user
            }
        }

        private void ApplyResources(System.ComponentModel.ComponentResourceManager resources, System.Windows.Forms.Control.ControlCollection ctls)
        {
            foreach (System.Windows.Forms.Control ctl in ctls)
            {
                // Resources are looked up by each control's Name, and the method recurses into
                // child controls, so nested controls are covered at every depth.
                resources.ApplyResources(ctl, ctl.Name);
                ApplyResources(resources, ctl.Controls);
            }
        }

        private void bbiErase_ItemClick(object sender, ItemClickEventArgs e)
        {
            XtraMessageBox.AllowCustomLookAndFeel = true;

            if (XtraMessageBox.Show(Messages.DataResetToDefault, Resources.WarningCaption, MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                try
                {
                    // A failure to show the wait form is ignored so that the erase still runs.
                    SplashScreenManager.ShowDefaultWaitForm(Resources.PleaseWait, Resources.Working);
                }
                catch { }

                try
                {
                    listOrganizer1.EraseSelectedList();
                }
                finally
                {
                    // The wait form is closed in finally only if one exists and is visible, even
                    // when the erase throws.
                    if (SplashScreenManager.Default != null && SplashScreenManager.Default.IsSplashFormVisible)
                    {
                        SplashScreenManager.CloseDefaultWaitForm();
                    }
                }
            }
        }

        private void btnDeleteItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            listOrganizer1.ClearSelected();
        }

        private void btnCustomListDownload_ItemClick(object sender, ItemClickEventArgs e)
        {
            listOrganizer1.DownloadCustomLists();
        }

        private void btnCustomListUpload_ItemClick(object sender, ItemClickEventArgs e)
        {
            listOrganizer1.UploadCustomLists();
        }

        public void ShowRibbonButton(string button, BarItemVisibility visibility)
        {
            // Only the first BarButtonItem with the given name is changed, and items of other
            // types are skipped.
            foreach (var control in Ribbon.Items)
            {
                if (control is BarButtonItem && ((BarButtonItem)control)?.Name == button)
                {
                    var item = (BarButtonItem)control;
                    item.Visibility = visibility;
                    break;
                }
            }
        }

        public void EvaluateRibbonCommands()
        {
            ShowHideButtons();
        }

        private void btnMerge_ItemClick(object sender, ItemClickEventArgs e)
        {
            using (MergeFilesForm merge = new MergeFilesForm { })
            {
                if (merge.ShowDialog() == DialogResult.Cancel)
                {
                    return;
                }

                merge.MergedTVD.FileArchiveInfo.IsVirtual = true;
                merge.MergedTVD.IsDirty = true;

                // The merged data is opened only when the form reports success and holds a data
                // set; it is marked virtual and dirty first, like the .apat import.
                if (merge.MergeSucceded && merge.MergedTVD != null)
                {
                    AddNewMDIAndOpen(merge.MergedTVD);
                }
            }
        }

        /// <summary>
        /// Cut and Copy both call SetCopiedNode on the active browser, with true for Cut and false
        /// for Copy.
        /// </summary>
        private void bbiCut_ItemClick(object sender, ItemClickEventArgs e)
        {
            (ActiveMdiChild as BaseBrowser).SetCopiedNode(true);
        }

        private void bbiPaste_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Paste passes true to PasteCopiedNode and Paste As Same passes false, and both run
            // under a wait cursor.
            using (new WaitCursor())
            {
                (ActiveMdiChild as BaseBrowser).PasteCopiedNode(true);
            }
        }

        private void btnPasteAsSame_ItemClick(object sender, ItemClickEventArgs e)
        {
            using (new WaitCursor())
            {
                (ActiveMdiChild as BaseBrowser).PasteCopiedNode(false);
            }
        }

        private void bbiCopy_ItemClick(object sender, ItemClickEventArgs e)
        {
            (ActiveMdiChild as BaseBrowser).SetCopiedNode(false);
        }

        private void deleteBarButtonItem1_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Delete is the only edit command here wrapped in a try, and its exceptions are logged
            // without a message to the user.
            try
            {
                (ActiveMdiChild as BaseBrowser).DeleteSelectedNodes();
            }
            catch (Exception x)
            {
                WriteError("Error on Delete Selected Nodes", x);
            }
        }
    }
}
