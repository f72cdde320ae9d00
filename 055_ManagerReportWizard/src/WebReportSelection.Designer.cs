namespace Manager.ReportWizard
{
    partial class WebReportSelection
    {
        private System.ComponentModel.IContainer components = null;

        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraGrid.GridControl templatesGridControl;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.PanelControl panelFilter;
        private DevExpress.XtraGrid.Columns.GridColumn colName;
        private DevExpress.XtraEditors.XtraScrollableControl xtraScrollableControl1;
        private DevExpress.XtraEditors.SimpleButton btnCreateReport;
        private DevExpress.XtraGrid.Views.Grid.GridView templatesGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colReportPath;
        private DevExpress.XtraGrid.Columns.GridColumn colReportName;
        private DevExpress.XtraGrid.Columns.GridColumn colDateModified;
        private DevExpress.XtraGrid.Columns.GridColumn colVersion;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WebReportSelection));
            this.templatesGridControl = new DevExpress.XtraGrid.GridControl();
            this.templatesGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colReportPath = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colReportName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDateModified = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colVersion = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.btnCreateReport = new DevExpress.XtraEditors.SimpleButton();
            this.panelFilter = new DevExpress.XtraEditors.PanelControl();
            this.xtraScrollableControl1 = new DevExpress.XtraEditors.XtraScrollableControl();
            ((System.ComponentModel.ISupportInitialize)(this.templatesGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.templatesGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelFilter)).BeginInit();
            this.xtraScrollableControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // templatesGridControl
            // 
            this.templatesGridControl.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.templatesGridControl, "templatesGridControl");
            this.templatesGridControl.MainView = this.templatesGridView;
            this.templatesGridControl.Name = "templatesGridControl";
            this.templatesGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.templatesGridView});
            // 
            // templatesGridView
            // 
            this.templatesGridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.templatesGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colReportPath,
            this.colReportName,
            this.colDateModified,
            this.colVersion});
            this.templatesGridView.GridControl = this.templatesGridControl;
            this.templatesGridView.Name = "templatesGridView";
            this.templatesGridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.templatesGridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.templatesGridView.OptionsBehavior.AutoSelectAllInEditor = false;
            this.templatesGridView.OptionsBehavior.Editable = false;
            this.templatesGridView.OptionsBehavior.ReadOnly = true;
            this.templatesGridView.OptionsFilter.AllowFilterEditor = false;
            this.templatesGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.templatesGridView.OptionsView.ShowAutoFilterRow = true;
            this.templatesGridView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.templatesGridView.OptionsView.ShowGroupPanel = false;
            this.templatesGridView.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.templatesGridView.OptionsView.ShowIndicator = false;
            this.templatesGridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.templatesGridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.templatesGridView_FocusedRowChanged);
            this.templatesGridView.RowCountChanged += new System.EventHandler(this.templatesGridView_RowCountChanged);
            // 
            // colReportPath
            // 
            resources.ApplyResources(this.colReportPath, "colReportPath");
            this.colReportPath.FieldName = "Path";
            this.colReportPath.Name = "colReportPath";
            // 
            // colReportName
            // 
            resources.ApplyResources(this.colReportName, "colReportName");
            this.colReportName.FieldName = "Name";
            this.colReportName.Name = "colReportName";
            this.colReportName.OptionsColumn.AllowEdit = false;
            // 
            // colDateModified
            // 
            resources.ApplyResources(this.colDateModified, "colDateModified");
            this.colDateModified.DisplayFormat.FormatString = "d";
            this.colDateModified.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.colDateModified.FieldName = "Modified";
            this.colDateModified.Name = "colDateModified";
            this.colDateModified.OptionsColumn.AllowEdit = false;
            this.colDateModified.OptionsColumn.FixedWidth = true;
            this.colDateModified.OptionsFilter.AllowAutoFilter = false;
            this.colDateModified.OptionsFilter.AllowFilter = false;
            // 
            // colVersion
            // 
            resources.ApplyResources(this.colVersion, "colVersion");
            this.colVersion.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colVersion.FieldName = "Version";
            this.colVersion.Name = "colVersion";
            this.colVersion.OptionsColumn.AllowEdit = false;
            this.colVersion.OptionsColumn.FixedWidth = true;
            this.colVersion.OptionsFilter.AllowAutoFilter = false;
            this.colVersion.OptionsFilter.AllowFilter = false;
            this.colVersion.OptionsFilter.AllowInHeaderSearch = DevExpress.Utils.DefaultBoolean.False;
            // 
            // colName
            // 
            resources.ApplyResources(this.colName, "colName");
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            this.colName.OptionsColumn.AllowEdit = false;
            this.colName.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colName.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.btnCreateReport);
            this.panelControl1.Controls.Add(this.btnCancel);
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.Name = "panelControl1";
            // 
            // btnCreateReport
            // 
            resources.ApplyResources(this.btnCreateReport, "btnCreateReport");
            this.btnCreateReport.Name = "btnCreateReport";
            this.btnCreateReport.Click += new System.EventHandler(this.btnCreateReport_ClickAsync);
            // 
            // panelFilter
            // 
            resources.ApplyResources(this.panelFilter, "panelFilter");
            this.panelFilter.Name = "panelFilter";
            // 
            // xtraScrollableControl1
            // 
            this.xtraScrollableControl1.Controls.Add(this.templatesGridControl);
            resources.ApplyResources(this.xtraScrollableControl1, "xtraScrollableControl1");
            this.xtraScrollableControl1.Name = "xtraScrollableControl1";
            // 
            // WebReportSelection
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.xtraScrollableControl1);
            this.Controls.Add(this.panelFilter);
            this.Controls.Add(this.panelControl1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.IconOptions.ShowIcon = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WebReportSelection";
            this.Shown += new System.EventHandler(this.WebReportSelection_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.templatesGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.templatesGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelFilter)).EndInit();
            this.xtraScrollableControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
