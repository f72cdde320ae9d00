namespace Manager
{
    public partial class MainForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var splashManager = new DevExpress.XtraSplashScreen.SplashScreenManager(this, null, true, true);
            splashManager.ClosingDelay = 500;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.appMenu = new DevExpress.XtraBars.Ribbon.ApplicationMenu(this.components);
            this.iNew = new DevExpress.XtraBars.BarButtonItem();
            this.iOpen = new DevExpress.XtraBars.BarButtonItem();
            this.openPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.btnOpenFromCloud = new DevExpress.XtraBars.BarButtonItem();
            this.btnOpenFromPC = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonControl = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.sharedImageCollection1 = new DevExpress.Utils.SharedImageCollection(this.components);
            this.btnSaveAs = new DevExpress.XtraBars.BarButtonItem();
            this.iExit = new DevExpress.XtraBars.BarButtonItem();
            this.abStatus = new DevExpress.XtraBars.BarStaticItem();
            this.rgbiItems = new DevExpress.XtraBars.RibbonGalleryBarItem();
            this.bbiCurrentInstrument = new DevExpress.XtraBars.BarButtonItem();
            this.bbiLicenses = new DevExpress.XtraBars.BarButtonItem();
            this.bbiDatabase = new DevExpress.XtraBars.BarButtonItem();
            this.bbtniSection = new DevExpress.XtraBars.BarButtonItem();
            this.bbiGUI = new DevExpress.XtraBars.BarButtonItem();
            this.btnNewAutotest = new DevExpress.XtraBars.BarButtonItem();
            this.btnSaveAutotest = new DevExpress.XtraBars.BarButtonItem();
            this.iWelcome = new DevExpress.XtraBars.BarButtonItem();
            this.iAbout = new DevExpress.XtraBars.BarButtonItem();
            this.bbtnErase = new DevExpress.XtraBars.BarButtonItem();
            this.bbiSettings = new DevExpress.XtraBars.BarButtonItem();
            this.btnSave = new DevExpress.XtraBars.BarButtonItem();
            this.GatFromFileBtn = new DevExpress.XtraBars.BarButtonItem();
            this.downloadBtn = new DevExpress.XtraBars.BarButtonItem();
            this.btnCreateReport = new DevExpress.XtraBars.BarButtonItem();
            this.btnOpenReport = new DevExpress.XtraBars.BarButtonItem();
            this.btnOpenReportFromDisk = new DevExpress.XtraBars.BarButtonItem();
            this.btnLinkOpenReport = new DevExpress.XtraBars.BarLinkContainerItem();
            this.bbiExport = new DevExpress.XtraBars.BarButtonItem();
            this.pmExport = new DevExpress.XtraBars.PopupMenu(this.components);
            this.bbiExportToExcel = new DevExpress.XtraBars.BarButtonItem();
            this.pmExportExcell = new DevExpress.XtraBars.PopupMenu(this.components);
            this.bbiExportToXML = new DevExpress.XtraBars.BarButtonItem();
            this.pmExportXml = new DevExpress.XtraBars.PopupMenu(this.components);
            this.btnProExport = new DevExpress.XtraBars.BarSubItem();
            this.btnMeasuredValuesExport = new DevExpress.XtraBars.BarButtonItem();
            this.bbiInspectionData = new DevExpress.XtraBars.BarButtonItem();
            this.btnStructuredObjectExport = new DevExpress.XtraBars.BarButtonItem();
            this.btnCompleteExport = new DevExpress.XtraBars.BarButtonItem();
            this.barScopeStaticName = new DevExpress.XtraBars.BarStaticItem();
            this.iHelp = new DevExpress.XtraBars.BarButtonItem();
            this.bbiTemplateEditor = new DevExpress.XtraBars.BarButtonItem();
            this.bbiCreateReportFromTemplate = new DevExpress.XtraBars.BarButtonItem();
            this.btnDeleteItem = new DevExpress.XtraBars.BarButtonItem();
            this.bbiAutotests = new DevExpress.XtraBars.BarButtonItem();
            this.pmAutoSequenceEditor = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
            this.btnGetSerializedData = new DevExpress.XtraBars.BarButtonItem();
            this.btnConnect = new DevExpress.XtraBars.BarButtonItem();
            this.btnDeafultScope = new DevExpress.XtraBars.BarButtonItem();
            this.pmScopeWork = new DevExpress.XtraBars.PopupMenu(this.components);
            this.btnMerge = new DevExpress.XtraBars.BarButtonItem();
            this.btnGetInstrumentInfo = new DevExpress.XtraBars.BarButtonItem();
            this.iImport = new DevExpress.XtraBars.BarButtonItem();
            this.pmImport = new DevExpress.XtraBars.PopupMenu(this.components);
            this.btnImportDataFromEUL = new DevExpress.XtraBars.BarButtonItem();
            this.btnImportStructure = new DevExpress.XtraBars.BarButtonItem();
            this.btnImportFromPATLink = new DevExpress.XtraBars.BarButtonItem();
            this.btnImportAPAT = new DevExpress.XtraBars.BarButtonItem();
            this.btnImportFromExcel = new DevExpress.XtraBars.BarButtonItem();
            this.btnScheduler = new DevExpress.XtraBars.BarButtonItem();
            this.marqueeBarEdit = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemMarqueeProgressBar1 = new DevExpress.XtraEditors.Repository.RepositoryItemMarqueeProgressBar();
            this.barItemUpdateAvailable = new DevExpress.XtraBars.BarStaticItem();
            this.btnExportDD = new DevExpress.XtraBars.BarButtonItem();
            this.btnTileHorz = new DevExpress.XtraBars.BarButtonItem();
            this.btnTileVert = new DevExpress.XtraBars.BarButtonItem();
            this.btnCloseAll = new DevExpress.XtraBars.BarButtonItem();
            this.btnResetWindowLayout = new DevExpress.XtraBars.BarButtonItem();
            this.btnSwithWindows = new DevExpress.XtraBars.BarButtonItem();
            this.pmSwitchWindows = new DevExpress.XtraBars.PopupMenu(this.components);
            this.WorkscopeDALVORIX = new DevExpress.XtraBars.BarButtonItem();
            this.pmScopeWorkDALVORIX = new DevExpress.XtraBars.PopupMenu(this.components);
            this.btnExplorer = new DevExpress.XtraBars.BarButtonItem();
            this.btnFileFixer = new DevExpress.XtraBars.BarButtonItem();
            this.barCloudStatus = new DevExpress.XtraBars.BarButtonItem();
            this.bbiMeasurementsOrganizer = new DevExpress.XtraBars.BarButtonItem();
            this.btnCustomListUpload = new DevExpress.XtraBars.BarButtonItem();
            this.btnCustomListDownload = new DevExpress.XtraBars.BarButtonItem();
            this.btnOpenPvDbExplorer = new DevExpress.XtraBars.BarButtonItem();
            this.btnImportUsrx = new DevExpress.XtraBars.BarButtonItem();
            this.btnExportUsrx = new DevExpress.XtraBars.BarButtonItem();
            this.btnInstrumentFilter = new DevExpress.XtraBars.BarButtonItem();
            this.pmInstrumentFilterOptions = new DevExpress.XtraBars.PopupMenu(this.components);
            this.bbiAskInstrument = new DevExpress.XtraBars.BarButtonItem();
            this.bbiClearInstrument = new DevExpress.XtraBars.BarButtonItem();
            this.barScopeStaticInstrumentNameAndProfile = new DevExpress.XtraBars.BarStaticItem();
            this.barButtonItem4 = new DevExpress.XtraBars.BarButtonItem();
            this.btnUploadToCloud = new DevExpress.XtraBars.BarButtonItem();
            this.btnDownloadFromCloud = new DevExpress.XtraBars.BarButtonItem();
            this.pmDownloadFromCloud = new DevExpress.XtraBars.PopupMenu(this.components);
            this.btnSwitchToLocalDb = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonLargeImgCollection = new DevExpress.Utils.ImageCollection(this.components);
            this.ribbonMiniToolbar1 = new DevExpress.XtraBars.Ribbon.RibbonMiniToolbar(this.components);
            this.homeRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.fileRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.CommunicationGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.pageGroupTools = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPvDbGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.groupSetting = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.structurePage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ListOrganizerPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.pageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageCustomList = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.importExportGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.AutotestsPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroupFile = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.customRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.GetSerData = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.FileFixerGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.pageView = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.PageGroup2 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.textEditAddProjectsNr = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.textEditAddBuildingsNr = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.textEditAddRoomsNr = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.textEditAddAppliancesNr = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.repositoryItemComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.repositoryItemTreeListLookUpEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTreeListLookUpEdit();
            this.repositoryItemTreeListLookUpEdit1TreeList = new DevExpress.XtraTreeList.TreeList();
            this.repositoryItemTreeListLookUpEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemTreeListLookUpEdit();
            this.repositoryItemTreeListLookUpEdit2TreeList = new DevExpress.XtraTreeList.TreeList();
            this.repositoryItemTreeListLookUpEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemTreeListLookUpEdit();
            this.repositoryItemTreeListLookUpEdit3TreeList = new DevExpress.XtraTreeList.TreeList();
            this.repositoryItemPictureEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.repositoryItemMarqueeProgressBar2 = new DevExpress.XtraEditors.Repository.RepositoryItemMarqueeProgressBar();
            this.repositoryItemImageEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageEdit();
            this.repositoryItemPictureEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.repositoryItemImageComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.repositoryItemPopupContainerEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit();
            this.repositoryItemPopupContainerEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit();
            this.ribbonStatusBar = new DevExpress.XtraBars.Ribbon.RibbonStatusBar();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.pmSave = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.dockExplorer = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer1 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.structureImageCollection = new DevExpress.Utils.ImageCollection(this.components);
            this.navbarImageListLarge = new System.Windows.Forms.ImageList(this.components);
            this.navbarImageList = new System.Windows.Forms.ImageList(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.skinsRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.colStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.bar3 = new DevExpress.XtraBars.Bar();
            this.treeViewPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.listsOrganizerPnlControl = new DevExpress.XtraEditors.PanelControl();
            this.popupControlContainer1 = new DevExpress.XtraBars.PopupControlContainer(this.components);
            this.listOrganizer1 = new Manager.Controls.ListOrganizer();
            this.autotestsPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.mainPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.instrumentsDropDownPopup = new Manager.SizablePopupContainer(this.components);
            this.instrumentsDropDownGridControl = new Manager.ExtendedControls.NoEmptyGroupsGridControl();
            this.instrumentsDropDownGridView = new Manager.ExtendedControls.NoEmptyGroupsGridView();
            this.instrumentsGroupColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.instrumentsCaptionColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.documentManager1 = new DevExpress.XtraBars.Docking2010.DocumentManager(this.components);
            this.tabbedView1 = new DevExpress.XtraBars.Docking2010.Views.Tabbed.TabbedView(this.components);
            this.alertControl = new DevExpress.XtraBars.Alerter.AlertControl(this.components);
            this.documentGroup1 = new DevExpress.XtraBars.Docking2010.Views.Tabbed.DocumentGroup(this.components);
            this.fwUpdateAlertControl1 = new CommonControls.ExtendedControls.FwUpdateAlertControl();
            this.barButtonItem3 = new DevExpress.XtraBars.BarButtonItem();
            this.syncErrorAlertControl1 = new CommonControls.ExtendedControls.SyncErrorAlertControl();
            this.ribbonPageContacts = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            ((System.ComponentModel.ISupportInitialize)(this.appMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.openPopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sharedImageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sharedImageCollection1.ImageSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmExport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmExportExcell)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmExportXml)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmAutoSequenceEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmScopeWork)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmImport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMarqueeProgressBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmSwitchWindows)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmScopeWorkDALVORIX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmInstrumentFilterOptions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmDownloadFromCloud)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonLargeImgCollection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditAddProjectsNr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditAddBuildingsNr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditAddRoomsNr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditAddAppliancesNr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTreeListLookUpEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTreeListLookUpEdit1TreeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTreeListLookUpEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTreeListLookUpEdit2TreeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTreeListLookUpEdit3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTreeListLookUpEdit3TreeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMarqueeProgressBar2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPopupContainerEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPopupContainerEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmSave)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).BeginInit();
            this.dockExplorer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.structureImageCollection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeViewPanelControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listsOrganizerPnlControl)).BeginInit();
            this.listsOrganizerPnlControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popupControlContainer1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.autotestsPanelControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainPanelControl)).BeginInit();
            this.mainPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.instrumentsDropDownPopup)).BeginInit();
            this.instrumentsDropDownPopup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.instrumentsDropDownGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.instrumentsDropDownGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentGroup1)).BeginInit();
            this.SuspendLayout();
            // 
            // appMenu
            // 
            this.appMenu.ItemLinks.Add(this.iNew);
            this.appMenu.ItemLinks.Add(this.iOpen);
            this.appMenu.ItemLinks.Add(this.btnMerge);
            this.appMenu.ItemLinks.Add(this.iImport, true);
            this.appMenu.ItemLinks.Add(this.bbiExport);
            this.appMenu.ItemLinks.Add(this.bbiSettings, true);
            this.appMenu.ItemLinks.Add(this.iHelp);
            this.appMenu.ItemLinks.Add(this.iAbout);
            this.appMenu.ItemLinks.Add(this.iExit, true);
            this.appMenu.Name = "appMenu";
            this.appMenu.Ribbon = this.ribbonControl;
            this.appMenu.ShowRightPane = true;
            // 
            // iNew
            // 
            resources.ApplyResources(this.iNew, "iNew");
            this.iNew.Id = 1;
            this.iNew.ImageOptions.ImageIndex = ((int)(resources.GetObject("iNew.ImageOptions.ImageIndex")));
            this.iNew.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("iNew.ImageOptions.LargeImageIndex")));
            this.iNew.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N));
            this.iNew.MergeOrder = 1;
            this.iNew.Name = "iNew";
            this.iNew.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.iNew.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iNew_ItemClick);
            // 
            // iOpen
            // 
            this.iOpen.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.iOpen, "iOpen");
            this.iOpen.DropDownControl = this.openPopupMenu;
            this.iOpen.Id = 2;
            this.iOpen.ImageOptions.ImageIndex = ((int)(resources.GetObject("iOpen.ImageOptions.ImageIndex")));
            this.iOpen.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("iOpen.ImageOptions.LargeImageIndex")));
            this.iOpen.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O));
            this.iOpen.MergeOrder = 2;
            this.iOpen.Name = "iOpen";
            this.iOpen.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.iOpen.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iOpen_ItemClick);
            // 
            // openPopupMenu
            // 
            this.openPopupMenu.ItemLinks.Add(this.btnOpenFromCloud);
            this.openPopupMenu.ItemLinks.Add(this.btnOpenFromPC);
            this.openPopupMenu.Name = "openPopupMenu";
            this.openPopupMenu.Ribbon = this.ribbonControl;
            // 
            // btnOpenFromCloud
            // 
            resources.ApplyResources(this.btnOpenFromCloud, "btnOpenFromCloud");
            this.btnOpenFromCloud.Id = 573;
            this.btnOpenFromCloud.Name = "btnOpenFromCloud";
            this.btnOpenFromCloud.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.btnOpenFromCloud.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnCloud_ItemClick);
            // 
            // btnOpenFromPC
            // 
            resources.ApplyResources(this.btnOpenFromPC, "btnOpenFromPC");
            this.btnOpenFromPC.Id = 574;
            this.btnOpenFromPC.Name = "btnOpenFromPC";
            this.btnOpenFromPC.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.btnOpenFromPC.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnOpenFromPC_ItemClick);
            // 
            // ribbonControl
            // 
            this.ribbonControl.AllowMinimizeRibbon = false;
            this.ribbonControl.ApplicationButtonDropDownControl = this.appMenu;
            resources.ApplyResources(this.ribbonControl, "ribbonControl");
            this.ribbonControl.AutoHideEmptyItems = true;
            this.ribbonControl.ExpandCollapseItem.Id = 0;
            this.ribbonControl.GroupAnimationLength = 100;
            this.ribbonControl.Images = this.sharedImageCollection1;
            this.ribbonControl.ItemAnimationLength = 100;
            this.ribbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl.ExpandCollapseItem,
            this.ribbonControl.SearchEditItem,
            this.btnSaveAs,
            this.iNew,
            this.iOpen,
            this.iExit,
            this.abStatus,
            this.rgbiItems,
            this.bbiCurrentInstrument,
            this.bbiLicenses,
            this.bbiDatabase,
            this.bbtniSection,
            this.bbiGUI,
            this.btnNewAutotest,
            this.btnSaveAutotest,
            this.iWelcome,
            this.iAbout,
            this.bbtnErase,
            this.bbiSettings,
            this.btnSave,
            this.GatFromFileBtn,
            this.downloadBtn,
            this.btnCreateReport,
            this.btnOpenReport,
            this.btnOpenReportFromDisk,
            this.btnLinkOpenReport,
            this.bbiExport,
            this.bbiExportToExcel,
            this.bbiExportToXML,
            this.barScopeStaticName,
            this.iHelp,
            this.bbiTemplateEditor,
            this.bbiCreateReportFromTemplate,
            this.btnDeleteItem,
            this.bbiAutotests,
            this.btnGetSerializedData,
            this.btnConnect,
            this.btnDeafultScope,
            this.btnMerge,
            this.btnGetInstrumentInfo,
            this.iImport,
            this.btnImportStructure,
            this.btnImportDataFromEUL,
            this.btnScheduler,
            this.marqueeBarEdit,
            this.btnImportFromPATLink,
            this.barItemUpdateAvailable,
            this.btnImportAPAT,
            this.btnProExport,
            this.btnMeasuredValuesExport,
            this.btnStructuredObjectExport,
            this.btnCompleteExport,
            this.bbiInspectionData,
            this.btnExportDD,
            this.btnTileHorz,
            this.btnTileVert,
            this.btnCloseAll,
            this.btnResetWindowLayout,
            this.btnSwithWindows,
            this.barButtonItem2,
            this.WorkscopeDALVORIX,
            this.btnExplorer,
            this.btnFileFixer,
            this.barCloudStatus,
            this.bbiMeasurementsOrganizer,
            this.btnCustomListUpload,
            this.btnCustomListDownload,
            this.btnOpenPvDbExplorer,
            this.btnOpenFromCloud,
            this.btnOpenFromPC,
            this.btnImportFromExcel,
            this.btnImportUsrx,
            this.btnExportUsrx,
            this.btnInstrumentFilter,
            this.barScopeStaticInstrumentNameAndProfile,
            this.barButtonItem4,
            this.bbiClearInstrument,
            this.bbiAskInstrument,
            this.btnUploadToCloud,
            this.btnDownloadFromCloud,
            this.btnSwitchToLocalDb});
            this.ribbonControl.LargeImages = this.ribbonLargeImgCollection;
            this.ribbonControl.MaxItemId = 631;
            this.ribbonControl.MdiMergeStyle = DevExpress.XtraBars.Ribbon.RibbonMdiMergeStyle.Always;
            this.ribbonControl.MiniToolbars.Add(this.ribbonMiniToolbar1);
            this.ribbonControl.Name = "ribbonControl";
            this.ribbonControl.OptionsMenuMinWidth = 5280;
            this.ribbonControl.PageAnimationLength = 200;
            this.ribbonControl.PageHeaderItemLinks.Add(this.iHelp);
            this.ribbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.homeRibbonPage,
            this.structurePage,
            this.ListOrganizerPage,
            this.AutotestsPage,
            this.customRibbonPage,
            this.pageView});
            this.ribbonControl.QuickToolbarItemLinks.Add(this.iNew);
            this.ribbonControl.QuickToolbarItemLinks.Add(this.iOpen);
            this.ribbonControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit1,
            this.textEditAddProjectsNr,
            this.textEditAddBuildingsNr,
            this.textEditAddRoomsNr,
            this.textEditAddAppliancesNr,
            this.repositoryItemComboBox1,
            this.repositoryItemTreeListLookUpEdit1,
            this.repositoryItemTreeListLookUpEdit2,
            this.repositoryItemTreeListLookUpEdit3,
            this.repositoryItemMarqueeProgressBar1,
            this.repositoryItemPictureEdit1,
            this.repositoryItemMarqueeProgressBar2,
            this.repositoryItemImageEdit1,
            this.repositoryItemPictureEdit2,
            this.repositoryItemImageComboBox1,
            this.repositoryItemPopupContainerEdit1,
            this.repositoryItemPopupContainerEdit2});
            this.ribbonControl.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonControlStyle.MacOffice;
            this.ribbonControl.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.True;
            this.ribbonControl.ShowExpandCollapseButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl.ShowToolbarCustomizeItem = false;
            this.ribbonControl.StatusBar = this.ribbonStatusBar;
            this.ribbonControl.Toolbar.ShowCustomizeItem = false;
            this.ribbonControl.ToolTipController = this.toolTipController1;
            this.ribbonControl.TransparentEditorsMode = DevExpress.Utils.DefaultBoolean.True;
            this.ribbonControl.ShowCustomizationMenu += new DevExpress.XtraBars.Ribbon.RibbonCustomizationMenuEventHandler(this.RibbonControl_ShowCustomizationMenu);
            this.ribbonControl.SelectedPageChanging += new DevExpress.XtraBars.Ribbon.RibbonPageChangingEventHandler(this.ribbonControl_SelectedPageChanging);
            this.ribbonControl.SelectedPageChanged += new System.EventHandler(this.RibbonCntrl_SelectedPageChanged);
            // 
            // sharedImageCollection1
            // 
            this.sharedImageCollection1.ImageSource.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("sharedImageCollection1.ImageSource.ImageStream")));
            this.sharedImageCollection1.ImageSource.Images.SetKeyName(0, "book_16.png");
            this.sharedImageCollection1.ImageSource.Images.SetKeyName(1, "diskette_16.png");
            this.sharedImageCollection1.ImageSource.Images.SetKeyName(2, "document_16.png");
            this.sharedImageCollection1.ImageSource.Images.SetKeyName(3, "folder_16.png");
            this.sharedImageCollection1.ImageSource.Images.SetKeyName(4, "autotests16.png");
            this.sharedImageCollection1.ImageSource.Images.SetKeyName(5, "ShortcutAutotest16.png");
            this.sharedImageCollection1.ImageSource.Images.SetKeyName(6, "help_16.png");
            this.sharedImageCollection1.ImageSource.Images.SetKeyName(7, "Collapse_blue_16.png");
            this.sharedImageCollection1.ImageSource.Images.SetKeyName(8, "Expand_blue_16.png");
            this.sharedImageCollection1.ImageSource.Images.SetKeyName(9, "find_in_file.png");
            this.sharedImageCollection1.ImageSource.Images.SetKeyName(10, "views_16.png");
            this.sharedImageCollection1.ImageSource.Images.SetKeyName(11, "add_row.png");
            this.sharedImageCollection1.ImageSource.Images.SetKeyName(12, "delete_row.png");
            this.sharedImageCollection1.ImageSource.Images.SetKeyName(13, "white_list_16.png");
            this.sharedImageCollection1.ImageSource.Images.SetKeyName(14, "document_orientation_landscape.png");
            this.sharedImageCollection1.ParentControl = this;
            // 
            // btnSaveAs
            // 
            resources.ApplyResources(this.btnSaveAs, "btnSaveAs");
            this.btnSaveAs.Id = 83;
            this.btnSaveAs.Name = "btnSaveAs";
            // 
            // iExit
            // 
            resources.ApplyResources(this.iExit, "iExit");
            this.iExit.Id = 20;
            this.iExit.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("iExit.ImageOptions.LargeImageIndex")));
            this.iExit.MergeOrder = 100;
            this.iExit.Name = "iExit";
            this.iExit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iExit_ItemClick);
            // 
            // abStatus
            // 
            resources.ApplyResources(this.abStatus, "abStatus");
            this.abStatus.Id = 31;
            this.abStatus.Name = "abStatus";
            // 
            // rgbiItems
            // 
            resources.ApplyResources(this.rgbiItems, "rgbiItems");
            this.rgbiItems.Gallery.AllowHoverImages = true;
            this.rgbiItems.Gallery.Appearance.ItemCaptionAppearance.Normal.Options.UseFont = true;
            this.rgbiItems.Gallery.Appearance.ItemCaptionAppearance.Normal.Options.UseTextOptions = true;
            this.rgbiItems.Gallery.Appearance.ItemCaptionAppearance.Normal.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.rgbiItems.Gallery.ColumnCount = 4;
            this.rgbiItems.Gallery.FixedHoverImageSize = false;
            this.rgbiItems.Gallery.ImageSize = new System.Drawing.Size(512, 126);
            this.rgbiItems.Gallery.ItemImageLocation = DevExpress.Utils.Locations.Right;
            this.rgbiItems.Gallery.RowCount = 4;
            this.rgbiItems.Id = 60;
            this.rgbiItems.Name = "rgbiItems";
            // 
            // bbiCurrentInstrument
            // 
            this.bbiCurrentInstrument.Id = 108;
            this.bbiCurrentInstrument.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("bbiCurrentInstrument.ImageOptions.LargeImageIndex")));
            this.bbiCurrentInstrument.Name = "bbiCurrentInstrument";
            resources.ApplyResources(this.bbiCurrentInstrument, "bbiCurrentInstrument");
            this.bbiCurrentInstrument.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // bbiLicenses
            // 
            this.bbiLicenses.Id = 109;
            this.bbiLicenses.ImageOptions.DisabledLargeImageIndex = 0;
            this.bbiLicenses.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("bbiLicenses.ImageOptions.LargeImageIndex")));
            this.bbiLicenses.Name = "bbiLicenses";
            resources.ApplyResources(this.bbiLicenses, "bbiLicenses");
            // 
            // bbiDatabase
            // 
            this.bbiDatabase.Id = 110;
            this.bbiDatabase.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("bbiDatabase.ImageOptions.LargeImageIndex")));
            this.bbiDatabase.Name = "bbiDatabase";
            resources.ApplyResources(this.bbiDatabase, "bbiDatabase");
            // 
            // bbtniSection
            // 
            this.bbtniSection.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.bbtniSection, "bbtniSection");
            this.bbtniSection.Id = 116;
            this.bbtniSection.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("bbtniSection.ImageOptions.LargeImageIndex")));
            this.bbtniSection.Name = "bbtniSection";
            // 
            // bbiGUI
            // 
            this.bbiGUI.Id = 135;
            this.bbiGUI.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("bbiGUI.ImageOptions.LargeImageIndex")));
            this.bbiGUI.Name = "bbiGUI";
            resources.ApplyResources(this.bbiGUI, "bbiGUI");
            // 
            // btnNewAutotest
            // 
            resources.ApplyResources(this.btnNewAutotest, "btnNewAutotest");
            this.btnNewAutotest.Id = 177;
            this.btnNewAutotest.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("btnNewAutotest.ImageOptions.LargeImageIndex")));
            this.btnNewAutotest.Name = "btnNewAutotest";
            // 
            // btnSaveAutotest
            // 
            resources.ApplyResources(this.btnSaveAutotest, "btnSaveAutotest");
            this.btnSaveAutotest.Id = 178;
            this.btnSaveAutotest.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("btnSaveAutotest.ImageOptions.LargeImageIndex")));
            this.btnSaveAutotest.Name = "btnSaveAutotest";
            // 
            // iWelcome
            // 
            resources.ApplyResources(this.iWelcome, "iWelcome");
            this.iWelcome.Id = 183;
            this.iWelcome.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("iWelcome.ImageOptions.LargeImageIndex")));
            this.iWelcome.Name = "iWelcome";
            this.iWelcome.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iWelcome_ItemClick);
            // 
            // iAbout
            // 
            resources.ApplyResources(this.iAbout, "iAbout");
            this.iAbout.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            this.iAbout.Id = 184;
            this.iAbout.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("iAbout.ImageOptions.Image")));
            this.iAbout.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("iAbout.ImageOptions.LargeImageIndex")));
            this.iAbout.MergeOrder = 23;
            this.iAbout.Name = "iAbout";
            this.iAbout.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iAbout_ItemClick);
            // 
            // bbtnErase
            // 
            resources.ApplyResources(this.bbtnErase, "bbtnErase");
            this.bbtnErase.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            this.bbtnErase.Id = 186;
            this.bbtnErase.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("bbtnErase.ImageOptions.LargeImageIndex")));
            this.bbtnErase.Name = "bbtnErase";
            this.bbtnErase.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiErase_ItemClick);
            // 
            // bbiSettings
            // 
            resources.ApplyResources(this.bbiSettings, "bbiSettings");
            this.bbiSettings.Id = 188;
            this.bbiSettings.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("bbiSettings.ImageOptions.LargeImageIndex")));
            this.bbiSettings.MergeOrder = 21;
            this.bbiSettings.Name = "bbiSettings";
            this.bbiSettings.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiSettings_ItemClick);
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Id = 213;
            this.btnSave.Name = "btnSave";
            // 
            // GatFromFileBtn
            // 
            resources.ApplyResources(this.GatFromFileBtn, "GatFromFileBtn");
            this.GatFromFileBtn.Id = 229;
            this.GatFromFileBtn.Name = "GatFromFileBtn";
            // 
            // downloadBtn
            // 
            resources.ApplyResources(this.downloadBtn, "downloadBtn");
            this.downloadBtn.Id = 239;
            this.downloadBtn.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("downloadBtn.ImageOptions.LargeImageIndex")));
            this.downloadBtn.Name = "downloadBtn";
            this.downloadBtn.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.downloadBtn_ItemClick);
            // 
            // btnCreateReport
            // 
            resources.ApplyResources(this.btnCreateReport, "btnCreateReport");
            this.btnCreateReport.Id = 260;
            this.btnCreateReport.Name = "btnCreateReport";
            // 
            // btnOpenReport
            // 
            this.btnOpenReport.Id = 38;
            this.btnOpenReport.Name = "btnOpenReport";
            // 
            // btnOpenReportFromDisk
            // 
            this.btnOpenReportFromDisk.Id = 39;
            this.btnOpenReportFromDisk.Name = "btnOpenReportFromDisk";
            // 
            // btnLinkOpenReport
            // 
            resources.ApplyResources(this.btnLinkOpenReport, "btnLinkOpenReport");
            this.btnLinkOpenReport.Id = 266;
            this.btnLinkOpenReport.Name = "btnLinkOpenReport";
            // 
            // bbiExport
            // 
            this.bbiExport.ActAsDropDown = true;
            this.bbiExport.AllowRightClickInMenu = false;
            this.bbiExport.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.bbiExport, "bbiExport");
            this.bbiExport.DropDownControl = this.pmExport;
            this.bbiExport.Id = 294;
            this.bbiExport.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("bbiExport.ImageOptions.LargeImageIndex")));
            this.bbiExport.MergeOrder = 12;
            this.bbiExport.Name = "bbiExport";
            this.bbiExport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiExport_ItemClick);
            // 
            // pmExport
            // 
            this.pmExport.ItemLinks.Add(this.bbiExportToExcel);
            this.pmExport.ItemLinks.Add(this.bbiExportToXML);
            this.pmExport.ItemLinks.Add(this.btnProExport);
            this.pmExport.Name = "pmExport";
            this.pmExport.Ribbon = this.ribbonControl;
            this.pmExport.BeforePopup += new System.ComponentModel.CancelEventHandler(this.pmExport_BeforePopup);
            // 
            // bbiExportToExcel
            // 
            this.bbiExportToExcel.AllowRightClickInMenu = false;
            resources.ApplyResources(this.bbiExportToExcel, "bbiExportToExcel");
            this.bbiExportToExcel.DropDownControl = this.pmExportExcell;
            this.bbiExportToExcel.Id = 295;
            this.bbiExportToExcel.Name = "bbiExportToExcel";
            this.bbiExportToExcel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiExportToExcel_ItemClick);
            // 
            // pmExportExcell
            // 
            this.pmExportExcell.Name = "pmExportExcell";
            this.pmExportExcell.Ribbon = this.ribbonControl;
            this.pmExportExcell.BeforePopup += new System.ComponentModel.CancelEventHandler(this.pmExportExcell_BeforePopup);
            // 
            // bbiExportToXML
            // 
            resources.ApplyResources(this.bbiExportToXML, "bbiExportToXML");
            this.bbiExportToXML.DropDownControl = this.pmExportXml;
            this.bbiExportToXML.Id = 296;
            this.bbiExportToXML.Name = "bbiExportToXML";
            this.bbiExportToXML.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiExportToXML_ItemClick);
            // 
            // pmExportXml
            // 
            this.pmExportXml.Name = "pmExportXml";
            this.pmExportXml.Ribbon = this.ribbonControl;
            this.pmExportXml.BeforePopup += new System.ComponentModel.CancelEventHandler(this.pmExportXml_BeforePopup);
            // 
            // btnProExport
            // 
            this.btnProExport.AllowRightClickInMenu = false;
            resources.ApplyResources(this.btnProExport, "btnProExport");
            this.btnProExport.Id = 374;
            this.btnProExport.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnMeasuredValuesExport),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiInspectionData),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnStructuredObjectExport),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnCompleteExport)});
            this.btnProExport.Name = "btnProExport";
            // 
            // btnMeasuredValuesExport
            // 
            resources.ApplyResources(this.btnMeasuredValuesExport, "btnMeasuredValuesExport");
            this.btnMeasuredValuesExport.Id = 375;
            this.btnMeasuredValuesExport.Name = "btnMeasuredValuesExport";
            this.btnMeasuredValuesExport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnMeasuredValuesExport_ItemClick);
            // 
            // bbiInspectionData
            // 
            resources.ApplyResources(this.bbiInspectionData, "bbiInspectionData");
            this.bbiInspectionData.Id = 382;
            this.bbiInspectionData.Name = "bbiInspectionData";
            this.bbiInspectionData.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiInspectionData_ItemClick);
            // 
            // btnStructuredObjectExport
            // 
            resources.ApplyResources(this.btnStructuredObjectExport, "btnStructuredObjectExport");
            this.btnStructuredObjectExport.Id = 376;
            this.btnStructuredObjectExport.Name = "btnStructuredObjectExport";
            this.btnStructuredObjectExport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnStructuredObjectExport_ItemClick);
            // 
            // btnCompleteExport
            // 
            resources.ApplyResources(this.btnCompleteExport, "btnCompleteExport");
            this.btnCompleteExport.Id = 377;
            this.btnCompleteExport.Name = "btnCompleteExport";
            this.btnCompleteExport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnCompleteExport_ItemClick);
            // 
            // barScopeStaticName
            // 
            resources.ApplyResources(this.barScopeStaticName, "barScopeStaticName");
            this.barScopeStaticName.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            this.barScopeStaticName.Id = 23;
            this.barScopeStaticName.Name = "barScopeStaticName";
            // 
            // iHelp
            // 
            resources.ApplyResources(this.iHelp, "iHelp");
            this.iHelp.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            this.iHelp.Id = 30;
            this.iHelp.ImageOptions.ImageIndex = ((int)(resources.GetObject("iHelp.ImageOptions.ImageIndex")));
            this.iHelp.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("iHelp.ImageOptions.LargeImageIndex")));
            this.iHelp.MergeOrder = 22;
            this.iHelp.Name = "iHelp";
            this.iHelp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.iHelp_ItemClick);
            // 
            // bbiTemplateEditor
            // 
            resources.ApplyResources(this.bbiTemplateEditor, "bbiTemplateEditor");
            this.bbiTemplateEditor.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            this.bbiTemplateEditor.Id = 36;
            this.bbiTemplateEditor.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("bbiTemplateEditor.ImageOptions.LargeImageIndex")));
            this.bbiTemplateEditor.Name = "bbiTemplateEditor";
            this.bbiTemplateEditor.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiTemplateEditor_ItemClick);
            // 
            // bbiCreateReportFromTemplate
            // 
            resources.ApplyResources(this.bbiCreateReportFromTemplate, "bbiCreateReportFromTemplate");
            this.bbiCreateReportFromTemplate.Id = 41;
            this.bbiCreateReportFromTemplate.Name = "bbiCreateReportFromTemplate";
            // 
            // btnDeleteItem
            // 
            resources.ApplyResources(this.btnDeleteItem, "btnDeleteItem");
            this.btnDeleteItem.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            this.btnDeleteItem.Id = 58;
            this.btnDeleteItem.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("btnDeleteItem.ImageOptions.LargeImageIndex")));
            this.btnDeleteItem.Name = "btnDeleteItem";
            this.btnDeleteItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDeleteItem_ItemClick);
            // 
            // bbiAutotests
            // 
            resources.ApplyResources(this.bbiAutotests, "bbiAutotests");
            this.bbiAutotests.DropDownControl = this.pmAutoSequenceEditor;
            this.bbiAutotests.Id = 60;
            this.bbiAutotests.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("bbiAutotests.ImageOptions.LargeImageIndex")));
            this.bbiAutotests.Name = "bbiAutotests";
            this.bbiAutotests.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiAutotests_ItemClick);
            // 
            // pmAutoSequenceEditor
            // 
            this.pmAutoSequenceEditor.ItemLinks.Add(this.barButtonItem2);
            this.pmAutoSequenceEditor.Name = "pmAutoSequenceEditor";
            this.pmAutoSequenceEditor.Ribbon = this.ribbonControl;
            // 
            // barButtonItem2
            // 
            resources.ApplyResources(this.barButtonItem2, "barButtonItem2");
            this.barButtonItem2.Id = 449;
            this.barButtonItem2.Name = "barButtonItem2";
            this.barButtonItem2.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem2_ItemClick);
            // 
            // btnGetSerializedData
            // 
            resources.ApplyResources(this.btnGetSerializedData, "btnGetSerializedData");
            this.btnGetSerializedData.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            this.btnGetSerializedData.Id = 65;
            this.btnGetSerializedData.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("btnGetSerializedData.ImageOptions.LargeImageIndex")));
            this.btnGetSerializedData.Name = "btnGetSerializedData";
            this.btnGetSerializedData.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnGetSerializedData_ItemClick);
            // 
            // btnConnect
            // 
            resources.ApplyResources(this.btnConnect, "btnConnect");
            this.btnConnect.Id = 17;
            this.btnConnect.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("btnConnect.ImageOptions.LargeImageIndex")));
            this.btnConnect.MergeOrder = 5;
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BtnConnect_ItemClick);
            // 
            // btnDeafultScope
            // 
            this.btnDeafultScope.ActAsDropDown = true;
            this.btnDeafultScope.AllowRightClickInMenu = false;
            this.btnDeafultScope.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.btnDeafultScope, "btnDeafultScope");
            this.btnDeafultScope.DropDownControl = this.pmScopeWork;
            this.btnDeafultScope.Id = 25;
            this.btnDeafultScope.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("btnDeafultScope.ImageOptions.LargeImageIndex")));
            this.btnDeafultScope.Name = "btnDeafultScope";
            // 
            // pmScopeWork
            // 
            this.pmScopeWork.Name = "pmScopeWork";
            this.pmScopeWork.Ribbon = this.ribbonControl;
            this.pmScopeWork.Popup += new System.EventHandler(this.pmScopeWork_Popup);
            // 
            // btnMerge
            // 
            resources.ApplyResources(this.btnMerge, "btnMerge");
            this.btnMerge.Id = 85;
            this.btnMerge.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("btnMerge.ImageOptions.LargeImageIndex")));
            this.btnMerge.MergeOrder = 3;
            this.btnMerge.Name = "btnMerge";
            this.btnMerge.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnMerge_ItemClick);
            // 
            // btnGetInstrumentInfo
            // 
            resources.ApplyResources(this.btnGetInstrumentInfo, "btnGetInstrumentInfo");
            this.btnGetInstrumentInfo.Id = 89;
            this.btnGetInstrumentInfo.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("btnGetInstrumentInfo.ImageOptions.LargeImageIndex")));
            this.btnGetInstrumentInfo.MergeOrder = 5;
            this.btnGetInstrumentInfo.Name = "btnGetInstrumentInfo";
            this.btnGetInstrumentInfo.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnBtnGetInstrumentInfoItemClick);
            // 
            // iImport
            // 
            this.iImport.ActAsDropDown = true;
            this.iImport.AllowRightClickInMenu = false;
            this.iImport.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.iImport, "iImport");
            this.iImport.DropDownControl = this.pmImport;
            this.iImport.Id = 1;
            this.iImport.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("iImport.ImageOptions.LargeImageIndex")));
            this.iImport.MergeOrder = 11;
            this.iImport.Name = "iImport";
            // 
            // pmImport
            // 
            this.pmImport.ItemLinks.Add(this.btnImportDataFromEUL);
            this.pmImport.ItemLinks.Add(this.btnImportStructure);
            this.pmImport.ItemLinks.Add(this.btnImportFromPATLink);
            this.pmImport.ItemLinks.Add(this.btnImportAPAT);
            this.pmImport.ItemLinks.Add(this.btnImportFromExcel);
            this.pmImport.Name = "pmImport";
            this.pmImport.Ribbon = this.ribbonControl;
            // 
            // btnImportDataFromEUL
            // 
            resources.ApplyResources(this.btnImportDataFromEUL, "btnImportDataFromEUL");
            this.btnImportDataFromEUL.Id = 328;
            this.btnImportDataFromEUL.Name = "btnImportDataFromEUL";
            this.btnImportDataFromEUL.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnImportDataFromEUL_ItemClick);
            // 
            // btnImportStructure
            // 
            resources.ApplyResources(this.btnImportStructure, "btnImportStructure");
            this.btnImportStructure.Id = 327;
            this.btnImportStructure.Name = "btnImportStructure";
            this.btnImportStructure.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnImportStructure_ItemClick);
            // 
            // btnImportFromPATLink
            // 
            resources.ApplyResources(this.btnImportFromPATLink, "btnImportFromPATLink");
            this.btnImportFromPATLink.Id = 349;
            this.btnImportFromPATLink.Name = "btnImportFromPATLink";
            this.btnImportFromPATLink.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.btnImportFromPATLink.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnImportFromPATLink_ItemClick);
            // 
            // btnImportAPAT
            // 
            resources.ApplyResources(this.btnImportAPAT, "btnImportAPAT");
            this.btnImportAPAT.Id = 370;
            this.btnImportAPAT.Name = "btnImportAPAT";
            this.btnImportAPAT.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.btnImportAPAT.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnImportAPAT_ItemClick);
            // 
            // btnImportFromExcel
            // 
            resources.ApplyResources(this.btnImportFromExcel, "btnImportFromExcel");
            this.btnImportFromExcel.Id = 579;
            this.btnImportFromExcel.Name = "btnImportFromExcel";
            this.btnImportFromExcel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnImportFromExcel_ItemClick);
            // 
            // btnScheduler
            // 
            resources.ApplyResources(this.btnScheduler, "btnScheduler");
            this.btnScheduler.Id = 337;
            this.btnScheduler.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("btnScheduler.ImageOptions.LargeImageIndex")));
            this.btnScheduler.Name = "btnScheduler";
            this.btnScheduler.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.btnScheduler.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnScheduler_ItemClick);
            // 
            // marqueeBarEdit
            // 
            this.marqueeBarEdit.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.marqueeBarEdit, "marqueeBarEdit");
            this.marqueeBarEdit.Edit = this.repositoryItemMarqueeProgressBar1;
            this.marqueeBarEdit.Id = 343;
            this.marqueeBarEdit.Name = "marqueeBarEdit";
            this.marqueeBarEdit.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // repositoryItemMarqueeProgressBar1
            // 
            this.repositoryItemMarqueeProgressBar1.MarqueeWidth = 25;
            this.repositoryItemMarqueeProgressBar1.Name = "repositoryItemMarqueeProgressBar1";
            // 
            // barItemUpdateAvailable
            // 
            this.barItemUpdateAvailable.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barItemUpdateAvailable, "barItemUpdateAvailable");
            this.barItemUpdateAvailable.Id = 351;
            this.barItemUpdateAvailable.ItemAppearance.Hovered.BackColor = global::System.Drawing.SystemColors.ActiveCaption;
            this.barItemUpdateAvailable.ItemAppearance.Hovered.Options.UseBackColor = true;
            this.barItemUpdateAvailable.ItemAppearance.Normal.ForeColor = System.Drawing.Color.Red;
            this.barItemUpdateAvailable.ItemAppearance.Normal.Options.UseForeColor = true;
            this.barItemUpdateAvailable.Name = "barItemUpdateAvailable";
            this.barItemUpdateAvailable.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.barItemUpdateAvailable.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barItemUpdateAvailable_ItemClick);
            // 
            // btnExportDD
            // 
            resources.ApplyResources(this.btnExportDD, "btnExportDD");
            this.btnExportDD.Id = 398;
            this.btnExportDD.Name = "btnExportDD";
            this.btnExportDD.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExportDD_ItemClick);
            // 
            // btnTileHorz
            // 
            resources.ApplyResources(this.btnTileHorz, "btnTileHorz");
            this.btnTileHorz.Enabled = false;
            this.btnTileHorz.Id = 423;
            this.btnTileHorz.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("btnTileHorz.ImageOptions.LargeImageIndex")));
            this.btnTileHorz.Name = "btnTileHorz";
            this.btnTileHorz.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnTileHorz_ItemClick);
            // 
            // btnTileVert
            // 
            resources.ApplyResources(this.btnTileVert, "btnTileVert");
            this.btnTileVert.Enabled = false;
            this.btnTileVert.Id = 424;
            this.btnTileVert.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("btnTileVert.ImageOptions.LargeImageIndex")));
            this.btnTileVert.Name = "btnTileVert";
            this.btnTileVert.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnTileVert_ItemClick);
            // 
            // btnCloseAll
            // 
            resources.ApplyResources(this.btnCloseAll, "btnCloseAll");
            this.btnCloseAll.Id = 425;
            this.btnCloseAll.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("btnCloseAll.ImageOptions.LargeImageIndex")));
            this.btnCloseAll.Name = "btnCloseAll";
            this.btnCloseAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnCloseAll_ItemClick);
            // 
            // btnResetWindowLayout
            // 
            resources.ApplyResources(this.btnResetWindowLayout, "btnResetWindowLayout");
            this.btnResetWindowLayout.Id = 426;
            this.btnResetWindowLayout.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("btnResetWindowLayout.ImageOptions.LargeImageIndex")));
            this.btnResetWindowLayout.Name = "btnResetWindowLayout";
            this.btnResetWindowLayout.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnResetWindowLayout_ItemClick);
            // 
            // btnSwithWindows
            // 
            this.btnSwithWindows.ActAsDropDown = true;
            this.btnSwithWindows.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.btnSwithWindows, "btnSwithWindows");
            this.btnSwithWindows.DropDownControl = this.pmSwitchWindows;
            this.btnSwithWindows.Id = 436;
            this.btnSwithWindows.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("btnSwithWindows.ImageOptions.LargeImageIndex")));
            this.btnSwithWindows.Name = "btnSwithWindows";
            // 
            // pmSwitchWindows
            // 
            this.pmSwitchWindows.Name = "pmSwitchWindows";
            this.pmSwitchWindows.Ribbon = this.ribbonControl;
            this.pmSwitchWindows.Popup += new System.EventHandler(this.pmSwitchWindows_Popup);
            // 
            // WorkscopeDALVORIX
            // 
            this.WorkscopeDALVORIX.ActAsDropDown = true;
            this.WorkscopeDALVORIX.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.WorkscopeDALVORIX, "WorkscopeDALVORIX");
            this.WorkscopeDALVORIX.DropDownControl = this.pmScopeWorkDALVORIX;
            this.WorkscopeDALVORIX.Id = 469;
            this.WorkscopeDALVORIX.Name = "WorkscopeDALVORIX";
            this.WorkscopeDALVORIX.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // pmScopeWorkDALVORIX
            // 
            this.pmScopeWorkDALVORIX.Name = "pmScopeWorkDALVORIX";
            this.pmScopeWorkDALVORIX.Ribbon = this.ribbonControl;
            // 
            // btnExplorer
            // 
            resources.ApplyResources(this.btnExplorer, "btnExplorer");
            this.btnExplorer.Id = 494;
            this.btnExplorer.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("btnExplorer.ImageOptions.LargeImageIndex")));
            this.btnExplorer.MergeOrder = 2;
            this.btnExplorer.Name = "btnExplorer";
            this.btnExplorer.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExplorer_ItemClick);
            // 
            // btnFileFixer
            // 
            resources.ApplyResources(this.btnFileFixer, "btnFileFixer");
            this.btnFileFixer.Id = 529;
            this.btnFileFixer.Name = "btnFileFixer";
            this.btnFileFixer.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnFileFixer_ItemClick);
            // 
            // barCloudStatus
            // 
            this.barCloudStatus.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barCloudStatus.Id = 559;
            this.barCloudStatus.ImageOptions.Image = global::Manager.Properties.Resources.greydot_8;
            this.barCloudStatus.Name = "barCloudStatus";
            this.barCloudStatus.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.barCloudStatus.VisibleInSearchMenu = false;
            this.barCloudStatus.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCloudStatus_ItemClick);
            // 
            // bbiMeasurementsOrganizer
            // 
            resources.ApplyResources(this.bbiMeasurementsOrganizer, "bbiMeasurementsOrganizer");
            this.bbiMeasurementsOrganizer.Id = 530;
            this.bbiMeasurementsOrganizer.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("bbiMeasurementsOrganizer.ImageOptions.LargeImageIndex")));
            this.bbiMeasurementsOrganizer.Name = "bbiMeasurementsOrganizer";
            this.bbiMeasurementsOrganizer.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.bbiMeasurementsOrganizer.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiMeasurementsOrganizer_ItemClick);
            // 
            // btnCustomListUpload
            // 
            resources.ApplyResources(this.btnCustomListUpload, "btnCustomListUpload");
            this.btnCustomListUpload.Id = 543;
            this.btnCustomListUpload.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("btnCustomListUpload.ImageOptions.LargeImageIndex")));
            this.btnCustomListUpload.Name = "btnCustomListUpload";
            this.btnCustomListUpload.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnCustomListUpload.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnCustomListUpload_ItemClick);
            // 
            // btnCustomListDownload
            // 
            resources.ApplyResources(this.btnCustomListDownload, "btnCustomListDownload");
            this.btnCustomListDownload.Id = 544;
            this.btnCustomListDownload.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("btnCustomListDownload.ImageOptions.LargeImageIndex")));
            this.btnCustomListDownload.Name = "btnCustomListDownload";
            this.btnCustomListDownload.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnCustomListDownload.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnCustomListDownload_ItemClick);
            // 
            // btnOpenPvDbExplorer
            // 
            resources.ApplyResources(this.btnOpenPvDbExplorer, "btnOpenPvDbExplorer");
            this.btnOpenPvDbExplorer.Id = 548;
            this.btnOpenPvDbExplorer.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnOpenPvDbExplorer.ImageOptions.LargeImage")));
            this.btnOpenPvDbExplorer.Name = "btnOpenPvDbExplorer";
            this.btnOpenPvDbExplorer.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnOpenPvDbExplorer_ItemClick);
            // 
            // btnImportUsrx
            // 
            resources.ApplyResources(this.btnImportUsrx, "btnImportUsrx");
            this.btnImportUsrx.Id = 585;
            this.btnImportUsrx.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("btnImportUsrx.ImageOptions.LargeImageIndex")));
            this.btnImportUsrx.Name = "btnImportUsrx";
            this.btnImportUsrx.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnImportUsrx_ItemClick);
            // 
            // btnExportUsrx
            // 
            resources.ApplyResources(this.btnExportUsrx, "btnExportUsrx");
            this.btnExportUsrx.Id = 586;
            this.btnExportUsrx.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("btnExportUsrx.ImageOptions.LargeImageIndex")));
            this.btnExportUsrx.Name = "btnExportUsrx";
            this.btnExportUsrx.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExportUsrx_ItemClick);
            // 
            // btnInstrumentFilter
            // 
            this.btnInstrumentFilter.AllowRightClickInMenu = false;
            this.btnInstrumentFilter.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.btnInstrumentFilter, "btnInstrumentFilter");
            this.btnInstrumentFilter.DropDownControl = this.pmInstrumentFilterOptions;
            this.btnInstrumentFilter.Id = 589;
            this.btnInstrumentFilter.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("btnInstrumentFilter.ImageOptions.LargeImageIndex")));
            this.btnInstrumentFilter.Name = "btnInstrumentFilter";
            this.btnInstrumentFilter.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnInstrumentFilter_ItemClick);
            // 
            // pmInstrumentFilterOptions
            // 
            this.pmInstrumentFilterOptions.ItemLinks.Add(this.bbiAskInstrument);
            this.pmInstrumentFilterOptions.ItemLinks.Add(this.bbiClearInstrument);
            this.pmInstrumentFilterOptions.Name = "pmInstrumentFilterOptions";
            this.pmInstrumentFilterOptions.Ribbon = this.ribbonControl;
            // 
            // bbiAskInstrument
            // 
            resources.ApplyResources(this.bbiAskInstrument, "bbiAskInstrument");
            this.bbiAskInstrument.Id = 621;
            this.bbiAskInstrument.Name = "bbiAskInstrument";
            this.bbiAskInstrument.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiAskInstrument_ItemClick);
            // 
            // bbiClearInstrument
            // 
            resources.ApplyResources(this.bbiClearInstrument, "bbiClearInstrument");
            this.bbiClearInstrument.Id = 613;
            this.bbiClearInstrument.Name = "bbiClearInstrument";
            this.bbiClearInstrument.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiClearInstrument_ItemClick);
            // 
            // barScopeStaticInstrumentNameAndProfile
            // 
            resources.ApplyResources(this.barScopeStaticInstrumentNameAndProfile, "barScopeStaticInstrumentNameAndProfile");
            this.barScopeStaticInstrumentNameAndProfile.Id = 602;
            this.barScopeStaticInstrumentNameAndProfile.Name = "barScopeStaticInstrumentNameAndProfile";
            // 
            // barButtonItem4
            // 
            resources.ApplyResources(this.barButtonItem4, "barButtonItem4");
            this.barButtonItem4.Id = 612;
            this.barButtonItem4.Name = "barButtonItem4";
            // 
            // btnUploadToCloud
            // 
            resources.ApplyResources(this.btnUploadToCloud, "btnUploadToCloud");
            this.btnUploadToCloud.Id = 624;
            this.btnUploadToCloud.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("btnUploadToCloud.ImageOptions.LargeImageIndex")));
            this.btnUploadToCloud.Name = "btnUploadToCloud";
            this.btnUploadToCloud.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnUploadToCloud_ItemClick);
            // 
            // btnDownloadFromCloud
            // 
            this.btnDownloadFromCloud.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.btnDownloadFromCloud, "btnDownloadFromCloud");
            this.btnDownloadFromCloud.DropDownControl = this.pmDownloadFromCloud;
            this.btnDownloadFromCloud.Id = 625;
            this.btnDownloadFromCloud.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("btnDownloadFromCloud.ImageOptions.LargeImageIndex")));
            this.btnDownloadFromCloud.Name = "btnDownloadFromCloud";
            this.btnDownloadFromCloud.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDownloadFromCloud_ItemClick);
            // 
            // pmDownloadFromCloud
            // 
            this.pmDownloadFromCloud.ItemLinks.Add(this.btnSwitchToLocalDb);
            this.pmDownloadFromCloud.Name = "pmDownloadFromCloud";
            this.pmDownloadFromCloud.Ribbon = this.ribbonControl;
            // 
            // btnSwitchToLocalDb
            // 
            resources.ApplyResources(this.btnSwitchToLocalDb, "btnSwitchToLocalDb");
            this.btnSwitchToLocalDb.Id = 626;
            this.btnSwitchToLocalDb.Name = "btnSwitchToLocalDb";
            this.btnSwitchToLocalDb.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnSwitchToLocalDb_ItemClick);
            // 
            // ribbonLargeImgCollection
            // 
            resources.ApplyResources(this.ribbonLargeImgCollection, "ribbonLargeImgCollection");
            this.ribbonLargeImgCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("ribbonLargeImgCollection.ImageStream")));
            this.ribbonLargeImgCollection.Images.SetKeyName(0, "document_32.png");
            this.ribbonLargeImgCollection.Images.SetKeyName(1, "ruler_square_32.png");
            this.ribbonLargeImgCollection.Images.SetKeyName(2, "close_32.png");
            this.ribbonLargeImgCollection.Images.SetKeyName(3, "trash_can_32.png");
            this.ribbonLargeImgCollection.Images.SetKeyName(4, "download_32.png");
            this.ribbonLargeImgCollection.Images.SetKeyName(5, "book_32.png");
            this.ribbonLargeImgCollection.Images.SetKeyName(6, "copy2_32.png");
            this.ribbonLargeImgCollection.Images.SetKeyName(7, "diskette_32.png");
            this.ribbonLargeImgCollection.Images.SetKeyName(8, "folder_32.png");
            this.ribbonLargeImgCollection.Images.SetKeyName(9, "home_32.png");
            this.ribbonLargeImgCollection.Images.SetKeyName(10, "paste2_32.png");
            this.ribbonLargeImgCollection.Images.SetKeyName(11, "scissors_32.png");
            this.ribbonLargeImgCollection.Images.SetKeyName(12, "upload_32.png");
            this.ribbonLargeImgCollection.Images.SetKeyName(13, "history2_32.png");
            this.ribbonLargeImgCollection.Images.SetKeyName(14, "library_32.png");
            this.ribbonLargeImgCollection.Images.SetKeyName(15, "gear.png");
            this.ribbonLargeImgCollection.Images.SetKeyName(16, "card_design_32.png");
            this.ribbonLargeImgCollection.Images.SetKeyName(17, "excel.png");
            this.ribbonLargeImgCollection.Images.SetKeyName(18, "export.png");
            this.ribbonLargeImgCollection.Images.SetKeyName(19, "file_format_xml.png");
            this.ribbonLargeImgCollection.Images.SetKeyName(20, "help_32.png");
            this.ribbonLargeImgCollection.Images.SetKeyName(21, "contract_32.png");
            this.ribbonLargeImgCollection.Images.SetKeyName(22, "delete_row.png");
            this.ribbonLargeImgCollection.Images.SetKeyName(23, "autotests.png");
            this.ribbonLargeImgCollection.Images.SetKeyName(24, "connect_32.png");
            this.ribbonLargeImgCollection.Images.SetKeyName(25, "update_version_32.png");
            this.ribbonLargeImgCollection.Images.SetKeyName(26, "autoresponse_32.png");
            this.ribbonLargeImgCollection.Images.SetKeyName(27, "web_development_32.png");
            this.ribbonLargeImgCollection.Images.SetKeyName(28, "paste3.png");
            this.ribbonLargeImgCollection.Images.SetKeyName(29, "grades_report_32.png");
            this.ribbonLargeImgCollection.Images.SetKeyName(30, "merge_object.png");
            this.ribbonLargeImgCollection.Images.SetKeyName(31, "info_32.png");
            this.ribbonLargeImgCollection.Images.SetKeyName(32, "aim_32.png");
            this.ribbonLargeImgCollection.Images.SetKeyName(33, "import.png");
            this.ribbonLargeImgCollection.Images.SetKeyName(34, "InspectionEdit.png");
            this.ribbonLargeImgCollection.Images.SetKeyName(35, "schedule_32.png");
            this.ribbonLargeImgCollection.Images.SetKeyName(36, "cloud_From_32_fix.png");
            this.ribbonLargeImgCollection.Images.SetKeyName(37, "space_evenly_vertical_32.png");
            this.ribbonLargeImgCollection.Images.SetKeyName(38, "space_evenly_horizontal_32.png");
            this.ribbonLargeImgCollection.Images.SetKeyName(39, "layout_32.png");
            this.ribbonLargeImgCollection.Images.SetKeyName(40, "switch_windows.png");
            this.ribbonLargeImgCollection.Images.SetKeyName(41, "cloud_To_32_fix.png");
            this.ribbonLargeImgCollection.Images.SetKeyName(42, "cloud_32.png");
            this.ribbonLargeImgCollection.Images.SetKeyName(43, "monitor2_32.png");
            // 
            // homeRibbonPage
            // 
            this.homeRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.fileRibbonPageGroup,
            this.CommunicationGroup,
            this.pageGroupTools,
            this.ribbonPvDbGroup,
            this.groupSetting});
            this.homeRibbonPage.MergeOrder = 0;
            this.homeRibbonPage.Name = "homeRibbonPage";
            this.homeRibbonPage.Tag = "Home";
            resources.ApplyResources(this.homeRibbonPage, "homeRibbonPage");
            // 
            // fileRibbonPageGroup
            // 
            this.fileRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.fileRibbonPageGroup.ItemLinks.Add(this.iWelcome);
            this.fileRibbonPageGroup.ItemLinks.Add(this.iNew);
            this.fileRibbonPageGroup.ItemLinks.Add(this.iOpen, false, "", "", true);
            this.fileRibbonPageGroup.MergeOrder = 0;
            this.fileRibbonPageGroup.Name = "fileRibbonPageGroup";
            resources.ApplyResources(this.fileRibbonPageGroup, "fileRibbonPageGroup");
            // 
            // CommunicationGroup
            // 
            this.CommunicationGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.CommunicationGroup.ItemLinks.Add(this.downloadBtn);
            this.CommunicationGroup.ItemLinks.Add(this.btnConnect);
            this.CommunicationGroup.ItemLinks.Add(this.btnGetInstrumentInfo);
            this.CommunicationGroup.MergeOrder = 1;
            this.CommunicationGroup.Name = "CommunicationGroup";
            resources.ApplyResources(this.CommunicationGroup, "CommunicationGroup");
            // 
            // pageGroupTools
            // 
            this.pageGroupTools.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.pageGroupTools.ItemLinks.Add(this.btnExplorer);
            this.pageGroupTools.ItemLinks.Add(this.bbiTemplateEditor);
            this.pageGroupTools.ItemLinks.Add(this.bbiAutotests);
            this.pageGroupTools.ItemLinks.Add(this.bbiMeasurementsOrganizer);
            this.pageGroupTools.ItemLinks.Add(this.btnScheduler);
            this.pageGroupTools.MergeOrder = 5;
            this.pageGroupTools.Name = "pageGroupTools";
            resources.ApplyResources(this.pageGroupTools, "pageGroupTools");
            // 
            // ribbonPvDbGroup
            // 
            this.ribbonPvDbGroup.ItemLinks.Add(this.btnOpenPvDbExplorer);
            this.ribbonPvDbGroup.MergeOrder = 5;
            this.ribbonPvDbGroup.Name = "ribbonPvDbGroup";
            resources.ApplyResources(this.ribbonPvDbGroup, "ribbonPvDbGroup");
            // 
            // groupSetting
            // 
            this.groupSetting.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupSetting.ItemLinks.Add(this.btnDeafultScope);
            this.groupSetting.ItemLinks.Add(this.btnInstrumentFilter);
            this.groupSetting.ItemLinks.Add(this.WorkscopeDALVORIX);
            this.groupSetting.MergeOrder = 5;
            this.groupSetting.Name = "groupSetting";
            resources.ApplyResources(this.groupSetting, "groupSetting");
            // 
            // structurePage
            // 
            this.structurePage.MergeOrder = 0;
            this.structurePage.Name = "structurePage";
            this.structurePage.Tag = "Structure";
            resources.ApplyResources(this.structurePage, "structurePage");
            // 
            // ListOrganizerPage
            // 
            this.ListOrganizerPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.pageGroup,
            this.ribbonPageContacts,
            this.ribbonPageCustomList,
            this.importExportGroup});
            this.ListOrganizerPage.MergeOrder = 1;
            this.ListOrganizerPage.Name = "ListOrganizerPage";
            this.ListOrganizerPage.Tag = "Lists Organizer";
            resources.ApplyResources(this.ListOrganizerPage, "ListOrganizerPage");
            // 
            // pageGroup
            // 
            this.pageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.pageGroup.ItemLinks.Add(this.bbtnErase);
            this.pageGroup.ItemLinks.Add(this.btnDeleteItem);
            this.pageGroup.MergeOrder = 0;
            this.pageGroup.Name = "pageGroup";
            this.pageGroup.State = DevExpress.XtraBars.Ribbon.RibbonPageGroupState.Expanded;
            resources.ApplyResources(this.pageGroup, "pageGroup");
            // 
            // ribbonPageCustomList
            // 
            this.ribbonPageCustomList.ItemLinks.Add(this.btnCustomListDownload);
            this.ribbonPageCustomList.ItemLinks.Add(this.btnCustomListUpload);
            this.ribbonPageCustomList.Name = "ribbonPageCustomList";
            resources.ApplyResources(this.ribbonPageCustomList, "ribbonPageCustomList");
            // 
            // importExportGroup
            // 
            this.importExportGroup.ItemLinks.Add(this.btnImportUsrx);
            this.importExportGroup.ItemLinks.Add(this.btnExportUsrx);
            this.importExportGroup.Name = "importExportGroup";
            resources.ApplyResources(this.importExportGroup, "importExportGroup");
            // 
            // AutotestsPage
            // 
            this.AutotestsPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroupFile});
            this.AutotestsPage.Name = "AutotestsPage";
            this.AutotestsPage.Tag = "Autotests";
            resources.ApplyResources(this.AutotestsPage, "AutotestsPage");
            this.AutotestsPage.Visible = false;
            // 
            // ribbonPageGroupFile
            // 
            this.ribbonPageGroupFile.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonPageGroupFile.ItemLinks.Add(this.btnNewAutotest);
            this.ribbonPageGroupFile.ItemLinks.Add(this.btnSaveAutotest);
            this.ribbonPageGroupFile.Name = "ribbonPageGroupFile";
            resources.ApplyResources(this.ribbonPageGroupFile, "ribbonPageGroupFile");
            // 
            // customRibbonPage
            // 
            this.customRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.GetSerData,
            this.FileFixerGroup});
            this.customRibbonPage.Name = "customRibbonPage";
            this.customRibbonPage.Tag = "Custom";
            resources.ApplyResources(this.customRibbonPage, "customRibbonPage");
            this.customRibbonPage.Visible = false;
            // 
            // GetSerData
            // 
            this.GetSerData.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.GetSerData.ItemLinks.Add(this.btnGetSerializedData);
            this.GetSerData.ItemLinks.Add(this.btnExportDD);
            this.GetSerData.Name = "GetSerData";
            resources.ApplyResources(this.GetSerData, "GetSerData");
            this.GetSerData.Visible = false;
            // 
            // FileFixerGroup
            // 
            this.FileFixerGroup.ItemLinks.Add(this.btnFileFixer);
            this.FileFixerGroup.Name = "FileFixerGroup";
            resources.ApplyResources(this.FileFixerGroup, "FileFixerGroup");
            this.FileFixerGroup.Visible = false;
            // 
            // pageView
            // 
            this.pageView.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.PageGroup2});
            this.pageView.Name = "pageView";
            this.pageView.Tag = "View";
            resources.ApplyResources(this.pageView, "pageView");
            // 
            // PageGroup2
            // 
            this.PageGroup2.ItemLinks.Add(this.btnTileHorz);
            this.PageGroup2.ItemLinks.Add(this.btnTileVert);
            this.PageGroup2.ItemLinks.Add(this.btnCloseAll);
            this.PageGroup2.ItemLinks.Add(this.btnResetWindowLayout);
            this.PageGroup2.ItemLinks.Add(this.btnSwithWindows);
            this.PageGroup2.Name = "PageGroup2";
            // 
            // repositoryItemTextEdit1
            // 
            resources.ApplyResources(this.repositoryItemTextEdit1, "repositoryItemTextEdit1");
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // textEditAddProjectsNr
            // 
            resources.ApplyResources(this.textEditAddProjectsNr, "textEditAddProjectsNr");
            this.textEditAddProjectsNr.Mask.EditMask = resources.GetString("textEditAddProjectsNr.Mask.EditMask");
            this.textEditAddProjectsNr.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("textEditAddProjectsNr.Mask.MaskType")));
            this.textEditAddProjectsNr.MaxLength = 3;
            this.textEditAddProjectsNr.Name = "textEditAddProjectsNr";
            // 
            // textEditAddBuildingsNr
            // 
            resources.ApplyResources(this.textEditAddBuildingsNr, "textEditAddBuildingsNr");
            this.textEditAddBuildingsNr.Mask.EditMask = resources.GetString("textEditAddBuildingsNr.Mask.EditMask");
            this.textEditAddBuildingsNr.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("textEditAddBuildingsNr.Mask.MaskType")));
            this.textEditAddBuildingsNr.MaxLength = 3;
            this.textEditAddBuildingsNr.Name = "textEditAddBuildingsNr";
            // 
            // textEditAddRoomsNr
            // 
            resources.ApplyResources(this.textEditAddRoomsNr, "textEditAddRoomsNr");
            this.textEditAddRoomsNr.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textEditAddRoomsNr.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textEditAddRoomsNr.Mask.EditMask = resources.GetString("textEditAddRoomsNr.Mask.EditMask");
            this.textEditAddRoomsNr.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("textEditAddRoomsNr.Mask.MaskType")));
            this.textEditAddRoomsNr.MaxLength = 3;
            this.textEditAddRoomsNr.Name = "textEditAddRoomsNr";
            // 
            // textEditAddAppliancesNr
            // 
            resources.ApplyResources(this.textEditAddAppliancesNr, "textEditAddAppliancesNr");
            this.textEditAddAppliancesNr.Mask.EditMask = resources.GetString("textEditAddAppliancesNr.Mask.EditMask");
            this.textEditAddAppliancesNr.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("textEditAddAppliancesNr.Mask.MaskType")));
            this.textEditAddAppliancesNr.MaxLength = 3;
            this.textEditAddAppliancesNr.Name = "textEditAddAppliancesNr";
            // 
            // repositoryItemComboBox1
            // 
            resources.ApplyResources(this.repositoryItemComboBox1, "repositoryItemComboBox1");
            this.repositoryItemComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboBox1.Buttons"))))});
            this.repositoryItemComboBox1.Name = "repositoryItemComboBox1";
            // 
            // repositoryItemTreeListLookUpEdit1
            // 
            resources.ApplyResources(this.repositoryItemTreeListLookUpEdit1, "repositoryItemTreeListLookUpEdit1");
            this.repositoryItemTreeListLookUpEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemTreeListLookUpEdit1.Buttons"))))});
            this.repositoryItemTreeListLookUpEdit1.Name = "repositoryItemTreeListLookUpEdit1";
            this.repositoryItemTreeListLookUpEdit1.TreeList = this.repositoryItemTreeListLookUpEdit1TreeList;
            // 
            // repositoryItemTreeListLookUpEdit1TreeList
            // 
            resources.ApplyResources(this.repositoryItemTreeListLookUpEdit1TreeList, "repositoryItemTreeListLookUpEdit1TreeList");
            this.repositoryItemTreeListLookUpEdit1TreeList.Name = "repositoryItemTreeListLookUpEdit1TreeList";
            this.repositoryItemTreeListLookUpEdit1TreeList.OptionsView.ShowIndentAsRowStyle = true;
            // 
            // repositoryItemTreeListLookUpEdit2
            // 
            resources.ApplyResources(this.repositoryItemTreeListLookUpEdit2, "repositoryItemTreeListLookUpEdit2");
            this.repositoryItemTreeListLookUpEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemTreeListLookUpEdit2.Buttons"))))});
            this.repositoryItemTreeListLookUpEdit2.Name = "repositoryItemTreeListLookUpEdit2";
            this.repositoryItemTreeListLookUpEdit2.TreeList = this.repositoryItemTreeListLookUpEdit2TreeList;
            // 
            // repositoryItemTreeListLookUpEdit2TreeList
            // 
            resources.ApplyResources(this.repositoryItemTreeListLookUpEdit2TreeList, "repositoryItemTreeListLookUpEdit2TreeList");
            this.repositoryItemTreeListLookUpEdit2TreeList.Name = "repositoryItemTreeListLookUpEdit2TreeList";
            this.repositoryItemTreeListLookUpEdit2TreeList.OptionsView.ShowIndentAsRowStyle = true;
            // 
            // repositoryItemTreeListLookUpEdit3
            // 
            resources.ApplyResources(this.repositoryItemTreeListLookUpEdit3, "repositoryItemTreeListLookUpEdit3");
            this.repositoryItemTreeListLookUpEdit3.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemTreeListLookUpEdit3.Buttons"))))});
            this.repositoryItemTreeListLookUpEdit3.ImmediatePopup = true;
            this.repositoryItemTreeListLookUpEdit3.Name = "repositoryItemTreeListLookUpEdit3";
            this.repositoryItemTreeListLookUpEdit3.ReadOnly = true;
            this.repositoryItemTreeListLookUpEdit3.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.repositoryItemTreeListLookUpEdit3.TreeList = this.repositoryItemTreeListLookUpEdit3TreeList;
            // 
            // repositoryItemTreeListLookUpEdit3TreeList
            // 
            resources.ApplyResources(this.repositoryItemTreeListLookUpEdit3TreeList, "repositoryItemTreeListLookUpEdit3TreeList");
            this.repositoryItemTreeListLookUpEdit3TreeList.Name = "repositoryItemTreeListLookUpEdit3TreeList";
            this.repositoryItemTreeListLookUpEdit3TreeList.OptionsView.ShowIndentAsRowStyle = true;
            // 
            // repositoryItemPictureEdit1
            // 
            this.repositoryItemPictureEdit1.Name = "repositoryItemPictureEdit1";
            // 
            // repositoryItemMarqueeProgressBar2
            // 
            this.repositoryItemMarqueeProgressBar2.AllowFocused = false;
            this.repositoryItemMarqueeProgressBar2.Name = "repositoryItemMarqueeProgressBar2";
            this.repositoryItemMarqueeProgressBar2.ProgressViewStyle = DevExpress.XtraEditors.Controls.ProgressViewStyle.Broken;
            this.repositoryItemMarqueeProgressBar2.ReadOnly = true;
            this.repositoryItemMarqueeProgressBar2.Stopped = true;
            // 
            // repositoryItemImageEdit1
            // 
            resources.ApplyResources(this.repositoryItemImageEdit1, "repositoryItemImageEdit1");
            this.repositoryItemImageEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageEdit1.Buttons"))))});
            this.repositoryItemImageEdit1.Name = "repositoryItemImageEdit1";
            // 
            // repositoryItemPictureEdit2
            // 
            this.repositoryItemPictureEdit2.Name = "repositoryItemPictureEdit2";
            // 
            // repositoryItemImageComboBox1
            // 
            resources.ApplyResources(this.repositoryItemImageComboBox1, "repositoryItemImageComboBox1");
            this.repositoryItemImageComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageComboBox1.Buttons"))))});
            this.repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
            // 
            // repositoryItemPopupContainerEdit1
            // 
            resources.ApplyResources(this.repositoryItemPopupContainerEdit1, "repositoryItemPopupContainerEdit1");
            this.repositoryItemPopupContainerEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemPopupContainerEdit1.Buttons"))))});
            this.repositoryItemPopupContainerEdit1.Name = "repositoryItemPopupContainerEdit1";
            // 
            // repositoryItemPopupContainerEdit2
            // 
            resources.ApplyResources(this.repositoryItemPopupContainerEdit2, "repositoryItemPopupContainerEdit2");
            this.repositoryItemPopupContainerEdit2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.repositoryItemPopupContainerEdit2.Name = "repositoryItemPopupContainerEdit2";
            this.repositoryItemPopupContainerEdit2.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
            this.repositoryItemPopupContainerEdit2.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // ribbonStatusBar
            // 
            this.ribbonStatusBar.ItemLinks.Add(this.barScopeStaticName);
            this.ribbonStatusBar.ItemLinks.Add(this.marqueeBarEdit);
            this.ribbonStatusBar.ItemLinks.Add(this.barItemUpdateAvailable);
            this.ribbonStatusBar.ItemLinks.Add(this.barCloudStatus);
            this.ribbonStatusBar.ItemLinks.Add(this.barScopeStaticInstrumentNameAndProfile);
            resources.ApplyResources(this.ribbonStatusBar, "ribbonStatusBar");
            this.ribbonStatusBar.Name = "ribbonStatusBar";
            this.ribbonStatusBar.Ribbon = this.ribbonControl;
            // 
            // pmSave
            // 
            this.pmSave.ItemLinks.Add(this.btnSave);
            this.pmSave.ItemLinks.Add(this.btnSaveAs);
            this.pmSave.Name = "pmSave";
            this.pmSave.Ribbon = this.ribbonControl;
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.DockManager = this.dockManager1;
            this.barManager1.Form = this;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            this.barDockControlTop.Manager = this.barManager1;
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            this.barDockControlBottom.Manager = this.barManager1;
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            this.barDockControlLeft.Manager = this.barManager1;
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            this.barDockControlRight.Manager = this.barManager1;
            // 
            // dockManager1
            // 
            this.dockManager1.AutoHideSpeed = 100;
            this.dockManager1.DockingOptions.CloseActiveTabOnly = false;
            this.dockManager1.DockingOptions.FloatOnDblClick = false;
            this.dockManager1.DockingOptions.ShowAutoHideButton = false;
            this.dockManager1.DockingOptions.ShowCloseButton = false;
            this.dockManager1.DockingOptions.ShowMaximizeButton = false;
            this.dockManager1.DockMode = DevExpress.XtraBars.Docking.Helpers.DockMode.Standard;
            this.dockManager1.Form = this;
            this.dockManager1.HiddenPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.dockExplorer});
            this.dockManager1.MenuManager = this.barManager1;
            this.dockManager1.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "DevExpress.XtraBars.StandaloneBarDockControl",
            "System.Windows.Forms.StatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl"});
            this.dockManager1.ValidateFloatFormChildrenOnDeactivate = false;
            // 
            // dockExplorer
            // 
            this.dockExplorer.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.dockExplorer.Appearance.Options.UseBackColor = true;
            this.dockExplorer.Controls.Add(this.controlContainer1);
            this.dockExplorer.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.dockExplorer.FloatSize = new System.Drawing.Size(268, 506);
            this.dockExplorer.ID = new System.Guid("23cbfc92-a020-4ef5-b353-85c25b894ec2");
            resources.ApplyResources(this.dockExplorer, "dockExplorer");
            this.dockExplorer.Name = "dockExplorer";
            this.dockExplorer.OriginalSize = new System.Drawing.Size(200, 200);
            this.dockExplorer.SavedDock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.dockExplorer.SavedIndex = 0;
            this.dockExplorer.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
            // 
            // controlContainer1
            // 
            resources.ApplyResources(this.controlContainer1, "controlContainer1");
            this.controlContainer1.Name = "controlContainer1";
            // 
            // structureImageCollection
            // 
            this.structureImageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("structureImageCollection.ImageStream")));
            this.structureImageCollection.Images.SetKeyName(0, "diskette_16.png");
            this.structureImageCollection.Images.SetKeyName(1, "folder_16.png");
            this.structureImageCollection.Images.SetKeyName(2, "document_16.png");
            this.structureImageCollection.Images.SetKeyName(3, "book_16.png");
            // 
            // navbarImageListLarge
            // 
            this.navbarImageListLarge.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("navbarImageListLarge.ImageStream")));
            this.navbarImageListLarge.TransparentColor = global::System.Drawing.Color.Transparent;
            this.navbarImageListLarge.Images.SetKeyName(0, "Mail_32x32.png");
            this.navbarImageListLarge.Images.SetKeyName(1, "Organizer_32x32.png");
            this.navbarImageListLarge.Images.SetKeyName(2, "Hard_Drive_32x32.png");
            this.navbarImageListLarge.Images.SetKeyName(3, "listsOrganizer_32x32.png");
            // 
            // navbarImageList
            // 
            this.navbarImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("navbarImageList.ImageStream")));
            this.navbarImageList.TransparentColor = global::System.Drawing.Color.Transparent;
            this.navbarImageList.Images.SetKeyName(0, "Inbox_16x16.png");
            this.navbarImageList.Images.SetKeyName(1, "Outbox_16x16.png");
            this.navbarImageList.Images.SetKeyName(2, "Drafts_16x16.png");
            this.navbarImageList.Images.SetKeyName(3, "Trash_16x16.png");
            this.navbarImageList.Images.SetKeyName(4, "Calendar_16x16.png");
            this.navbarImageList.Images.SetKeyName(5, "Tasks_16x16.png");
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = global::System.Drawing.Color.Magenta;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "");
            // 
            // skinsRibbonPageGroup
            // 
            this.skinsRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.skinsRibbonPageGroup.Name = "skinsRibbonPageGroup";
            resources.ApplyResources(this.skinsRibbonPageGroup, "skinsRibbonPageGroup");
            // 
            // colStatus
            // 
            this.colStatus.FieldName = "Status";
            this.colStatus.Name = "colStatus";
            resources.ApplyResources(this.colStatus, "colStatus");
            // 
            // bar3
            // 
            this.bar3.BarName = "Status bar";
            this.bar3.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.bar3.DockCol = 0;
            this.bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.bar3.OptionsBar.AllowQuickCustomization = false;
            this.bar3.OptionsBar.DrawDragBorder = false;
            this.bar3.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.bar3, "bar3");
            // 
            // treeViewPanelControl
            // 
            this.treeViewPanelControl.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("treeViewPanelControl.Appearance.Image")));
            this.treeViewPanelControl.Appearance.Options.UseImage = true;
            resources.ApplyResources(this.treeViewPanelControl, "treeViewPanelControl");
            this.treeViewPanelControl.Name = "treeViewPanelControl";
            this.treeViewPanelControl.Tag = "Explorer";
            // 
            // listsOrganizerPnlControl
            // 
            this.listsOrganizerPnlControl.Controls.Add(this.popupControlContainer1);
            this.listsOrganizerPnlControl.Controls.Add(this.listOrganizer1);
            resources.ApplyResources(this.listsOrganizerPnlControl, "listsOrganizerPnlControl");
            this.listsOrganizerPnlControl.Name = "listsOrganizerPnlControl";
            this.listsOrganizerPnlControl.Tag = "Lists Organizer";
            // 
            // popupControlContainer1
            // 
            this.popupControlContainer1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            resources.ApplyResources(this.popupControlContainer1, "popupControlContainer1");
            this.popupControlContainer1.Name = "popupControlContainer1";
            this.popupControlContainer1.Ribbon = this.ribbonControl;
            // 
            // listOrganizer1
            // 
            resources.ApplyResources(this.listOrganizer1, "listOrganizer1");
            this.listOrganizer1.Name = "listOrganizer1";
            // 
            // autotestsPanelControl
            // 
            resources.ApplyResources(this.autotestsPanelControl, "autotestsPanelControl");
            this.autotestsPanelControl.Name = "autotestsPanelControl";
            this.autotestsPanelControl.Tag = "Autotests";
            // 
            // mainPanelControl
            // 
            this.mainPanelControl.Controls.Add(this.instrumentsDropDownPopup);
            this.mainPanelControl.Controls.Add(this.autotestsPanelControl);
            this.mainPanelControl.Controls.Add(this.listsOrganizerPnlControl);
            this.mainPanelControl.Controls.Add(this.treeViewPanelControl);
            resources.ApplyResources(this.mainPanelControl, "mainPanelControl");
            this.mainPanelControl.Name = "mainPanelControl";
            // 
            // instrumentsDropDownPopup
            // 
            this.instrumentsDropDownPopup.Appearance.BackColor = global::System.Drawing.Color.Transparent;
            this.instrumentsDropDownPopup.Appearance.Options.UseBackColor = true;
            this.instrumentsDropDownPopup.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.instrumentsDropDownPopup.Controls.Add(this.instrumentsDropDownGridControl);
            resources.ApplyResources(this.instrumentsDropDownPopup, "instrumentsDropDownPopup");
            this.instrumentsDropDownPopup.Name = "instrumentsDropDownPopup";
            this.instrumentsDropDownPopup.Ribbon = this.ribbonControl;
            // 
            // instrumentsDropDownGridControl
            // 
            resources.ApplyResources(this.instrumentsDropDownGridControl, "instrumentsDropDownGridControl");
            this.instrumentsDropDownGridControl.MainView = this.instrumentsDropDownGridView;
            this.instrumentsDropDownGridControl.MenuManager = this.ribbonControl;
            this.instrumentsDropDownGridControl.Name = "instrumentsDropDownGridControl";
            this.instrumentsDropDownGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.instrumentsDropDownGridView});
            // 
            // instrumentsDropDownGridView
            // 
            this.instrumentsDropDownGridView.Appearance.GroupRow.Font = ((System.Drawing.Font)(resources.GetObject("instrumentsDropDownGridView.Appearance.GroupRow.Font")));
            this.instrumentsDropDownGridView.Appearance.GroupRow.Options.UseFont = true;
            this.instrumentsDropDownGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.instrumentsGroupColumn,
            this.instrumentsCaptionColumn});
            this.instrumentsDropDownGridView.GridControl = this.instrumentsDropDownGridControl;
            resources.ApplyResources(this.instrumentsDropDownGridView, "instrumentsDropDownGridView");
            this.instrumentsDropDownGridView.GroupRowHeight = 30;
            this.instrumentsDropDownGridView.Name = "instrumentsDropDownGridView";
            this.instrumentsDropDownGridView.OptionsBehavior.AllowGroupExpandAnimation = DevExpress.Utils.DefaultBoolean.False;
            this.instrumentsDropDownGridView.OptionsBehavior.Editable = false;
            this.instrumentsDropDownGridView.OptionsView.ShowColumnHeaders = false;
            this.instrumentsDropDownGridView.OptionsView.ShowGroupPanel = false;
            this.instrumentsDropDownGridView.OptionsView.ShowIndicator = false;
            this.instrumentsDropDownGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.instrumentsGroupColumn, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.instrumentsDropDownGridView.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.instrumentsDropDownGridView_RowClick);
            this.instrumentsDropDownGridView.GroupRowExpanded += new DevExpress.XtraGrid.Views.Base.RowEventHandler(this.instrumentsDropDownGridView_GroupRowExpanded);
            this.instrumentsDropDownGridView.GroupRowCollapsed += new DevExpress.XtraGrid.Views.Base.RowEventHandler(this.instrumentsDropDownGridView_GroupRowCollapsed);
            this.instrumentsDropDownGridView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.instrumentsDropDownGridView_KeyDown);
            // 
            // instrumentsGroupColumn
            // 
            resources.ApplyResources(this.instrumentsGroupColumn, "instrumentsGroupColumn");
            this.instrumentsGroupColumn.FieldName = "Group.Caption";
            this.instrumentsGroupColumn.Name = "instrumentsGroupColumn";
            // 
            // instrumentsCaptionColumn
            // 
            resources.ApplyResources(this.instrumentsCaptionColumn, "instrumentsCaptionColumn");
            this.instrumentsCaptionColumn.FieldName = "Item.Caption";
            this.instrumentsCaptionColumn.Name = "instrumentsCaptionColumn";
            // 
            // barButtonItem1
            // 
            resources.ApplyResources(this.barButtonItem1, "barButtonItem1");
            this.barButtonItem1.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            this.barButtonItem1.Id = 186;
            this.barButtonItem1.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItem1.ImageOptions.LargeImageIndex")));
            this.barButtonItem1.Name = "barButtonItem1";
            // 
            // documentManager1
            // 
            this.documentManager1.MdiParent = this;
            this.documentManager1.MenuManager = this.barManager1;
            this.documentManager1.View = this.tabbedView1;
            this.documentManager1.ViewCollection.AddRange(new DevExpress.XtraBars.Docking2010.Views.BaseView[] {
            this.tabbedView1});
            this.documentManager1.DocumentActivate += new DevExpress.XtraBars.Docking2010.Views.DocumentEventHandler(this.DocumentManager1_DocumentActivate);
            // 
            // tabbedView1
            // 
            this.tabbedView1.DocumentGroupProperties.ClosePageButtonShowMode = DevExpress.XtraTab.ClosePageButtonShowMode.InAllTabPageHeaders;
            this.tabbedView1.DocumentGroupProperties.HeaderButtons = DevExpress.XtraTab.TabButtons.Close;
            this.tabbedView1.DocumentGroupProperties.ShowDocumentSelectorButton = false;
            this.tabbedView1.DocumentProperties.AllowDockFill = false;
            this.tabbedView1.DocumentProperties.AllowFloat = false;
            this.tabbedView1.DocumentProperties.AllowFloatOnDoubleClick = false;
            this.tabbedView1.DocumentProperties.ShowPinButton = false;
            this.tabbedView1.LoadingIndicatorProperties.Caption = resources.GetString("tabbedView1.LoadingIndicatorProperties.Caption");
            this.tabbedView1.DocumentAdded += new DevExpress.XtraBars.Docking2010.Views.DocumentEventHandler(this.tabbedView1_DocumentAdded);
            this.tabbedView1.DocumentClosed += new DevExpress.XtraBars.Docking2010.Views.DocumentEventHandler(this.tabbedView1_DocumentClosed);
            this.tabbedView1.PopupMenuShowing += new DevExpress.XtraBars.Docking2010.Views.PopupMenuShowingEventHandler(this.tabbedView1_PopupMenuShowing);
            // 
            // alertControl
            // 
            this.alertControl.AllowHtmlText = true;
            this.alertControl.AutoFormDelay = 540000;
            this.alertControl.AlertClick += new DevExpress.XtraBars.Alerter.AlertClickEventHandler(this.OnAlertControlAlertClick);
            // 
            // fwUpdateAlertControl1
            // 
            this.fwUpdateAlertControl1.AutoFormDelay = 540000;
            this.fwUpdateAlertControl1.UpdateInfo = null;
            // 
            // barButtonItem3
            // 
            resources.ApplyResources(this.barButtonItem3, "barButtonItem3");
            this.barButtonItem3.Id = 384;
            this.barButtonItem3.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItem3.ImageOptions.LargeImageIndex")));
            this.barButtonItem3.Name = "barButtonItem3";
            // 
            // syncErrorAlertControl1
            // 
            this.syncErrorAlertControl1.CloudActivityLogItem = null;
            this.syncErrorAlertControl1.OffsetLocation = new System.Drawing.Point(0, 0);
            this.syncErrorAlertControl1.Owner = null;
            // 
            // ribbonPageContacts
            // 
            this.ribbonPageContacts.ItemLinks.Add(this.btnUploadToCloud);
            this.ribbonPageContacts.ItemLinks.Add(this.btnDownloadFromCloud);
            this.ribbonPageContacts.Name = "ribbonPageContacts";
            resources.ApplyResources(this.ribbonPageContacts, "ribbonPageContacts");
            // 
            // MainForm
            // 
            this.ActiveGlowColor = global::System.Drawing.SystemColors.HotTrack;
            this.AllowDrop = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.Controls.Add(this.mainPanelControl);
            this.Controls.Add(this.ribbonStatusBar);
            this.Controls.Add(this.ribbonControl);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.FormBorderEffect = DevExpress.XtraEditors.FormBorderEffect.Shadow;
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("MainForm.IconOptions.Icon")));
            this.IsMdiContainer = true;
            this.Name = "MainForm";
            this.Ribbon = this.ribbonControl;
            this.StatusBar = this.ribbonStatusBar;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_close);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.MdiChildActivate += new System.EventHandler(this.MainForm_MdiChildActivate);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.MainForm_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.MainForm_DragEnter);
            ((System.ComponentModel.ISupportInitialize)(this.appMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.openPopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sharedImageCollection1.ImageSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sharedImageCollection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmExport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmExportExcell)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmExportXml)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmAutoSequenceEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmScopeWork)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmImport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMarqueeProgressBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmSwitchWindows)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmScopeWorkDALVORIX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmInstrumentFilterOptions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmDownloadFromCloud)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonLargeImgCollection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditAddProjectsNr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditAddBuildingsNr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditAddRoomsNr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditAddAppliancesNr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTreeListLookUpEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTreeListLookUpEdit1TreeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTreeListLookUpEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTreeListLookUpEdit2TreeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTreeListLookUpEdit3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTreeListLookUpEdit3TreeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMarqueeProgressBar2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPopupContainerEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPopupContainerEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmSave)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).EndInit();
            this.dockExplorer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.structureImageCollection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeViewPanelControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listsOrganizerPnlControl)).EndInit();
            this.listsOrganizerPnlControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.popupControlContainer1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.autotestsPanelControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainPanelControl)).EndInit();
            this.mainPanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.instrumentsDropDownPopup)).EndInit();
            this.instrumentsDropDownPopup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.instrumentsDropDownGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.instrumentsDropDownGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentGroup1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
