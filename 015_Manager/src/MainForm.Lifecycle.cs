using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Windows.Forms;
using CommonControls.Cloud;
using CommonControls.Forms;
using CommonControls.Forms.UserControls;
using CommonControls.Helper;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using Ion.Tools.Updates;
using InterLayer.BaseClasses.Regions;
using Manager.AppUtility;
using Manager.Cloud;
using Manager.Controls;
using Manager.Controls.Browser;
using Manager.Helpers;
using Manager.Util;
using Manager.WindowsComponents;
using RenleMex;
using RenleMex.Events;
using ResourceDealer.Properties;

namespace Manager
{
    public partial class MainForm : RibbonForm
    {
        private readonly DealerSpecificPropertiesBase dealerSpecificProperties = DealerSpecificPropertiesBase.Current;

        private DealerSpecificPropertiesBase DealerSpecificProperties => dealerSpecificProperties;

        /// <summary>
        /// Shared cancellation of the cloud downloads started from this window.
        /// </summary>
        private CancellationTokenSource Canceller = new CancellationTokenSource();

        /// <summary>
        /// Set at start, so the first silent contact sync may find the contacts already in the cloud.
        /// </summary>
        private bool pendingClientDataCloudSyncCheck = true;

        /// <summary>
        /// The window's subscriptions to the cloud events, ended when it closes.
        /// </summary>
        private readonly System.Collections.Generic.List<IDisposable> cloudSubscriptions = new System.Collections.Generic.List<IDisposable>();

        // Licence items that the dealer switch hides; they are not on the ribbon of this build.
        private BarButtonItem iLicenseTransferForm = new BarButtonItem();
        private BarButtonItem btnPanelLicense = new BarButtonItem();
        private BarButtonItem btnParameterEditor = new BarButtonItem();

        public MainForm(string initialOpenedFile)
        {
            _InitialOpenedFile = initialOpenedFile;

            // The region scope comes first: from the settings file, else from the first use
            // wizard (or the dealer's default).
            FormHelper.SetDefaultSettings();

            InitializeComponent();

            telemetryQueue = ApplicationInfoBase.Current.ServiceProvider?.GetService(typeof(Ion.Tools.Telemetry.ITelemetryQueue)) as Ion.Tools.Telemetry.ITelemetryQueue;
        }

        #region Designer Handlers
        private async void MainForm_Load(object sender, EventArgs e)
        {
            try
            {
                Icon = dealerSpecificProperties.DealerIcon;
                Text = ApplicationInfoBase.Current.AppName;

                InitializeDebugComponent();
                InitDealerSpecificProperties();
                ShowHideButtons();
                // A region's item opens its child scopes; a click on one of these chooses it.
                pmScopeWork.ReloadWorkScopes(null, childItem_ItemClick);

                aboutBox = new XtraAbouForm();

                // The Welcome page comes before the instrument filter, which reads the region
                // that the constructor's default settings chose.
                AddNewMDI("Welcome");
                AllowViewButtons();

                Constants.CurrentInstrumentChanged += Constants_CurrentInstrumentChanged;
                TryAutoSelectSingleInstrumentProfile(Constants.CurrentRegion);
                ApplyInstrumentForRegion(Constants.CurrentRegion);

                // The cloud log popup and the event subscriptions are set up only where a region
                // supports the cloud; barCloudStatus_ItemClick uses the log control.
                if (dealerSpecificProperties.IsCloudSupporting(null))
                {
                    logControl = new CloudActivityLogControl();
                    popupControlContainer1.Controls.Clear();
                    popupControlContainer1.Controls.Add(logControl);

                    cloudSubscriptions.Add(Event.Get<CloudStatusChanged>().Subscribe(OnCloudStatusChanged));
                    cloudSubscriptions.Add(Event.Get<SyncAgentStatusChanged>().Subscribe(a => OnSyncAgentStatusChanged(a.Payload != SyncAgentStatus.Error)));
                    cloudSubscriptions.Add(Event.Get<FileSyncError>().Delay(TimeSpan.FromMilliseconds(50)).Where(_ => IsHandleCreated).Subscribe(OnSyncError));
                    cloudSubscriptions.Add(Event.Get<FileStatusChanged>().Where(a => a.Payload.Item3 == FileStatus.Error).Subscribe(OnNewFileStatus));
                    // A window disposed without being closed stops following them too, as its
                    // handlers invoke on its handle; a sync error that arrives late, when the
                    // window is gone, is not shown.
                    Disposed += (_, _) => cloudSubscriptions.ForEach(x => x.Dispose());

                    // The agent signs in with the key of the settings and syncs from now on; its
                    // first state change reaches the handlers above.
                    CloudAgent.Restart();

                    EvaluateCloudStatus();
                }
                EvaluateClientDataSyncCommands();

                HandleFirstUse();

                if (!string.IsNullOrEmpty(_InitialOpenedFile))
                {
                    InitFromCommandLine();
                }
            }
            catch (Exception ex)
            {
                MLogger.WriteError("Error loading main form", ex, true);
            }

            await CheckForUpdatesAsync();
            await DownloadContactsFromCloud(true);
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Lists being edited are saved, as when the Lists Organizer page is left.
            listOrganizer1.SaveLists();
        }

        private void MainForm_close(object sender, FormClosedEventArgs e)
        {
            Constants.CurrentInstrumentChanged -= Constants_CurrentInstrumentChanged;
            // The cloud events outlive the window, so it stops following them.
            cloudSubscriptions.ForEach(x => x.Dispose());
            cloudSubscriptions.Clear();
            // Settings are saved on close, which keeps the scope and export choices.
            ApplicationSettings.Serialize();
            MainForm_Closed(sender, e);
        }

        /// <summary>
        /// The region follows the active document: a browser gives its database region, the
        /// Welcome page the default scope. Commands that need a document follow it too.
        /// </summary>
        private void MainForm_MdiChildActivate(object sender, EventArgs e)
        {
            var browser = ActiveMdiChild as BaseBrowser;
            if (browser != null)
            {
                Constants.SetCurrentRegion(browser.DatasourceTv.Header.DatabaseRegion);
            }
            else if (ActiveMdiChild?.Tag != null && ActiveMdiChild.Tag.Equals("Welcome"))
            {
                Constants.SetCurrentRegion(ApplicationSettings.GetDefaultChildRegion());
            }

            bool hasDocument = browser != null;
            bbiExport.Enabled = hasDocument;
            bbiExportToExcel.Enabled = hasDocument;
            bbiExportToXML.Enabled = hasDocument;
            btnProExport.Enabled = hasDocument;
            structurePage.Visible = hasDocument;

            ShowHideButtons();
            EvaluateClientDataSyncCommands();
        }

        private void iWelcome_ItemClick(object sender, ItemClickEventArgs e)
        {
            AddNewMDI("Welcome");
        }

        private void iAbout_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (!aboutBox.Modal)
            {
                aboutBox.ShowDialog();
            }
        }

        /// <summary>
        /// Opens the cloud activity log above and to the left of the status item.
        /// </summary>
        private void barCloudStatus_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (logControl == null)
                return;

            BarItemLink link = e.Link;
            popupControlContainer1.AutoSize = true;
            popupControlContainer1.ShowPopup(barManager1, new Point(link.ScreenBounds.X - logControl.Width, link.ScreenBounds.Y - logControl.Height));
        }

        private void bbiExportToXML_ItemClick(object sender, ItemClickEventArgs e)
        {
            ExportToXml(GetLastUsedExport(ExportExtension.xml));
        }

        private void btnMeasuredValuesExport_ItemClick(object sender, ItemClickEventArgs e)
        {
            ShowExportFilter(ExportType.MeasuredValues);
        }

        private void bbiInspectionData_ItemClick(object sender, ItemClickEventArgs e)
        {
            ShowExportFilter(ExportType.Inspections);
        }

        private void btnStructuredObjectExport_ItemClick(object sender, ItemClickEventArgs e)
        {
            ShowExportFilter(ExportType.Structure);
        }

        private void btnCompleteExport_ItemClick(object sender, ItemClickEventArgs e)
        {
            ShowExportFilter(ExportType.Complete);
        }

        private void pmExport_BeforePopup(object sender, CancelEventArgs e)
        {
            // Exports work on the active document only.
            e.Cancel = !(ActiveMdiChild is BaseBrowser);
        }

        private void pmExportExcell_BeforePopup(object sender, CancelEventArgs e)
        {
            e.Cancel = !FillExportPopup(pmExportExcell, ExportExtension.excel, x => x.AllowExcelExport, bbiExportToExcel_ItemClick);
        }

        private void pmExportXml_BeforePopup(object sender, CancelEventArgs e)
        {
            e.Cancel = !FillExportPopup(pmExportXml, ExportExtension.xml, x => x.AllowXMLExport, bbiExportToXML_ItemClick);
        }

        /// <summary>
        /// Marks the default scope in bold each time the menu opens.
        /// </summary>
        private void pmScopeWork_Popup(object sender, EventArgs e)
        {
            foreach (BarItemLink item in pmScopeWork.ItemLinks)
            {
                if (item.Item.Tag is DataBaseRegion region)
                {
                    var style = region.Id == ApplicationSettings.ApplicationSettingsPoco.DefaultScope ? FontStyle.Bold : FontStyle.Regular;
                    item.Item.ItemAppearance.Normal.Font = new Font(item.Item.ItemAppearance.Normal.Font, style);
                }
            }
        }

        /// <summary>
        /// The scope chosen in the menu becomes the default scope, which the Welcome page shows,
        /// and brings its instrument filter with it, as a scope chosen in the autotest window does.
        /// </summary>
        private void childItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (e.Item.Tag is DataBaseRegion childItem)
            {
                ApplicationSettings.SetDefaultScope(childItem);
                AddNewMDI("Welcome");
                MainForm_MdiChildActivate(null, null);
                OnAutotestChildRegionChanged(Constants.CurrentRegion, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Document tabs offer no context menu, as the ribbon offers no customization menu.
        /// </summary>
        private void tabbedView1_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            e.Cancel = true;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Shows the panel tagged panelTag over the documents (visible) or the documents alone;
        /// explorerExpand unfolds the active document's tree. The explorer is the project windows
        /// themselves, so its tag leaves the documents shown.
        /// </summary>
        private void ShowPanel(string panelTag, bool visible = true, bool explorerExpand = false)
        {
            foreach (Control control in mainPanelControl.Controls)
            {
                if (control is PanelControl panel)
                {
                    panel.Visible = visible && panelTag.Equals(panel.Tag);
                }
            }
            mainPanelControl.Visible = visible && !panelTag.Equals(treeViewPanelControl.Tag);

            if (explorerExpand)
            {
                (ActiveMdiChild as BaseBrowser)?.GetTreeList()?.ExpandAll();
            }
        }

        /// <summary>
        /// The cloud commands follow the connection of the current region.
        /// </summary>
        private void EvaluateCloudStatus()
        {
            MControl.InvokeIfRequired(this, () =>
            {
                var cloudOnline = dealerSpecificProperties.IsCloudSupporting(Constants.CurrentRegion) && CloudAgent.IsConnected;
                btnOpenFromCloud.Enabled = cloudOnline;
                barCloudStatus.ImageOptions.Image = CloudTools.GetCloudStatusInfoBitmap();
            });
        }

        private void OnUpdateCheckerUpdateCheckCompleted(IUpdateInfo foundUpdate)
        {
            if (foundUpdate == null)
                return;

            barItemUpdateAvailable.Visibility = BarItemVisibility.Always;
            alertControl.Show(this, Messages.NewUpdateAvailable, Messages.Version + ": " + foundUpdate.SoftwareVersion);
        }

        /// <summary>
        /// A region chosen in the autotest window brings its instrument filter with it.
        /// </summary>
        private void OnAutotestChildRegionChanged(object sender, EventArgs e)
        {
            var region = sender as SimpleRegion ?? Constants.AutotestChildRegion;
            TryAutoSelectSingleInstrumentProfile(region);
            ApplyInstrumentForRegion(region);
        }

        private void ExportToXml(Export.IExporter exporter)
        {
            if (!(ActiveMdiChild is BaseBrowser browser))
                return;
            if (exporter == null)
            {
                Prompt.ShowMessageBoxError(ErrorMessages.ExportError);
                return;
            }

            try
            {
                string save;
                using (XtraSaveFileDialog dialog = new XtraSaveFileDialog())
                {
                    dialog.FileOk += new CancelEventHandler(dialog_FileOk);
                    dialog.DefaultExt = "xml";
                    dialog.Filter = "XML files (*.xml)|*.xml";
                    dialog.AddExtension = true;
                    dialog.InitialDirectory = CommonData.GetDefaultFolder();
                    if (dialog.ShowDialog() == DialogResult.Cancel)
                        return;
                    save = dialog.FileName;
                }

                using (new WaitCursor())
                {
                    exporter.CreateDataSource(browser.DatasourceTv);
                    exporter.ToXML(save);
                    Prompt.AutoCloseMessageBox(ResourceDealer.Properties.Resources.Export + " " + Messages.ProcedureFinishedSuccessful, 3000);
                }
            }
            catch (Exception ex)
            {
                Prompt.ShowMessageBoxError(Messages.SavingError);
                MLogger.WriteError("Error on Export To XML button click", ex, true);
            }
        }

        /// <summary>
        /// Opens the export filter over the active document with the kind of export chosen; the
        /// user picks the columns there and exports them.
        /// </summary>
        private void ShowExportFilter(ExportType exportType)
        {
            if (!(ActiveMdiChild is BaseBrowser browser))
                return;

            using (var filter = new ExportFilterForm(new ExportFilterForm.ExportFilterModel(browser.DatasourceTv) { ExportType = exportType }))
                filter.ShowDialog(this);
        }

        /// <summary>
        /// Lists the export plug-ins of one kind; the one clicked becomes the last used export of
        /// that kind and runs. Returns false when there is no document or no plug-in.
        /// </summary>
        private bool FillExportPopup(PopupMenu popup, ExportExtension exportExtension, Func<Export.IExporter, bool> allows, ItemClickEventHandler export)
        {
            if (!(ActiveMdiChild is BaseBrowser))
                return false;

            var plugins = new Export.ExportPluginManager().ExportPlugins.Where(allows).ToList();
            popup.ClearLinks();
            foreach (var plugin in plugins)
            {
                var item = new BarButtonItem { Caption = plugin.Caption, Name = plugin.Name, Tag = plugin.Name };
                item.ItemClick += (s, args) =>
                {
                    var lastUsed = ApplicationSettings.ApplicationSettingsPoco.LastUsedExports;
                    lastUsed.RemoveAll(x => x.ExportExtension == exportExtension.ToString());
                    lastUsed.Add(new LastUsedExport { ExportExtension = exportExtension.ToString(), Name = (string)args.Item.Tag });
                    ApplicationSettings.Serialize();
                    export(s, args);
                };
                popup.AddItem(item);
            }
            return plugins.Count > 0;
        }
        #endregion
    }
}
