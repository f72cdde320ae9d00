namespace Manager.Autotests
{
    partial class StepControl
    {
        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StepControl));
            this.commandInStepPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.picStepSettings = new DevExpress.XtraEditors.PictureEdit();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.bbiDelete = new DevExpress.XtraBars.BarButtonItem();
            this.bbiCopy = new DevExpress.XtraBars.BarButtonItem();
            this.bbiPasteBefore = new DevExpress.XtraBars.BarButtonItem();
            this.bbiPasteAfter = new DevExpress.XtraBars.BarButtonItem();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.pmRightClick = new DevExpress.XtraBars.PopupMenu(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picStepSettings.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmRightClick)).BeginInit();
            this.SuspendLayout();
            // 
            // commandInStepPanel
            // 
            this.commandInStepPanel.AllowDrop = true;
            resources.ApplyResources(this.commandInStepPanel, "commandInStepPanel");
            this.commandInStepPanel.BackColor = System.Drawing.Color.Transparent;
            this.commandInStepPanel.Name = "commandInStepPanel";
            this.commandInStepPanel.DragOver += new System.Windows.Forms.DragEventHandler(this.commandInStepPanel_DragOver);
            // 
            // panel1
            // 
            this.panel1.AllowDrop = true;
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.picStepSettings);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            this.panel1.Click += new System.EventHandler(this.panel1_Click);
            this.panel1.DragOver += new System.Windows.Forms.DragEventHandler(this.panel1_DragOver);
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            this.panel1.MouseLeave += new System.EventHandler(this.panel1_MouseLeave);
            this.panel1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseMove);
            this.panel1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseUp);
            // 
            // picStepSettings
            // 
            resources.ApplyResources(this.picStepSettings, "picStepSettings");
            this.picStepSettings.Cursor = System.Windows.Forms.Cursors.Default;
            this.picStepSettings.MenuManager = this.barManager1;
            this.picStepSettings.Name = "picStepSettings";
            this.picStepSettings.Properties.AllowFocused = false;
            this.picStepSettings.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("picStepSettings.Properties.Appearance.BackColor")));
            this.picStepSettings.Properties.Appearance.Options.UseBackColor = true;
            this.picStepSettings.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picStepSettings.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.picStepSettings.Properties.ShowMenu = false;
            this.picStepSettings.Properties.ZoomAccelerationFactor = 1D;
            this.picStepSettings.Click += new System.EventHandler(this.picStepSettings_Click);
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.bbiDelete,
            this.bbiCopy,
            this.bbiPasteBefore,
            this.bbiPasteAfter});
            this.barManager1.MaxItemId = 4;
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
            // bbiDelete
            // 
            resources.ApplyResources(this.bbiDelete, "bbiDelete");
            this.bbiDelete.Id = 0;
            this.bbiDelete.Name = "bbiDelete";
            this.bbiDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiDelete_ItemClick);
            // 
            // bbiCopy
            // 
            resources.ApplyResources(this.bbiCopy, "bbiCopy");
            this.bbiCopy.Id = 1;
            this.bbiCopy.Name = "bbiCopy";
            this.bbiCopy.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiCopy_ItemClick);
            // 
            // bbiPasteBefore
            // 
            resources.ApplyResources(this.bbiPasteBefore, "bbiPasteBefore");
            this.bbiPasteBefore.Id = 2;
            this.bbiPasteBefore.Name = "bbiPasteBefore";
            this.bbiPasteBefore.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiPastebefore_ItemClick);
            // 
            // bbiPasteAfter
            // 
            resources.ApplyResources(this.bbiPasteAfter, "bbiPasteAfter");
            this.bbiPasteAfter.Id = 3;
            this.bbiPasteAfter.Name = "bbiPasteAfter";
            this.bbiPasteAfter.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiPasteafter_ItemClick);
            // 
            // toolTipController1
            // 
            this.toolTipController1.AutoPopDelay = 3000;
            this.toolTipController1.InitialDelay = 1000;
            // 
            // pmRightClick
            // 
            this.pmRightClick.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiCopy),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiPasteBefore),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiPasteAfter),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiDelete)});
            this.pmRightClick.Manager = this.barManager1;
            this.pmRightClick.Name = "pmRightClick";
            // 
            // panel2
            // 
            this.panel2.AllowDrop = true;
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            this.panel2.DragOver += new System.Windows.Forms.DragEventHandler(this.panel1_DragOver);
            // 
            // StepControl
            // 
            this.AllowDrop = true;
            this.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("StepControl.Appearance.BackColor")));
            this.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.commandInStepPanel);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.DoubleBuffered = true;
            this.MinimumSize = new System.Drawing.Size(100, 60);
            this.Name = "StepControl";
            this.Resize += new System.EventHandler(this.StepControl_Resize);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picStepSettings.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pmRightClick)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.FlowLayoutPanel commandInStepPanel;
        private System.Windows.Forms.Panel panel1;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private DevExpress.XtraBars.PopupMenu pmRightClick;
        private DevExpress.XtraBars.BarButtonItem bbiDelete;
        private DevExpress.XtraBars.BarButtonItem bbiCopy;
        private DevExpress.XtraBars.BarButtonItem bbiPasteBefore;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private System.Windows.Forms.Panel panel2;
        private DevExpress.XtraBars.BarButtonItem bbiPasteAfter;
        private DevExpress.XtraEditors.PictureEdit picStepSettings;
    }
}
