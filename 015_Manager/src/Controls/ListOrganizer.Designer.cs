namespace Manager.Controls {
    partial class ListOrganizer {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            Manager.Database.AffiliationFromFile.AffiliationObjectCollection.AffObjectCollSaved -= AffObjectColl_Saved;
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ListOrganizer));
            this.splitterControl1 = new DevExpress.XtraEditors.SplitterControl();
            this.navBarControl1 = new DevExpress.XtraNavBar.NavBarControl();
            this.navbarContacts = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarStructureNames = new DevExpress.XtraNavBar.NavBarGroup();
            this.navbarCustomList = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarItemStructureNames = new DevExpress.XtraNavBar.NavBarItem();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.structureNameControl1 = new Manager.Controls.StructureNameControl();
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // splitterControl1
            // 
            resources.ApplyResources(this.splitterControl1, "splitterControl1");
            this.splitterControl1.Name = "splitterControl1";
            this.splitterControl1.TabStop = false;
            // 
            // navBarControl1
            // 
            this.navBarControl1.ActiveGroup = this.navbarContacts;
            this.navBarControl1.AllowDrop = false;
            resources.ApplyResources(this.navBarControl1, "navBarControl1");
            this.navBarControl1.DragDropFlags = DevExpress.XtraNavBar.NavBarDragDrop.None;
            this.navBarControl1.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.navbarContacts,
            this.navBarStructureNames,
            this.navbarCustomList});
            this.navBarControl1.Items.AddRange(new DevExpress.XtraNavBar.NavBarItem[] {
            this.navBarItemStructureNames});
            this.navBarControl1.LinkSelectionMode = DevExpress.XtraNavBar.LinkSelectionModeType.OneInControl;
            this.navBarControl1.Name = "navBarControl1";
            this.navBarControl1.OptionsNavPane.AnimationFramesCount = 400;
            this.navBarControl1.OptionsNavPane.ExpandedWidth = ((int)(resources.GetObject("resource.ExpandedWidth")));
            this.navBarControl1.OptionsNavPane.ShowExpandButton = false;
            this.navBarControl1.OptionsNavPane.ShowOverflowPanel = false;
            this.navBarControl1.PaintStyleKind = DevExpress.XtraNavBar.NavBarViewKind.NavigationPane;
            this.navBarControl1.StoreDefaultPaintStyleName = true;
            this.navBarControl1.GroupExpanding += new DevExpress.XtraNavBar.NavBarGroupCancelEventHandler(this.navBarControl1_GroupExpanding);
            this.navBarControl1.ActiveGroupChanged += new DevExpress.XtraNavBar.NavBarGroupEventHandler(this.navBarControl1_ActiveGroupChanged);
            this.navBarControl1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.navBarControl1_MouseUp);
            // 
            // navbarContacts
            // 
            resources.ApplyResources(this.navbarContacts, "navbarContacts");
            this.navbarContacts.Expanded = true;
            this.navbarContacts.Name = "navbarContacts";
            // 
            // navBarStructureNames
            // 
            resources.ApplyResources(this.navBarStructureNames, "navBarStructureNames");
            this.navBarStructureNames.Name = "navBarStructureNames";
            this.navBarStructureNames.Tag = "StructureName";
            // 
            // navbarCustomList
            // 
            resources.ApplyResources(this.navbarCustomList, "navbarCustomList");
            this.navbarCustomList.Name = "navbarCustomList";
            this.navbarCustomList.Tag = "CustomLists";
            // 
            // navBarItemStructureNames
            // 
            resources.ApplyResources(this.navBarItemStructureNames, "navBarItemStructureNames");
            this.navBarItemStructureNames.Name = "navBarItemStructureNames";
            this.navBarItemStructureNames.Tag = "StructureName";
            this.navBarItemStructureNames.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarItemStructureNames_LinkClicked);
            // 
            // gridControl1
            // 
            this.gridControl1.AllowDrop = true;
            this.gridControl1.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.gridControl1, "gridControl1");
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this.gridView1.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            this.gridView1.OptionsCustomization.AllowColumnMoving = false;
            this.gridView1.OptionsCustomization.AllowFilter = false;
            this.gridView1.OptionsCustomization.AllowGroup = false;
            this.gridView1.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridView1.OptionsFind.AllowFindPanel = false;
            this.gridView1.OptionsMenu.EnableColumnMenu = false;
            this.gridView1.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.gridView1.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gridView1_KeyUp);
            this.gridView1.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.gridView1_ValidatingEditor);
            // 
            // structureNameControl1
            // 
            resources.ApplyResources(this.structureNameControl1, "structureNameControl1");
            this.structureNameControl1.Name = "structureNameControl1";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.structureNameControl1);
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.splitterControl1);
            this.Controls.Add(this.navBarControl1);
            this.Name = "ListOrganizer";
            this.Load += new System.EventHandler(this.ListOrganizer_Load);
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private DevExpress.XtraEditors.SplitterControl splitterControl1;
        private DevExpress.XtraNavBar.NavBarControl navBarControl1;
        private DevExpress.XtraNavBar.NavBarGroup navbarContacts;
        private DevExpress.XtraNavBar.NavBarGroup navbarCustomList;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private StructureNameControl structureNameControl1;
        private DevExpress.XtraNavBar.NavBarGroup navBarStructureNames;
        private DevExpress.XtraNavBar.NavBarItem navBarItemStructureNames;
    }
}
