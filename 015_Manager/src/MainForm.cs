/*
 * Keeps the customer contact list in step with the cloud, alongside a few other main-window
 * duties. The ribbon shows upload, download and switch-to-local commands according to three
 * things: whether the region supports the cloud, the saved ClientDataInCloud flag, and the cloud
 * connection status. Upload sends every local affiliation record and overwrites the cloud list.
 * Download replaces the local table with the cloud list unless the two already match.
 * Switch-to-local clears the cloud list and resets the flag. Each of these, on success, saves the
 * flag, re-evaluates the commands and reloads the ListOrganizer. The rest covers cancellable cloud
 * file downloads, dealer-specific ribbon visibility, first-use setup and the update check.
 */
using CommonControls.Forms;
using CommonControls.Medical;
using DevExpress.LookAndFeel;
using DevExpress.Utils.Svg;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraBars.Alerter;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraPrinting;
using DevExpress.XtraScheduler;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraTreeList;
using Ion.Cloud.Service;
using Ion.Cloud.Service.Models;
using Ion.Cloud.Service.Models.Delegates;
using Ion.Cloud.Service.Models.WebApi;
using Ion.Cloud.Service.RestApi;
using Ion.Tools.Results;
using Ion.Tools.Telemetry;
using Manager.AppUtility;
using Manager.AppUtility.Telemetry.Software;
using Manager.Cloud;
using Manager.Controls;
using Manager.Database;
using Manager.Database.AffiliationFromFile;
using Manager.Database.FileSystemItem;
using Manager.Database.StructureDefinition.Parameters;
using Manager.DevHelper;
using Manager.ExtendedControls;
using Manager.Helpers;
using Manager.Main;
using Manager.Properties;
using Manager.ReportWizard.Properties;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using ResourceDealer.Properties;
using SchedulerDataLayer;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Manager.Util;
using System.Runtime;
using Microsoft.Extensions.Logging.Abstractions;
using Resources = ResourceDealer.Properties.Resources;
using Settings = Manager.Properties.Settings;

namespace Manager {
    public partial class MainForm : RibbonForm {
        XtraAbouForm                        aboutBox;
        ApplicationMenuMergeHandler         mergeHandler;

        CommonControls.Forms.UserControls.CloudActivityLogControl    logControl;
        /// <summary>
        /// Used by HandleFirstUse to enqueue the Install telemetry event when telemetry sending is
        /// enabled.
        /// </summary>
        ITelemetryQueue                     telemetryQueue;
        Autotests.AreaGroupGridHandler      areaGroupGridHandler;

        string                              _InitialOpenedFile;

        /// <summary>
        /// Designer container; components added to it are disposed together with it when the form
        /// is disposed.
        /// </summary>
        IContainer                          components;
        ApplicationMenu                     appMenu;
        RibbonStatusBar                     ribbonStatusBar;
        ImageList                           navbarImageList;
        ImageList                           navbarImageListLarge;
        ImageList                           imageList1;
        RibbonPageGroup                     skinsRibbonPageGroup;
        GridColumn                          colStatus;
        DockManager                         dockManager1;
        BackgroundWorker                    backgroundWorker;
        DockPanel                           dockExplorer;
        ControlContainer                    controlContainer1;
        RibbonMiniToolbar                   ribbonMiniToolbar1;
        public DevExpress.Utils.ImageCollection structureImageCollection;
        RibbonControl                       ribbonControl;
        BarButtonItem                       btnSaveAs;
        BarButtonItem                       iNew;
        BarButtonItem                       iOpen;
        BarButtonItem                       iExit;
        BarStaticItem                       abStatus;
        RibbonGalleryBarItem                rgbiItems;
        BarButtonItem                       bbiCurrentInstrument;
        BarButtonItem                       bbiLicenses;
        BarButtonItem                       bbiDatabase;
        BarButtonItem                       bbtniSection;
        BarButtonItem                       bbiGUI;
        BarButtonItem                       btnNewAutotest;
        BarButtonItem                       btnSaveAutotest;
        BarButtonItem                       iWelcome;
        BarButtonItem                       iAbout;
        BarButtonItem                       bbtnErase;
        BarButtonItem                       bbiSettings;
        BarButtonItem                       btnSave;
        BarButtonItem                       GatFromFileBtn;
        RibbonPage                          homeRibbonPage;
        RibbonPageGroup                     fileRibbonPageGroup;
        RibbonPage                          ListOrganizerPage;
        RibbonPageGroup                     pageGroup;
        RibbonPage                          AutotestsPage;
        RibbonPageGroup                     ribbonPageGroupFile;
        RepositoryItemTextEdit              repositoryItemTextEdit1;
        RepositoryItemTextEdit              textEditAddProjectsNr;
        RepositoryItemTextEdit              textEditAddBuildingsNr;
        RepositoryItemTextEdit              textEditAddRoomsNr;
        RepositoryItemTextEdit              textEditAddAppliancesNr;
        RepositoryItemComboBox              repositoryItemComboBox1;
        RibbonPageGroup                     CommunicationGroup;
        BarDockControl                      barDockControlLeft;
        BarDockControl                      barDockControlRight;
        BarDockControl                      barDockControlBottom;
        BarDockControl                      barDockControlTop;
        BarManager                          barManager1;
        PanelControl                        mainPanelControl;
        PanelControl                        autotestsPanelControl;
        PanelControl                        listsOrganizerPnlControl;
        ListOrganizer                       listOrganizer1;
        PanelControl                        treeViewPanelControl;
        Bar                                 bar3;
        BarButtonItem                       downloadBtn;
        PopupMenu                           pmSave;
        BarButtonItem                       btnCreateReport;
        BarButtonItem                       btnOpenReport;
        BarButtonItem                       btnOpenReportFromDisk;
        BarLinkContainerItem                btnLinkOpenReport;
        DevExpress.Utils.ImageCollection    ribbonLargeImgCollection;
        BarButtonItem                       bbiExportToExcel;
        BarButtonItem                       bbiExportToXML;
        PopupMenu                           pmExport;
        BarStaticItem                       barScopeStaticName;
        BarButtonItem                       iHelp;
        BarButtonItem                       bbiTemplateEditor;
        RibbonPageGroup                     pageGroupTools;
        BarButtonItem                       bbiCreateReportFromTemplate;
        BarButtonItem                       bbiExport;
        BarButtonItem                       barButtonItem1;
        BarButtonItem                       btnDeleteItem;
        BarButtonItem                       bbiAutotests;
        BarButtonItem                       btnGetSerializedData;
        RibbonPage                          customRibbonPage;
        RibbonPageGroup                     GetSerData;
        BarButtonItem                       btnConnect;
        BarButtonItem                       btnDeafultScope;
        RepositoryItemTreeListLookUpEdit    repositoryItemTreeListLookUpEdit1;
        TreeList                            repositoryItemTreeListLookUpEdit1TreeList;
        DevExpress.Utils.ToolTipController  toolTipController1;
        PopupMenu                           pmScopeWork;
        RibbonPageGroup                     groupSetting;
        DocumentManager                     documentManager1;
        TabbedView                          tabbedView1;
        BarButtonItem                       btnMerge;
        AlertControl                        alertControl;
        BarButtonItem                       btnGetInstrumentInfo;
        RepositoryItemTreeListLookUpEdit    repositoryItemTreeListLookUpEdit2;
        TreeList                            repositoryItemTreeListLookUpEdit2TreeList;
        RepositoryItemTreeListLookUpEdit    repositoryItemTreeListLookUpEdit3;
        TreeList                            repositoryItemTreeListLookUpEdit3TreeList;
        DevExpress.Utils.SharedImageCollection sharedImageCollection1;
        BarButtonItem                       iImport;
        RibbonPage                          structurePage;
        BarButtonItem                       btnImportStructure;
        BarButtonItem                       btnImportDataFromEUL;
        PopupMenu                           pmImport;
        BarButtonItem                       btnScheduler;
        BarEditItem                         marqueeBarEdit;
        RepositoryItemMarqueeProgressBar    repositoryItemMarqueeProgressBar1;
        BarButtonItem                       btnImportFromPATLink;
        BarStaticItem                       barItemUpdateAvailable;
        PopupMenu                           pmExportExcell;
        PopupMenu                           pmExportXml;
        BarButtonItem                       btnImportAPAT;
        BarSubItem                          btnProExport;
        BarButtonItem                       btnMeasuredValuesExport;
        BarButtonItem                       btnStructuredObjectExport;
        BarButtonItem                       btnCompleteExport;
        BarButtonItem                       bbiInspectionData;
        BarButtonItem                       btnExportDD;
        BarButtonItem                       btnTileHorz;
        BarButtonItem                       btnTileVert;
        BarButtonItem                       btnCloseAll;
        BarButtonItem                       btnResetWindowLayout;
        RibbonPage                          pageView;
        RibbonPageGroup                     PageGroup2;
        DocumentGroup                       documentGroup1;
        BarButtonItem                       btnSwithWindows;
        PopupMenu                           pmSwitchWindows;
        BarButtonItem                       barButtonItem2;
        PopupMenu                           pmAutoSequenceEditor;
        BarButtonItem                       WorkscopeDALVORIX;
        PopupMenu                           pmScopeWorkDALVORIX;
        BarButtonItem                       btnExplorer;
        BarButtonItem                       btnFileFixer;
        RibbonPageGroup                     FileFixerGroup;
        CommonControls.ExtendedControls.FwUpdateAlertControl    fwUpdateAlertControl1;
        BarButtonItem                       barButtonItem3;
        RepositoryItemPictureEdit           repositoryItemPictureEdit1;
        RepositoryItemMarqueeProgressBar    repositoryItemMarqueeProgressBar2;
        RepositoryItemImageEdit             repositoryItemImageEdit1;
        RepositoryItemPictureEdit           repositoryItemPictureEdit2;
        RepositoryItemImageComboBox         repositoryItemImageComboBox1;
        CommonControls.ExtendedControls.SyncErrorAlertControl   syncErrorAlertControl1;
        RepositoryItemPopupContainerEdit    repositoryItemPopupContainerEdit1;
        RepositoryItemPopupContainerEdit    repositoryItemPopupContainerEdit2;
        PopupControlContainer               popupControlContainer1;
        BarButtonItem                       barCloudStatus;
        BarButtonItem                       bbiMeasurementsOrganizer;
        BarButtonItem                       btnCustomListUpload;
        BarButtonItem                       btnCustomListDownload;
        RibbonPageGroup                     ribbonPageCustomList;
        RibbonPageGroup                     ribbonPvDbGroup;
        BarButtonItem                       btnOpenPvDbExplorer;
        PopupMenu                           openPopupMenu;
        BarButtonItem                       btnOpenFromCloud;
        BarButtonItem                       btnOpenFromPC;
        BarButtonItem                       btnImportFromExcel;
        RibbonPageGroup                     importExportGroup;
        BarButtonItem                       btnImportUsrx;
        BarButtonItem                       btnExportUsrx;
        BarButtonItem                       btnInstrumentFilter;
        SizablePopupContainer               instrumentsDropDownPopup;
        NoEmptyGroupsGridControl            instrumentsDropDownGridControl;
        NoEmptyGroupsGridView               instrumentsDropDownGridView;
        GridColumn                          instrumentsGroupColumn;
        GridColumn                          instrumentsCaptionColumn;
        BarStaticItem                       barScopeStaticInstrumentNameAndProfile;
        PopupMenu                           pmInstrumentFilterOptions;
        BarButtonItem                       barButtonItem4;
        BarButtonItem                       bbiClearInstrument;
        BarButtonItem                       bbiAskInstrument;
        BarButtonItem                       btnUploadToCloud;
        BarButtonItem                       btnDownloadFromCloud;
        PopupMenu                           pmDownloadFromCloud;
        BarButtonItem                       btnSwitchToLocalDb;
        RibbonPageGroup                     ribbonPageContacts;

        /// <summary>
        /// Recomputes the visibility and enabled state of the sync-related ribbon commands, and
        /// also of erase and delete, from the current cloud and contact state; every sync operation
        /// below calls it after changing the flag.
        /// </summary>
        void EvaluateClientDataSyncCommands () {
            if ( this.InvokeRequired ) {
                // Invoke is synchronous, so the method runs again on the UI thread and finishes
                // before this call returns; the ribbon items are only touched on that thread.
                this.Invoke( (Action)EvaluateClientDataSyncCommands );

            } else {
                bool isCloudSupporting              = this.dealerSpecificProperties.IsCloudSupporting( Constants.CurrentRegion );
                bool isClientDataSynchronizedWithCloud  = Settings.Default.ClientDataInCloud;
                // Any status other than Disconnected counts as connected here, so the enable state
                // below follows it.
                bool hasCloudConnect                = CloudAgent.CloudStatus != CloudServiceStatus.Disconnected;

                // The three predicates differ only in the flag, so upload appears when data is
                // local and download plus switch appear when data is in the cloud; in a region
                // without cloud support none of the three is shown.
                btnUploadToCloud.ShowIf  ( () => isCloudSupporting && !isClientDataSynchronizedWithCloud );
                btnDownloadFromCloud.ShowIf( () => isCloudSupporting &&  isClientDataSynchronizedWithCloud );
                btnSwitchToLocalDb.ShowIf  ( () => isCloudSupporting &&  isClientDataSynchronizedWithCloud );

                // Enablement is set apart from visibility: a shown upload or download button is
                // greyed out while the cloud is disconnected.
                btnUploadToCloud.Enabled    = hasCloudConnect;
                btnDownloadFromCloud.Enabled    = hasCloudConnect;
                // Importing a usrx file is allowed only while client data is kept locally.
                btnImportUsrx.Enabled = ! isClientDataSynchronizedWithCloud;

                // Erase and delete are disabled only when a contact is selected and the organizer
                // reports synchronized data; with no contact selected they stay enabled whatever
                // the sync state is.
                bbtnErase.Enabled  = !listOrganizer1.IsContactSelected || ! listOrganizer1.IsClientDataSynchronizedWithCloud;
                btnDeleteItem.Enabled = !listOrganizer1.IsContactSelected || ! listOrganizer1.IsClientDataSynchronizedWithCloud;
            }
        }
        /// <summary>
        /// Any exception from the upload, including ones UploadClientDataAsync does not catch
        /// itself, ends here without a message, so it never reaches the message loop of this async
        /// void handler.
        /// </summary>
        async void btnUploadToCloud_ItemClick ( object sender, ItemClickEventArgs e ) {
            try {
                await UploadClientDataAsync();

            } catch ( Exception ) { }
        }
        /// <summary>
        /// Exceptions are dropped here; DownloadClientDataAsync already logs its own failures
        /// unless run silently.
        /// </summary>
        async void btnDownloadFromCloud_ItemClick ( object sender, ItemClickEventArgs e ) {
            try {
                await DownloadClientDataAsync();

            } catch ( Exception ) { }
        }
        /// <summary>
        /// Stops keeping contacts in the cloud by sending an empty client list and clearing the
        /// flag; the local affiliation table is left as it is and reloaded.
        /// </summary>
        async void btnSwitchToLocalDb_ItemClick ( object sender, ItemClickEventArgs e ) {
            try {
                // Showing the wait form is wrapped on its own, so a failure to show it does not
                // stop the switch.
                SplashScreenManager.ShowDefaultWaitForm( Resources.PleaseWait, Resources.Working );

            } catch ( Exception ) { }
            try {
                // Empty list of clients, needed to clear out cloud data.
                using ( IServiceScope scope = AppUtility.ApplicationInfoBase.Current.ServiceProvider.CreateScope() ) {
                    // The cloud service is resolved from a fresh scope that is disposed right
                    // after the request.
                    Result result = await scope.ServiceProvider
                                               .GetRequiredService<ICloudService>()
                                               .SetClientDataAsync( Array.Empty<ClientData>() );

                    // On a failed clear the flag stays true and the commands are not re-evaluated;
                    // the finally block still closes the wait form.
                    if ( result.IsFailed ) {
                        MLogger.WriteError( $"Error clearing contacts from cloud: {result}", true );
                        return;
                    }
                }

                // Remove flag which indicates that the client data is available on the cloud.
                Settings.Default.ClientDataInCloud = false;
                // Persisting the setting makes the choice survive a restart, because
                // EvaluateClientDataSyncCommands reads it from the saved settings.
                Settings.Default.Save();

                // Evaluate commands.
                EvaluateClientDataSyncCommands();

                // Update contacts in ListOrganizer.
                listOrganizer1.ReloadListOrganizer();

            } catch ( Exception exc ) {
                // An exception after the cloud was cleared but before the save can leave the cloud
                // empty while the flag is still true.
                MLogger.WriteError( $"Error switching to local db", exc, true );

            } finally {
                // The wait form is closed only if one exists and is visible, since showing it may
                // have failed above.
                if ( SplashScreenManager.Default != null && SplashScreenManager.Default.IsSplashFormVisible )
                    SplashScreenManager.CloseDefaultWaitForm();
            }
        }
        /// <summary>
        /// Pushes the whole local contact set to the cloud after a Yes/No confirmation; answering
        /// No returns before any wait form is shown. It has no catch block, so exceptions propagate
        /// to the button handler once the wait form is closed.
        /// </summary>
        async Task UploadClientDataAsync () {
            if ( MessageBox.Show( this,
                                          Resources.OverwriteContactsInCloudConfirmation,
                                          Resources.QuestionCaption,
                                          MessageBoxButtons.YesNo,
                                          MessageBoxIcon.Question ) != DialogResult.Yes ) {
                return;
            }

            try {
                SplashScreenManager.ShowDefaultWaitForm( Resources.PleaseWait, Resources.SynchingClientData );

            } catch ( Exception ) { }
            try {
                // Each local GenericValueParameter is mapped through Contacts.From to one
                // ClientData. An empty local collection sends an empty array, which is the same
                // request the switch to local storage uses to clear the cloud list.
                var cloudAffiliationRecords = AffiliationObjectCollection.AffObjectColl
                                                                         .Select<GenericValueParameter, ClientData>( Contacts.From )
                                                                         .ToList();

                using ( IServiceScope scope = AppUtility.ApplicationInfoBase.Current.ServiceProvider.CreateScope() ) {
                    // A failed result or an exception stops the flag from being set below.
                    Result result = await scope.ServiceProvider
                                               .GetRequiredService<ICloudService>()
                                               .SetClientDataAsync( cloudAffiliationRecords.ToArray() );

                    if ( result.IsFailed ) {
                        MLogger.WriteError( $"Error uploading contacts to cloud: {result}", true );
                        return;
                    }
                }

                // Reached only after a successful upload, so the flag never claims cloud storage
                // for a failed transfer.
                Settings.Default.ClientDataInCloud = true;
                Settings.Default.Save();

                // Evaluate commands.
                EvaluateClientDataSyncCommands();

                // Update contacts in ListOrganizer.
                listOrganizer1.ReloadListOrganizer();

            } finally {
                if ( SplashScreenManager.Default != null && SplashScreenManager.Default.IsSplashFormVisible )
                    SplashScreenManager.CloseDefaultWaitForm();
            }
        }
        /// <summary>
        /// Replaces the local contact table with the cloud list. It returns early without changes
        /// when the cloud request fails, when both sides already match, or when the cloud list is
        /// empty and the user declines to clear local contacts. With silent set, caught exceptions
        /// are not logged; the wait form is handled the same way.
        /// </summary>
        async Task DownloadClientDataAsync ( bool silent = false ) {
            try {
                SplashScreenManager.ShowDefaultWaitForm( Resources.PleaseWait, Resources.SynchingClientData );

            } catch ( Exception ) { }
            // The pending check is cleared before the download, so the next cloud state change
            // does not start another one.
            Contacts.PendingCloudSync = false;
            try {
                using ( IServiceScope scope = AppUtility.ApplicationInfoBase.Current.ServiceProvider.CreateScope() ) {
                    // Local records are converted with the same Contacts.From mapping used by
                    // upload so they can be compared with the cloud records; if this fails, both
                    // the equality check and the empty-cloud prompt are skipped.
                    Result<ClientData[]> resultDefOnLocal    = AffiliationObjectCollection.AreAffiliationsValid( Contacts.From );
                    Result<ClientData[]> resultDefOnCloud    = await scope.ServiceProvider
                                                                             .GetRequiredService<ICloudService>()
                                                                             .GetClientDataAsync();
                    // A failed cloud request ends the download without a log entry and with the
                    // flag untouched; the finally block still runs.
                    if ( ! resultDefOnCloud.WasSuccessful())
                        return;

                    // The length check short-circuits before the element comparison; for example,
                    // 3 local records against 4 in the cloud go straight on to the replacement.
                    if (
                        resultDefOnLocal.WasSuccessful()                      &&
                        resultDefOnLocal.Value.Length == resultDefOnCloud.Value.Length  &&
                        IonDBUtils.DoArraysMatch( resultDefOnLocal.Value,  resultDefOnCloud.Value )
                        ) {
                        // No change. No need to update.
                        return;
                    }

                    // The prompt appears only when the cloud list is empty and the local list was
                    // read; for example, with 5 local contacts and 0 in the cloud, answering No
                    // keeps all 5 and leaves the flag unchanged.
                    if (
                        resultDefOnLocal.WasSuccessful()                                                    &&
                        resultDefOnCloud.Value.Length == 0                                                  &&
                        MessageBox.Show( this,
                                                  Resources.ClearLocalContactsConfirmation,
                                                  Resources.QuestionCaption,
                                                  MessageBoxButtons.YesNo,
                                                  MessageBoxIcon.Question ) != DialogResult.Yes ) {
                        return;
                    }

                    // Each cloud record becomes a local contact; a record of a parameter that is
                    // not defined locally is skipped.
                    var localAffiliationRecords = (
                        from  cloudAffiliationRecord  in  resultDefOnCloud.Value
                        select Contacts.TryConvertToParameter( cloudAffiliationRecord, out var localAffiliationRecord ) ? localAffiliationRecord : null
                        ).Where( localAffiliationRecord => localAffiliationRecord != null ).ToArray();
                    // Replacement is total: every local record is removed first, so contacts that
                    // exist only locally are lost.
                    AffiliationObjectCollection.EmptyAffiliationTable();

                    // Nothing is inserted when the cloud list is empty or every record was skipped
                    // during conversion; the table then stays empty and the flag is still set.
                    if ( localAffiliationRecords.Length > 0 )
                        AffiliationObjectCollection.InsertAffiliationsFromCloud( localAffiliationRecords );

                    // Update flag.
                    Settings.Default.ClientDataInCloud = true;
                    Settings.Default.Save();

                    // Evaluate commands.
                    EvaluateClientDataSyncCommands();

                    // Update contacts in ListOrganizer.
                    listOrganizer1.ReloadListOrganizer();
                }

            } catch ( Exception exc ) {
                // Silent mode hides only the error log; the wait form is still closed below.
                if ( ! silent )
                    MLogger.WriteError( $"Error downloading client data", exc, true );

            } finally {
                if ( SplashScreenManager.Default != null && SplashScreenManager.Default.IsSplashFormVisible )
                    SplashScreenManager.CloseDefaultWaitForm();
            }
        }
        /// <summary>
        /// Opens a cloud file through the cache and reports progress. It passes the form's
        /// Canceller token so that ExplorerView1_CancelClicked can abort the transfer. On an
        /// exception it logs the message and returns a newly constructed Result&lt;string&gt;
        /// instead of throwing.
        /// </summary>
        public async Task<Result<string>> DownloadFile ( CloudFileItem fileItem, StreamProgressDelegate progressHandler ) {
            try {
                return await CloudAgent.Cache.OpenFromCloud( fileItem.IonFile, progressHandler, this.Canceller.Token );

            } catch ( Exception exc ) {
                MLogger.WriteError( exc.Message, true );
                return new Result<string>();
            }
        }

        /// <summary>
        /// Requests cancellation of the shared Canceller at most once, because a source that is
        /// already cancelled is skipped.
        /// </summary>
        void ExplorerView1_CancelClicked ( object sender, EventArgs e ) {
            try {
                if ( ! this.Canceller.IsCancellationRequested ) {
                    // Cancel throws ObjectDisposedException on a disposed source; that and any
                    // other exception is ignored.
                    this.Canceller.Cancel();
                }
            } catch ( Exception ) {
                //  Do not care.
            }
        }

        /// <summary>
        /// Applies dealer- and region-specific visibility to ribbon items. Most items follow a
        /// single dealer property; a few combine it with the current region or with application
        /// settings.
        /// </summary>
        void ShowHideButtons () {
            btnImportAPAT                   .ShowIf( () => dealerSpecificProperties.ImportFromAPATBtnVisible );
            btnImportFromPATLink            .ShowIf( () => dealerSpecificProperties.ImportFromPATLinkButtonVisible );
            this.iImport                    .ShowIf( () => dealerSpecificProperties.MainForm_iImportVisibility );
            btnProExport                    .ShowIf( () => dealerSpecificProperties.ProExportAllowed );
            bbiInspectionData               .ShowIf( () => dealerSpecificProperties.ExportOptions_ShowVisualInspections );

            bbiMeasurementsOrganizer        .ShowIf( () => dealerSpecificProperties.MainForm_bbiMeasurementsOrganizerVisibility );

            this.btnScheduler               .ShowIf( () => dealerSpecificProperties.MainForm_btnSchedulerVisibility );
            // This group uses Visible directly instead of ShowIf.
            this.groupSetting               .Visible                = dealerSpecificProperties.MainForm_groupSettingVisible;
            this.barScopeStaticName         .ShowIf( () => dealerSpecificProperties.MainForm_barScopeStaticNameVisibility );
            // The template editor needs classic reports, a known region that is not medical, and a
            // region Id other than 10000; the null check comes before IsMedicalRegion is called.
            this.bbiTemplateEditor          .ShowIf( () => dealerSpecificProperties.ClassicReportsAvailable && Constants.CurrentRegion != null && ! Constants.CurrentRegion.IsMedicalRegion() && Constants.CurrentRegion?.Id != 10000 );

            btnImportStructure              .ShowIf( () => dealerSpecificProperties.MainForm_btnImportStructureVisibility );

            btnImportDataFromEUL            .ShowIf( () => dealerSpecificProperties.MainForm_btnImportFromEULVisibility );

            // The dealer setting is applied first, and the old-instruments region check below can
            // then only hide the group, never show it.
            ribbonPageCustomList            .Visible = dealerSpecificProperties.ListOrganizer_navbarCustomListVisible;
            if ( dealerSpecificProperties.IsOldInstrumentsRegion( Constants.CurrentRegion ) ) {
                ribbonPageCustomList        .Visible = false;
            }

            // With cloud support the Open button becomes a drop-down; otherwise it is a plain
            // button.
            iOpen                           .ButtonStyle            = this.dealerSpecificProperties.IsCloudSupporting( Constants.CurrentRegion )  ? BarButtonStyle.DropDown : BarButtonStyle.Default;
            // The two conditions are opposite, so exactly one alternative open source is shown:
            // with the cloud as the default save location the extra choice is the PC, and the
            // other way round.
            btnOpenFromCloud                .ShowIf( () => ! ApplicationSettings.ApplicationSettingsPoco.CloudAsDefaultSaveLocation );
            btnOpenFromPC                   .ShowIf( () =>   ApplicationSettings.ApplicationSettingsPoco.CloudAsDefaultSaveLocation );

            // The explorer and the cloud status item depend only on cloud support for the current
            // region.
            btnExplorer                     .ShowIf( () =>   dealerSpecificProperties.IsCloudSupporting( Constants.CurrentRegion ) );
            barCloudStatus                  .ShowIf( () =>   dealerSpecificProperties.IsCloudSupporting( Constants.CurrentRegion ) );
        }
        /// <summary>
        /// Sets the update repository path to the application's update folder only when none is
        /// saved, so a stored path is kept. Whenever telemetry sending is enabled, it also enqueues
        /// an Install event on every call.
        /// </summary>
        void HandleFirstUse () {
            if ( string.IsNullOrEmpty( Main.Properties.Settings.Default.BaseHttpUpdateRepositoryPath ) ) {
                Main.Properties.Settings.Default.BaseHttpUpdateRepositoryPath = ApplicationInfoBase.Current.UpdateFolder;
                Main.Properties.Settings.Default.Save();
            }

            if ( ApplicationInfoBase.Current.SendTelemetry ) {
                this.telemetryQueue.Enqueue<Install>();
            }
        }
        /// <summary>
        /// Does nothing when the dealer turns update checks off. Otherwise it runs the check with
        /// no cancellation token and passes the FoundUpdate result to
        /// OnUpdateCheckerUpdateCheckCompleted once the check finishes.
        /// </summary>
        async Task CheckForUpdatesAsync () {
            if ( ! dealerSpecificProperties.CheckForUpdates )
                return;

            Ion.Tools.Updates.UpdateChecker updateChecker = SoftwareUpdateHelper.GetUpdateChecker();

            await updateChecker.CheckForUpdateAsync(CancellationToken.None);
            this.OnUpdateCheckerUpdateCheckCompleted( updateChecker.FoundUpdate );
        }
    }
}
