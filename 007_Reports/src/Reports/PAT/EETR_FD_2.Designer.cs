namespace Reports.PAT
{
    using DevExpress.XtraEditors;
    using Reports.CustomControls;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Linq;
    using DevExpress.XtraBars;
    using DevExpress.XtraGrid.Views.Grid;
    using Manager.WindowsComponents;
    using DevExpress.XtraGrid.Columns;
    using System.Windows.Forms;
    using Reports.Components;

    partial class EETR_FD_2
    {

        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit0;


        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit1;


        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit2;


        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit3;

        /// <summary>
        /// The number before the first ';' in these Tags is the data column name used by the
        /// visibility scan. The last part (G1 to G5) is the field group that the scan can hide.
        /// </summary>
        private ComboBoxEdit cbe_ApplParentCaption;
        private ComboBoxEdit cbe_ApplParent;
        private ComboBoxEdit cbe_ApplianceID;
        private ComboBoxEdit cbe_Name;
        private ComboBoxEdit cbe_EquipmentUser;
        private ComboBoxEdit cbe_Location;
        private ComboBoxEdit cbe_InventoryNumber;


        private DevExpress.XtraEditors.PanelControl _pnc_MasterRowPanel;

        private DevExpress.XtraEditors.LabelControl lbl_ApplianceID;

        private DevExpress.XtraEditors.LabelControl lbl_Name;

        private DevExpress.XtraEditors.LabelControl lbl_EquipmentUser;

        private DevExpress.XtraEditors.LabelControl lbl_location;

        private DevExpress.XtraEditors.LabelControl lbl_InventoryNumber;

        /// <summary>
        /// The main view's scrollbars are turned off, and scrolling is done by the outer scrollable
        /// control through the shared MouseWheel handler.
        /// </summary>
        private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView advBandedGridView1;

        /// <summary>
        /// Both bands have a VisibleIndex of -1, which keeps them hidden.
        /// </summary>
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand1;

        private DevExpress.XtraEditors.PanelControl pnc_ApplianceName;


        private DevExpress.XtraEditors.PanelControl pnc_AppllianceData;

        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand2;

        private DevExpress.XtraEditors.XtraScrollableControl _mds_xtraScrollableControl3;


        /// <summary>
        /// The level tree nests "Measurements" and "Visuals" under "SingleAutoVisualCollection".
        /// Because ShowOnlyPredefinedDetails is set, only these relations appear.
        /// </summary>
        private DevExpress.XtraGrid.GridControl abg_gridControl1;

        private DevExpress.XtraEditors.PictureEdit _pictLogo;

        private DevExpress.XtraEditors.PictureEdit _fixedLogo_ECheck;

        private DevExpress.XtraGrid.Views.Grid.GridView visualsGridView;

        /// <summary>
        /// The popup containers serve as cell templates for the renderers. They sit inside the
        /// scrollable control together with the grid.
        /// </summary>
        private DevExpress.XtraBars.PopupControlContainer visualsPopupContainer;

        private Manager.WindowsComponents.MemoEditMWheel me_Results_Visual_nowordwrap;

        private DevExpress.XtraBars.BarManager barManager1;

        private DevExpress.XtraBars.BarDockControl barDockControlTop;

        private DevExpress.XtraBars.BarDockControl barDockControlBottom;

        private DevExpress.XtraBars.BarDockControl barDockControlLeft;

        private DevExpress.XtraBars.BarDockControl barDockControlRight;

        private DevExpress.XtraBars.PopupControlContainer measurementsPopupContainer;

        private Manager.WindowsComponents.MemoEditMWheel me_Results;

        private Manager.WindowsComponents.MemoEditMWheel me_Limits;

        private Manager.WindowsComponents.MemoEditMWheel me_Parameters;

        private Manager.WindowsComponents.MemoEditMWheel me_Comment;

        private DevExpress.XtraGrid.Views.Grid.GridView measurementsGridView;

        private Manager.WindowsComponents.MemoEditMWheel me_Status;

        private Manager.WindowsComponents.MemoEditMWheel me_Status_Visual_nowordwrap;

        /// <summary>
        /// The detail view prints with all details expanded and without headers or footers, so each
        /// appliance's results print inline.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView detailGridViewSAV;

        private DevExpress.XtraBars.PopupControlContainer detailSAVPopupContainer;

        private ComboBoxEdit cbe_Name_SAV;
        private ComboBoxEdit cbe_StatusAll_SAV_nowordwrap;
        private GridColumn GroupName;
        /// <summary>
        /// This container holds the localized column captions that are drawn for test-result group
        /// rows.
        /// </summary>
        private PopupControlContainer groupRowdetailSAVPopupContainer;


        /// <summary>
        /// The cell renderers are disposed only when this container exists.
        /// </summary>
        private IContainer components = null;
        private LabelControl lbl_TestDate;
        private DateEdit de_TestDate;
        private LabelControl lbl_RetestPeriod;
        private ComboBoxEdit cbe_RetestPeriod;
        private LabelControl lbl_NextTest;
        private DateEdit de_NextTest;
        private LabelControl lbl_Status;
        private LabelControl lbl_Parameters;
        private LabelControl lbl_Limits;
        private LabelControl lbl_Results;
        private MemoEditMWheel me_Comment_Visual;
        private ComboBoxEdit cbe_RepairingCode;
        private ComboBoxEdit cbe_Inspector;
        private ComboBoxEdit cbe_Current;
        private ComboBoxEdit cbe_NomVoltage;
        private ComboBoxEdit cbe_Group;
        private LabelControl lbl_RepairingCode;
        private LabelControl lbl_Inspector;
        private LabelControl lbl_Current;
        private LabelControl lbl_NomVoltage;
        private LabelControl lbl_Group;
        private LabelControl lbl_Comment;
        private LabelControl lbl_TestStandard;
        private LabelControl lbl_CosPhi;
        private LabelControl lbl_NomFreq;
        private LabelControl lbl_Producer;
        private LabelControl lbl_MeansOfProtection;
        private LabelControl lbl_NoOfPhases;
        private LabelControl lbl_FuseRating;
        private LabelControl lbl_NomPower;
        private LabelControl lbl_YearOfProduction;
        private ComboBoxEdit cbe_Comment;
        private ComboBoxEdit cbe_TestStandard;
        private ComboBoxEdit cbe_CosPhi;
        private ComboBoxEdit cbe_NomFreq;
        private ComboBoxEdit cbe_Producer;
        private ComboBoxEdit cbe_NomPower;
        private ComboBoxEdit cbe_MeansOfProtection;
        private ComboBoxEdit cbe_NoPhases;
        private ComboBoxEdit cbe_FuseRating;
        private ComboBoxEdit cbe_YearProd;
        private SignaturePictureEdit _pictSignature;
        private SignaturePlaceholder signaturePlaceholder1;
        #region Windows Form-Designer erzeugter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EETR_FD_2));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode2 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode3 = new DevExpress.XtraGrid.GridLevelNode();
            this.detailGridViewSAV = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.GroupName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.abg_gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.advBandedGridView1 = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.visualsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.measurementsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.comboBoxEdit0 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboBoxEdit1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboBoxEdit2 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboBoxEdit3 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cbe_ApplParent = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cbe_Name = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cbe_InventoryNumber = new DevExpress.XtraEditors.ComboBoxEdit();
            this._pnc_MasterRowPanel = new DevExpress.XtraEditors.PanelControl();
            this.pnc_ApplianceName = new DevExpress.XtraEditors.PanelControl();
            this.cbe_ApplParentCaption = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lbl_ApplianceID = new DevExpress.XtraEditors.LabelControl();
            this.cbe_ApplianceID = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lbl_Name = new DevExpress.XtraEditors.LabelControl();
            this.lbl_Group = new DevExpress.XtraEditors.LabelControl();
            this.cbe_Group = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lbl_NomVoltage = new DevExpress.XtraEditors.LabelControl();
            this.cbe_NomVoltage = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lbl_Current = new DevExpress.XtraEditors.LabelControl();
            this.cbe_Current = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lbl_Inspector = new DevExpress.XtraEditors.LabelControl();
            this.cbe_Inspector = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lbl_RepairingCode = new DevExpress.XtraEditors.LabelControl();
            this.cbe_RepairingCode = new DevExpress.XtraEditors.ComboBoxEdit();
            this.pnc_AppllianceData = new DevExpress.XtraEditors.PanelControl();
            this.lbl_EquipmentUser = new DevExpress.XtraEditors.LabelControl();
            this.cbe_EquipmentUser = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lbl_TestDate = new DevExpress.XtraEditors.LabelControl();
            this.de_TestDate = new DevExpress.XtraEditors.DateEdit();
            this.lbl_location = new DevExpress.XtraEditors.LabelControl();
            this.cbe_Location = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lbl_RetestPeriod = new DevExpress.XtraEditors.LabelControl();
            this.cbe_RetestPeriod = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lbl_InventoryNumber = new DevExpress.XtraEditors.LabelControl();
            this.lbl_NextTest = new DevExpress.XtraEditors.LabelControl();
            this.de_NextTest = new DevExpress.XtraEditors.DateEdit();
            this.lbl_Producer = new DevExpress.XtraEditors.LabelControl();
            this.cbe_Producer = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lbl_YearOfProduction = new DevExpress.XtraEditors.LabelControl();
            this.cbe_YearProd = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lbl_NomFreq = new DevExpress.XtraEditors.LabelControl();
            this.cbe_NomFreq = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lbl_NomPower = new DevExpress.XtraEditors.LabelControl();
            this.cbe_NomPower = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lbl_FuseRating = new DevExpress.XtraEditors.LabelControl();
            this.cbe_FuseRating = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lbl_CosPhi = new DevExpress.XtraEditors.LabelControl();
            this.cbe_CosPhi = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lbl_NoOfPhases = new DevExpress.XtraEditors.LabelControl();
            this.cbe_NoPhases = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lbl_TestStandard = new DevExpress.XtraEditors.LabelControl();
            this.cbe_TestStandard = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lbl_MeansOfProtection = new DevExpress.XtraEditors.LabelControl();
            this.cbe_MeansOfProtection = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lbl_Comment = new DevExpress.XtraEditors.LabelControl();
            this.cbe_Comment = new DevExpress.XtraEditors.ComboBoxEdit();
            this.gridBand1 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.gridBand2 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this._mds_xtraScrollableControl3 = new DevExpress.XtraEditors.XtraScrollableControl();
            this.groupRowdetailSAVPopupContainer = new DevExpress.XtraBars.PopupControlContainer(this.components);
            this.lbl_Status = new DevExpress.XtraEditors.LabelControl();
            this.lbl_Parameters = new DevExpress.XtraEditors.LabelControl();
            this.lbl_Limits = new DevExpress.XtraEditors.LabelControl();
            this.lbl_Results = new DevExpress.XtraEditors.LabelControl();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.detailSAVPopupContainer = new DevExpress.XtraBars.PopupControlContainer(this.components);
            this.cbe_Name_SAV = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cbe_StatusAll_SAV_nowordwrap = new DevExpress.XtraEditors.ComboBoxEdit();
            this.measurementsPopupContainer = new DevExpress.XtraBars.PopupControlContainer(this.components);
            this.me_Status = new Manager.WindowsComponents.MemoEditMWheel();
            this.me_Results = new Manager.WindowsComponents.MemoEditMWheel();
            this.me_Limits = new Manager.WindowsComponents.MemoEditMWheel();
            this.me_Parameters = new Manager.WindowsComponents.MemoEditMWheel();
            this.me_Comment = new Manager.WindowsComponents.MemoEditMWheel();
            this.visualsPopupContainer = new DevExpress.XtraBars.PopupControlContainer(this.components);
            this.me_Comment_Visual = new Manager.WindowsComponents.MemoEditMWheel();
            this.me_Status_Visual_nowordwrap = new Manager.WindowsComponents.MemoEditMWheel();
            this.me_Results_Visual_nowordwrap = new Manager.WindowsComponents.MemoEditMWheel();
            this._pictLogo = new DevExpress.XtraEditors.PictureEdit();
            this._fixedLogo_ECheck = new DevExpress.XtraEditors.PictureEdit();
            this._pictSignature = new Reports.CustomControls.SignaturePictureEdit();
            this.signaturePlaceholder1 = new Reports.CustomControls.SignaturePlaceholder();
            ((System.ComponentModel.ISupportInitialize)(this.detailGridViewSAV)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.abg_gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.advBandedGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.visualsGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.measurementsGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit0.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_ApplParent.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_Name.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_InventoryNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._pnc_MasterRowPanel)).BeginInit();
            this._pnc_MasterRowPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnc_ApplianceName)).BeginInit();
            this.pnc_ApplianceName.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_ApplParentCaption.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_ApplianceID.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_Group.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_NomVoltage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_Current.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_Inspector.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_RepairingCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnc_AppllianceData)).BeginInit();
            this.pnc_AppllianceData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_EquipmentUser.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.de_TestDate.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.de_TestDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_Location.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_RetestPeriod.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.de_NextTest.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.de_NextTest.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_Producer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_YearProd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_NomFreq.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_NomPower.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_FuseRating.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_CosPhi.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_NoPhases.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_TestStandard.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_MeansOfProtection.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_Comment.Properties)).BeginInit();
            this._mds_xtraScrollableControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupRowdetailSAVPopupContainer)).BeginInit();
            this.groupRowdetailSAVPopupContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.detailSAVPopupContainer)).BeginInit();
            this.detailSAVPopupContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_Name_SAV.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_StatusAll_SAV_nowordwrap.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.measurementsPopupContainer)).BeginInit();
            this.measurementsPopupContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.me_Status.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.me_Results.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.me_Limits.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.me_Parameters.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.me_Comment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.visualsPopupContainer)).BeginInit();
            this.visualsPopupContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.me_Comment_Visual.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.me_Status_Visual_nowordwrap.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.me_Results_Visual_nowordwrap.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._pictLogo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._fixedLogo_ECheck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._pictSignature.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.signaturePlaceholder1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // detailGridViewSAV
            // 
            this.detailGridViewSAV.Appearance.GroupRow.BackColor = System.Drawing.SystemColors.Control;
            this.detailGridViewSAV.Appearance.GroupRow.Font = ((System.Drawing.Font)(resources.GetObject("detailGridViewSAV.Appearance.GroupRow.Font")));
            this.detailGridViewSAV.Appearance.GroupRow.Options.UseBackColor = true;
            this.detailGridViewSAV.Appearance.GroupRow.Options.UseFont = true;
            this.detailGridViewSAV.Appearance.Row.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            this.detailGridViewSAV.Appearance.Row.Options.UseBackColor = true;
            this.detailGridViewSAV.AppearancePrint.GroupRow.BackColor = System.Drawing.SystemColors.ControlLight;
            this.detailGridViewSAV.AppearancePrint.GroupRow.Options.UseBackColor = true;
            this.detailGridViewSAV.AppearancePrint.Row.BackColor = System.Drawing.Color.Beige;
            this.detailGridViewSAV.AppearancePrint.Row.Options.UseBackColor = true;
            this.detailGridViewSAV.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.GroupName});
            this.detailGridViewSAV.GridControl = this.abg_gridControl1;
            resources.ApplyResources(this.detailGridViewSAV, "detailGridViewSAV");
            this.detailGridViewSAV.Name = "detailGridViewSAV";
            this.detailGridViewSAV.OptionsPrint.ExpandAllDetails = true;
            this.detailGridViewSAV.OptionsPrint.PrintDetails = true;
            this.detailGridViewSAV.OptionsPrint.PrintFooter = false;
            this.detailGridViewSAV.OptionsPrint.PrintGroupFooter = false;
            this.detailGridViewSAV.OptionsPrint.PrintHeader = false;
            this.detailGridViewSAV.CustomDrawGroupRow += new DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventHandler(this.detailGridViewSAV_CustomDrawGroupRow);
            this.detailGridViewSAV.MasterRowEmpty += new DevExpress.XtraGrid.Views.Grid.MasterRowEmptyEventHandler(this.detailGridViewSAV_MasterRowEmpty);
            this.detailGridViewSAV.MasterRowGetChildList += new DevExpress.XtraGrid.Views.Grid.MasterRowGetChildListEventHandler(this.detailGridViewSAV_MasterRowGetChildList);
            this.detailGridViewSAV.MasterRowGetRelationName += new DevExpress.XtraGrid.Views.Grid.MasterRowGetRelationNameEventHandler(this.detailGridViewSAV_MasterRowGetRelationName);
            this.detailGridViewSAV.MasterRowGetRelationCount += new DevExpress.XtraGrid.Views.Grid.MasterRowGetRelationCountEventHandler(this.detailGridViewSAV_MasterRowGetRelationCount);
            this.detailGridViewSAV.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.advBandedGridView1_MouseWheel);
            // 
            // GroupName
            // 
            resources.ApplyResources(this.GroupName, "GroupName");
            this.GroupName.FieldName = "GroupName";
            this.GroupName.Name = "GroupName";
            // 
            // abg_gridControl1
            // 
            gridLevelNode3.LevelTemplate = this.detailGridViewSAV;
            gridLevelNode2.LevelTemplate = this.visualsGridView;
            gridLevelNode2.RelationName = "Visuals";
            gridLevelNode1.LevelTemplate = this.measurementsGridView;
            gridLevelNode1.RelationName = "Measurements";
            gridLevelNode3.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode2,
            gridLevelNode1});
            gridLevelNode3.RelationName = "SingleAutoVisualCollection";
            this.abg_gridControl1.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode3});
            resources.ApplyResources(this.abg_gridControl1, "abg_gridControl1");
            this.abg_gridControl1.MainView = this.advBandedGridView1;
            this.abg_gridControl1.Name = "abg_gridControl1";
            this.abg_gridControl1.ShowOnlyPredefinedDetails = true;
            this.abg_gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.advBandedGridView1,
            this.visualsGridView,
            this.measurementsGridView,
            this.detailGridViewSAV});
            // 
            // advBandedGridView1
            // 
            this.advBandedGridView1.Appearance.Row.BackColor = System.Drawing.Color.AliceBlue;
            this.advBandedGridView1.Appearance.Row.Options.UseBackColor = true;
            this.advBandedGridView1.AppearancePrint.Row.BackColor = System.Drawing.Color.AliceBlue;
            this.advBandedGridView1.AppearancePrint.Row.Options.UseBackColor = true;
            this.advBandedGridView1.DetailHeight = 5000;
            this.advBandedGridView1.GridControl = this.abg_gridControl1;
            this.advBandedGridView1.HorzScrollStep = 3;
            this.advBandedGridView1.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this.advBandedGridView1.Name = "advBandedGridView1";
            this.advBandedGridView1.OptionsEditForm.ActionOnModifiedRowChange = DevExpress.XtraGrid.Views.Grid.EditFormModifiedAction.Ignore;
            this.advBandedGridView1.OptionsPrint.ExpandAllDetails = true;
            this.advBandedGridView1.OptionsPrint.PrintBandHeader = false;
            this.advBandedGridView1.OptionsPrint.PrintDetails = true;
            this.advBandedGridView1.OptionsPrint.PrintFooter = false;
            this.advBandedGridView1.OptionsPrint.PrintGroupFooter = false;
            this.advBandedGridView1.OptionsPrint.PrintHeader = false;
            this.advBandedGridView1.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this.advBandedGridView1.BeforePrintRow += new DevExpress.XtraGrid.Views.Base.BeforePrintRowEventHandler(this.advBandedGridView1_BeforePrintRow);
            this.advBandedGridView1.AfterPrintRow += new DevExpress.XtraGrid.Views.Base.AfterPrintRowEventHandler(this.advBandedGridView1_AfterPrintRow);
            this.advBandedGridView1.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.advBandedGridView1_RowClick);
            this.advBandedGridView1.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.advBandedGridView1_CustomDrawRowIndicator);
            this.advBandedGridView1.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.advBandedGridView1_RowStyle);
            this.advBandedGridView1.MasterRowGetChildList += new DevExpress.XtraGrid.Views.Grid.MasterRowGetChildListEventHandler(this.advBandedGridView1_MasterRowGetChildList);
            this.advBandedGridView1.MasterRowGetRelationName += new DevExpress.XtraGrid.Views.Grid.MasterRowGetRelationNameEventHandler(this.advBandedGridView1_MasterRowGetRelationName);
            this.advBandedGridView1.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.advBandedGridView1_MouseWheel);
            // 
            // visualsGridView
            // 
            this.visualsGridView.DetailHeight = 5000;
            this.visualsGridView.GridControl = this.abg_gridControl1;
            this.visualsGridView.LevelIndent = 0;
            this.visualsGridView.Name = "visualsGridView";
            this.visualsGridView.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.advBandedGridView1_MouseWheel);
            // 
            // measurementsGridView
            // 
            this.measurementsGridView.DetailHeight = 5000;
            this.measurementsGridView.GridControl = this.abg_gridControl1;
            this.measurementsGridView.LevelIndent = 0;
            this.measurementsGridView.Name = "measurementsGridView";
            this.measurementsGridView.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.advBandedGridView1_MouseWheel);
            // 
            // comboBoxEdit0
            // 
            resources.ApplyResources(this.comboBoxEdit0, "comboBoxEdit0");
            this.comboBoxEdit0.Name = "comboBoxEdit0";
            this.comboBoxEdit0.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEdit0.Properties.Buttons"))))});
            this.comboBoxEdit0.Tag = "0";
            // 
            // comboBoxEdit1
            // 
            resources.ApplyResources(this.comboBoxEdit1, "comboBoxEdit1");
            this.comboBoxEdit1.Name = "comboBoxEdit1";
            this.comboBoxEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEdit1.Properties.Buttons"))))});
            this.comboBoxEdit1.Tag = "1";
            // 
            // comboBoxEdit2
            // 
            resources.ApplyResources(this.comboBoxEdit2, "comboBoxEdit2");
            this.comboBoxEdit2.Name = "comboBoxEdit2";
            this.comboBoxEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEdit2.Properties.Buttons"))))});
            this.comboBoxEdit2.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.comboBoxEdit2.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.comboBoxEdit2.Tag = "2";
            // 
            // comboBoxEdit3
            // 
            resources.ApplyResources(this.comboBoxEdit3, "comboBoxEdit3");
            this.comboBoxEdit3.Name = "comboBoxEdit3";
            this.comboBoxEdit3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEdit3.Properties.Buttons"))))});
            this.comboBoxEdit3.Properties.ReadOnly = true;
            this.comboBoxEdit3.TabStop = false;
            this.comboBoxEdit3.Tag = "5";
            // 
            // cbe_ApplParent
            // 
            resources.ApplyResources(this.cbe_ApplParent, "cbe_ApplParent");
            this.cbe_ApplParent.Name = "cbe_ApplParent";
            this.cbe_ApplParent.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbe_ApplParent.Properties.Buttons"))))});
            this.cbe_ApplParent.Tag = "60;0;1;G1";
            // 
            // cbe_Name
            // 
            resources.ApplyResources(this.cbe_Name, "cbe_Name");
            this.cbe_Name.Name = "cbe_Name";
            this.cbe_Name.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbe_Name.Properties.Buttons"))))});
            this.cbe_Name.Tag = "62;2;1;G1";
            // 
            // cbe_InventoryNumber
            // 
            resources.ApplyResources(this.cbe_InventoryNumber, "cbe_InventoryNumber");
            this.cbe_InventoryNumber.Name = "cbe_InventoryNumber";
            this.cbe_InventoryNumber.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbe_InventoryNumber.Properties.Buttons"))))});
            this.cbe_InventoryNumber.Tag = "65;2;1;G1";
            // 
            // _pnc_MasterRowPanel
            // 
            this._pnc_MasterRowPanel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this._pnc_MasterRowPanel.Appearance.Options.UseBackColor = true;
            this._pnc_MasterRowPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._pnc_MasterRowPanel.Controls.Add(this.pnc_ApplianceName);
            this._pnc_MasterRowPanel.Controls.Add(this.pnc_AppllianceData);
            resources.ApplyResources(this._pnc_MasterRowPanel, "_pnc_MasterRowPanel");
            this._pnc_MasterRowPanel.Name = "_pnc_MasterRowPanel";
            this._pnc_MasterRowPanel.Tag = "Appliances";
            // 
            // pnc_ApplianceName
            // 
            this.pnc_ApplianceName.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.pnc_ApplianceName.Appearance.Options.UseBackColor = true;
            this.pnc_ApplianceName.Controls.Add(this.cbe_ApplParentCaption);
            this.pnc_ApplianceName.Controls.Add(this.cbe_ApplParent);
            this.pnc_ApplianceName.Controls.Add(this.lbl_ApplianceID);
            this.pnc_ApplianceName.Controls.Add(this.cbe_ApplianceID);
            this.pnc_ApplianceName.Controls.Add(this.lbl_Name);
            this.pnc_ApplianceName.Controls.Add(this.cbe_Name);
            this.pnc_ApplianceName.Controls.Add(this.lbl_Group);
            this.pnc_ApplianceName.Controls.Add(this.cbe_Group);
            this.pnc_ApplianceName.Controls.Add(this.lbl_NomVoltage);
            this.pnc_ApplianceName.Controls.Add(this.cbe_NomVoltage);
            this.pnc_ApplianceName.Controls.Add(this.lbl_Current);
            this.pnc_ApplianceName.Controls.Add(this.cbe_Current);
            this.pnc_ApplianceName.Controls.Add(this.lbl_Inspector);
            this.pnc_ApplianceName.Controls.Add(this.cbe_Inspector);
            this.pnc_ApplianceName.Controls.Add(this.lbl_RepairingCode);
            this.pnc_ApplianceName.Controls.Add(this.cbe_RepairingCode);
            resources.ApplyResources(this.pnc_ApplianceName, "pnc_ApplianceName");
            this.pnc_ApplianceName.Name = "pnc_ApplianceName";
            this.pnc_ApplianceName.Tag = "Vertical";
            // 
            // cbe_ApplParentCaption
            // 
            resources.ApplyResources(this.cbe_ApplParentCaption, "cbe_ApplParentCaption");
            this.cbe_ApplParentCaption.Name = "cbe_ApplParentCaption";
            this.cbe_ApplParentCaption.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("cbe_ApplParentCaption.Properties.Appearance.Font")));
            this.cbe_ApplParentCaption.Properties.Appearance.Options.UseFont = true;
            this.cbe_ApplParentCaption.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbe_ApplParentCaption.Properties.Buttons"))))});
            this.cbe_ApplParentCaption.Tag = "59;0;0;G1";
            // 
            // lbl_ApplianceID
            // 
            this.lbl_ApplianceID.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lbl_ApplianceID.Appearance.Font")));
            this.lbl_ApplianceID.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lbl_ApplianceID, "lbl_ApplianceID");
            this.lbl_ApplianceID.Name = "lbl_ApplianceID";
            this.lbl_ApplianceID.Tag = "ApplianceID;1;0;G1";
            // 
            // cbe_ApplianceID
            // 
            resources.ApplyResources(this.cbe_ApplianceID, "cbe_ApplianceID");
            this.cbe_ApplianceID.Name = "cbe_ApplianceID";
            this.cbe_ApplianceID.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbe_ApplianceID.Properties.Buttons"))))});
            this.cbe_ApplianceID.Tag = "61;1;1;G1";
            // 
            // lbl_Name
            // 
            this.lbl_Name.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lbl_Name.Appearance.Font")));
            this.lbl_Name.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lbl_Name, "lbl_Name");
            this.lbl_Name.Name = "lbl_Name";
            this.lbl_Name.Tag = "Name;2;0;G1";
            // 
            // lbl_Group
            // 
            this.lbl_Group.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lbl_Group.Appearance.Font")));
            this.lbl_Group.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lbl_Group, "lbl_Group");
            this.lbl_Group.Name = "lbl_Group";
            this.lbl_Group.Tag = "Group;3;0;G2";
            // 
            // cbe_Group
            // 
            resources.ApplyResources(this.cbe_Group, "cbe_Group");
            this.cbe_Group.Name = "cbe_Group";
            this.cbe_Group.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbe_Group.Properties.Buttons"))))});
            this.cbe_Group.Tag = "69;3;1;G2";
            // 
            // lbl_NomVoltage
            // 
            this.lbl_NomVoltage.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lbl_NomVoltage.Appearance.Font")));
            this.lbl_NomVoltage.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lbl_NomVoltage, "lbl_NomVoltage");
            this.lbl_NomVoltage.Name = "lbl_NomVoltage";
            this.lbl_NomVoltage.Tag = "NominalVoltage;4;0;G3";
            // 
            // cbe_NomVoltage
            // 
            resources.ApplyResources(this.cbe_NomVoltage, "cbe_NomVoltage");
            this.cbe_NomVoltage.Name = "cbe_NomVoltage";
            this.cbe_NomVoltage.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbe_NomVoltage.Properties.Buttons"))))});
            this.cbe_NomVoltage.Tag = "72;4;1;G3";
            // 
            // lbl_Current
            // 
            this.lbl_Current.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lbl_Current.Appearance.Font")));
            this.lbl_Current.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lbl_Current, "lbl_Current");
            this.lbl_Current.Name = "lbl_Current";
            this.lbl_Current.Tag = "Current;5;0;G3";
            // 
            // cbe_Current
            // 
            resources.ApplyResources(this.cbe_Current, "cbe_Current");
            this.cbe_Current.Name = "cbe_Current";
            this.cbe_Current.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbe_Current.Properties.Buttons"))))});
            this.cbe_Current.Tag = "76;5;1;G3";
            // 
            // lbl_Inspector
            // 
            this.lbl_Inspector.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lbl_Inspector.Appearance.Font")));
            this.lbl_Inspector.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lbl_Inspector, "lbl_Inspector");
            this.lbl_Inspector.Name = "lbl_Inspector";
            this.lbl_Inspector.Tag = "Inspector;6;0;G4";
            // 
            // cbe_Inspector
            // 
            resources.ApplyResources(this.cbe_Inspector, "cbe_Inspector");
            this.cbe_Inspector.Name = "cbe_Inspector";
            this.cbe_Inspector.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbe_Inspector.Properties.Buttons"))))});
            this.cbe_Inspector.Tag = "79;6;1;G4";
            // 
            // lbl_RepairingCode
            // 
            this.lbl_RepairingCode.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lbl_RepairingCode.Appearance.Font")));
            this.lbl_RepairingCode.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lbl_RepairingCode, "lbl_RepairingCode");
            this.lbl_RepairingCode.Name = "lbl_RepairingCode";
            this.lbl_RepairingCode.Tag = "RepairingCode;7;0;G5";
            // 
            // cbe_RepairingCode
            // 
            resources.ApplyResources(this.cbe_RepairingCode, "cbe_RepairingCode");
            this.cbe_RepairingCode.Name = "cbe_RepairingCode";
            this.cbe_RepairingCode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbe_RepairingCode.Properties.Buttons"))))});
            this.cbe_RepairingCode.Tag = "82;7;1;G5";
            // 
            // pnc_AppllianceData
            // 
            this.pnc_AppllianceData.Controls.Add(this.lbl_EquipmentUser);
            this.pnc_AppllianceData.Controls.Add(this.cbe_EquipmentUser);
            this.pnc_AppllianceData.Controls.Add(this.lbl_TestDate);
            this.pnc_AppllianceData.Controls.Add(this.de_TestDate);
            this.pnc_AppllianceData.Controls.Add(this.lbl_location);
            this.pnc_AppllianceData.Controls.Add(this.cbe_Location);
            this.pnc_AppllianceData.Controls.Add(this.lbl_RetestPeriod);
            this.pnc_AppllianceData.Controls.Add(this.cbe_RetestPeriod);
            this.pnc_AppllianceData.Controls.Add(this.lbl_InventoryNumber);
            this.pnc_AppllianceData.Controls.Add(this.cbe_InventoryNumber);
            this.pnc_AppllianceData.Controls.Add(this.lbl_NextTest);
            this.pnc_AppllianceData.Controls.Add(this.de_NextTest);
            this.pnc_AppllianceData.Controls.Add(this.lbl_Producer);
            this.pnc_AppllianceData.Controls.Add(this.cbe_Producer);
            this.pnc_AppllianceData.Controls.Add(this.lbl_YearOfProduction);
            this.pnc_AppllianceData.Controls.Add(this.cbe_YearProd);
            this.pnc_AppllianceData.Controls.Add(this.lbl_NomFreq);
            this.pnc_AppllianceData.Controls.Add(this.cbe_NomFreq);
            this.pnc_AppllianceData.Controls.Add(this.lbl_NomPower);
            this.pnc_AppllianceData.Controls.Add(this.cbe_NomPower);
            this.pnc_AppllianceData.Controls.Add(this.lbl_FuseRating);
            this.pnc_AppllianceData.Controls.Add(this.cbe_FuseRating);
            this.pnc_AppllianceData.Controls.Add(this.lbl_CosPhi);
            this.pnc_AppllianceData.Controls.Add(this.cbe_CosPhi);
            this.pnc_AppllianceData.Controls.Add(this.lbl_NoOfPhases);
            this.pnc_AppllianceData.Controls.Add(this.cbe_NoPhases);
            this.pnc_AppllianceData.Controls.Add(this.lbl_TestStandard);
            this.pnc_AppllianceData.Controls.Add(this.cbe_TestStandard);
            this.pnc_AppllianceData.Controls.Add(this.lbl_MeansOfProtection);
            this.pnc_AppllianceData.Controls.Add(this.cbe_MeansOfProtection);
            this.pnc_AppllianceData.Controls.Add(this.lbl_Comment);
            this.pnc_AppllianceData.Controls.Add(this.cbe_Comment);
            resources.ApplyResources(this.pnc_AppllianceData, "pnc_AppllianceData");
            this.pnc_AppllianceData.Name = "pnc_AppllianceData";
            this.pnc_AppllianceData.Tag = "Vertical";
            // 
            // lbl_EquipmentUser
            // 
            this.lbl_EquipmentUser.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lbl_EquipmentUser.Appearance.Font")));
            this.lbl_EquipmentUser.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lbl_EquipmentUser, "lbl_EquipmentUser");
            this.lbl_EquipmentUser.Name = "lbl_EquipmentUser";
            this.lbl_EquipmentUser.Tag = "EquipmentUser;0;0;G1";
            // 
            // cbe_EquipmentUser
            // 
            resources.ApplyResources(this.cbe_EquipmentUser, "cbe_EquipmentUser");
            this.cbe_EquipmentUser.Name = "cbe_EquipmentUser";
            this.cbe_EquipmentUser.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbe_EquipmentUser.Properties.Buttons"))))});
            this.cbe_EquipmentUser.Tag = "63;0;1;G1";
            // 
            // lbl_TestDate
            // 
            this.lbl_TestDate.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lbl_TestDate.Appearance.Font")));
            this.lbl_TestDate.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lbl_TestDate, "lbl_TestDate");
            this.lbl_TestDate.Name = "lbl_TestDate";
            this.lbl_TestDate.Tag = "TestDate;0;2;G1";
            // 
            // de_TestDate
            // 
            resources.ApplyResources(this.de_TestDate, "de_TestDate");
            this.de_TestDate.Name = "de_TestDate";
            this.de_TestDate.Properties.Appearance.Options.UseFont = true;
            this.de_TestDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("de_TestDate.Properties.Buttons"))))});
            this.de_TestDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.de_TestDate.Tag = "66;0;3;G1";
            // 
            // lbl_location
            // 
            this.lbl_location.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lbl_location.Appearance.Font")));
            this.lbl_location.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lbl_location, "lbl_location");
            this.lbl_location.Name = "lbl_location";
            this.lbl_location.Tag = "Location;1;0;G1";
            // 
            // cbe_Location
            // 
            resources.ApplyResources(this.cbe_Location, "cbe_Location");
            this.cbe_Location.Name = "cbe_Location";
            this.cbe_Location.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbe_Location.Properties.Buttons"))))});
            this.cbe_Location.Tag = "64;1;1;G1";
            // 
            // lbl_RetestPeriod
            // 
            this.lbl_RetestPeriod.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lbl_RetestPeriod.Appearance.Font")));
            this.lbl_RetestPeriod.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lbl_RetestPeriod, "lbl_RetestPeriod");
            this.lbl_RetestPeriod.Name = "lbl_RetestPeriod";
            this.lbl_RetestPeriod.Tag = "RetestPeriod;1;2;G1";
            // 
            // cbe_RetestPeriod
            // 
            resources.ApplyResources(this.cbe_RetestPeriod, "cbe_RetestPeriod");
            this.cbe_RetestPeriod.Name = "cbe_RetestPeriod";
            this.cbe_RetestPeriod.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbe_RetestPeriod.Properties.Buttons"))))});
            this.cbe_RetestPeriod.Tag = "67;1;3;G1";
            // 
            // lbl_InventoryNumber
            // 
            this.lbl_InventoryNumber.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lbl_InventoryNumber.Appearance.Font")));
            this.lbl_InventoryNumber.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lbl_InventoryNumber, "lbl_InventoryNumber");
            this.lbl_InventoryNumber.Name = "lbl_InventoryNumber";
            this.lbl_InventoryNumber.Tag = "InventoryNumber;2;0;G1";
            // 
            // lbl_NextTest
            // 
            this.lbl_NextTest.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lbl_NextTest.Appearance.Font")));
            this.lbl_NextTest.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lbl_NextTest, "lbl_NextTest");
            this.lbl_NextTest.Name = "lbl_NextTest";
            this.lbl_NextTest.Tag = "NextTest;2;2;G1";
            // 
            // de_NextTest
            // 
            resources.ApplyResources(this.de_NextTest, "de_NextTest");
            this.de_NextTest.Name = "de_NextTest";
            this.de_NextTest.Properties.Appearance.Options.UseFont = true;
            this.de_NextTest.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("de_NextTest.Properties.Buttons"))))});
            this.de_NextTest.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.de_NextTest.Tag = "68;2;3;G1";
            // 
            // lbl_Producer
            // 
            this.lbl_Producer.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lbl_Producer.Appearance.Font")));
            this.lbl_Producer.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lbl_Producer, "lbl_Producer");
            this.lbl_Producer.Name = "lbl_Producer";
            this.lbl_Producer.Tag = "Producer;3;0;G2";
            // 
            // cbe_Producer
            // 
            resources.ApplyResources(this.cbe_Producer, "cbe_Producer");
            this.cbe_Producer.Name = "cbe_Producer";
            this.cbe_Producer.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbe_Producer.Properties.Buttons"))))});
            this.cbe_Producer.Tag = "70;3;1;G2";
            // 
            // lbl_YearOfProduction
            // 
            this.lbl_YearOfProduction.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lbl_YearOfProduction.Appearance.Font")));
            this.lbl_YearOfProduction.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lbl_YearOfProduction, "lbl_YearOfProduction");
            this.lbl_YearOfProduction.Name = "lbl_YearOfProduction";
            this.lbl_YearOfProduction.Tag = "YearOfProduction;3;2;G2";
            // 
            // cbe_YearProd
            // 
            resources.ApplyResources(this.cbe_YearProd, "cbe_YearProd");
            this.cbe_YearProd.Name = "cbe_YearProd";
            this.cbe_YearProd.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbe_YearProd.Properties.Buttons"))))});
            this.cbe_YearProd.Tag = "71;3;3;G2";
            // 
            // lbl_NomFreq
            // 
            this.lbl_NomFreq.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lbl_NomFreq.Appearance.Font")));
            this.lbl_NomFreq.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lbl_NomFreq, "lbl_NomFreq");
            this.lbl_NomFreq.Name = "lbl_NomFreq";
            this.lbl_NomFreq.Tag = "NominalFrequency;4;0;G3";
            // 
            // cbe_NomFreq
            // 
            resources.ApplyResources(this.cbe_NomFreq, "cbe_NomFreq");
            this.cbe_NomFreq.Name = "cbe_NomFreq";
            this.cbe_NomFreq.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbe_NomFreq.Properties.Buttons"))))});
            this.cbe_NomFreq.Tag = "73;4;1;G3";
            // 
            // lbl_NomPower
            // 
            this.lbl_NomPower.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lbl_NomPower.Appearance.Font")));
            this.lbl_NomPower.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lbl_NomPower, "lbl_NomPower");
            this.lbl_NomPower.Name = "lbl_NomPower";
            this.lbl_NomPower.Tag = "NominalPower;4;2;G3";
            // 
            // cbe_NomPower
            // 
            resources.ApplyResources(this.cbe_NomPower, "cbe_NomPower");
            this.cbe_NomPower.Name = "cbe_NomPower";
            this.cbe_NomPower.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbe_NomPower.Properties.Buttons"))))});
            this.cbe_NomPower.Tag = "74;4;3;G3";
            // 
            // lbl_FuseRating
            // 
            this.lbl_FuseRating.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lbl_FuseRating.Appearance.Font")));
            this.lbl_FuseRating.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lbl_FuseRating, "lbl_FuseRating");
            this.lbl_FuseRating.Name = "lbl_FuseRating";
            this.lbl_FuseRating.Tag = "FuseRating;4;4;G3";
            // 
            // cbe_FuseRating
            // 
            resources.ApplyResources(this.cbe_FuseRating, "cbe_FuseRating");
            this.cbe_FuseRating.Name = "cbe_FuseRating";
            this.cbe_FuseRating.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbe_FuseRating.Properties.Buttons"))))});
            this.cbe_FuseRating.Tag = "75;4;5;G3";
            // 
            // lbl_CosPhi
            // 
            this.lbl_CosPhi.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lbl_CosPhi.Appearance.Font")));
            this.lbl_CosPhi.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lbl_CosPhi, "lbl_CosPhi");
            this.lbl_CosPhi.Name = "lbl_CosPhi";
            this.lbl_CosPhi.Tag = "CosPhi;5;0;G3";
            // 
            // cbe_CosPhi
            // 
            resources.ApplyResources(this.cbe_CosPhi, "cbe_CosPhi");
            this.cbe_CosPhi.Name = "cbe_CosPhi";
            this.cbe_CosPhi.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbe_CosPhi.Properties.Buttons"))))});
            this.cbe_CosPhi.Tag = "77;5;1;G3";
            // 
            // lbl_NoOfPhases
            // 
            this.lbl_NoOfPhases.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lbl_NoOfPhases.Appearance.Font")));
            this.lbl_NoOfPhases.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lbl_NoOfPhases, "lbl_NoOfPhases");
            this.lbl_NoOfPhases.Name = "lbl_NoOfPhases";
            this.lbl_NoOfPhases.Tag = "NumberOfPhases;5;2;G3";
            // 
            // cbe_NoPhases
            // 
            resources.ApplyResources(this.cbe_NoPhases, "cbe_NoPhases");
            this.cbe_NoPhases.Name = "cbe_NoPhases";
            this.cbe_NoPhases.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbe_NoPhases.Properties.Buttons"))))});
            this.cbe_NoPhases.Tag = "78;5;3;G3";
            // 
            // lbl_TestStandard
            // 
            this.lbl_TestStandard.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lbl_TestStandard.Appearance.Font")));
            this.lbl_TestStandard.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lbl_TestStandard, "lbl_TestStandard");
            this.lbl_TestStandard.Name = "lbl_TestStandard";
            this.lbl_TestStandard.Tag = "TestStandard;6;0;G4";
            // 
            // cbe_TestStandard
            // 
            resources.ApplyResources(this.cbe_TestStandard, "cbe_TestStandard");
            this.cbe_TestStandard.Name = "cbe_TestStandard";
            this.cbe_TestStandard.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbe_TestStandard.Properties.Buttons"))))});
            this.cbe_TestStandard.Tag = "80;6;1;G4";
            // 
            // lbl_MeansOfProtection
            // 
            this.lbl_MeansOfProtection.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lbl_MeansOfProtection.Appearance.Font")));
            this.lbl_MeansOfProtection.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lbl_MeansOfProtection, "lbl_MeansOfProtection");
            this.lbl_MeansOfProtection.Name = "lbl_MeansOfProtection";
            this.lbl_MeansOfProtection.Tag = "MeansOfProtection;6;2;G4";
            // 
            // cbe_MeansOfProtection
            // 
            resources.ApplyResources(this.cbe_MeansOfProtection, "cbe_MeansOfProtection");
            this.cbe_MeansOfProtection.Name = "cbe_MeansOfProtection";
            this.cbe_MeansOfProtection.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbe_MeansOfProtection.Properties.Buttons"))))});
            this.cbe_MeansOfProtection.Tag = "81;6;3;G4";
            // 
            // lbl_Comment
            // 
            this.lbl_Comment.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lbl_Comment.Appearance.Font")));
            this.lbl_Comment.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lbl_Comment, "lbl_Comment");
            this.lbl_Comment.Name = "lbl_Comment";
            this.lbl_Comment.Tag = "Comment;7;0;G5";
            // 
            // cbe_Comment
            // 
            resources.ApplyResources(this.cbe_Comment, "cbe_Comment");
            this.cbe_Comment.Name = "cbe_Comment";
            this.cbe_Comment.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbe_Comment.Properties.Buttons"))))});
            this.cbe_Comment.Tag = "83;7;1;G5";
            // 
            // gridBand1
            // 
            resources.ApplyResources(this.gridBand1, "gridBand1");
            this.gridBand1.VisibleIndex = -1;
            // 
            // gridBand2
            // 
            resources.ApplyResources(this.gridBand2, "gridBand2");
            this.gridBand2.VisibleIndex = -1;
            // 
            // _mds_xtraScrollableControl3
            // 
            this._mds_xtraScrollableControl3.AlwaysScrollActiveControlIntoView = false;
            this._mds_xtraScrollableControl3.Appearance.BackColor = System.Drawing.Color.White;
            this._mds_xtraScrollableControl3.Appearance.Options.UseBackColor = true;
            this._mds_xtraScrollableControl3.Controls.Add(this.groupRowdetailSAVPopupContainer);
            this._mds_xtraScrollableControl3.Controls.Add(this.detailSAVPopupContainer);
            this._mds_xtraScrollableControl3.Controls.Add(this.measurementsPopupContainer);
            this._mds_xtraScrollableControl3.Controls.Add(this.visualsPopupContainer);
            this._mds_xtraScrollableControl3.Controls.Add(this.abg_gridControl1);
            this._mds_xtraScrollableControl3.Controls.Add(this._pnc_MasterRowPanel);
            resources.ApplyResources(this._mds_xtraScrollableControl3, "_mds_xtraScrollableControl3");
            this._mds_xtraScrollableControl3.Name = "_mds_xtraScrollableControl3";
            this._mds_xtraScrollableControl3.ScrollBarSmallChange = 3;
            // 
            // groupRowdetailSAVPopupContainer
            // 
            resources.ApplyResources(this.groupRowdetailSAVPopupContainer, "groupRowdetailSAVPopupContainer");
            this.groupRowdetailSAVPopupContainer.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.groupRowdetailSAVPopupContainer.Controls.Add(this.lbl_Status);
            this.groupRowdetailSAVPopupContainer.Controls.Add(this.lbl_Parameters);
            this.groupRowdetailSAVPopupContainer.Controls.Add(this.lbl_Limits);
            this.groupRowdetailSAVPopupContainer.Controls.Add(this.lbl_Results);
            this.groupRowdetailSAVPopupContainer.FormMinimumSize = new System.Drawing.Size(50, 20);
            this.groupRowdetailSAVPopupContainer.Manager = this.barManager1;
            this.groupRowdetailSAVPopupContainer.Name = "groupRowdetailSAVPopupContainer";
            // 
            // lbl_Status
            // 
            this.lbl_Status.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lbl_Status.Appearance.Font")));
            this.lbl_Status.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lbl_Status, "lbl_Status");
            this.lbl_Status.Name = "lbl_Status";
            this.lbl_Status.Tag = "Status;0;3";
            // 
            // lbl_Parameters
            // 
            this.lbl_Parameters.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lbl_Parameters.Appearance.Font")));
            this.lbl_Parameters.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lbl_Parameters, "lbl_Parameters");
            this.lbl_Parameters.Name = "lbl_Parameters";
            this.lbl_Parameters.Tag = "Parameters;0;2";
            // 
            // lbl_Limits
            // 
            this.lbl_Limits.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lbl_Limits.Appearance.Font")));
            this.lbl_Limits.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lbl_Limits, "lbl_Limits");
            this.lbl_Limits.Name = "lbl_Limits";
            this.lbl_Limits.Tag = "Limits;0;1";
            // 
            // lbl_Results
            // 
            this.lbl_Results.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lbl_Results.Appearance.Font")));
            this.lbl_Results.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lbl_Results, "lbl_Results");
            this.lbl_Results.Name = "lbl_Results";
            this.lbl_Results.Tag = "Results;0;0";
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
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
            // detailSAVPopupContainer
            // 
            resources.ApplyResources(this.detailSAVPopupContainer, "detailSAVPopupContainer");
            this.detailSAVPopupContainer.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.detailSAVPopupContainer.Controls.Add(this.cbe_Name_SAV);
            this.detailSAVPopupContainer.Controls.Add(this.cbe_StatusAll_SAV_nowordwrap);
            this.detailSAVPopupContainer.FormMinimumSize = new System.Drawing.Size(50, 20);
            this.detailSAVPopupContainer.Manager = this.barManager1;
            this.detailSAVPopupContainer.Name = "detailSAVPopupContainer";
            // 
            // cbe_Name_SAV
            // 
            resources.ApplyResources(this.cbe_Name_SAV, "cbe_Name_SAV");
            this.cbe_Name_SAV.Name = "cbe_Name_SAV";
            this.cbe_Name_SAV.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("cbe_Name_SAV.Properties.Appearance.Font")));
            this.cbe_Name_SAV.Properties.Appearance.Options.UseFont = true;
            this.cbe_Name_SAV.Properties.Appearance.Options.UseTextOptions = true;
            this.cbe_Name_SAV.Properties.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.cbe_Name_SAV.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbe_Name_SAV.Properties.Buttons"))))});
            this.cbe_Name_SAV.Tag = "Name;0;0";
            // 
            // cbe_StatusAll_SAV_nowordwrap
            // 
            resources.ApplyResources(this.cbe_StatusAll_SAV_nowordwrap, "cbe_StatusAll_SAV_nowordwrap");
            this.cbe_StatusAll_SAV_nowordwrap.Name = "cbe_StatusAll_SAV_nowordwrap";
            this.cbe_StatusAll_SAV_nowordwrap.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("cbe_StatusAll_SAV_nowordwrap.Properties.Appearance.Font")));
            this.cbe_StatusAll_SAV_nowordwrap.Properties.Appearance.Options.UseFont = true;
            this.cbe_StatusAll_SAV_nowordwrap.Properties.Appearance.Options.UseTextOptions = true;
            this.cbe_StatusAll_SAV_nowordwrap.Properties.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.cbe_StatusAll_SAV_nowordwrap.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbe_StatusAll_SAV_nowordwrap.Properties.Buttons"))))});
            this.cbe_StatusAll_SAV_nowordwrap.Tag = "StatusAll;0;1;false";
            // 
            // measurementsPopupContainer
            // 
            resources.ApplyResources(this.measurementsPopupContainer, "measurementsPopupContainer");
            this.measurementsPopupContainer.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.measurementsPopupContainer.Controls.Add(this.me_Status);
            this.measurementsPopupContainer.Controls.Add(this.me_Results);
            this.measurementsPopupContainer.Controls.Add(this.me_Limits);
            this.measurementsPopupContainer.Controls.Add(this.me_Parameters);
            this.measurementsPopupContainer.Controls.Add(this.me_Comment);
            this.measurementsPopupContainer.FormMinimumSize = new System.Drawing.Size(50, 20);
            this.measurementsPopupContainer.Manager = this.barManager1;
            this.measurementsPopupContainer.Name = "measurementsPopupContainer";
            // 
            // me_Status
            // 
            resources.ApplyResources(this.me_Status, "me_Status");
            this.me_Status.Name = "me_Status";
            this.me_Status.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("me_Status.Properties.Appearance.Font")));
            this.me_Status.Properties.Appearance.Options.UseFont = true;
            this.me_Status.Tag = "Status;0;3";
            // 
            // me_Results
            // 
            resources.ApplyResources(this.me_Results, "me_Results");
            this.me_Results.Name = "me_Results";
            this.me_Results.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("me_Results.Properties.Appearance.Font")));
            this.me_Results.Properties.Appearance.Options.UseFont = true;
            this.me_Results.Tag = "Results;0;0";
            // 
            // me_Limits
            // 
            resources.ApplyResources(this.me_Limits, "me_Limits");
            this.me_Limits.Name = "me_Limits";
            this.me_Limits.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("me_Limits.Properties.Appearance.Font")));
            this.me_Limits.Properties.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
            this.me_Limits.Properties.Appearance.Options.UseFont = true;
            this.me_Limits.Properties.Appearance.Options.UseForeColor = true;
            this.me_Limits.Tag = "Limits;0;1";
            // 
            // me_Parameters
            // 
            resources.ApplyResources(this.me_Parameters, "me_Parameters");
            this.me_Parameters.Name = "me_Parameters";
            this.me_Parameters.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("me_Parameters.Properties.Appearance.Font")));
            this.me_Parameters.Properties.Appearance.Options.UseFont = true;
            this.me_Parameters.Tag = "Parameters;0;2";
            // 
            // me_Comment
            // 
            resources.ApplyResources(this.me_Comment, "me_Comment");
            this.me_Comment.Name = "me_Comment";
            this.me_Comment.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("me_Comment.Properties.Appearance.Font")));
            this.me_Comment.Properties.Appearance.Options.UseFont = true;
            this.me_Comment.Tag = "Comment;1;0;false";
            // 
            // visualsPopupContainer
            // 
            resources.ApplyResources(this.visualsPopupContainer, "visualsPopupContainer");
            this.visualsPopupContainer.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.visualsPopupContainer.Controls.Add(this.me_Comment_Visual);
            this.visualsPopupContainer.Controls.Add(this.me_Status_Visual_nowordwrap);
            this.visualsPopupContainer.Controls.Add(this.me_Results_Visual_nowordwrap);
            this.visualsPopupContainer.FormMinimumSize = new System.Drawing.Size(50, 20);
            this.visualsPopupContainer.Manager = this.barManager1;
            this.visualsPopupContainer.Name = "visualsPopupContainer";
            // 
            // me_Comment_Visual
            // 
            resources.ApplyResources(this.me_Comment_Visual, "me_Comment_Visual");
            this.me_Comment_Visual.Name = "me_Comment_Visual";
            this.me_Comment_Visual.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("me_Comment_Visual.Properties.Appearance.Font")));
            this.me_Comment_Visual.Properties.Appearance.Options.UseFont = true;
            this.me_Comment_Visual.Tag = "Comment;1;0;false";
            // 
            // me_Status_Visual_nowordwrap
            // 
            resources.ApplyResources(this.me_Status_Visual_nowordwrap, "me_Status_Visual_nowordwrap");
            this.me_Status_Visual_nowordwrap.Name = "me_Status_Visual_nowordwrap";
            this.me_Status_Visual_nowordwrap.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("me_Status_Visual_nowordwrap.Properties.Appearance.Font")));
            this.me_Status_Visual_nowordwrap.Properties.Appearance.Options.UseFont = true;
            this.me_Status_Visual_nowordwrap.Tag = "Status;0;1";
            // 
            // me_Results_Visual_nowordwrap
            // 
            resources.ApplyResources(this.me_Results_Visual_nowordwrap, "me_Results_Visual_nowordwrap");
            this.me_Results_Visual_nowordwrap.Name = "me_Results_Visual_nowordwrap";
            this.me_Results_Visual_nowordwrap.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("me_Results_Visual_nowordwrap.Properties.Appearance.Font")));
            this.me_Results_Visual_nowordwrap.Properties.Appearance.Options.UseFont = true;
            this.me_Results_Visual_nowordwrap.Tag = "Results;0;0";
            // 
            // _pictLogo
            // 
            this._pictLogo.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this._pictLogo, "_pictLogo");
            this._pictLogo.Name = "_pictLogo";
            this._pictLogo.Properties.AllowFocused = false;
            this._pictLogo.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._pictLogo.Properties.ShowMenu = false;
            this._pictLogo.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this._pictLogo.Tag = "3";
            // 
            // _fixedLogo_ECheck
            // 
            this._fixedLogo_ECheck.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this._fixedLogo_ECheck, "_fixedLogo_ECheck");
            this._fixedLogo_ECheck.Name = "_fixedLogo_ECheck";
            this._fixedLogo_ECheck.Properties.AllowFocused = false;
            this._fixedLogo_ECheck.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._fixedLogo_ECheck.Properties.ShowMenu = false;
            this._fixedLogo_ECheck.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this._fixedLogo_ECheck.Tag = "4";
            // 
            // _pictSignature
            // 
            this._pictSignature.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this._pictSignature, "_pictSignature");
            this._pictSignature.Name = "_pictSignature";
            this._pictSignature.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this._pictSignature.Tag = "1001";
            // 
            // signaturePlaceholder1
            // 
            resources.ApplyResources(this.signaturePlaceholder1, "signaturePlaceholder1");
            this.signaturePlaceholder1.MenuManager = this.barManager1;
            this.signaturePlaceholder1.Name = "signaturePlaceholder1";
            this.signaturePlaceholder1.Properties.Appearance.BackColor = System.Drawing.Color.LightYellow;
            this.signaturePlaceholder1.Properties.Appearance.Options.UseBackColor = true;
            this.signaturePlaceholder1.Tag = "tbSignPlaceholder";
            // 
            // EETR_FD_2
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.signaturePlaceholder1);
            this.Controls.Add(this._pictSignature);
            this.Controls.Add(this._pictLogo);
            this.Controls.Add(this._fixedLogo_ECheck);
            this.Controls.Add(this._mds_xtraScrollableControl3);
            this.Controls.Add(this.comboBoxEdit0);
            this.Controls.Add(this.comboBoxEdit1);
            this.Controls.Add(this.comboBoxEdit2);
            this.Controls.Add(this.comboBoxEdit3);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "EETR_FD_2";
            ((System.ComponentModel.ISupportInitialize)(this.detailGridViewSAV)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.abg_gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.advBandedGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.visualsGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.measurementsGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit0.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_ApplParent.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_Name.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_InventoryNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._pnc_MasterRowPanel)).EndInit();
            this._pnc_MasterRowPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnc_ApplianceName)).EndInit();
            this.pnc_ApplianceName.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbe_ApplParentCaption.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_ApplianceID.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_Group.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_NomVoltage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_Current.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_Inspector.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_RepairingCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnc_AppllianceData)).EndInit();
            this.pnc_AppllianceData.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbe_EquipmentUser.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.de_TestDate.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.de_TestDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_Location.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_RetestPeriod.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.de_NextTest.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.de_NextTest.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_Producer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_YearProd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_NomFreq.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_NomPower.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_FuseRating.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_CosPhi.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_NoPhases.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_TestStandard.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_MeansOfProtection.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_Comment.Properties)).EndInit();
            this._mds_xtraScrollableControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupRowdetailSAVPopupContainer)).EndInit();
            this.groupRowdetailSAVPopupContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.detailSAVPopupContainer)).EndInit();
            this.detailSAVPopupContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbe_Name_SAV.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_StatusAll_SAV_nowordwrap.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.measurementsPopupContainer)).EndInit();
            this.measurementsPopupContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.me_Status.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.me_Results.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.me_Limits.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.me_Parameters.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.me_Comment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.visualsPopupContainer)).EndInit();
            this.visualsPopupContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.me_Comment_Visual.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.me_Status_Visual_nowordwrap.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.me_Results_Visual_nowordwrap.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._pictLogo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._fixedLogo_ECheck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._pictSignature.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.signaturePlaceholder1.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        /// <summary>
        /// This renderer reads and writes cell text through the data column named by the first part
        /// of the template control's Tag.
        /// </summary>
        private class CellRenderer : CellRenderer<PopupControlContainer>
        {
            protected override string GetText(object rowData, Control cellTemplate)
            {
                var value = string.Empty;
                var dataRow = (rowData as DataRowView)?.Row;
                if (dataRow == null)
                {
                    return value;
                }
        
                var name = GetColumnName(cellTemplate);
                if (string.IsNullOrEmpty(name))
                {
                    return value;
                }
        
                if (dataRow.Table.Columns.Contains(name))
                {
                    // Line breaks are normalised to CRLF. For example, "a\r\nb" becomes "a\nb" and
                    // then "a\r\nb" again. A lone "\r" is dropped.
                    value = dataRow[name].ToString().Replace("\r", "").Replace("\n", "\r\n");
                }
        
                return value;
            }
        
            protected override void SetText(object rowData, Control cellTemplate)
            {
                var dataRow = (rowData as DataRowView)?.Row;
                if (dataRow == null)
                {
                    return;
                }
        
                var name = GetColumnName(cellTemplate);
                if (string.IsNullOrEmpty(name))
                {
                    return;
                }
        
                if (dataRow.Table.Columns.Contains(name))
                {
                    dataRow[name] = cellTemplate.Text;
                }
        
                // The edit is also copied into the kept row whose MeasurementId equals the row's
                // "mid" value, so that later detail lookups see it.
                var keeper = this.DataKeeper.FirstOrDefault(x => x.MeasurementId.Equals(dataRow["mid"]));
                if (keeper?.Row != null)
                {
                    keeper.Row[name] = cellTemplate.Text;
                }
            }
        
            private string GetColumnName(Control cellTemplate)
            {
                if (cellTemplate == null)
                {
                    return null;
                }
        
                var tag = cellTemplate.Tag;
                if (tag == null)
                {
                    return null;
                }
        
                // Only the first field of the Tag is taken. For example, "Status;0;3" gives
                // "Status".
                return tag.ToString().Split(new[] { ';' }, 2).FirstOrDefault();
            }
        }
        private class CellEditor : CellEditor<PopupControlContainer>
        {
            public CellEditor(PopupControlContainer popupContainer) : base(popupContainer)
            {}
        }
    }

}
