/*
 * Ribbon and menu handlers for the main window: downloading and reading instrument data,
 * connecting, editing report templates, opening help, autotests, the scheduler and the
 * measurements organizer, arranging tabbed documents, and exporting to Excel. The download flow
 * builds a DownloadSequence, runs it in a modal CommunicationDialog, opens a new MDI browser when
 * new data arrives, refreshes the active browser and then offers a firmware update. Document add
 * and close events call AllowViewButtons, which enables the layout buttons by document count.
 * Excel export picks an exporter with GetLastUsedExport, checks licences, then asks for a path,
 * and dialog_FileOk checks the file extension.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Common;
using CommonControls.Helper;
using CommonControls.Medical;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using IndependentControls;
using Manager.AppUtility;
using static Manager.AppUtility.ApplicationSettings;
using Manager.Autotests;
using Manager.Communication;
using Manager.Controls;
using Manager.Controls.Browser;
using Manager.Database.GUIDataHelper;
using Manager.Database.Interfaces;
using Manager.DevHelper;
using Manager.DevHelper.Helper;
using Manager.Forms;
using Manager.Helpers;
using Manager.Main.Communication;
using Manager.Main.Updating;
using Manager.ReportWizard;
using Manager.Util;
using Manager.Util.Exceptions;
using Manager.WindowsComponents;
using IxvoTro.BaseStructures;
using IxvoTro.StructureTranslator.Models;
using Reports;
using Reports.Interfaces;
using WData;
using WData.Exceptions;

namespace Manager
{
    public partial class MainForm : RibbonForm
    {
        /// <summary>
        /// Static, so any subscriber hears it from any MainForm; it is raised only after horizontal
        /// tiling has finished inside the documentManager1 update block.
        /// </summary>
        public static event EventHandler VerticalResize;

        private void downloadBtn_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Kept outside the Invoke so it can be unsubscribed after the dialog closes; it stays
            // null when no browser is active.
            EventHandler afterTreeListMerged = null;
            try
            {
                // The parameterless sequence is used when the active child is not a BaseBrowser,
                // so downloaded data then has no existing tree to merge into.
                var sequence = new DownloadSequence();
                if (ActiveMdiChild is BaseBrowser baseBrowser)
                {
                    sequence = new DownloadSequence(baseBrowser.DatasourceTv);
                    // Runs after the sequence merges downloaded data into the browser's tree: it
                    // checks for corrupt bin files and re-initialises statuses so the tree shows
                    // the merged data.
                    afterTreeListMerged = new EventHandler((_, _) =>
                    {
                        CorruptBinFilesChecker.CheckAndSendToSupportYesNo(baseBrowser, null);                        
                        var tree = baseBrowser.GetTreeList();
                        if (tree != null)
                        {
                            tree.InitializeStatuses();
                            tree.OnDataSourceChanged();
                        }
                    });
                    sequence.AfterTreeListDataMerged += afterTreeListMerged;
                }
                // Invoke on the form's own thread runs the delegate directly, so the dialog, the
                // new view and the unsubscription all finish before the refresh below runs.
                Invoke(new Action(() =>
                {
                    using (CommunicationDialog comDialog = new CommunicationDialog(sequence))
                    {
                        comDialog.ShowDialog();
                        BaseBrowser hybridView = null;
                        // A new MDI view opens only when the sequence produced a non-empty tree
                        // flagged as new data; a cancelled or empty download leaves the windows
                        // unchanged.
                        if (sequence.DatasourceTV != null && sequence.DatasourceTV.Count > 0 && sequence.IsNewData)
                        {
                            using (new WaitCursor())
                            {
                                Invoke(new Action(() =>
                                {
                                    hybridView = AddNewMDI(sequence.DatasourceTV);
                                    hybridView.DatasourceTv = sequence.DatasourceTV;
                                    hybridView.Text = sequence.DatasourceTV.Name;
                                    hybridView.MdiParent = this;
                                    // Marked dirty because the downloaded tree has not yet been
                                    // saved to a database.
                                    hybridView.DatasourceTv.IsDirty = true;
                                    hybridView.Show();
                                    // The app-wide current region follows the region stored in the
                                    // downloaded data's header, which later licence checks read.
                                    Constants.SetCurrentRegion(hybridView.DatasourceTv.Header.DatabaseRegion);
                                    ShowPanel("Explorer", false, true);
                                }));
                            }                            
                        }
                    }
                    // Removing the handler here stops the lambda from keeping a reference to the
                    // browser through the sequence.
                    if (afterTreeListMerged != null)
                    {
                        sequence.AfterTreeListDataMerged -= afterTreeListMerged;
                        afterTreeListMerged = null;
                    }

                }));

                // ActiveMdiChild is read again, so the browser refreshed here is whichever child
                // is active after the dialog, not necessarily the browser bound to the sequence.
                if (this.ActiveMdiChild != null)
                {
                    if (this.ActiveMdiChild is BaseBrowser activeBrowser)
                    {
                        activeBrowser.ReloadFocusedNode();
                        MyTreeList activeTree = activeBrowser.GetTreeList();
                        activeTree?.InitializeStatuses();
                        activeTree?.Refresh();
                        activeBrowser.Refresh();
                    }
                }
                Invoke(new Action(() =>
                {
                    // FoundUpdate is set by the sequence during the download; the alert pairs it
                    // with the instrument data that was read.
                    if (sequence.FoundUpdate != null)
                        this.fwUpdateAlertControl1.Show(this, new FwUpdateInfo(sequence.InstrumentData, sequence.FoundUpdate));
                }));
            }
            catch (Exception x)
            {
                // Errors are only logged; the user sees no message from this handler.
                MLogger.Logger.Error(x, "Error while downloading data");
            }
        }

        private void BtnConnect_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                using (ConnectForm connectForm = new ConnectForm() { ShowProjects = true })
                {
                    // Whenever the dialog reports a StructureInstrument as the current model, the
                    // main window's instrument filter follows it while the dialog is still open.
                    connectForm.ModelChanged += (_, args) =>
                    {
                        if (args?.Data is StructureInstrument inst)
                        {
                            ApplyInstrumentFilter(inst);
                        }
                    };
                    // Callbacks the connect dialog can call; each returns 0, and the value is
                    // expected to be a file path for the autotest form.
                    connectForm.OpenAutotestForm = value => {
                        AutotestFormContainer.OpenFile(value as string, DataStorageType.File, null);
                        return 0;
                    };
                    connectForm.OpenMainForm = list => {
                        var control = MyControlHelper.GetTableControl(list as ListTreeViewData);
                        control.DatasourceTv = list as ListTreeViewData;
                        control.Text = (list as ListTreeViewData)?.Name;
                        // The table view is parented to the application shell, not to this form
                        // directly.
                        control.MdiParent = Program.MyApp.Shell;
                        control.Show();
                        return 0;
                    };
                    connectForm.ShowDialog();
                    // The firmware alert is shown only after the dialog has closed, using the
                    // update info it collected.
                    if(connectForm.FwUpdateInfo!= null)
                        this.fwUpdateAlertControl1.Show(this, connectForm.FwUpdateInfo);
                }
            }
            catch (Exception bException)
            {
                Prompt.ShowMessageBoxError(bException.Message);
            }
        }

        private void OnBtnGetInstrumentInfoItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {

                // The sequence reads identity data from the instrument; its state after the dialog
                // tells whether that read completed.
                var seq = new ReadInstrumentDataSequence(ResourceDealer.Properties.Resources.ReadInstrumentInfo);
                using (var comDialog = new CommunicationDialog(seq))
                {
                    comDialog.ShowDialog(); // show progressbar for reading instrument info

                    // Any state other than FinishedOK, such as a cancel or a failure, skips both
                    // the filter and the info window.
                    if (seq.SequenceState == StepState.FinishedOK)
                    {
                        StructureInstrument inst = seq.InstrumentData;

                        ApplyInstrumentFilter(inst);

                        // show an instrument info window
                        using (var instrumentInfo = new InstrumentInfoForm(inst))
                        {
                            instrumentInfo.ShowDialog();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MLogger.Logger.Error(ex, "Error getting instrument info or updating firmware!");
            }
        }

        private void bbiTemplateEditor_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Focus moves to the clicked link before the file dialog opens.
            e.Link.Focus();

            String templateName = "";

            using (XtraOpenFileDialog ofd = new XtraOpenFileDialog())
            {
                ofd.DefaultExt = ".rtmpl";
                ofd.Filter = "Report Template files (*.rtmpl)|*.rtmpl";
                ofd.Multiselect = false;
                ofd.InitialDirectory = CommonData.GetDefaultFolder();
                // Cancel leaves the method before any report work is done.
                if (ofd.ShowDialog() == DialogResult.Cancel) return;
                templateName = ofd.FileName;
            }

            try
            {
                WData.WizardData wizardData = null;
                IReportPlugin currentPlugin = null;
                // Checking, loading and plugin lookup run under a wait cursor; the wizard form is
                // then shown modeless, so this handler returns while it stays open.
                using (new WaitCursor())
                {
                    Checker.ReportChecking(templateName);

                    wizardData = new WData.WizardData(new FileInfo(templateName)) { IsTemplateEdit = true };

                    ReportPluginManager reportPluginManager = new ReportPluginManager();
                    // The report plugin is chosen from the loaded template's header.
                    currentPlugin = reportPluginManager.GetReportPlugin(wizardData.Header);
                }

                var form = new ReportWizardForm(new ReportInfoHolder(wizardData, currentPlugin, true));
                form.Show();
            }
            catch (WizardDataException wex)
            {
                // WizardDataException carries a message meant for the user, so it is shown as is;
                // other exceptions get a generic message and are logged.
                BeginInvoke(new Action(() =>
                {
                    Prompt.ShowMessageBoxError(wex.Message);
                }));
            }
            catch (Exception ex)
            {
                BeginInvoke(new Action(() =>
                {
                    Prompt.ShowMessageBoxError(ResourceDealer.Properties.Messages.CreateTemplateError);
                }));
                MLogger.WriteError("Error on creatin reoport from template", ex, true);
            }
        }

        private void btnGetSerializedData_ItemClick(object sender, ItemClickEventArgs e)
        {
        }

        private void iHelp_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // For a culture such as de-DE this gives "de", so Help_de.pdf is looked for first.
                var curCultureCode = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
                const string localHelpFile = "Help";

                // Fallback order: Help_{language}.pdf, then Help_en.pdf, then Help.pdf, then the
                // first file of any kind in the Help folder, and finally a "not found" message
                // naming the language-specific file.
                if (new FileInfo(Path.Combine(Application.StartupPath, localHelpFile, $"Help_{curCultureCode}.pdf")).Exists)
                    MFile.OpenWithItsProgram(Path.Combine(Application.StartupPath, localHelpFile, $"Help_{curCultureCode}.pdf"));
                else if(new FileInfo(Path.Combine(Application.StartupPath, localHelpFile, "Help_en.pdf")).Exists)
                    MFile.OpenWithItsProgram(Path.Combine(Application.StartupPath, localHelpFile, "Help_en.pdf"));
                else if (new FileInfo(Path.Combine(Application.StartupPath, localHelpFile, "Help.pdf")).Exists)
                    MFile.OpenWithItsProgram(Path.Combine(Application.StartupPath, localHelpFile, "Help.pdf"));
                else if (new DirectoryInfo(Path.Combine(Application.StartupPath, localHelpFile)).Exists)
                {
                    // GetFiles gives no particular order, and when the folder is empty nothing
                    // opens and no message appears.
                    var firstFile = new DirectoryInfo(Path.Combine(Application.StartupPath, localHelpFile)).GetFiles().FirstOrDefault();
                    if (firstFile != null)
                        MFile.OpenWithItsProgram(firstFile.FullName);
                }
                else
                    Prompt.ShowMessageBoxInfo(string.Format(ResourceDealer.Properties.Messages.FileNotFound, $"Help_{curCultureCode}.pdf"));
            }
            catch
            {
                // Any failure, including one raised by the external viewer launch, ends in the
                // same "cannot open help" message.
                Prompt.ShowMessageBoxError(ResourceDealer.Properties.Messages.CanNotOpenHelpFile);
            }
        }

        private void bbiExport_ItemClick(object sender, ItemClickEventArgs e)
        {

        }

        private void bbiAutotests_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Only one autotest container is allowed: an existing one is restored from minimized
            // to maximized and focused, and no second one is created.
            for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
            {
                if (Application.OpenForms[i] is AutotestFormContainer)
                {
                    var form = Application.OpenForms[i] as AutotestFormContainer;
                    if (form.WindowState == FormWindowState.Minimized)
                        form.WindowState = FormWindowState.Maximized;
                    form.Focus();
                    return;
                }
            }
            var mdiForm = new AutotestFormContainer();
            mdiForm.RegionChangedByUser += OnAutotestChildRegionChanged;
            EventHandler handler = null;
            // The handler removes itself on close and re-runs the MDI activation logic so the main
            // window updates its state for the child that is now active.
            handler = (o, i) =>
                      {
                          MainForm_MdiChildActivate(null, null);
                          mdiForm.Closed -= handler;
            };
            mdiForm.Closed += handler;
            mdiForm.Show();
        }

        private async void bbiMeasurementsOrganizer_ItemClick(object sender, ItemClickEventArgs e)
        {
            // When the package is missing, the installer is launched and awaited, then the install
            // check repeats before the link is opened.
            if (!Mo.Mesm.MoLink.Appx.IsAppxPackageInstalled())
            {
                // The named mutex is held for the whole installer wait, from launch through
                // process exit and the 2000 ms delay.
                using (new System.Threading.Mutex(initiallyOwned: true, name: $@"mesm:mo:installer"))
                {
                    (await Mo.Mesm.MoLink.Appx.LaunchInstaller(MoUtils.AppxInstaller))?.WaitForExit();
                    await Task.Delay(2000);
                }
            }
            
            // The organizer gets the configured database folder and the UI culture; when
            // installation failed or was cancelled, nothing is shown.
            if (Mo.Mesm.MoLink.Appx.IsAppxPackageInstalled())
                MoUtils.Link.Show(ApplicationSettings.ApplicationSettingsPoco.DatabasePathFolder, Thread.CurrentThread.CurrentUICulture);
        }

        private void btnScheduler_ItemClick(object sender, ItemClickEventArgs e)
        {
            // A running scheduler window is activated and reused; the try/catch means one failing
            // type check only logs and the scan continues.
            foreach (Form openForm in Application.OpenForms)
            {
                try
                {
                    if (openForm is CommingRetest.schedulerForm)
                    {
                        openForm.Activate();
                        return;
                    }
                }
                catch
                {
                    MLogger.WriteError("Can not open database", true);
                }
            }
            // The scheduler is given this form as its argument and shown modeless.
            var form = new CommingRetest.schedulerForm(this);
            form.Show();
        }
        private void barDockingMenuItem_Popup(object sender, EventArgs e)
        {
            // A fresh EventsManager handles each popup and is disposed straight after.
            using(var em = new EventsManager())
                em.barDockingMenuItem_Popup(sender, e);
        }

        private void btnExplorer_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Opens the dealer's cloud URL through the shell; failures are only logged.
                Process.Start(dealerSpecificProperties.CloudUrl);
            }
            catch (Exception exception)
            {
                MLogger.WriteError(exception.Message, true);
            }
        }

        /// <summary>
        /// async void, so this try/catch is the only place an exception from OpenCloudDatabase can
        /// be caught.
        /// </summary>
        private async void btnCloud_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                await OpenCloudDatabase();
            }
            catch (Exception ex)
            {
                MLogger.WriteError(ex.Message, true);
            }
        }

        private void btnOpenFromPC_ItemClick(object sender, ItemClickEventArgs e)
        {
            OpenDatabase();
        }


        private void SetValueToProgressBar(int val)
        {
            // Does nothing when no default splash screen manager exists, so it can be called
            // whether or not a wait form is showing.
            SplashScreenManager.Default?.SendCommand(WaitFormCommand.setProgressBarValue, val);
        }


        private void InitDealerSpecificProperties()
        {
            // Only dealers with licensing disabled lose the licence transfer, licence panel and
            // parameter editor items; otherwise they stay as designed.
            if (!dealerSpecificProperties.LicensingDisabled) return;
            iLicenseTransferForm.Visibility = BarItemVisibility.Never;
            btnPanelLicense.Visibility = BarItemVisibility.Never;
            btnParameterEditor.Visibility = BarItemVisibility.Never;
        }

        private void btnTileHorz_ItemClick(object sender, ItemClickEventArgs e)
        {
            // BeginUpdate and EndUpdate batch the reset, the regrouping and the orientation change
            // into one layout pass.
            documentManager1.BeginUpdate();
            tabbedView1.Controller.ResetLayout();
            // The active document is moved into a new group beside the others, and the orientation
            // chosen next decides whether the groups are laid out horizontally or vertically.
            tabbedView1.Controller.CreateNewDocumentGroup(tabbedView1.ActiveDocument as DevExpress.XtraBars.Docking2010.Views.Tabbed.Document);
            tabbedView1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            documentManager1.EndUpdate();
            // Raised after EndUpdate so subscribers see the final layout.
            VerticalResize?.Invoke(this, EventArgs.Empty);
        }

        private void btnTileVert_ItemClick(object sender, ItemClickEventArgs e)
        {
            documentManager1.BeginUpdate();
            tabbedView1.Controller.ResetLayout();
            tabbedView1.Controller.CreateNewDocumentGroup(tabbedView1.ActiveDocument as DevExpress.XtraBars.Docking2010.Views.Tabbed.Document);
            tabbedView1.Orientation = System.Windows.Forms.Orientation.Vertical;
            documentManager1.EndUpdate();
        }


        private void btnCloseAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            tabbedView1.Controller.CloseAll();
        }

        private void btnResetWindowLayout_ItemClick(object sender, ItemClickEventArgs e)
        {
            tabbedView1.Controller.ResetLayout();
        }

        private void tabbedView1_DocumentAdded(object sender, DevExpress.XtraBars.Docking2010.Views.DocumentEventArgs e)
        {
            AllowViewButtons();
        }

        private void AllowViewButtons()
        {
            // Tiling needs at least two documents; the close, reset and switch buttons need at
            // least one. For example, one open document gives tile buttons disabled and the others
            // enabled.
            var ifEnabled = tabbedView1.Documents.Count < 2 ? false : true;
            btnTileHorz.Enabled = ifEnabled;
            btnTileVert.Enabled = ifEnabled;
            btnCloseAll.Enabled = tabbedView1.Documents.Count == 0 ? false : true;
            btnResetWindowLayout.Enabled = tabbedView1.Documents.Count == 0 ? false : true;
            btnSwithWindows.Enabled = tabbedView1.Documents.Count == 0 ? false : true;
        }

        private void tabbedView1_DocumentClosed(object sender, DevExpress.XtraBars.Docking2010.Views.DocumentEventArgs e)
        {
            AllowViewButtons();
        }
      

        private void pmSwitchWindows_Popup(object sender, EventArgs e)
        {
            // RunSynchronously executes the body on the current UI thread before returning, so the
            // popup's links are rebuilt before the menu opens.
            Task task = new Task(() =>
            {
                var currentPopUp = sender as PopupMenu;
                // Links are cleared first so each opening lists only the documents open now, not
                // duplicates from earlier openings.
                currentPopUp.ClearLinks();
                foreach (DevExpress.XtraBars.Docking2010.Views.BaseDocument document in tabbedView1.Documents)
                {
                    BarButtonItem item = new BarButtonItem();
                    item.ItemAppearance.Normal.Font = new Font("Helvetica", 8);
                    item.Name = document.Caption;
                    item.Caption = document.Caption;
                    // The document is kept in Tag so DocItem_ItemClick can activate it.
                    item.Tag = document;
                    item.Enabled = true;
                    item.ItemClick += DocItem_ItemClick;
                    currentPopUp.AddItem(item);
                }
            });
            task.RunSynchronously();
            task.Wait();
        }

        private void DocItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Activates the document stored by pmSwitchWindows_Popup; the cast expects a tabbed
            // document.
            tabbedView1.Controller.Activate(e.Item.Tag as DevExpress.XtraBars.Docking2010.Views.Tabbed.Document);
        }

        private void barButtonItem2_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The editor runs modally and is disposed once closed.
            using(var editor = new AutoSequenceEditor.MI3309.MI3309AutosequenceEditor())
            editor.ShowDialog();
        }

        private void bbiExportToExcel_ItemClick(object sender, ItemClickEventArgs e)
        {
            var _baseBrowser = ActiveMdiChild as BaseBrowser;
            if (_baseBrowser != null)
            {
                try
                {
                    // Builds the distinct (Serial, ProfilCode) pairs of the first instrument
                    // behind each item that has instrument data; the licence table is checked
                    // against these pairs.
                    var licTable = _baseBrowser.DatasourceTv.Where(x => x.HavingInstrumentData)
                                                             .Select(y => (y.GetInstrumentInfo().GetFirst()?.Serial,
                                                             y.GetInstrumentInfo().GetFirst()?.ProfilCode))
                                                             .Distinct().ToList();
                    Export.IExporter exporter = GetLastUsedExport(ExportExtension.excel);
                       
                    // The licence check runs only when licensing is enabled, an exporter was found
                    // and that exporter asks for a check; failing it throws a MessageBoxException,
                    // which is shown below as information.
                    if (!dealerSpecificProperties.LicensingDisabled && exporter != null && exporter.IsLicenseCheckNeeded 
                        && !new global::AppUtility.Licenses.LicenseTable(licTable,
                        global::AppUtility.Licenses.FeatureName.DataImport_Export).PreveriNaborDovoljenj(Constants.CurrentRegion))
                    {
                        throw new MessageBoxException(ResourceDealer.Properties.Messages.NotEnoughPrivileges);
                    }
                    var save = String.Empty;
                    using (XtraSaveFileDialog dialog = new XtraSaveFileDialog())
                    {
                        // Two FileOk handlers are attached and run in subscription order;
                        // dialog_FileOk rejects names with the wrong extension.
                        dialog.FileOk += new System.ComponentModel.CancelEventHandler(dialog_FileOk);
                        dialog.DefaultExt = ".xlsx";
                        dialog.Filter = "Excel files (*.xlsx)|*.xlsx";
                        dialog.SupportMultiDottedExtensions = true;
                        dialog.AddExtension = true;
                        dialog.FileOk += DialogHelper.SaveDialog_FileOk;
                        dialog.InitialDirectory = CommonData.GetDefaultFolder();
                        if (dialog.ShowDialog() != DialogResult.Cancel)
                        {
                            save = dialog.FileName;
                        }
                        else return;
                    }
                    // With no exporter the user still goes through the save dialog before the
                    // error message appears.
                    if (exporter != null)
                    {                        
                        using (new WaitCursor())
                        {
                            // The tree is read again from ActiveMdiChild rather than from
                            // _baseBrowser.
                            ListTreeViewData tree = (ActiveMdiChild as BaseBrowser).DatasourceTv;
                            exporter.CreateDataSource(tree);
                            exporter.ToExcel(save);
                            // The success message closes itself after 3000 ms.
                            Prompt.AutoCloseMessageBox(ResourceDealer.Properties.Resources.Export + " " + ResourceDealer.Properties.Messages.ProcedureFinishedSuccessful, 3000);
                        }
                    }
                    else
                        Prompt.ShowMessageBoxError(ResourceDealer.Properties.ErrorMessages.ExportError);
                }
                catch (MessageBoxException ex)
                {
                    Prompt.ShowMessageBoxInfo(ex.Message);
                }
                catch (Exception ex)
                {
                    // The error box is posted with BeginInvoke, so it appears after this handler
                    // returns.
                    BeginInvoke(new Action(() =>
                    {
                        Prompt.ShowMessageBoxError(ResourceDealer.Properties.Messages.SavingError);
                    }));
                    MLogger.WriteError("Error on Export To Excell button click", ex, true);
                }
            }
        }

        /// <summary>
        /// Resolves an exporter in two steps: the plugin named in the last-used setting for this
        /// extension, otherwise the dealer's default plugin. Either step yields null when no name
        /// matches, so the result can be null.
        /// </summary>
        private Export.IExporter GetLastUsedExport(ExportExtension exportExtension)
        {
            Export.IExporter exporter = null;
            Export.ExportPluginManager exportPluginManager = new Export.ExportPluginManager();

            // The setting is matched by the enum's name, so ExportExtension.excel matches an entry
            // whose ExportExtension is "excel".
            LastUsedExport lastExportName = ApplicationSettings.ApplicationSettingsPoco.LastUsedExports.FirstOrDefault(x => x.ExportExtension == exportExtension.ToString());
            if (lastExportName != null)
            {
                try
                {
                    exporter = exportPluginManager.ExportPlugins.FirstOrDefault(x => x.Name == lastExportName.Name);
                }
                catch (Exception ex)
                {
                    // Lookup failures are only written to the console and treated as "not found",
                    // so the default plugin is tried next.
                    Console.WriteLine(ex);
                    exporter = null;
                }
            }
            if (exporter == null)
            {
                try
                {
                    exporter = exportPluginManager.ExportPlugins.FirstOrDefault(x => x.Name == dealerSpecificProperties.defaultExportPluginName);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    exporter = null;
                }
            }
            return exporter;
        }

        private void dialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            XtraSaveFileDialog dialog = sender as XtraSaveFileDialog;
            // The name must end with "." plus DefaultExt; a name such as data.csv fails, and
            // e.Cancel keeps the dialog open so the user can pick again.
            if (!dialog.FileName.EndsWith("." + dialog.DefaultExt))
            {
                // The warning is posted with BeginInvoke and so appears after the FileOk handler
                // returns.
                BeginInvoke(new Action(() =>
                {
                    Prompt.ShowMessageBoxWarning(ResourceDealer.Properties.Messages.WrongExtension);
                }));
                e.Cancel = true;
            }
        }
    }
}
