namespace CommonControls.Editor {
	partial class SpinTextEdit {
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// <para>Clean up any resources being used.</para>
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// <para>Required method for Designer support - do not modify the contents of this method with the code editor.</para>
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpinTextEdit));
			this.lblCaption = new DevExpress.XtraEditors.LabelControl();
			this.btnUp = new DevExpress.XtraEditors.SimpleButton();
			this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
			this.btnDown = new DevExpress.XtraEditors.SimpleButton();
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
			((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
			this.panelControl1.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblCaption
			// 
			this.lblCaption.Location = new System.Drawing.Point(10, 3);
			this.lblCaption.Name = "lblCaption";
			this.lblCaption.Size = new System.Drawing.Size(37, 13);
			this.lblCaption.TabIndex = 0;
			this.lblCaption.Text = "Caption";
			// 
			// btnUp
			// 
			this.btnUp.Dock = System.Windows.Forms.DockStyle.Top;
			this.btnUp.ImageOptions.ImageIndex = 1;
			this.btnUp.ImageOptions.ImageList = this.imageCollection1;
			this.btnUp.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleRight;
			this.btnUp.Location = new System.Drawing.Point(0, 0);
			this.btnUp.Name = "btnUp";
			this.btnUp.Size = new System.Drawing.Size(17, 10);
			this.btnUp.TabIndex = 1;
			this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
			// 
			// imageCollection1
			// 
			this.imageCollection1.ImageSize = new System.Drawing.Size(8, 8);
			this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
			this.imageCollection1.RegisterAssemblies(new string[] {
            "ImageLibrary, Version=1.0.0.0, Culture=neutral, PublicKeyToken=170fa1095c01c298"});
			this.imageCollection1.InsertImage(global::ImageLibrary.Properties.Resources.dropDownBW, "downArrowBW.png", "ImageLibrary.Images._8.downArrowBW.png", 0);
			this.imageCollection1.Images.SetKeyName(0, "downArrowBW.png");
			this.imageCollection1.InsertImage(global::ImageLibrary.Properties.Resources.upArrowBW, "upArrowBW.png", "ImageLibrary.Images._8.upArrowBW.png", 1);
			this.imageCollection1.Images.SetKeyName(1, "upArrowBW.png");
			// 
			// btnDown
			// 
			this.btnDown.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.btnDown.ImageOptions.ImageIndex = 0;
			this.btnDown.ImageOptions.ImageList = this.imageCollection1;
			this.btnDown.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleRight;
			this.btnDown.Location = new System.Drawing.Point(0, 10);
			this.btnDown.Name = "btnDown";
			this.btnDown.Size = new System.Drawing.Size(17, 10);
			this.btnDown.TabIndex = 2;
			this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
			// 
			// panelControl1
			// 
			this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panelControl1.Controls.Add(this.btnDown);
			this.panelControl1.Controls.Add(this.btnUp);
			this.panelControl1.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelControl1.Location = new System.Drawing.Point(43, 0);
			this.panelControl1.Name = "panelControl1";
			this.panelControl1.Size = new System.Drawing.Size(17, 20);
			this.panelControl1.TabIndex = 3;
			// 
			// SpinTextEdit
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panelControl1);
			this.Controls.Add(this.lblCaption);
			this.MinimumSize = new System.Drawing.Size(50, 20);
			this.Name = "SpinTextEdit";
			this.Size = new System.Drawing.Size(60, 20);
			((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			this.panelControl1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private DevExpress.XtraEditors.LabelControl lblCaption;
		private DevExpress.XtraEditors.SimpleButton btnUp;
		private DevExpress.XtraEditors.SimpleButton btnDown;
		private DevExpress.Utils.ImageCollection imageCollection1;
		private DevExpress.XtraEditors.PanelControl panelControl1;
	}
}
