namespace Manager.Controls
{
    partial class TreeListScopes
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.treeScope = new DevExpress.XtraTreeList.TreeList();
            this.colCaption = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            ((System.ComponentModel.ISupportInitialize)(this.treeScope)).BeginInit();
            this.SuspendLayout();
            // 
            // treeScope
            // 
            this.treeScope.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colCaption});
            this.treeScope.Cursor = System.Windows.Forms.Cursors.Default;
            this.treeScope.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeScope.Location = new System.Drawing.Point(0, 0);
            this.treeScope.Name = "treeScope";
            this.treeScope.OptionsBehavior.Editable = false;
            this.treeScope.OptionsBehavior.ReadOnly = true;
            this.treeScope.OptionsClipboard.AllowCopy = DevExpress.Utils.DefaultBoolean.False;
            this.treeScope.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.treeScope.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.RowFocus;
            this.treeScope.OptionsView.ShowColumns = false;
            this.treeScope.OptionsView.ShowHorzLines = false;
            this.treeScope.OptionsView.ShowIndentAsRowStyle = true;
            this.treeScope.OptionsView.ShowIndicator = false;
            this.treeScope.OptionsView.ShowVertLines = false;
            this.treeScope.ParentFieldName = "PID";
            this.treeScope.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowAlways;
            this.treeScope.Size = new System.Drawing.Size(262, 319);
            this.treeScope.TabIndex = 1;
            this.treeScope.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.TreeScope_FocusedNodeChanged);
            this.treeScope.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeScope_MouseUp);
            // 
            // colCaption
            // 
            this.colCaption.Caption = "Name";
            this.colCaption.FieldName = "Name";
            this.colCaption.Name = "colCaption";
            this.colCaption.Visible = true;
            this.colCaption.VisibleIndex = 0;
            // 
            // TreeListScopes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeScope);
            this.Name = "TreeListScopes";
            this.Size = new System.Drawing.Size(262, 319);
            this.Load += new System.EventHandler(this.TreeListScopes_Load);
            ((System.ComponentModel.ISupportInitialize)(this.treeScope)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraTreeList.TreeList treeScope;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colCaption;
    }
}
