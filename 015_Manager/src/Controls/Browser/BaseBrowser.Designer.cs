using DevExpress.Utils.Drawing;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;

using Manager.Controls;

namespace Manager.Controls.Browser
{
    partial class BaseBrowser
    {
        ///<summary> This method initializes all the form's properties, controls, and attachments.  
        /// The existing code can not be modified.</summary>
		private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseBrowser));
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions4 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions5 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject9 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject10 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject11 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject12 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions6 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject14 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject15 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject16 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject17 = new DevExpress.Utils.SerializableAppearanceObject();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.panelControlRiskAnalysis = new DevExpress.XtraEditors.PanelControl();
            this.riskAnalysisFilterToDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.AddPictureButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.bbiAddAttachment = new DevExpress.XtraBars.BarButtonItem();
            this.bbiAddTextDocument = new DevExpress.XtraBars.BarButtonItem();
            this.addResultbtn = new DevExpress.XtraBars.BarButtonItem();
            this.OpenWithItem = new DevExpress.XtraBars.BarButtonItem();
            this.SendToItem = new DevExpress.XtraBars.BarButtonItem();
            this.DeleteItem = new DevExpress.XtraBars.BarButtonItem();
            this.btnAddComment = new DevExpress.XtraBars.BarButtonItem();
            this.bbiInstrumentData = new DevExpress.XtraBars.BarButtonItem();
            this.bbiCut = new DevExpress.XtraBars.BarButtonItem();
            this.bbiCopy = new DevExpress.XtraBars.BarButtonItem();
            this.bbiPaste = new DevExpress.XtraBars.BarButtonItem();
            this.bbiDelete = new DevExpress.XtraBars.BarButtonItem();
            this.bbiEdit = new DevExpress.XtraBars.BarButtonItem();
            this.btnPrintAllNodes = new DevExpress.XtraBars.BarButtonItem();
            this.btnPrintTreeView = new DevExpress.XtraBars.BarButtonItem();
            this.btnPasteAsSame = new DevExpress.XtraBars.BarButtonItem();
            this.btnShowFindPanel = new DevExpress.XtraBars.BarButtonItem();
            this.bbiPasteCutItems = new DevExpress.XtraBars.BarButtonItem();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.riskAnalysisFilterFromDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.riskAnalysisApplyFilterCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.separatorControl1 = new DevExpress.XtraEditors.SeparatorControl();
            this.btnRiskAnalPrint = new DevExpress.XtraEditors.SimpleButton();
            this.lblRiskElementName = new System.Windows.Forms.Label();
            this.lblRiskErrorRateValue = new System.Windows.Forms.Label();
            this.lblRiskFailedItemsValue = new System.Windows.Forms.Label();
            this.lblRiskPassedItemsValue = new System.Windows.Forms.Label();
            this.lblRiskTestedItemsValue = new System.Windows.Forms.Label();
            this.lblRiskTotalItemsValue = new System.Windows.Forms.Label();
            this.lblRiskEvalDateValue = new System.Windows.Forms.Label();
            this.lblRiskErrorRateCaption = new System.Windows.Forms.Label();
            this.lblRiskEvalDateCaption = new System.Windows.Forms.Label();
            this.lblRiskFailedItemsCaption = new System.Windows.Forms.Label();
            this.lblRiskPassedItemsCaption = new System.Windows.Forms.Label();
            this.lblRiskTestedItemsCaption = new System.Windows.Forms.Label();
            this.lblCaptionRiskTotalItems = new System.Windows.Forms.Label();
            this.LblRiskAnalysisTitle = new System.Windows.Forms.Label();
            this.repositoryItemButtonPicture = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.docsListBoxControl = new DevExpress.XtraEditors.ImageListBoxControl();
            this.attachmentRightClickpopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.applicationMenu1 = new DevExpress.XtraBars.Ribbon.ApplicationMenu(this.components);
            this.saveBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.savePopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.saveButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.saveAsButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.btnSaveToCloud = new DevExpress.XtraBars.BarButtonItem();
            this.btnSaveToComp = new DevExpress.XtraBars.BarButtonItem();
            this.createReportBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.createReportPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.createReportButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.createReportFromTemplateButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.sharedImageCollection1 = new DevExpress.Utils.SharedImageCollection(this.components);
            this.uploadBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.manageReportsBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.printResultsBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.copyBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.cutBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.pasteAsNewBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.pasteAsSameBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.deleteBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.addMeasurementsBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.addInspectionsBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.addAutotestsBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.groupOfAutotestsPopup = new DevExpress.XtraBars.PopupMenu(this.components);
            this.chooseAutotestsButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.chooseAutotestPcButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.chooseAutotestsCloudButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.btnRecalculateStatus = new DevExpress.XtraBars.BarButtonItem();
            this.btnCustomPrintResults = new DevExpress.XtraBars.BarButtonItem();
            this.pmBasicReport = new DevExpress.XtraBars.PopupMenu(this.components);
            this.btnFilteredBasicReport = new DevExpress.XtraBars.BarButtonItem();
            this.exportToTextBtnWithId = new DevExpress.XtraBars.BarButtonItem();
            this.btnCopyGuidToClipboard = new DevExpress.XtraBars.BarButtonItem();
            this.exportToTextBtnWithoutId = new DevExpress.XtraBars.BarButtonItem();
            this.viewMeasurementsBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.runMeasurementsBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.btnPostProcModule = new DevExpress.XtraBars.BarButtonItem();
            this.btnPv = new DevExpress.XtraBars.BarSubItem();
            this.addPvModuleBtn = new DevExpress.XtraBars.BarButtonItem();
            this.editPvModuleBtn = new DevExpress.XtraBars.BarButtonItem();
            this.removePvModuleBtn = new DevExpress.XtraBars.BarButtonItem();
            this.webReportsBarButton = new DevExpress.XtraBars.BarButtonItem();
            this.filterPopupBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.filterListPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);

            this.btnRibbonCutFromGridView = new DevExpress.XtraBars.BarButtonItem();
            this.btnRibbonPasteCutItems = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonLargeImgCollection = new DevExpress.Utils.ImageCollection(this.components);
            this.homeRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.documentRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.communicationRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.reportsRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.toolsRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.structureRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.editRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.structureRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.measurementsRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.testingRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.filteringRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.DALVORIXPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.Export = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.treeListPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.statusImageCollection = new DevExpress.Utils.ImageCollection(this.components);
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.TreeViewImages = new DevExpress.Utils.ImageCollection(this.components);
            this.imagesAttachment = new DevExpress.Utils.ImageCollection(this.components);
            this.popupControlContainerDocs = new DevExpress.XtraBars.PopupControlContainer(this.components);
            this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.dockTreeList = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.treeList1 = new Manager.DevHelper.MyTreeList();
            this.colId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemTextEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.tlcInfo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colAttachments = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemButtonDocument = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.tlcTestDate = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcRetestDate = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colIndex = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colObjectType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colViewMeasurements = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemButtonEditViewMeasurements = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.colRunMeasurements = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemButtonEditRunMeasurements = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.repositoryItemCheckEditDocument = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.repositoryItemDateEdit = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.repositoryItemButtonEditFalse = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.repositoryItemImageComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.panelControl1a = new DevExpress.XtraEditors.PanelControl();
            this.searchControl1 = new DevExpress.XtraEditors.SearchControl();
            this.btnCollapseAllTreeNodes = new DevExpress.XtraEditors.SimpleButton();
            this.btnExpandAllTreeNodes = new DevExpress.XtraEditors.SimpleButton();
            this.dockProperties1 = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer1 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockProperties2 = new DevExpress.XtraEditors.PanelControl();
            this.lblCharCount = new DevExpress.XtraEditors.LabelControl();
            this.autotestDropDownControl = new DevExpress.XtraBars.PopupControlContainer(this.components);
            this.groupOfAutotestsTreeList = new DevExpress.XtraTreeList.TreeList();
            this.colName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.popupControlContainer = new DevExpress.XtraBars.PopupControlContainer(this.components);
            this.memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.measurementsDropDownPopup = new Manager.SizablePopupContainer(this.components);
            this.measurementsDrowDownGridControl = new Manager.ExtendedControls.NoEmptyGroupsGridControl();
            this.measurementsDropDownGridView = new Manager.ExtendedControls.NoEmptyGroupsGridView();
            this.measurementGroupColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.measurementCaptionColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.splashScreenManager1 = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(IndependentControls.WaitFormAutoWidth), true, true);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel2)).BeginInit();
            this.splitContainerControl1.Panel2.SuspendLayout();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlRiskAnalysis)).BeginInit();
            this.panelControlRiskAnalysis.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.riskAnalysisFilterToDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riskAnalysisFilterToDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riskAnalysisFilterFromDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riskAnalysisFilterFromDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riskAnalysisApplyFilterCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separatorControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.docsListBoxControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.attachmentRightClickpopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.applicationMenu1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.savePopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.createReportPopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sharedImageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sharedImageCollection1.ImageSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupOfAutotestsPopup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmBasicReport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.filterListPopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonLargeImgCollection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeListPopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusImageCollection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TreeViewImages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imagesAttachment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupControlContainerDocs)).BeginInit();
            this.popupControlContainerDocs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).BeginInit();
            this.dockTreeList.SuspendLayout();
            this.dockPanel1_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonDocument)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditViewMeasurements)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditRunMeasurements)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditDocument)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditFalse)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1a)).BeginInit();
            this.panelControl1a.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.searchControl1.Properties)).BeginInit();
            this.dockProperties1.SuspendLayout();
            this.controlContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dockProperties2)).BeginInit();
            this.dockProperties2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.autotestDropDownControl)).BeginInit();
            this.autotestDropDownControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupOfAutotestsTreeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupControlContainer)).BeginInit();
            this.popupControlContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.measurementsDropDownPopup)).BeginInit();
            this.measurementsDropDownPopup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.measurementsDrowDownGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.measurementsDropDownGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainerControl1
            // 
            resources.ApplyResources(this.splitContainerControl1, "splitContainerControl1");
            this.splitContainerControl1.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
            this.splitContainerControl1.Horizontal = false;
            this.splitContainerControl1.Name = "splitContainerControl1";
            // 
            // splitContainerControl1.Panel1
            // 
            resources.ApplyResources(this.splitContainerControl1.Panel1, "splitContainerControl1.Panel1");
            // 
            // splitContainerControl1.Panel2
            // 
            resources.ApplyResources(this.splitContainerControl1.Panel2, "splitContainerControl1.Panel2");
            this.splitContainerControl1.Panel2.Controls.Add(this.panelControlRiskAnalysis);
            this.splitContainerControl1.SplitterPosition = 448;
            // 
            // panelControlRiskAnalysis
            // 
            resources.ApplyResources(this.panelControlRiskAnalysis, "panelControlRiskAnalysis");
            this.panelControlRiskAnalysis.Controls.Add(this.riskAnalysisFilterToDateEdit);
            this.panelControlRiskAnalysis.Controls.Add(this.labelControl2);
            this.panelControlRiskAnalysis.Controls.Add(this.riskAnalysisFilterFromDateEdit);
            this.panelControlRiskAnalysis.Controls.Add(this.labelControl1);
            this.panelControlRiskAnalysis.Controls.Add(this.riskAnalysisApplyFilterCheckEdit);
            this.panelControlRiskAnalysis.Controls.Add(this.separatorControl1);
            this.panelControlRiskAnalysis.Controls.Add(this.btnRiskAnalPrint);
            this.panelControlRiskAnalysis.Controls.Add(this.lblRiskElementName);
            this.panelControlRiskAnalysis.Controls.Add(this.lblRiskErrorRateValue);
            this.panelControlRiskAnalysis.Controls.Add(this.lblRiskFailedItemsValue);
            this.panelControlRiskAnalysis.Controls.Add(this.lblRiskPassedItemsValue);
            this.panelControlRiskAnalysis.Controls.Add(this.lblRiskTestedItemsValue);
            this.panelControlRiskAnalysis.Controls.Add(this.lblRiskTotalItemsValue);
            this.panelControlRiskAnalysis.Controls.Add(this.lblRiskEvalDateValue);
            this.panelControlRiskAnalysis.Controls.Add(this.lblRiskErrorRateCaption);
            this.panelControlRiskAnalysis.Controls.Add(this.lblRiskEvalDateCaption);
            this.panelControlRiskAnalysis.Controls.Add(this.lblRiskFailedItemsCaption);
            this.panelControlRiskAnalysis.Controls.Add(this.lblRiskPassedItemsCaption);
            this.panelControlRiskAnalysis.Controls.Add(this.lblRiskTestedItemsCaption);
            this.panelControlRiskAnalysis.Controls.Add(this.lblCaptionRiskTotalItems);
            this.panelControlRiskAnalysis.Controls.Add(this.LblRiskAnalysisTitle);
            this.panelControlRiskAnalysis.Name = "panelControlRiskAnalysis";
            // 
            // riskAnalysisFilterToDateEdit
            // 
            resources.ApplyResources(this.riskAnalysisFilterToDateEdit, "riskAnalysisFilterToDateEdit");
            this.riskAnalysisFilterToDateEdit.MenuManager = this.barManager1;
            this.riskAnalysisFilterToDateEdit.Name = "riskAnalysisFilterToDateEdit";
            this.riskAnalysisFilterToDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riskAnalysisFilterToDateEdit.Properties.Buttons"))))});
            this.riskAnalysisFilterToDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riskAnalysisFilterToDateEdit.Properties.CalendarTimeProperties.Buttons"))))});
            this.riskAnalysisFilterToDateEdit.EditValueChanged += new System.EventHandler(this.riskAnalysisFilterToDateEdit_EditValueChanged);
            // 
            // barManager1
            // 
            this.barManager1.AllowCustomization = false;
            this.barManager1.AllowMoveBarOnToolbar = false;
            this.barManager1.AllowQuickCustomization = false;
            this.barManager1.AllowShowToolbarsPopup = false;
            this.barManager1.DockingEnabled = false;
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.AddPictureButtonItem,
            this.bbiAddAttachment,
            this.bbiAddTextDocument,
            this.addResultbtn,
            this.OpenWithItem,
            this.SendToItem,
            this.DeleteItem,
            this.btnAddComment,
            this.bbiInstrumentData,
            this.bbiCut,
            this.bbiCopy,
            this.bbiPaste,
            this.bbiDelete,
            this.bbiEdit,
            this.btnPrintAllNodes,
            this.btnPrintTreeView,
            this.btnPasteAsSame,
            this.btnShowFindPanel,
            this.bbiPasteCutItems});
            this.barManager1.MaxItemId = 40;
            this.barManager1.ShowCloseButton = true;
            this.barManager1.UseAltKeyForMenu = false;
            this.barManager1.UseF10KeyForMenu = false;
            this.barManager1.HighlightedLinkChanged += new DevExpress.XtraBars.HighlightedLinkChangedEventHandler(this.BarManager1_HighlightedLinkChanged);
            // 
            // AddPictureButtonItem
            // 
            resources.ApplyResources(this.AddPictureButtonItem, "AddPictureButtonItem");
            this.AddPictureButtonItem.Id = 0;
            this.AddPictureButtonItem.Name = "AddPictureButtonItem";
            // 
            // bbiAddAttachment
            // 
            resources.ApplyResources(this.bbiAddAttachment, "bbiAddAttachment");
            this.bbiAddAttachment.Id = 1;
            this.bbiAddAttachment.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T));
            this.bbiAddAttachment.Name = "bbiAddAttachment";
            this.bbiAddAttachment.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.AddAttachment_Click);
            // 
            // bbiAddTextDocument
            // 
            resources.ApplyResources(this.bbiAddTextDocument, "bbiAddTextDocument");
            this.bbiAddTextDocument.Id = 2;
            this.bbiAddTextDocument.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D));
            this.bbiAddTextDocument.Name = "bbiAddTextDocument";
            this.bbiAddTextDocument.Visibility = DevExpress.XtraBars.BarItemVisibility.OnlyInCustomizing;
            this.bbiAddTextDocument.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.AddNewDocument_Click);
            // 
            // addResultbtn
            // 
            resources.ApplyResources(this.addResultbtn, "addResultbtn");
            this.addResultbtn.Id = 14;
            this.addResultbtn.Name = "addResultbtn";
            // 
            // OpenWithItem
            // 
            resources.ApplyResources(this.OpenWithItem, "OpenWithItem");
            this.OpenWithItem.Id = 15;
            this.OpenWithItem.Name = "OpenWithItem";
            this.OpenWithItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OpenWith_Click);
            // 
            // SendToItem
            // 
            resources.ApplyResources(this.SendToItem, "SendToItem");
            this.SendToItem.Id = 16;
            this.SendToItem.Name = "SendToItem";
            this.SendToItem.Visibility = DevExpress.XtraBars.BarItemVisibility.OnlyInCustomizing;
            // 
            // DeleteItem
            // 
            resources.ApplyResources(this.DeleteItem, "DeleteItem");
            this.DeleteItem.Id = 17;
            this.DeleteItem.Name = "DeleteItem";
            this.DeleteItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.DeleteItem_ItemClick);
            // 
            // btnAddComment
            // 
            resources.ApplyResources(this.btnAddComment, "btnAddComment");
            this.btnAddComment.CloseSubMenuOnClickMode = DevExpress.Utils.DefaultBoolean.False;
            this.btnAddComment.Id = 27;
            this.btnAddComment.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E));
            this.btnAddComment.Name = "btnAddComment";
            this.btnAddComment.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BtnAddComment_ItemClick);
            // 
            // bbiInstrumentData
            // 
            resources.ApplyResources(this.bbiInstrumentData, "bbiInstrumentData");
            this.bbiInstrumentData.Id = 28;
            this.bbiInstrumentData.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.I));
            this.bbiInstrumentData.Name = "bbiInstrumentData";
            this.bbiInstrumentData.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.GetInstrumentData_Click);
            // 
            // bbiCut
            // 
            resources.ApplyResources(this.bbiCut, "bbiCut");
            this.bbiCut.Id = 29;
            this.bbiCut.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.X));
            this.bbiCut.Name = "bbiCut";
            this.bbiCut.Visibility = DevExpress.XtraBars.BarItemVisibility.OnlyInCustomizing;
            this.bbiCut.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiCut_ItemClick);
            // 
            // bbiCopy
            // 
            resources.ApplyResources(this.bbiCopy, "bbiCopy");
            this.bbiCopy.Id = 30;
            this.bbiCopy.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.C));
            this.bbiCopy.Name = "bbiCopy";
            this.bbiCopy.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiCopy_ItemClick);
            // 
            // bbiPaste
            // 
            resources.ApplyResources(this.bbiPaste, "bbiPaste");
            this.bbiPaste.Id = 31;
            this.bbiPaste.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.V));
            this.bbiPaste.Name = "bbiPaste";
            this.bbiPaste.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiPaste_ItemClick);
            // 
            // bbiDelete
            // 
            resources.ApplyResources(this.bbiDelete, "bbiDelete");
            this.bbiDelete.Id = 32;
            this.bbiDelete.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Back | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.MButton | System.Windows.Forms.Keys.RButton));
            this.bbiDelete.Name = "bbiDelete";
            this.bbiDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiDelete_ItemClick);
            // 
            // bbiEdit
            // 
            resources.ApplyResources(this.bbiEdit, "bbiEdit");
            this.bbiEdit.Id = 33;
            this.bbiEdit.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R));
            this.bbiEdit.Name = "bbiEdit";
            this.bbiEdit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiEdit_ItemClick);
            // 
            // btnPrintAllNodes
            // 
            resources.ApplyResources(this.btnPrintAllNodes, "btnPrintAllNodes");
            this.btnPrintAllNodes.Id = 34;
            this.btnPrintAllNodes.Name = "btnPrintAllNodes";
            this.btnPrintAllNodes.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnPrintAllNodes_ItemClick);
            // 
            // btnPrintTreeView
            // 
            resources.ApplyResources(this.btnPrintTreeView, "btnPrintTreeView");
            this.btnPrintTreeView.Id = 35;
            this.btnPrintTreeView.Name = "btnPrintTreeView";
            this.btnPrintTreeView.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnPrintTreeView_ItemClick);
            // 
            // btnPasteAsSame
            // 
            resources.ApplyResources(this.btnPasteAsSame, "btnPasteAsSame");
            this.btnPasteAsSame.Id = 36;
            this.btnPasteAsSame.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.W));
            this.btnPasteAsSame.Name = "btnPasteAsSame";
            this.btnPasteAsSame.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnPasteAsSame_ItemClick);
            // 
            // btnShowFindPanel
            // 
            resources.ApplyResources(this.btnShowFindPanel, "btnShowFindPanel");
            this.btnShowFindPanel.Id = 37;
            this.btnShowFindPanel.Name = "btnShowFindPanel";
            this.btnShowFindPanel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnShowFindPanel_ItemClick);
            // 
            // bbiPasteCutItems
            // 
            this.bbiPasteCutItems.Id = 39;
            resources.ApplyResources(this.bbiPasteCutItems, "bbiPasteCutItems");
            this.bbiPasteCutItems.Name = "bbiPasteCutItems";
            this.bbiPasteCutItems.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiPasteCutItem_ItemClick);
            // 
            // labelControl2
            // 
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // riskAnalysisFilterFromDateEdit
            // 
            resources.ApplyResources(this.riskAnalysisFilterFromDateEdit, "riskAnalysisFilterFromDateEdit");
            this.riskAnalysisFilterFromDateEdit.MenuManager = this.barManager1;
            this.riskAnalysisFilterFromDateEdit.Name = "riskAnalysisFilterFromDateEdit";
            this.riskAnalysisFilterFromDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riskAnalysisFilterFromDateEdit.Properties.Buttons"))))});
            this.riskAnalysisFilterFromDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riskAnalysisFilterFromDateEdit.Properties.CalendarTimeProperties.Buttons"))))});
            this.riskAnalysisFilterFromDateEdit.EditValueChanged += new System.EventHandler(this.riskAnalysisFilterFromDateEdit_EditValueChanged);
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // riskAnalysisApplyFilterCheckEdit
            // 
            resources.ApplyResources(this.riskAnalysisApplyFilterCheckEdit, "riskAnalysisApplyFilterCheckEdit");
            this.riskAnalysisApplyFilterCheckEdit.MenuManager = this.barManager1;
            this.riskAnalysisApplyFilterCheckEdit.Name = "riskAnalysisApplyFilterCheckEdit";
            this.riskAnalysisApplyFilterCheckEdit.Properties.Caption = resources.GetString("riskAnalysisApplyFilterCheckEdit.Properties.Caption");
            this.riskAnalysisApplyFilterCheckEdit.CheckedChanged += new System.EventHandler(this.riskAnalysisApplyFilterCheckEdit_CheckedChanged);
            // 
            // separatorControl1
            // 
            resources.ApplyResources(this.separatorControl1, "separatorControl1");
            this.separatorControl1.Name = "separatorControl1";
            // 
            // btnRiskAnalPrint
            // 
            resources.ApplyResources(this.btnRiskAnalPrint, "btnRiskAnalPrint");
            this.btnRiskAnalPrint.Name = "btnRiskAnalPrint";
            this.btnRiskAnalPrint.Click += new System.EventHandler(this.btnRiskAnalPrint_Click);
            // 
            // lblRiskElementName
            // 
            resources.ApplyResources(this.lblRiskElementName, "lblRiskElementName");
            this.lblRiskElementName.Name = "lblRiskElementName";
            // 
            // lblRiskErrorRateValue
            // 
            resources.ApplyResources(this.lblRiskErrorRateValue, "lblRiskErrorRateValue");
            this.lblRiskErrorRateValue.Name = "lblRiskErrorRateValue";
            // 
            // lblRiskFailedItemsValue
            // 
            resources.ApplyResources(this.lblRiskFailedItemsValue, "lblRiskFailedItemsValue");
            this.lblRiskFailedItemsValue.Name = "lblRiskFailedItemsValue";
            // 
            // lblRiskPassedItemsValue
            // 
            resources.ApplyResources(this.lblRiskPassedItemsValue, "lblRiskPassedItemsValue");
            this.lblRiskPassedItemsValue.Name = "lblRiskPassedItemsValue";
            // 
            // lblRiskTestedItemsValue
            // 
            resources.ApplyResources(this.lblRiskTestedItemsValue, "lblRiskTestedItemsValue");
            this.lblRiskTestedItemsValue.Name = "lblRiskTestedItemsValue";
            // 
            // lblRiskTotalItemsValue
            // 
            resources.ApplyResources(this.lblRiskTotalItemsValue, "lblRiskTotalItemsValue");
            this.lblRiskTotalItemsValue.Name = "lblRiskTotalItemsValue";
            // 
            // lblRiskEvalDateValue
            // 
            resources.ApplyResources(this.lblRiskEvalDateValue, "lblRiskEvalDateValue");
            this.lblRiskEvalDateValue.Name = "lblRiskEvalDateValue";
            // 
            // lblRiskErrorRateCaption
            // 
            resources.ApplyResources(this.lblRiskErrorRateCaption, "lblRiskErrorRateCaption");
            this.lblRiskErrorRateCaption.Name = "lblRiskErrorRateCaption";
            // 
            // lblRiskEvalDateCaption
            // 
            resources.ApplyResources(this.lblRiskEvalDateCaption, "lblRiskEvalDateCaption");
            this.lblRiskEvalDateCaption.Name = "lblRiskEvalDateCaption";
            // 
            // lblRiskFailedItemsCaption
            // 
            resources.ApplyResources(this.lblRiskFailedItemsCaption, "lblRiskFailedItemsCaption");
            this.lblRiskFailedItemsCaption.Name = "lblRiskFailedItemsCaption";
            // 
            // lblRiskPassedItemsCaption
            // 
            resources.ApplyResources(this.lblRiskPassedItemsCaption, "lblRiskPassedItemsCaption");
            this.lblRiskPassedItemsCaption.Name = "lblRiskPassedItemsCaption";
            // 
            // lblRiskTestedItemsCaption
            // 
            resources.ApplyResources(this.lblRiskTestedItemsCaption, "lblRiskTestedItemsCaption");
            this.lblRiskTestedItemsCaption.Name = "lblRiskTestedItemsCaption";
            // 
            // lblCaptionRiskTotalItems
            // 
            resources.ApplyResources(this.lblCaptionRiskTotalItems, "lblCaptionRiskTotalItems");
            this.lblCaptionRiskTotalItems.Name = "lblCaptionRiskTotalItems";
            // 
            // LblRiskAnalysisTitle
            // 
            resources.ApplyResources(this.LblRiskAnalysisTitle, "LblRiskAnalysisTitle");
            this.LblRiskAnalysisTitle.ForeColor = System.Drawing.Color.Gray;
            this.LblRiskAnalysisTitle.Name = "LblRiskAnalysisTitle";
            // 
            // repositoryItemButtonPicture
            // 
            this.repositoryItemButtonPicture.AllowFocused = false;
            resources.ApplyResources(this.repositoryItemButtonPicture, "repositoryItemButtonPicture");
            this.repositoryItemButtonPicture.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemButtonPicture.Buttons"))))});
            this.repositoryItemButtonPicture.Name = "repositoryItemButtonPicture";
            this.repositoryItemButtonPicture.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // docsListBoxControl
            // 
            this.docsListBoxControl.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.docsListBoxControl, "docsListBoxControl");
            this.docsListBoxControl.HorizontalScrollbar = true;
            this.docsListBoxControl.HotTrackItems = true;
            this.docsListBoxControl.Name = "docsListBoxControl";
            this.docsListBoxControl.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listBoxControl_MouseClick);
            // 
            // attachmentRightClickpopupMenu
            // 
            this.attachmentRightClickpopupMenu.ItemLinks.Add(this.OpenWithItem);
            this.attachmentRightClickpopupMenu.ItemLinks.Add(this.SendToItem);
            this.attachmentRightClickpopupMenu.ItemLinks.Add(this.DeleteItem);
            this.attachmentRightClickpopupMenu.Name = "attachmentRightClickpopupMenu";
            this.attachmentRightClickpopupMenu.Ribbon = this.ribbonControl1;
            this.attachmentRightClickpopupMenu.BeforePopup += new System.ComponentModel.CancelEventHandler(this.attachmentRightClickpopupMenu_BeforePopup);
            // 
            // ribbonControl1
            // 
            this.ribbonControl1.ApplicationButtonDropDownControl = this.applicationMenu1;
            this.ribbonControl1.ExpandCollapseItem.Id = 0;
            this.ribbonControl1.Images = this.sharedImageCollection1;
            this.ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl1.ExpandCollapseItem,
            this.ribbonControl1.SearchEditItem,
            this.saveBarButton,
            this.saveButtonItem,
            this.saveAsButtonItem,
            this.uploadBarButton,
            this.createReportBarButton,
            this.createReportButtonItem,
            this.createReportFromTemplateButtonItem,
            this.manageReportsBarButton,
            this.printResultsBarButton,
            this.copyBarButton,
            this.cutBarButton,
            this.pasteAsNewBarButton,
            this.pasteAsSameBarButton,
            this.deleteBarButton,
            this.addMeasurementsBarButton,
            this.addInspectionsBarButton,
            this.addAutotestsBarButton,
            this.chooseAutotestsButtonItem,
            this.btnRecalculateStatus,
            this.btnCustomPrintResults,
            this.btnFilteredBasicReport,
            this.exportToTextBtnWithId,
            this.btnCopyGuidToClipboard,
            this.btnSaveToCloud,
            this.exportToTextBtnWithoutId,
            this.viewMeasurementsBarButtonItem,
            this.runMeasurementsBarButtonItem,
            this.btnPostProcModule,
            this.btnPv,
            this.btnSaveToComp,
            this.webReportsBarButton,
            this.filterPopupBarButtonItem,
            this.btnRibbonCutFromGridView,
            this.btnRibbonPasteCutItems,
            this.chooseAutotestPcButtonItem,
            this.chooseAutotestsCloudButtonItem,
            this.addPvModuleBtn,
            this.removePvModuleBtn,
            this.editPvModuleBtn});
            this.ribbonControl1.LargeImages = this.ribbonLargeImgCollection;
            resources.ApplyResources(this.ribbonControl1, "ribbonControl1");
            this.ribbonControl1.MaxItemId = 47;
            this.ribbonControl1.Name = "ribbonControl1";
            this.ribbonControl1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.homeRibbonPage,
            this.structureRibbonPage,
            this.DALVORIXPage});
            this.ribbonControl1.QuickToolbarItemLinks.Add(this.saveBarButton);
            this.ribbonControl1.QuickToolbarItemLinks.Add(this.createReportBarButton);
            this.ribbonControl1.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonControlStyle.Office2013;
            this.ribbonControl1.Merge += new DevExpress.XtraBars.Ribbon.RibbonMergeEventHandler(this.RibbonControl1_Merge);
            // 
            // applicationMenu1
            // 
            this.applicationMenu1.ItemLinks.Add(this.saveBarButton);
            this.applicationMenu1.ItemLinks.Add(this.createReportBarButton, true);
            this.applicationMenu1.Name = "applicationMenu1";
            this.applicationMenu1.Ribbon = this.ribbonControl1;
            // 
            // saveBarButton
            // 
            this.saveBarButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.saveBarButton, "saveBarButton");
            this.saveBarButton.DropDownControl = this.savePopupMenu;
            this.saveBarButton.Id = 1;
            this.saveBarButton.ImageOptions.ImageIndex = ((int)(resources.GetObject("saveBarButton.ImageOptions.ImageIndex")));
            this.saveBarButton.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("saveBarButton.ImageOptions.LargeImageIndex")));
            this.saveBarButton.MergeOrder = 2;
            this.saveBarButton.Name = "saveBarButton";
            this.saveBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.Save_ItemClick);
            // 
            // savePopupMenu
            // 
            this.savePopupMenu.ItemLinks.Add(this.saveButtonItem);
            this.savePopupMenu.ItemLinks.Add(this.saveAsButtonItem);
            this.savePopupMenu.ItemLinks.Add(this.btnSaveToCloud, true);
            this.savePopupMenu.ItemLinks.Add(this.btnSaveToComp);
            this.savePopupMenu.Name = "savePopupMenu";
            this.savePopupMenu.Ribbon = this.ribbonControl1;
            this.savePopupMenu.Popup += new System.EventHandler(this.savePopupMenu_Popup);
            // 
            // saveButtonItem
            // 
            resources.ApplyResources(this.saveButtonItem, "saveButtonItem");
            this.saveButtonItem.Id = 2;
            this.saveButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S));
            this.saveButtonItem.Name = "saveButtonItem";
            this.saveButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.Save_ItemClick);
            // 
            // saveAsButtonItem
            // 
            resources.ApplyResources(this.saveAsButtonItem, "saveAsButtonItem");
            this.saveAsButtonItem.Id = 3;
            this.saveAsButtonItem.Name = "saveAsButtonItem";
            this.saveAsButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.SaveAs_ItemClick);
            // 
            // btnSaveToCloud
            // 
            resources.ApplyResources(this.btnSaveToCloud, "btnSaveToCloud");
            this.btnSaveToCloud.Id = 27;
            this.btnSaveToCloud.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("btnSaveToCloud.ImageOptions.LargeImageIndex")));
            this.btnSaveToCloud.MergeOrder = 1;
            this.btnSaveToCloud.Name = "btnSaveToCloud";
            this.btnSaveToCloud.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnPushToCloud_ItemClick);
            // 
            // btnSaveToComp
            // 
            resources.ApplyResources(this.btnSaveToComp, "btnSaveToComp");
            this.btnSaveToComp.Id = 30;
            this.btnSaveToComp.Name = "btnSaveToComp";
            this.btnSaveToComp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnSaveToComp_ItemClick);
            // 
            // createReportBarButton
            // 
            this.createReportBarButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.createReportBarButton, "createReportBarButton");
            this.createReportBarButton.DropDownControl = this.createReportPopupMenu;
            this.createReportBarButton.Id = 5;
            this.createReportBarButton.ImageOptions.ImageIndex = ((int)(resources.GetObject("createReportBarButton.ImageOptions.ImageIndex")));
            this.createReportBarButton.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("createReportBarButton.ImageOptions.LargeImageIndex")));
            this.createReportBarButton.MergeOrder = 10;
            this.createReportBarButton.Name = "createReportBarButton";
            this.createReportBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CreateReport_ItemClick);
            // 
            // createReportPopupMenu
            // 
            this.createReportPopupMenu.ItemLinks.Add(this.createReportButtonItem);
            this.createReportPopupMenu.ItemLinks.Add(this.createReportFromTemplateButtonItem);
            this.createReportPopupMenu.Name = "createReportPopupMenu";
            this.createReportPopupMenu.Ribbon = this.ribbonControl1;
            // 
            // createReportButtonItem
            // 
            resources.ApplyResources(this.createReportButtonItem, "createReportButtonItem");
            this.createReportButtonItem.Id = 6;
            this.createReportButtonItem.Name = "createReportButtonItem";
            this.createReportButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CreateReport_ItemClick);
            // 
            // createReportFromTemplateButtonItem
            // 
            resources.ApplyResources(this.createReportFromTemplateButtonItem, "createReportFromTemplateButtonItem");
            this.createReportFromTemplateButtonItem.Id = 7;
            this.createReportFromTemplateButtonItem.Name = "createReportFromTemplateButtonItem";
            this.createReportFromTemplateButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CreateReportFromTemplate_ItemClick);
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
            // uploadBarButton
            // 
            resources.ApplyResources(this.uploadBarButton, "uploadBarButton");
            this.uploadBarButton.Id = 4;
            this.uploadBarButton.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("uploadBarButton.ImageOptions.LargeImageIndex")));
            this.uploadBarButton.Name = "uploadBarButton";
            this.uploadBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.Upload_ItemClick);
            // 
            // manageReportsBarButton
            // 
            resources.ApplyResources(this.manageReportsBarButton, "manageReportsBarButton");
            this.manageReportsBarButton.Id = 8;
            this.manageReportsBarButton.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("manageReportsBarButton.ImageOptions.LargeImageIndex")));
            this.manageReportsBarButton.Name = "manageReportsBarButton";
            this.manageReportsBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ManageReports_ItemClick);
            // 
            // printResultsBarButton
            // 
            resources.ApplyResources(this.printResultsBarButton, "printResultsBarButton");
            this.printResultsBarButton.Id = 9;
            this.printResultsBarButton.ImageOptions.ImageIndex = ((int)(resources.GetObject("printResultsBarButton.ImageOptions.ImageIndex")));
            this.printResultsBarButton.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("printResultsBarButton.ImageOptions.LargeImageIndex")));
            this.printResultsBarButton.Name = "printResultsBarButton";
            this.printResultsBarButton.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText));
            this.printResultsBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.PrintResults_ItemClick);
            // 
            // copyBarButton
            // 
            resources.ApplyResources(this.copyBarButton, "copyBarButton");
            this.copyBarButton.Id = 10;
            this.copyBarButton.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("copyBarButton.ImageOptions.LargeImageIndex")));
            this.copyBarButton.Name = "copyBarButton";
            this.copyBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.Copy_ItemClick);
            // 
            // cutBarButton
            // 
            resources.ApplyResources(this.cutBarButton, "cutBarButton");
            this.cutBarButton.Id = 11;
            this.cutBarButton.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("cutBarButton.ImageOptions.LargeImageIndex")));
            this.cutBarButton.Name = "cutBarButton";
            this.cutBarButton.Visibility = DevExpress.XtraBars.BarItemVisibility.OnlyInCustomizing;
            this.cutBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.Cut_ItemClick);
            // 
            // pasteAsNewBarButton
            // 
            resources.ApplyResources(this.pasteAsNewBarButton, "pasteAsNewBarButton");
            this.pasteAsNewBarButton.Id = 12;
            this.pasteAsNewBarButton.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("pasteAsNewBarButton.ImageOptions.LargeImageIndex")));
            this.pasteAsNewBarButton.Name = "pasteAsNewBarButton";
            this.pasteAsNewBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.PasteAsNew_ItemClick);
            // 
            // pasteAsSameBarButton
            // 
            resources.ApplyResources(this.pasteAsSameBarButton, "pasteAsSameBarButton");
            this.pasteAsSameBarButton.Id = 13;
            this.pasteAsSameBarButton.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("pasteAsSameBarButton.ImageOptions.LargeImageIndex")));
            this.pasteAsSameBarButton.Name = "pasteAsSameBarButton";
            this.pasteAsSameBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.PasteAsSame_ItemClick);
            // 
            // deleteBarButton
            // 
            resources.ApplyResources(this.deleteBarButton, "deleteBarButton");
            this.deleteBarButton.Id = 14;
            this.deleteBarButton.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("deleteBarButton.ImageOptions.LargeImageIndex")));
            this.deleteBarButton.Name = "deleteBarButton";
            this.deleteBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiDelete_ItemClick);
            // 
            // addMeasurementsBarButton
            // 
            this.addMeasurementsBarButton.ActAsDropDown = true;
            resources.ApplyResources(this.addMeasurementsBarButton, "addMeasurementsBarButton");
            this.addMeasurementsBarButton.Id = 15;
            this.addMeasurementsBarButton.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("addMeasurementsBarButton.ImageOptions.LargeImageIndex")));
            this.addMeasurementsBarButton.Name = "addMeasurementsBarButton";
            this.addMeasurementsBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.AddMeasurementsBarButton_ItemClick);
            // 
            // addInspectionsBarButton
            // 
            this.addInspectionsBarButton.ActAsDropDown = true;
            resources.ApplyResources(this.addInspectionsBarButton, "addInspectionsBarButton");
            this.addInspectionsBarButton.Id = 16;
            this.addInspectionsBarButton.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("addInspectionsBarButton.ImageOptions.LargeImageIndex")));
            this.addInspectionsBarButton.Name = "addInspectionsBarButton";
            this.addInspectionsBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.AddInspectionsBarButton_ItemClick);
            // 
            // addAutotestsBarButton
            // 
            this.addAutotestsBarButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.addAutotestsBarButton, "addAutotestsBarButton");
            this.addAutotestsBarButton.DropDownControl = this.groupOfAutotestsPopup;
            this.addAutotestsBarButton.Id = 17;
            this.addAutotestsBarButton.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("addAutotestsBarButton.ImageOptions.LargeImageIndex")));
            this.addAutotestsBarButton.Name = "addAutotestsBarButton";
            this.addAutotestsBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.AddAutotestsBarButton_ItemClick);
            // 
            // groupOfAutotestsPopup
            // 
            this.groupOfAutotestsPopup.ItemLinks.Add(this.chooseAutotestsButtonItem);
            this.groupOfAutotestsPopup.ItemLinks.Add(this.chooseAutotestPcButtonItem);
            this.groupOfAutotestsPopup.ItemLinks.Add(this.chooseAutotestsCloudButtonItem);
            this.groupOfAutotestsPopup.Name = "groupOfAutotestsPopup";
            this.groupOfAutotestsPopup.Ribbon = this.ribbonControl1;
            this.groupOfAutotestsPopup.Popup += new System.EventHandler(this.groupOfAutotestsPopup_Popup);
            // 
            // chooseAutotestsButtonItem
            // 
            resources.ApplyResources(this.chooseAutotestsButtonItem, "chooseAutotestsButtonItem");
            this.chooseAutotestsButtonItem.Id = 18;
            this.chooseAutotestsButtonItem.Name = "chooseAutotestsButtonItem";
            this.chooseAutotestsButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ChooseAutotestsButtonItem_ItemClick);
            // 
            // chooseAutotestPcButtonItem
            // 
            resources.ApplyResources(this.chooseAutotestPcButtonItem, "chooseAutotestPcButtonItem");
            this.chooseAutotestPcButtonItem.Id = 42;
            this.chooseAutotestPcButtonItem.Name = "chooseAutotestPcButtonItem";
            this.chooseAutotestPcButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ChooseAutotestPcButtonItem_ItemClick);
            // 
            // chooseAutotestsCloudButtonItem
            // 
            resources.ApplyResources(this.chooseAutotestsCloudButtonItem, "chooseAutotestsCloudButtonItem");
            this.chooseAutotestsCloudButtonItem.Id = 43;
            this.chooseAutotestsCloudButtonItem.Name = "chooseAutotestsCloudButtonItem";
            this.chooseAutotestsCloudButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ChooseAutotestsCloudButtonItem_ItemClick);
            // 
            // btnRecalculateStatus
            // 
            this.btnRecalculateStatus.Id = 19;
            resources.ApplyResources(this.btnRecalculateStatus, "btnRecalculateStatus");
            this.btnRecalculateStatus.Name = "btnRecalculateStatus";
            this.btnRecalculateStatus.Visibility = DevExpress.XtraBars.BarItemVisibility.OnlyInCustomizing;
            this.btnRecalculateStatus.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BarButtonItem1_ItemClick);
            // 
            // btnCustomPrintResults
            // 
            this.btnCustomPrintResults.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.btnCustomPrintResults, "btnCustomPrintResults");
            this.btnCustomPrintResults.DropDownControl = this.pmBasicReport;
            this.btnCustomPrintResults.Id = 23;
            this.btnCustomPrintResults.ImageOptions.ImageIndex = ((int)(resources.GetObject("btnCustomPrintResults.ImageOptions.ImageIndex")));
            this.btnCustomPrintResults.Name = "btnCustomPrintResults";
            this.btnCustomPrintResults.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnCustomPrintResults_ItemClick);
            // 
            // pmBasicReport
            // 
            this.pmBasicReport.ItemLinks.Add(this.btnFilteredBasicReport);
            this.pmBasicReport.Name = "pmBasicReport";
            this.pmBasicReport.Ribbon = this.ribbonControl1;
            // 
            // btnFilteredBasicReport
            // 
            resources.ApplyResources(this.btnFilteredBasicReport, "btnFilteredBasicReport");
            this.btnFilteredBasicReport.Id = 24;
            this.btnFilteredBasicReport.Name = "btnFilteredBasicReport";
            this.btnFilteredBasicReport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnFilteredBasicReport_ItemClick);
            // 
            // exportToTextBtnWithId
            // 
            resources.ApplyResources(this.exportToTextBtnWithId, "exportToTextBtnWithId");
            this.exportToTextBtnWithId.Id = 25;
            this.exportToTextBtnWithId.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("exportToTextBtnWithId.ImageOptions.LargeImageIndex")));
            this.exportToTextBtnWithId.Name = "exportToTextBtnWithId";
            this.exportToTextBtnWithId.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.exportToTextWithIDs_ItemClick);
            // 
            // btnCopyGuidToClipboard
            // 
            resources.ApplyResources(this.btnCopyGuidToClipboard, "btnCopyGuidToClipboard");
            this.btnCopyGuidToClipboard.Id = 26;
            this.btnCopyGuidToClipboard.Name = "btnCopyGuidToClipboard";
            this.btnCopyGuidToClipboard.Visibility = DevExpress.XtraBars.BarItemVisibility.OnlyInCustomizing;
            this.btnCopyGuidToClipboard.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnCopyGuidToClipboard_ItemClick);
            // 
            // exportToTextBtnWithoutId
            // 
            resources.ApplyResources(this.exportToTextBtnWithoutId, "exportToTextBtnWithoutId");
            this.exportToTextBtnWithoutId.Id = 28;
            this.exportToTextBtnWithoutId.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("exportToTextBtnWithoutId.ImageOptions.LargeImageIndex")));
            this.exportToTextBtnWithoutId.Name = "exportToTextBtnWithoutId";
            this.exportToTextBtnWithoutId.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.exportToTextWitoutIDs_ItemClick);
            // 
            // viewMeasurementsBarButtonItem
            // 
            resources.ApplyResources(this.viewMeasurementsBarButtonItem, "viewMeasurementsBarButtonItem");
            this.viewMeasurementsBarButtonItem.Id = 32;
            this.viewMeasurementsBarButtonItem.ImageOptions.Image = global::Manager.Properties.Resources.preview2_32;
            this.viewMeasurementsBarButtonItem.Name = "viewMeasurementsBarButtonItem";
            this.viewMeasurementsBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large));
            this.viewMeasurementsBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ViewMeasurementsBarButtonItem_ItemClick);
            // 
            // runMeasurementsBarButtonItem
            // 
            resources.ApplyResources(this.runMeasurementsBarButtonItem, "runMeasurementsBarButtonItem");
            this.runMeasurementsBarButtonItem.Id = 33;
            this.runMeasurementsBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("runMeasurementsBarButtonItem.ImageOptions.Image")));
            this.runMeasurementsBarButtonItem.Name = "runMeasurementsBarButtonItem";
            this.runMeasurementsBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large));
            this.runMeasurementsBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.RunMeasurementsBarButtonItem_ItemClick);
            // 
            // btnPostProcModule
            // 
            resources.ApplyResources(this.btnPostProcModule, "btnPostProcModule");
            this.btnPostProcModule.Id = 34;
            this.btnPostProcModule.Name = "btnPostProcModule";
            this.btnPostProcModule.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnPostProcModule_Click);
            // 
            // btnPv
            // 
            resources.ApplyResources(this.btnPv, "btnPv");
            this.btnPv.Id = 35;
            this.btnPv.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.addPvModuleBtn),
            new DevExpress.XtraBars.LinkPersistInfo(this.editPvModuleBtn),
            new DevExpress.XtraBars.LinkPersistInfo(this.removePvModuleBtn),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnPostProcModule, true)});
            this.btnPv.Name = "btnPv";
            // 
            // addPvModuleBtn
            // 
            resources.ApplyResources(this.addPvModuleBtn, "addPvModuleBtn");
            this.addPvModuleBtn.Id = 44;
            this.addPvModuleBtn.Name = "addPvModuleBtn";
            this.addPvModuleBtn.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.addPvModuleBtn_ItemClick);
            // 
            // editPvModuleBtn
            // 
            resources.ApplyResources(this.editPvModuleBtn, "editPvModuleBtn");
            this.editPvModuleBtn.Id = 46;
            this.editPvModuleBtn.Name = "editPvModuleBtn";
            this.editPvModuleBtn.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.editPvModuleButton_ItemClick);
            // 
            // removePvModuleBtn
            // 
            resources.ApplyResources(this.removePvModuleBtn, "removePvModuleBtn");
            this.removePvModuleBtn.Id = 45;
            this.removePvModuleBtn.Name = "removePvModuleBtn";
            this.removePvModuleBtn.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.removePvModuleBtn_ItemClick);
            // 
            // webReportsBarButton
            // 
            resources.ApplyResources(this.webReportsBarButton, "webReportsBarButton");
            this.webReportsBarButton.Id = 36;
            this.webReportsBarButton.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("webReportsBarButton.ImageOptions.LargeImageIndex")));
            this.webReportsBarButton.Name = "webReportsBarButton";
            this.webReportsBarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.WebReportsBarButton_ItemClick);
            // 
            // filterPopupBarButtonItem
            // 
            this.filterPopupBarButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.filterPopupBarButtonItem, "filterPopupBarButtonItem");
            this.filterPopupBarButtonItem.DropDownControl = this.filterListPopupMenu;
            this.filterPopupBarButtonItem.Id = 37;
            this.filterPopupBarButtonItem.ImageOptions.Image = global::Manager.Properties.Resources.preview2_32;
            this.filterPopupBarButtonItem.Name = "filterPopupBarButtonItem";
            this.filterPopupBarButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large));
            this.filterPopupBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.filterPopupBarButtonItem_ItemClick);
            // 
            // filterListPopupMenu
            // 
            this.filterListPopupMenu.Name = "filterListPopupMenu";
            this.filterListPopupMenu.Ribbon = this.ribbonControl1;
            this.filterListPopupMenu.Popup += new System.EventHandler(this.filterListPopupMenu_Popup);
            // 
            // btnRibbonCutFromGridView
            // 
            resources.ApplyResources(this.btnRibbonCutFromGridView, "btnRibbonCutFromGridView");
            this.btnRibbonCutFromGridView.Id = 40;
            this.btnRibbonCutFromGridView.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("btnRibbonCutFromGridView.ImageOptions.LargeImageIndex")));
            this.btnRibbonCutFromGridView.Name = "btnRibbonCutFromGridView";
            this.btnRibbonCutFromGridView.Visibility = DevExpress.XtraBars.BarItemVisibility.OnlyInCustomizing;
            this.btnRibbonCutFromGridView.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnCutFromGridView_ItemClick);
            // 
            // btnRibbonPasteCutItems
            // 
            resources.ApplyResources(this.btnRibbonPasteCutItems, "btnRibbonPasteCutItems");
            this.btnRibbonPasteCutItems.Id = 41;
            this.btnRibbonPasteCutItems.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("btnRibbonPasteCutItems.ImageOptions.LargeImageIndex")));
            this.btnRibbonPasteCutItems.Name = "btnRibbonPasteCutItems";
            this.btnRibbonPasteCutItems.Visibility = DevExpress.XtraBars.BarItemVisibility.OnlyInCustomizing;
            this.btnRibbonPasteCutItems.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnPasteCutItems_ItemClick);
            // 
            // ribbonLargeImgCollection
            // 
            resources.ApplyResources(this.ribbonLargeImgCollection, "ribbonLargeImgCollection");
            this.ribbonLargeImgCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("ribbonLargeImgCollection.ImageStream")));
            this.ribbonLargeImgCollection.Images.SetKeyName(0, "document_32.png");
            this.ribbonLargeImgCollection.Images.SetKeyName(1, "SingleTest_32.png");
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
            this.ribbonLargeImgCollection.Images.SetKeyName(32, "views_32.png");
            this.ribbonLargeImgCollection.Images.SetKeyName(33, "import.png");
            this.ribbonLargeImgCollection.Images.SetKeyName(34, "document_orientation_portrait.png");
            this.ribbonLargeImgCollection.Images.SetKeyName(35, "cloud_To_32_fix.png");
            // 
            // homeRibbonPage
            // 
            this.homeRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.documentRibbonPageGroup,
            this.communicationRibbonPageGroup,
            this.reportsRibbonPageGroup,
            this.toolsRibbonPageGroup});
            this.homeRibbonPage.Name = "homeRibbonPage";
            resources.ApplyResources(this.homeRibbonPage, "homeRibbonPage");
            // 
            // documentRibbonPageGroup
            // 
            this.documentRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.documentRibbonPageGroup.ItemLinks.Add(this.saveBarButton);
            this.documentRibbonPageGroup.MergeOrder = 0;
            this.documentRibbonPageGroup.Name = "documentRibbonPageGroup";
            resources.ApplyResources(this.documentRibbonPageGroup, "documentRibbonPageGroup");
            // 
            // communicationRibbonPageGroup
            // 
            this.communicationRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.communicationRibbonPageGroup.ItemLinks.Add(this.uploadBarButton);
            this.communicationRibbonPageGroup.MergeOrder = 1;
            this.communicationRibbonPageGroup.Name = "communicationRibbonPageGroup";
            resources.ApplyResources(this.communicationRibbonPageGroup, "communicationRibbonPageGroup");
            // 
            // reportsRibbonPageGroup
            // 
            this.reportsRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.reportsRibbonPageGroup.ItemLinks.Add(this.webReportsBarButton);
            this.reportsRibbonPageGroup.ItemLinks.Add(this.createReportBarButton);
            this.reportsRibbonPageGroup.ItemLinks.Add(this.manageReportsBarButton);
            this.reportsRibbonPageGroup.MergeOrder = 3;
            this.reportsRibbonPageGroup.Name = "reportsRibbonPageGroup";
            resources.ApplyResources(this.reportsRibbonPageGroup, "reportsRibbonPageGroup");
            // 
            // toolsRibbonPageGroup
            // 
            this.toolsRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.toolsRibbonPageGroup.ItemLinks.Add(this.printResultsBarButton);
            this.toolsRibbonPageGroup.ItemLinks.Add(this.btnCustomPrintResults);
            this.toolsRibbonPageGroup.MergeOrder = 5;
            this.toolsRibbonPageGroup.Name = "toolsRibbonPageGroup";
            resources.ApplyResources(this.toolsRibbonPageGroup, "toolsRibbonPageGroup");
            // 
            // structureRibbonPage
            // 
            this.structureRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.editRibbonPageGroup,
            this.structureRibbonPageGroup,
            this.measurementsRibbonPageGroup,
            this.testingRibbonPageGroup,
            this.filteringRibbonPageGroup});
            this.structureRibbonPage.MergeOrder = 0;
            this.structureRibbonPage.Name = "structureRibbonPage";
            this.structureRibbonPage.Tag = "Structure";
            resources.ApplyResources(this.structureRibbonPage, "structureRibbonPage");
            // 
            // editRibbonPageGroup
            // 
            this.editRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.editRibbonPageGroup.ItemLinks.Add(this.copyBarButton);
            this.editRibbonPageGroup.ItemLinks.Add(this.cutBarButton);
            this.editRibbonPageGroup.ItemLinks.Add(this.pasteAsNewBarButton);
            this.editRibbonPageGroup.ItemLinks.Add(this.pasteAsSameBarButton);
            this.editRibbonPageGroup.ItemLinks.Add(this.deleteBarButton);
            this.editRibbonPageGroup.ItemLinks.Add(this.btnRibbonCutFromGridView);
            this.editRibbonPageGroup.ItemLinks.Add(this.btnRibbonPasteCutItems);
            this.editRibbonPageGroup.MergeOrder = 0;
            this.editRibbonPageGroup.Name = "editRibbonPageGroup";
            resources.ApplyResources(this.editRibbonPageGroup, "editRibbonPageGroup");
            // 
            // structureRibbonPageGroup
            // 
            this.structureRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.structureRibbonPageGroup.MergeOrder = 1;
            this.structureRibbonPageGroup.Name = "structureRibbonPageGroup";
            resources.ApplyResources(this.structureRibbonPageGroup, "structureRibbonPageGroup");
            // 
            // measurementsRibbonPageGroup
            // 
            this.measurementsRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.measurementsRibbonPageGroup.ItemLinks.Add(this.addMeasurementsBarButton);
            this.measurementsRibbonPageGroup.ItemLinks.Add(this.addAutotestsBarButton);
            this.measurementsRibbonPageGroup.ItemLinks.Add(this.addInspectionsBarButton);
            this.measurementsRibbonPageGroup.MergeOrder = 2;
            this.measurementsRibbonPageGroup.Name = "measurementsRibbonPageGroup";
            resources.ApplyResources(this.measurementsRibbonPageGroup, "measurementsRibbonPageGroup");
            // 
            // testingRibbonPageGroup
            // 
            this.testingRibbonPageGroup.ItemLinks.Add(this.viewMeasurementsBarButtonItem);
            this.testingRibbonPageGroup.ItemLinks.Add(this.runMeasurementsBarButtonItem);
            this.testingRibbonPageGroup.Name = "testingRibbonPageGroup";
            resources.ApplyResources(this.testingRibbonPageGroup, "testingRibbonPageGroup");
            // 
            // filteringRibbonPageGroup
            // 
            this.filteringRibbonPageGroup.ItemLinks.Add(this.filterPopupBarButtonItem);
            this.filteringRibbonPageGroup.Name = "filteringRibbonPageGroup";
            resources.ApplyResources(this.filteringRibbonPageGroup, "filteringRibbonPageGroup");
            // 
            // DALVORIXPage
            // 
            this.DALVORIXPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.Export});
            this.DALVORIXPage.Name = "DALVORIXPage";
            resources.ApplyResources(this.DALVORIXPage, "DALVORIXPage");
            this.DALVORIXPage.Visible = false;
            // 
            // Export
            // 
            this.Export.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.Export.ItemLinks.Add(this.exportToTextBtnWithId);
            this.Export.ItemLinks.Add(this.exportToTextBtnWithoutId);
            this.Export.Name = "Export";
            resources.ApplyResources(this.Export, "Export");
            // 
            // treeListPopupMenu
            // 
            this.treeListPopupMenu.AllowRibbonQATMenu = false;
            this.treeListPopupMenu.ItemLinks.Add(this.bbiCut, true);
            this.treeListPopupMenu.ItemLinks.Add(this.bbiCopy);
            this.treeListPopupMenu.ItemLinks.Add(this.bbiPaste);
            this.treeListPopupMenu.ItemLinks.Add(this.btnPasteAsSame);
            this.treeListPopupMenu.ItemLinks.Add(this.bbiPasteCutItems);
            this.treeListPopupMenu.ItemLinks.Add(this.bbiDelete);
            this.treeListPopupMenu.ItemLinks.Add(this.bbiEdit, true);
            this.treeListPopupMenu.ItemLinks.Add(this.btnAddComment, true);
            this.treeListPopupMenu.ItemLinks.Add(this.bbiAddAttachment, true);
            this.treeListPopupMenu.ItemLinks.Add(this.bbiAddTextDocument);
            this.treeListPopupMenu.ItemLinks.Add(this.bbiInstrumentData);
            this.treeListPopupMenu.ItemLinks.Add(this.btnPrintTreeView, true);
            this.treeListPopupMenu.ItemLinks.Add(this.btnPrintAllNodes);
            this.treeListPopupMenu.ItemLinks.Add(this.btnRecalculateStatus);
            this.treeListPopupMenu.ItemLinks.Add(this.btnCopyGuidToClipboard, true);
            this.treeListPopupMenu.ItemLinks.Add(this.btnPv, true);
            this.treeListPopupMenu.Name = "treeListPopupMenu";
            this.treeListPopupMenu.Ribbon = this.ribbonControl1;
            this.treeListPopupMenu.BeforePopup += new System.ComponentModel.CancelEventHandler(this.treeListPopupMenu_BeforePopup);
            // 
            // statusImageCollection
            // 
            this.statusImageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("statusImageCollection.ImageStream")));
            this.statusImageCollection.Images.SetKeyName(0, "109_AllAnnotations_Help_16x16_72.png");
            this.statusImageCollection.Images.SetKeyName(1, "109_AllAnnotations_Default_16x16_72.png");
            this.statusImageCollection.Images.SetKeyName(2, "109_AllAnnotations_Error_16x16_72.png");
            this.statusImageCollection.Images.SetKeyName(3, "009_HighPriority_16x16_72.png");
            this.statusImageCollection.Images.SetKeyName(4, "109_AllAnnotations_Complete_16x16_72.png");
            this.statusImageCollection.Images.SetKeyName(5, "109_AllAnnotations_Warning_16x16_72.png");
            // 
            // toolTipController1
            // 
            this.toolTipController1.Rounded = true;
            this.toolTipController1.ShowBeak = true;
            this.toolTipController1.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
            this.toolTipController1.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController1_getActiveObjectInfo);
            // 
            // repositoryItemTextEdit1
            // 
            resources.ApplyResources(this.repositoryItemTextEdit1, "repositoryItemTextEdit1");
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // TreeViewImages
            // 
            this.TreeViewImages.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("TreeViewImages.ImageStream")));
            // 
            // imagesAttachment
            // 
            this.imagesAttachment.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imagesAttachment.ImageStream")));
            this.imagesAttachment.Images.SetKeyName(0, "empty16.png");
            this.imagesAttachment.Images.SetKeyName(1, "att.png");
            this.imagesAttachment.Images.SetKeyName(2, "attachment.png");
            this.imagesAttachment.Images.SetKeyName(3, "attacmentplus.png");
            // 
            // popupControlContainerDocs
            // 
            resources.ApplyResources(this.popupControlContainerDocs, "popupControlContainerDocs");
            this.popupControlContainerDocs.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.popupControlContainerDocs.CausesValidation = false;
            this.popupControlContainerDocs.Controls.Add(this.docsListBoxControl);
            this.popupControlContainerDocs.Name = "popupControlContainerDocs";
            this.popupControlContainerDocs.Ribbon = this.ribbonControl1;
            this.popupControlContainerDocs.ShowCloseButton = true;
            this.popupControlContainerDocs.ShowSizeGrip = true;
            // 
            // dockManager1
            // 
            this.dockManager1.AutoHiddenPanelShowMode = DevExpress.XtraBars.Docking.AutoHiddenPanelShowMode.MouseClick;
            this.dockManager1.DockingOptions.FloatOnDblClick = false;
            this.dockManager1.DockingOptions.ShowCloseButton = false;
            this.dockManager1.DockMode = DevExpress.XtraBars.Docking.Helpers.DockMode.Standard;
            this.dockManager1.Form = this;
            this.dockManager1.LayoutVersion = "1";
            this.dockManager1.MenuManager = this.barManager1;
            this.dockManager1.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] { this.dockTreeList, this.dockProperties1 });
            this.dockManager1.SerializationOptions.RestoreDockPanelsText = false;
            this.dockManager1.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "DevExpress.XtraBars.StandaloneBarDockControl",
            "System.Windows.Forms.StatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl"});
            this.dockManager1.ValidateDockPanelOnDeactivate = false;
            this.dockManager1.ValidateFloatFormChildrenOnDeactivate = false;
            // 
            // dockTreeList
            // 
            this.dockTreeList.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.dockTreeList.Appearance.Options.UseBackColor = true;
            this.dockTreeList.Controls.Add(this.dockPanel1_Container);
            this.dockTreeList.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.dockTreeList.FloatSize = new System.Drawing.Size(347, 515);
            this.dockTreeList.FloatVertical = true;
            this.dockTreeList.ID = new System.Guid("56872397-4cda-4751-a20c-4f460dea0234");
            resources.ApplyResources(this.dockTreeList, "dockTreeList");
            this.dockTreeList.Name = "dockTreeList";
            this.dockTreeList.Options.AllowDockAsTabbedDocument = false;
            this.dockTreeList.Options.AllowDockBottom = false;
            this.dockTreeList.Options.AllowDockFill = false;
            this.dockTreeList.Options.AllowDockRight = false;
            this.dockTreeList.Options.AllowDockTop = false;
            this.dockTreeList.Options.AllowFloating = false;
            this.dockTreeList.Options.FloatOnDblClick = false;
            this.dockTreeList.Options.ShowAutoHideButton = false;
            this.dockTreeList.Options.ShowCloseButton = false;
            this.dockTreeList.Options.ShowMaximizeButton = false;
            this.dockTreeList.OriginalSize = new System.Drawing.Size(380, 295);
            // 
            // dockPanel1_Container
            // 
            this.dockPanel1_Container.Controls.Add(this.treeList1);
            this.dockPanel1_Container.Controls.Add(this.panelControl1a);
            resources.ApplyResources(this.dockPanel1_Container, "dockPanel1_Container");
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            // 
            // treeList1
            // 
            this.treeList1.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
            this.treeList1.Appearance.EvenRow.Options.UseBackColor = true;
            this.treeList1.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colId,
            this.tlcName,
            this.tlcInfo,
            this.colAttachments,
            this.tlcTestDate,
            this.tlcRetestDate,
            this.colIndex,
            this.colObjectType,
            this.colViewMeasurements,
            this.colRunMeasurements});
            this.treeList1.Cursor = System.Windows.Forms.Cursors.Default;
            this.treeList1.DefaultLayout = null;
            this.treeList1.DescriptionField = null;
            resources.ApplyResources(this.treeList1, "treeList1");
            this.treeList1.EmptyNodeText = "[Add Description]";
            this.treeList1.EnableResetLayout = false;
            this.treeList1.FocusedNodeAlt = null;
            this.treeList1.ForeColorChangedTreeListNode = null;
            this.treeList1.ImageIndexFieldName = "";
            this.treeList1.IsBrowsable = false;
            this.treeList1.IsEditable = false;
            this.treeList1.IsMandatory = false;
            this.treeList1.IsNotPrintResults = false;
            this.treeList1.IsShowMandatory = false;
            this.treeList1.KeyFieldName = "Id";
            this.treeList1.LookAndFeel.UseDefaultLookAndFeel = false;
            this.treeList1.Name = "treeList1";
            this.treeList1.NodeLevel = -1;
            this.treeList1.OptionsBehavior.AllowExpandOnDblClick = false;
            this.treeList1.OptionsBehavior.EditorShowMode = DevExpress.XtraTreeList.TreeListEditorShowMode.Click;
            this.treeList1.OptionsBehavior.ShowToolTips = false;
            this.treeList1.OptionsCustomization.AllowQuickHideColumns = false;
            this.treeList1.OptionsDragAndDrop.CanCloneNodesOnDrop = true;
            this.treeList1.OptionsDragAndDrop.DragNodesMode = DevExpress.XtraTreeList.DragNodesMode.Multiple;
            this.treeList1.OptionsDragAndDrop.DropNodesMode = DevExpress.XtraTreeList.DropNodesMode.Smart;
            this.treeList1.OptionsFilter.AllowColumnMRUFilterList = false;
            this.treeList1.OptionsFilter.AllowFilterEditor = false;
            this.treeList1.OptionsFilter.AllowMRUFilterList = false;
            this.treeList1.OptionsFilter.ShowAllValuesInCheckedFilterPopup = false;
            this.treeList1.OptionsFind.AllowFindPanel = false;
            this.treeList1.OptionsFind.FindFilterColumns = "Name";
            this.treeList1.OptionsFind.ShowFindButton = false;
            this.treeList1.OptionsLayout.AddNewColumns = false;
            this.treeList1.OptionsMenu.EnableColumnMenu = false;
            this.treeList1.OptionsMenu.EnableFooterMenu = false;
            this.treeList1.OptionsMenu.EnableNodeMenu = false;
            this.treeList1.OptionsMenu.ShowAutoFilterRowItem = false;
            this.treeList1.OptionsNavigation.MoveOnEdit = false;
            this.treeList1.OptionsPrint.PrintAllNodes = true;
            this.treeList1.OptionsPrint.PrintPreview = true;
            this.treeList1.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.treeList1.OptionsView.ShowFilterPanelMode = DevExpress.XtraTreeList.ShowFilterPanelMode.Never;
            this.treeList1.OptionsView.ShowHorzLines = false;
            this.treeList1.OptionsView.ShowIndentAsRowStyle = true;
            this.treeList1.OptionsView.ShowIndicator = false;
            this.treeList1.OptionsView.ShowPreview = true;
            this.treeList1.OptionsView.ShowVertLines = false;
            this.treeList1.PreviewFieldName = "Comment";
            this.treeList1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit2,
            this.repositoryItemButtonDocument,
            this.repositoryItemCheckEditDocument,
            this.repositoryItemDateEdit,
            this.repositoryItemButtonEditFalse,
            this.repositoryItemImageComboBox1,
            this.repositoryItemButtonEditRunMeasurements,
            this.repositoryItemButtonEditViewMeasurements});
            this.treeList1.StartPoint = new System.Drawing.Point(0, 0);
            this.treeList1.ToolTipController = this.toolTipController1;
            this.treeList1.TreeLevelWidth = 12;
            this.treeList1.FilterNode += new DevExpress.XtraTreeList.FilterNodeEventHandler(this.treeList1_FilterNode);
            this.treeList1.CustomNodeCellEdit += new DevExpress.XtraTreeList.GetCustomNodeCellEditEventHandler(this.TreeList1_CustomNodeCellEdit);
            this.treeList1.CustomNodeCellEditForEditing += new DevExpress.XtraTreeList.GetCustomNodeCellEditEventHandler(this.treeList_CustomNodeCellEdit);
            this.treeList1.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.TreeList1_NodeCellStyle);
            this.treeList1.BeforeDragNode += new DevExpress.XtraTreeList.BeforeDragNodeEventHandler(this.TreeList1_BeforeDragNode);
            this.treeList1.AfterDragNode += new DevExpress.XtraTreeList.AfterDragNodeEventHandler(this.TreeList1_AfterDragNode);
            this.treeList1.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.TreeList1_ValidatingEditor);
            this.treeList1.AfterDropNode += new DevExpress.XtraTreeList.AfterDropNodeEventHandler(this.TreeList1_AfterDropNode);
            this.treeList1.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.TreeList1_CustomDrawNodeCell);
            this.treeList1.EditorKeyDown += new System.Windows.Forms.KeyEventHandler(this.TreeList1_EditorKeyDown);
            this.treeList1.DragDrop += new System.Windows.Forms.DragEventHandler(this.TreeList1_DragDrop);
            this.treeList1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TreeList1_KeyDown);
            this.treeList1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TreeList1_KeyUp);
            this.treeList1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.TreeList_MouseDoubleClick);
            this.treeList1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TreeList_MouseDown);
            this.treeList1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TreeList_MouseUp);
            // 
            // colId
            // 
            resources.ApplyResources(this.colId, "colId");
            this.colId.FieldName = "Id";
            this.colId.Name = "colId";
            // 
            // tlcName
            // 
            resources.ApplyResources(this.tlcName, "tlcName");
            this.tlcName.ColumnEdit = this.repositoryItemTextEdit2;
            this.tlcName.FieldName = "Name";
            this.tlcName.Name = "tlcName";
            this.tlcName.OptionsColumn.AllowEdit = false;
            this.tlcName.OptionsColumn.AllowMove = false;
            this.tlcName.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcName.OptionsColumn.AllowSize = false;
            this.tlcName.OptionsColumn.AllowSort = false;
            this.tlcName.OptionsColumn.ShowInCustomizationForm = false;
            this.tlcName.OptionsFilter.AllowAutoFilter = false;
            this.tlcName.OptionsFilter.AllowFilter = false;
            // 
            // repositoryItemTextEdit2
            // 
            resources.ApplyResources(this.repositoryItemTextEdit2, "repositoryItemTextEdit2");
            this.repositoryItemTextEdit2.Name = "repositoryItemTextEdit2";
            this.repositoryItemTextEdit2.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.OnEditValueChanging);
            this.repositoryItemTextEdit2.Leave += new System.EventHandler(this.repositoryItemTextEdit2_Leave);
            // 
            // tlcInfo
            // 
            resources.ApplyResources(this.tlcInfo, "tlcInfo");
            this.tlcInfo.ColumnEdit = this.repositoryItemButtonPicture;
            this.tlcInfo.FieldName = "Info";
            this.tlcInfo.ImageOptions.Alignment = ((System.Drawing.StringAlignment)(resources.GetObject("tlcInfo.ImageOptions.Alignment")));
            this.tlcInfo.Name = "tlcInfo";
            this.tlcInfo.OptionsColumn.AllowMove = false;
            this.tlcInfo.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcInfo.OptionsColumn.AllowSize = false;
            this.tlcInfo.OptionsColumn.AllowSort = false;
            this.tlcInfo.OptionsColumn.FixedWidth = true;
            this.tlcInfo.OptionsColumn.ReadOnly = true;
            this.tlcInfo.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // colAttachments
            // 
            resources.ApplyResources(this.colAttachments, "colAttachments");
            this.colAttachments.ColumnEdit = this.repositoryItemButtonDocument;
            this.colAttachments.FieldName = "Attachments";
            this.colAttachments.Name = "colAttachments";
            this.colAttachments.OptionsColumn.AllowEdit = false;
            this.colAttachments.OptionsColumn.AllowFocus = false;
            this.colAttachments.OptionsColumn.AllowMove = false;
            this.colAttachments.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.colAttachments.OptionsColumn.AllowSize = false;
            this.colAttachments.OptionsColumn.AllowSort = false;
            this.colAttachments.OptionsColumn.FixedWidth = true;
            this.colAttachments.OptionsColumn.ReadOnly = true;
            this.colAttachments.OptionsColumn.ShowInCustomizationForm = false;
            this.colAttachments.OptionsFilter.AllowAutoFilter = false;
            this.colAttachments.OptionsFilter.AllowFilter = false;
            // 
            // repositoryItemButtonDocument
            // 
            resources.ApplyResources(this.repositoryItemButtonDocument, "repositoryItemButtonDocument");
            this.repositoryItemButtonDocument.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemButtonDocument.Buttons"))))});
            this.repositoryItemButtonDocument.Name = "repositoryItemButtonDocument";
            this.repositoryItemButtonDocument.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.repositoryItemButtonDocument.Click += new System.EventHandler(this.repositoryDocument_Click);
            // 
            // tlcTestDate
            // 
            resources.ApplyResources(this.tlcTestDate, "tlcTestDate");
            this.tlcTestDate.FieldName = "TestDate";
            this.tlcTestDate.Name = "tlcTestDate";
            this.tlcTestDate.OptionsColumn.AllowEdit = false;
            this.tlcTestDate.OptionsColumn.AllowFocus = false;
            this.tlcTestDate.OptionsColumn.AllowMove = false;
            this.tlcTestDate.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcTestDate.OptionsColumn.AllowSort = false;
            this.tlcTestDate.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.DateTime;
            // 
            // tlcRetestDate
            // 
            resources.ApplyResources(this.tlcRetestDate, "tlcRetestDate");
            this.tlcRetestDate.FieldName = "RetestDate";
            this.tlcRetestDate.Name = "tlcRetestDate";
            this.tlcRetestDate.OptionsColumn.AllowEdit = false;
            this.tlcRetestDate.OptionsColumn.AllowFocus = false;
            this.tlcRetestDate.OptionsColumn.AllowMove = false;
            this.tlcRetestDate.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcRetestDate.OptionsColumn.AllowSort = false;
            // 
            // colIndex
            // 
            resources.ApplyResources(this.colIndex, "colIndex");
            this.colIndex.FieldName = "SortIndex";
            this.colIndex.Name = "colIndex";
            // 
            // colObjectType
            // 
            this.colObjectType.FieldName = "ObjectType";
            this.colObjectType.Name = "colObjectType";
            this.colObjectType.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // colViewMeasurements
            // 
            this.colViewMeasurements.ColumnEdit = this.repositoryItemButtonEditViewMeasurements;
            resources.ApplyResources(this.colViewMeasurements, "colViewMeasurements");
            this.colViewMeasurements.Name = "colViewMeasurements";
            this.colViewMeasurements.OptionsColumn.AllowFocus = false;
            this.colViewMeasurements.OptionsColumn.ShowInExpressionEditor = false;
            // 
            // repositoryItemButtonEditViewMeasurements
            // 
            this.repositoryItemButtonEditViewMeasurements.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.False;
            resources.ApplyResources(this.repositoryItemButtonEditViewMeasurements, "repositoryItemButtonEditViewMeasurements");
            editorButtonImageOptions1.Image = global::Manager.Properties.Resources.preview2_16;
            this.repositoryItemButtonEditViewMeasurements.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemButtonEditViewMeasurements.Buttons"))), resources.GetString("repositoryItemButtonEditViewMeasurements.Buttons1"), ((int)(resources.GetObject("repositoryItemButtonEditViewMeasurements.Buttons2"))), ((bool)(resources.GetObject("repositoryItemButtonEditViewMeasurements.Buttons3"))), ((bool)(resources.GetObject("repositoryItemButtonEditViewMeasurements.Buttons4"))), ((bool)(resources.GetObject("repositoryItemButtonEditViewMeasurements.Buttons5"))), editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, resources.GetString("repositoryItemButtonEditViewMeasurements.Buttons6"), resources.GetObject("repositoryItemButtonEditViewMeasurements.Buttons7"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("repositoryItemButtonEditViewMeasurements.Buttons8"))), ((DevExpress.Utils.ToolTipAnchor)(resources.GetObject("repositoryItemButtonEditViewMeasurements.Buttons9"))))});
            this.repositoryItemButtonEditViewMeasurements.ContextImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.False;
            this.repositoryItemButtonEditViewMeasurements.Name = "repositoryItemButtonEditViewMeasurements";
            this.repositoryItemButtonEditViewMeasurements.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // colRunMeasurements
            // 
            this.colRunMeasurements.ColumnEdit = this.repositoryItemButtonEditRunMeasurements;
            resources.ApplyResources(this.colRunMeasurements, "colRunMeasurements");
            this.colRunMeasurements.Name = "colRunMeasurements";
            this.colRunMeasurements.OptionsColumn.AllowFocus = false;
            this.colRunMeasurements.OptionsColumn.ShowInExpressionEditor = false;
            // 
            // repositoryItemButtonEditRunMeasurements
            // 
            resources.ApplyResources(this.repositoryItemButtonEditRunMeasurements, "repositoryItemButtonEditRunMeasurements");
            editorButtonImageOptions4.Image = global::Manager.Properties.Resources.Media_Play_2;
            this.repositoryItemButtonEditRunMeasurements.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemButtonEditRunMeasurements.Buttons"))), resources.GetString("repositoryItemButtonEditRunMeasurements.Buttons1"), ((int)(resources.GetObject("repositoryItemButtonEditRunMeasurements.Buttons2"))), ((bool)(resources.GetObject("repositoryItemButtonEditRunMeasurements.Buttons3"))), ((bool)(resources.GetObject("repositoryItemButtonEditRunMeasurements.Buttons4"))), ((bool)(resources.GetObject("repositoryItemButtonEditRunMeasurements.Buttons5"))), editorButtonImageOptions4, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, resources.GetString("repositoryItemButtonEditRunMeasurements.Buttons6"), resources.GetObject("repositoryItemButtonEditRunMeasurements.Buttons7"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("repositoryItemButtonEditRunMeasurements.Buttons8"))), ((DevExpress.Utils.ToolTipAnchor)(resources.GetObject("repositoryItemButtonEditRunMeasurements.Buttons9"))))});
            this.repositoryItemButtonEditRunMeasurements.Name = "repositoryItemButtonEditRunMeasurements";
            this.repositoryItemButtonEditRunMeasurements.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // repositoryItemCheckEditDocument
            // 
            resources.ApplyResources(this.repositoryItemCheckEditDocument, "repositoryItemCheckEditDocument");
            this.repositoryItemCheckEditDocument.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.repositoryItemCheckEditDocument.ImageOptions.ImageChecked = global::Manager.Properties.Resources.Paper_clip_blue_16;
            this.repositoryItemCheckEditDocument.Name = "repositoryItemCheckEditDocument";
            // 
            // repositoryItemDateEdit
            // 
            resources.ApplyResources(this.repositoryItemDateEdit, "repositoryItemDateEdit");
            this.repositoryItemDateEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemDateEdit.Buttons"))))});
            this.repositoryItemDateEdit.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemDateEdit.Name = "repositoryItemDateEdit";
            // 
            // repositoryItemButtonEditFalse
            // 
            this.repositoryItemButtonEditFalse.AllowFocused = false;
            resources.ApplyResources(this.repositoryItemButtonEditFalse, "repositoryItemButtonEditFalse");
            this.repositoryItemButtonEditFalse.Name = "repositoryItemButtonEditFalse";
            this.repositoryItemButtonEditFalse.ReadOnly = true;
            this.repositoryItemButtonEditFalse.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // repositoryItemImageComboBox1
            // 
            resources.ApplyResources(this.repositoryItemImageComboBox1, "repositoryItemImageComboBox1");
            this.repositoryItemImageComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageComboBox1.Buttons"))), resources.GetString("repositoryItemImageComboBox1.Buttons1"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Buttons2"))), ((bool)(resources.GetObject("repositoryItemImageComboBox1.Buttons3"))), ((bool)(resources.GetObject("repositoryItemImageComboBox1.Buttons4"))), ((bool)(resources.GetObject("repositoryItemImageComboBox1.Buttons5"))), editorButtonImageOptions5, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject9, serializableAppearanceObject10, serializableAppearanceObject11, serializableAppearanceObject12, resources.GetString("repositoryItemImageComboBox1.Buttons6"), resources.GetObject("repositoryItemImageComboBox1.Buttons7"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("repositoryItemImageComboBox1.Buttons8"))), ((DevExpress.Utils.ToolTipAnchor)(resources.GetObject("repositoryItemImageComboBox1.Buttons9"))))});
            this.repositoryItemImageComboBox1.CycleOnDblClick = false;
            this.repositoryItemImageComboBox1.HotTrackItems = false;
            this.repositoryItemImageComboBox1.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items"), resources.GetObject("repositoryItemImageComboBox1.Items1"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items3"), resources.GetObject("repositoryItemImageComboBox1.Items4"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items6"), resources.GetObject("repositoryItemImageComboBox1.Items7"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items8")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBox1.Items9"), resources.GetObject("repositoryItemImageComboBox1.Items10"), ((int)(resources.GetObject("repositoryItemImageComboBox1.Items11"))))});
            this.repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
            this.repositoryItemImageComboBox1.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
            this.repositoryItemImageComboBox1.SmallImages = this.imagesAttachment;
            // 
            // panelControl1a
            // 
            this.panelControl1a.Controls.Add(this.searchControl1);
            this.panelControl1a.Controls.Add(this.btnCollapseAllTreeNodes);
            this.panelControl1a.Controls.Add(this.btnExpandAllTreeNodes);
            resources.ApplyResources(this.panelControl1a, "panelControl1a");
            this.panelControl1a.Name = "panelControl1a";
            // 
            // searchControl1
            // 
            resources.ApplyResources(this.searchControl1, "searchControl1");
            this.searchControl1.MenuManager = this.barManager1;
            this.searchControl1.Name = "searchControl1";
            this.searchControl1.Properties.AllowAutoApply = false;
            editorButtonImageOptions6.Image = global::Manager.Properties.Resources.Media_Play_2;
            this.searchControl1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Repository.ClearButton(),
            new DevExpress.XtraEditors.Repository.SearchButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("searchControl1.Properties.Buttons"))), resources.GetString("searchControl1.Properties.Buttons1"), ((int)(resources.GetObject("searchControl1.Properties.Buttons2"))), ((bool)(resources.GetObject("searchControl1.Properties.Buttons3"))), ((bool)(resources.GetObject("searchControl1.Properties.Buttons4"))), ((bool)(resources.GetObject("searchControl1.Properties.Buttons5"))), editorButtonImageOptions6, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject14, serializableAppearanceObject15, serializableAppearanceObject16, serializableAppearanceObject17, resources.GetString("searchControl1.Properties.Buttons6"), resources.GetObject("searchControl1.Properties.Buttons7"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("searchControl1.Properties.Buttons8"))), ((DevExpress.Utils.ToolTipAnchor)(resources.GetObject("searchControl1.Properties.Buttons9"))))});
            this.searchControl1.Properties.NullValuePrompt = resources.GetString("searchControl1.Properties.NullValuePrompt");
            this.searchControl1.Properties.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
            this.searchControl1.Properties.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.searchControl1_Properties_ButtonClick);
            this.searchControl1.Properties.MouseUp += new System.Windows.Forms.MouseEventHandler(this.searchControl1_Properties_MouseUp);
            this.searchControl1.EditValueChanged += new System.EventHandler(this.searchControl1_EditValueChanged);
            this.searchControl1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SearchControl1_KeyDown);
            // 
            // btnCollapseAllTreeNodes
            // 
            this.btnCollapseAllTreeNodes.ImageOptions.ImageIndex = ((int)(resources.GetObject("btnCollapseAllTreeNodes.ImageOptions.ImageIndex")));
            this.btnCollapseAllTreeNodes.ImageOptions.ImageList = this.sharedImageCollection1;
            this.btnCollapseAllTreeNodes.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopCenter;
            resources.ApplyResources(this.btnCollapseAllTreeNodes, "btnCollapseAllTreeNodes");
            this.btnCollapseAllTreeNodes.Name = "btnCollapseAllTreeNodes";
            this.btnCollapseAllTreeNodes.Click += new System.EventHandler(this.BtnCollapseAll_Click);
            // 
            // btnExpandAllTreeNodes
            // 
            this.btnExpandAllTreeNodes.ImageOptions.ImageIndex = ((int)(resources.GetObject("btnExpandAllTreeNodes.ImageOptions.ImageIndex")));
            this.btnExpandAllTreeNodes.ImageOptions.ImageList = this.sharedImageCollection1;
            this.btnExpandAllTreeNodes.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopCenter;
            resources.ApplyResources(this.btnExpandAllTreeNodes, "btnExpandAllTreeNodes");
            this.btnExpandAllTreeNodes.Name = "btnExpandAllTreeNodes";
            this.btnExpandAllTreeNodes.Click += new System.EventHandler(this.BtnExpandAll_Click);
            // 
            // dockProperties1
            // 
            this.dockProperties1.Controls.Add(this.controlContainer1);
            this.dockProperties1.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.dockProperties1.FloatSize = new System.Drawing.Size(200, 274);
            this.dockProperties1.ID = new System.Guid("6159a04f-61d4-4279-9fd0-d1b15a1c6a39");
            resources.ApplyResources(this.dockProperties1, "dockProperties1");
            this.dockProperties1.Name = "dockProperties1";
            this.dockProperties1.Options.AllowDockAsTabbedDocument = false;
            this.dockProperties1.Options.AllowDockBottom = false;
            this.dockProperties1.Options.AllowDockFill = false;
            this.dockProperties1.Options.AllowDockLeft = false;
            this.dockProperties1.Options.AllowDockTop = false;
            this.dockProperties1.Options.AllowFloating = false;
            this.dockProperties1.Options.FloatOnDblClick = false;
            this.dockProperties1.Options.ResizeDirection = DevExpress.XtraBars.Docking.Helpers.ResizeDirection.WestEast;
            this.dockProperties1.Options.ShowAutoHideButton = false;
            this.dockProperties1.Options.ShowCloseButton = false;
            this.dockProperties1.Options.ShowMaximizeButton = false;
            this.dockProperties1.OriginalSize = new System.Drawing.Size(540, 200);
            // 
            // controlContainer1
            // 
            this.controlContainer1.Controls.Add(this.dockProperties2);
            resources.ApplyResources(this.controlContainer1, "controlContainer1");
            this.controlContainer1.Name = "controlContainer1";
            // 
            // dockProperties2
            // 
            this.dockProperties2.Controls.Add(this.splitContainerControl1);
            resources.ApplyResources(this.dockProperties2, "dockProperties2");
            this.dockProperties2.Name = "dockProperties2";
            // 
            // lblCharCount
            // 
            this.lblCharCount.Appearance.Options.UseTextOptions = true;
            this.lblCharCount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.lblCharCount, "lblCharCount");
            this.lblCharCount.Name = "lblCharCount";
            // 
            // autotestDropDownControl
            // 
            resources.ApplyResources(this.autotestDropDownControl, "autotestDropDownControl");
            this.autotestDropDownControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.autotestDropDownControl.Controls.Add(this.groupOfAutotestsTreeList);
            this.autotestDropDownControl.Name = "autotestDropDownControl";
            this.autotestDropDownControl.Ribbon = this.ribbonControl1;
            this.autotestDropDownControl.CloseUp += new System.EventHandler(this.autotestDropDownControl_CloseUp);
            // 
            // groupOfAutotestsTreeList
            // 
            this.groupOfAutotestsTreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colName});
            this.groupOfAutotestsTreeList.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.groupOfAutotestsTreeList, "groupOfAutotestsTreeList");
            this.groupOfAutotestsTreeList.KeyFieldName = "Id";
            this.groupOfAutotestsTreeList.Name = "groupOfAutotestsTreeList";
            this.groupOfAutotestsTreeList.OptionsBehavior.AutoChangeParent = false;
            this.groupOfAutotestsTreeList.OptionsBehavior.AutoSelectAllInEditor = false;
            this.groupOfAutotestsTreeList.OptionsBehavior.Editable = false;
            this.groupOfAutotestsTreeList.OptionsBehavior.EditorShowMode = DevExpress.XtraTreeList.TreeListEditorShowMode.Click;
            this.groupOfAutotestsTreeList.OptionsBehavior.ReadOnly = true;
            this.groupOfAutotestsTreeList.OptionsClipboard.AllowCopy = DevExpress.Utils.DefaultBoolean.False;
            this.groupOfAutotestsTreeList.OptionsCustomization.AllowBandMoving = false;
            this.groupOfAutotestsTreeList.OptionsCustomization.AllowBandResizing = false;
            this.groupOfAutotestsTreeList.OptionsCustomization.AllowQuickHideColumns = false;
            this.groupOfAutotestsTreeList.OptionsFind.AllowIncrementalSearch = true;
            this.groupOfAutotestsTreeList.OptionsView.ShowColumns = false;
            this.groupOfAutotestsTreeList.OptionsView.ShowHorzLines = false;
            this.groupOfAutotestsTreeList.OptionsView.ShowIndicator = false;
            this.groupOfAutotestsTreeList.OptionsView.ShowVertLines = false;
            this.groupOfAutotestsTreeList.ParentFieldName = "ParentId";
            this.groupOfAutotestsTreeList.SelectImageList = this.sharedImageCollection1;
            this.groupOfAutotestsTreeList.GetSelectImage += new DevExpress.XtraTreeList.GetSelectImageEventHandler(this.GroupOfAutotestsTreeList_GetSelectImage);
            this.groupOfAutotestsTreeList.AfterExpand += new DevExpress.XtraTreeList.NodeEventHandler(this.GroupOfAutotestsTreeList_AfterExpand);
            this.groupOfAutotestsTreeList.AfterCollapse += new DevExpress.XtraTreeList.NodeEventHandler(this.GroupOfAutotestsTreeList_AfterCollapse);
            this.groupOfAutotestsTreeList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.GroupOfAutotestsTreeList_MouseDoubleClick);
            // 
            // colName
            // 
            resources.ApplyResources(this.colName, "colName");
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            // 
            // popupControlContainer
            // 
            resources.ApplyResources(this.popupControlContainer, "popupControlContainer");
            this.popupControlContainer.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.popupControlContainer.Controls.Add(this.memoEdit1);
            this.popupControlContainer.Controls.Add(this.panelControl1);
            this.popupControlContainer.Name = "popupControlContainer";
            this.popupControlContainer.Ribbon = this.ribbonControl1;
            this.popupControlContainer.ShowCloseButton = true;
            this.popupControlContainer.CloseUp += new System.EventHandler(this.PopupControlContainer_CloseUp);
            this.popupControlContainer.Popup += new System.EventHandler(this.PopupControlContainer_Popup);
            // 
            // memoEdit1
            // 
            resources.ApplyResources(this.memoEdit1, "memoEdit1");
            this.memoEdit1.MenuManager = this.barManager1;
            this.memoEdit1.Name = "memoEdit1";
            this.memoEdit1.Properties.AcceptsReturn = false;
            this.memoEdit1.Properties.MaxLength = 500;
            this.memoEdit1.EditValueChanged += new System.EventHandler(this.MemoEdit1_EditValueChanged);
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.lblCharCount);
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.Name = "panelControl1";
            // 
            // measurementsDropDownPopup
            // 
            this.measurementsDropDownPopup.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.measurementsDropDownPopup.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this.measurementsDropDownPopup, "measurementsDropDownPopup");
            this.measurementsDropDownPopup.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.measurementsDropDownPopup.Controls.Add(this.measurementsDrowDownGridControl);
            this.measurementsDropDownPopup.Manager = this.barManager1;
            this.measurementsDropDownPopup.Name = "measurementsDropDownPopup";
            // 
            // measurementsDrowDownGridControl
            // 
            resources.ApplyResources(this.measurementsDrowDownGridControl, "measurementsDrowDownGridControl");
            this.measurementsDrowDownGridControl.MainView = this.measurementsDropDownGridView;
            this.measurementsDrowDownGridControl.Name = "measurementsDrowDownGridControl";
            this.measurementsDrowDownGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.measurementsDropDownGridView});
            // 
            // measurementsDropDownGridView
            // 
            this.measurementsDropDownGridView.Appearance.GroupRow.Font = ((System.Drawing.Font)(resources.GetObject("measurementsDropDownGridView.Appearance.GroupRow.Font")));
            this.measurementsDropDownGridView.Appearance.GroupRow.Options.UseFont = true;
            this.measurementsDropDownGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.measurementGroupColumn,
            this.measurementCaptionColumn});
            this.measurementsDropDownGridView.GridControl = this.measurementsDrowDownGridControl;
            this.measurementsDropDownGridView.GroupCount = 1;
            resources.ApplyResources(this.measurementsDropDownGridView, "measurementsDropDownGridView");
            this.measurementsDropDownGridView.GroupRowHeight = 30;
            this.measurementsDropDownGridView.Name = "measurementsDropDownGridView";
            this.measurementsDropDownGridView.OptionsBehavior.AllowGroupExpandAnimation = DevExpress.Utils.DefaultBoolean.False;
            this.measurementsDropDownGridView.OptionsBehavior.Editable = false;
            this.measurementsDropDownGridView.OptionsView.ShowColumnHeaders = false;
            this.measurementsDropDownGridView.OptionsView.ShowGroupPanel = false;
            this.measurementsDropDownGridView.OptionsView.ShowIndicator = false;
            this.measurementsDropDownGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.measurementGroupColumn, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.measurementsDropDownGridView.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.MeasurementsDropDownGridView_RowClick);
            this.measurementsDropDownGridView.GroupRowExpanded += new DevExpress.XtraGrid.Views.Base.RowEventHandler(this.measurementsDropDownGridView_GroupRowExpanded);
            this.measurementsDropDownGridView.GroupRowCollapsed += new DevExpress.XtraGrid.Views.Base.RowEventHandler(this.measurementsDropDownGridView_GroupRowCollapsed);
            this.measurementsDropDownGridView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.measurementsDropDownGridView_KeyDown);
            // 
            // measurementGroupColumn
            // 
            resources.ApplyResources(this.measurementGroupColumn, "measurementGroupColumn");
            this.measurementGroupColumn.FieldName = "Group.Caption";
            this.measurementGroupColumn.Name = "measurementGroupColumn";
            // 
            // measurementCaptionColumn
            // 
            resources.ApplyResources(this.measurementCaptionColumn, "measurementCaptionColumn");
            this.measurementCaptionColumn.FieldName = "Item.Caption";
            this.measurementCaptionColumn.Name = "measurementCaptionColumn";
            // 
            // barButtonItem1
            // 
            resources.ApplyResources(this.barButtonItem1, "barButtonItem1");
            this.barButtonItem1.Id = 25;
            this.barButtonItem1.ImageOptions.LargeImageIndex = ((int)(resources.GetObject("barButtonItem1.ImageOptions.LargeImageIndex")));
            this.barButtonItem1.Name = "barButtonItem1";
            // 
            // splashScreenManager1
            // 
            this.splashScreenManager1.ClosingDelay = 500;
            // 
            // BaseBrowser
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.autotestDropDownControl);
            this.Controls.Add(this.measurementsDropDownPopup);
            this.Controls.Add(this.popupControlContainer);
            this.Controls.Add(this.popupControlContainerDocs);
            this.Controls.Add(this.dockTreeList);
            this.Controls.Add(this.dockProperties1);
            this.Controls.Add(this.ribbonControl1);
            this.Name = "BaseBrowser";
            this.Activated += new System.EventHandler(this.Browser_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BaseBrowser_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.BaseBrowser_FormClosed);
            this.Load += new System.EventHandler(this.BaseBrowser_Load);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel2)).EndInit();
            this.splitContainerControl1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlRiskAnalysis)).EndInit();
            this.panelControlRiskAnalysis.ResumeLayout(false);
            this.panelControlRiskAnalysis.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.riskAnalysisFilterToDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riskAnalysisFilterToDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riskAnalysisFilterFromDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riskAnalysisFilterFromDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riskAnalysisApplyFilterCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separatorControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.docsListBoxControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.attachmentRightClickpopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.applicationMenu1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.savePopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.createReportPopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sharedImageCollection1.ImageSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sharedImageCollection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupOfAutotestsPopup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmBasicReport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.filterListPopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonLargeImgCollection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeListPopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusImageCollection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TreeViewImages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imagesAttachment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupControlContainerDocs)).EndInit();
            this.popupControlContainerDocs.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).EndInit();
            this.dockTreeList.ResumeLayout(false);
            this.dockPanel1_Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonDocument)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditViewMeasurements)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditRunMeasurements)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditDocument)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditFalse)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1a)).EndInit();
            this.panelControl1a.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.searchControl1.Properties)).EndInit();
            this.dockProperties1.ResumeLayout(false);
            this.controlContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dockProperties2)).EndInit();
            this.dockProperties2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.autotestDropDownControl)).EndInit();
            this.autotestDropDownControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupOfAutotestsTreeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupControlContainer)).EndInit();
            this.popupControlContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.measurementsDropDownPopup)).EndInit();
            this.measurementsDropDownPopup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.measurementsDrowDownGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.measurementsDropDownGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        protected DevExpress.XtraEditors.PanelControl panelControlRiskAnalysis;
        protected DevExpress.XtraEditors.DateEdit riskAnalysisFilterToDateEdit;
        protected DevExpress.XtraBars.BarManager barManager1;
        protected DevExpress.XtraBars.BarButtonItem AddPictureButtonItem;
        protected DevExpress.XtraBars.BarButtonItem bbiAddAttachment;
        protected DevExpress.XtraBars.BarButtonItem bbiAddTextDocument;
        protected DevExpress.XtraBars.BarButtonItem addResultbtn;
        protected DevExpress.XtraBars.BarButtonItem OpenWithItem;
        protected DevExpress.XtraBars.BarButtonItem SendToItem;
        protected DevExpress.XtraBars.BarButtonItem DeleteItem;
        protected DevExpress.XtraBars.BarButtonItem btnAddComment;
        protected DevExpress.XtraBars.BarButtonItem bbiInstrumentData;
        protected DevExpress.XtraBars.BarButtonItem bbiCut;
        protected DevExpress.XtraBars.BarButtonItem bbiCopy;
        protected DevExpress.XtraBars.BarButtonItem bbiPaste;
        protected DevExpress.XtraBars.BarButtonItem bbiDelete;
        protected DevExpress.XtraBars.BarButtonItem bbiEdit;
        protected DevExpress.XtraBars.BarButtonItem btnPrintAllNodes;
        protected DevExpress.XtraBars.BarButtonItem btnPrintTreeView;
        protected DevExpress.XtraBars.BarButtonItem btnPasteAsSame;
        protected DevExpress.XtraBars.BarButtonItem btnShowFindPanel;
        protected DevExpress.XtraBars.BarButtonItem bbiPasteCutItems;
        protected DevExpress.XtraEditors.LabelControl labelControl2;
        protected DevExpress.XtraEditors.DateEdit riskAnalysisFilterFromDateEdit;
        protected DevExpress.XtraEditors.LabelControl labelControl1;
        protected DevExpress.XtraEditors.CheckEdit riskAnalysisApplyFilterCheckEdit;
        protected DevExpress.XtraEditors.SeparatorControl separatorControl1;
        protected DevExpress.XtraEditors.SimpleButton btnRiskAnalPrint;
        protected System.Windows.Forms.Label lblRiskElementName;
        protected System.Windows.Forms.Label lblRiskErrorRateValue;
        protected System.Windows.Forms.Label lblRiskFailedItemsValue;
        protected System.Windows.Forms.Label lblRiskPassedItemsValue;
        protected System.Windows.Forms.Label lblRiskTestedItemsValue;
        protected System.Windows.Forms.Label lblRiskTotalItemsValue;
        protected System.Windows.Forms.Label lblRiskEvalDateValue;
        protected System.Windows.Forms.Label lblRiskErrorRateCaption;
        protected System.Windows.Forms.Label lblRiskEvalDateCaption;
        protected System.Windows.Forms.Label lblRiskFailedItemsCaption;
        protected System.Windows.Forms.Label lblRiskPassedItemsCaption;
        protected System.Windows.Forms.Label lblRiskTestedItemsCaption;
        protected System.Windows.Forms.Label lblCaptionRiskTotalItems;
        protected System.Windows.Forms.Label LblRiskAnalysisTitle;
        protected DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonPicture;
        protected DevExpress.XtraEditors.ImageListBoxControl docsListBoxControl;
        protected DevExpress.XtraBars.PopupMenu attachmentRightClickpopupMenu;
        protected DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;
        protected DevExpress.XtraBars.Ribbon.ApplicationMenu applicationMenu1;
        protected DevExpress.XtraBars.BarButtonItem saveBarButton;
        protected DevExpress.XtraBars.PopupMenu savePopupMenu;
        protected DevExpress.XtraBars.BarButtonItem saveButtonItem;
        protected DevExpress.XtraBars.BarButtonItem saveAsButtonItem;
        protected DevExpress.XtraBars.BarButtonItem btnSaveToCloud;
        protected DevExpress.XtraBars.BarButtonItem btnSaveToComp;
        protected DevExpress.XtraBars.BarButtonItem createReportBarButton;
        protected DevExpress.XtraBars.PopupMenu createReportPopupMenu;
        protected DevExpress.XtraBars.BarButtonItem createReportButtonItem;
        protected DevExpress.XtraBars.BarButtonItem createReportFromTemplateButtonItem;
        protected DevExpress.Utils.SharedImageCollection sharedImageCollection1;
        protected DevExpress.XtraBars.BarButtonItem uploadBarButton;
        protected DevExpress.XtraBars.BarButtonItem manageReportsBarButton;
        protected DevExpress.XtraBars.BarButtonItem printResultsBarButton;
        protected DevExpress.XtraBars.BarButtonItem copyBarButton;
        protected DevExpress.XtraBars.BarButtonItem cutBarButton;
        protected DevExpress.XtraBars.BarButtonItem pasteAsNewBarButton;
        protected DevExpress.XtraBars.BarButtonItem pasteAsSameBarButton;
        protected DevExpress.XtraBars.BarButtonItem deleteBarButton;
        protected DevExpress.XtraBars.BarButtonItem addMeasurementsBarButton;
        protected DevExpress.XtraBars.BarButtonItem addInspectionsBarButton;
        protected DevExpress.XtraBars.BarButtonItem addAutotestsBarButton;
        protected DevExpress.XtraBars.PopupMenu groupOfAutotestsPopup;
        protected DevExpress.XtraBars.BarButtonItem chooseAutotestsButtonItem;
        protected DevExpress.XtraBars.BarButtonItem chooseAutotestPcButtonItem;
        protected DevExpress.XtraBars.BarButtonItem chooseAutotestsCloudButtonItem;
        protected DevExpress.XtraBars.BarButtonItem btnRecalculateStatus;
        protected DevExpress.XtraBars.BarButtonItem btnCustomPrintResults;
        protected DevExpress.XtraBars.PopupMenu pmBasicReport;
        protected DevExpress.XtraBars.BarButtonItem btnFilteredBasicReport;
        protected DevExpress.XtraBars.BarButtonItem exportToTextBtnWithId;
        protected DevExpress.XtraBars.BarButtonItem btnCopyGuidToClipboard;
        protected DevExpress.XtraBars.BarButtonItem exportToTextBtnWithoutId;
        protected DevExpress.XtraBars.BarButtonItem viewMeasurementsBarButtonItem;
        protected DevExpress.XtraBars.BarButtonItem runMeasurementsBarButtonItem;
        protected DevExpress.XtraBars.BarButtonItem btnPostProcModule;
        protected DevExpress.XtraBars.BarSubItem btnPv;
        protected DevExpress.XtraBars.BarButtonItem addPvModuleBtn;
        protected DevExpress.XtraBars.BarButtonItem editPvModuleBtn;
        protected DevExpress.XtraBars.BarButtonItem removePvModuleBtn;
        protected DevExpress.XtraBars.BarButtonItem webReportsBarButton;
        protected DevExpress.XtraBars.BarButtonItem filterPopupBarButtonItem;
        protected DevExpress.XtraBars.PopupMenu filterListPopupMenu;
        protected DevExpress.XtraBars.BarButtonItem btnRibbonCutFromGridView;
        protected DevExpress.XtraBars.BarButtonItem btnRibbonPasteCutItems;
        protected DevExpress.Utils.ImageCollection ribbonLargeImgCollection;
        protected DevExpress.XtraBars.Ribbon.RibbonPage homeRibbonPage;
        protected DevExpress.XtraBars.Ribbon.RibbonPageGroup documentRibbonPageGroup;
        protected DevExpress.XtraBars.Ribbon.RibbonPageGroup communicationRibbonPageGroup;
        protected DevExpress.XtraBars.Ribbon.RibbonPageGroup reportsRibbonPageGroup;
        protected DevExpress.XtraBars.Ribbon.RibbonPageGroup toolsRibbonPageGroup;
        protected DevExpress.XtraBars.Ribbon.RibbonPage structureRibbonPage;
        protected DevExpress.XtraBars.Ribbon.RibbonPageGroup editRibbonPageGroup;
        protected DevExpress.XtraBars.Ribbon.RibbonPageGroup structureRibbonPageGroup;
        protected DevExpress.XtraBars.Ribbon.RibbonPageGroup measurementsRibbonPageGroup;
        protected DevExpress.XtraBars.Ribbon.RibbonPageGroup testingRibbonPageGroup;
        protected DevExpress.XtraBars.Ribbon.RibbonPageGroup filteringRibbonPageGroup;
        protected DevExpress.XtraBars.Ribbon.RibbonPage DALVORIXPage;
        protected DevExpress.XtraBars.Ribbon.RibbonPageGroup Export;
        protected DevExpress.XtraBars.PopupMenu treeListPopupMenu;
        protected DevExpress.Utils.ImageCollection statusImageCollection;
        protected DevExpress.Utils.ToolTipController toolTipController1;
        protected DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        protected DevExpress.Utils.ImageCollection TreeViewImages;
        protected DevExpress.Utils.ImageCollection imagesAttachment;
        protected DevExpress.XtraBars.PopupControlContainer popupControlContainerDocs;
        protected DevExpress.XtraBars.Docking.DockManager dockManager1;
        protected DevExpress.XtraBars.Docking.DockPanel dockTreeList;
        protected DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
        protected Manager.DevHelper.MyTreeList treeList1;
        protected DevExpress.XtraTreeList.Columns.TreeListColumn colId;
        protected DevExpress.XtraTreeList.Columns.TreeListColumn tlcName;
        protected DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit2;
        protected DevExpress.XtraTreeList.Columns.TreeListColumn tlcInfo;
        protected DevExpress.XtraTreeList.Columns.TreeListColumn colAttachments;
        protected DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonDocument;
        protected DevExpress.XtraTreeList.Columns.TreeListColumn tlcTestDate;
        protected DevExpress.XtraTreeList.Columns.TreeListColumn tlcRetestDate;
        protected DevExpress.XtraTreeList.Columns.TreeListColumn colIndex;
        protected DevExpress.XtraTreeList.Columns.TreeListColumn colObjectType;
        protected DevExpress.XtraTreeList.Columns.TreeListColumn colViewMeasurements;
        protected DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEditViewMeasurements;
        protected DevExpress.XtraTreeList.Columns.TreeListColumn colRunMeasurements;
        protected DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEditRunMeasurements;
        protected DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEditDocument;
        protected DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit;
        protected DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEditFalse;
        protected DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox1;
        protected DevExpress.XtraEditors.PanelControl panelControl1a;
        protected DevExpress.XtraEditors.SearchControl searchControl1;
        protected DevExpress.XtraEditors.SimpleButton btnCollapseAllTreeNodes;
        protected DevExpress.XtraEditors.SimpleButton btnExpandAllTreeNodes;
        protected DevExpress.XtraBars.Docking.DockPanel dockProperties1;
        protected DevExpress.XtraBars.Docking.ControlContainer controlContainer1;
        protected DevExpress.XtraEditors.PanelControl dockProperties2;
        protected DevExpress.XtraEditors.LabelControl lblCharCount;
        protected DevExpress.XtraBars.PopupControlContainer autotestDropDownControl;
        protected DevExpress.XtraTreeList.TreeList groupOfAutotestsTreeList;
        protected DevExpress.XtraTreeList.Columns.TreeListColumn colName;
        protected DevExpress.XtraBars.PopupControlContainer popupControlContainer;
        protected DevExpress.XtraEditors.MemoEdit memoEdit1;
        protected DevExpress.XtraEditors.PanelControl panelControl1;
        protected Manager.SizablePopupContainer measurementsDropDownPopup;
        protected Manager.ExtendedControls.NoEmptyGroupsGridControl measurementsDrowDownGridControl;
        protected Manager.ExtendedControls.NoEmptyGroupsGridView measurementsDropDownGridView;
        protected DevExpress.XtraGrid.Columns.GridColumn measurementGroupColumn;
        protected DevExpress.XtraGrid.Columns.GridColumn measurementCaptionColumn;
        protected DevExpress.XtraBars.BarButtonItem barButtonItem1;
        protected DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager1;
    }
}
