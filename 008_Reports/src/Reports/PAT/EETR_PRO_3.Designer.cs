namespace Reports.PAT {
    partial class EETR_PRO_3 {
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EETR_PRO_3));
            this.comboBoxEdit0 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboBoxEdit1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboBoxEdit2 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboBoxEdit3 = new DevExpress.XtraEditors.ComboBoxEdit();
            this._pictLogo = new DevExpress.XtraEditors.PictureEdit();
            this._fixedLogo_ECheck = new DevExpress.XtraEditors.PictureEdit();
            this.t_tablePanel = new DevExpress.XtraEditors.PanelControl();
            this._rowPanel = new DevExpress.XtraEditors.PanelControl();
            this.pnc_IconID = new DevExpress.XtraEditors.PanelControl();
            this.pe_Icon = new DevExpress.XtraEditors.PictureEdit();
            this.me_No = new Manager.WindowsComponents.MemoEditMWheel();
            this.pnc_PictureDescription = new DevExpress.XtraEditors.PanelControl();
            this.cbe_Path = new DevExpress.XtraEditors.ComboBoxEdit();
            this.pe_Picture = new DevExpress.XtraEditors.PictureEdit();
            this.re_Description = new DevExpress.XtraRichEdit.RichEditControl();
            this.pnc_Correction = new DevExpress.XtraEditors.PanelControl();
            this.cbe_Empty = new DevExpress.XtraEditors.ComboBoxEdit();
            this.re_Correction = new DevExpress.XtraRichEdit.RichEditControl();
            this.lbl_Date = new DevExpress.XtraEditors.LabelControl();
            this.lbl_Signature = new DevExpress.XtraEditors.LabelControl();
            this.cbe_Date = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cbe_Signature = new DevExpress.XtraEditors.ComboBoxEdit();
            this.gridControl3 = new DevExpress.XtraGrid.GridControl();
            this.advBandedGridView3 = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.gridBand2 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.Icon = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.Number = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridBand3 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.Path = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.Picture = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.Description = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridBand4 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.Blanck = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.Correction = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.DateLabel = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.Date = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.SignatureLabel = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.Signature = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.repositoryItemTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.repositoryItemComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this._pictSignature = new Reports.CustomControls.SignaturePictureEdit();
            this.signaturePlaceholder1 = new Reports.CustomControls.SignaturePlaceholder();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit0.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._pictLogo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._fixedLogo_ECheck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.t_tablePanel)).BeginInit();
            this.t_tablePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._rowPanel)).BeginInit();
            this._rowPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnc_IconID)).BeginInit();
            this.pnc_IconID.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pe_Icon.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.me_No.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnc_PictureDescription)).BeginInit();
            this.pnc_PictureDescription.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_Path.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pe_Picture.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnc_Correction)).BeginInit();
            this.pnc_Correction.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_Empty.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_Date.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_Signature.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.advBandedGridView3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._pictSignature.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.signaturePlaceholder1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // comboBoxEdit0
            // 
            this.comboBoxEdit0.EditValue = "0";
            this.comboBoxEdit0.Location = new System.Drawing.Point(148, 53);
            this.comboBoxEdit0.Name = "comboBoxEdit0";
            this.comboBoxEdit0.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEdit0.Size = new System.Drawing.Size(70, 20);
            this.comboBoxEdit0.TabIndex = 0;
            this.comboBoxEdit0.Tag = "0";
            // 
            // comboBoxEdit1
            // 
            this.comboBoxEdit1.EditValue = "1";
            this.comboBoxEdit1.Location = new System.Drawing.Point(326, 53);
            this.comboBoxEdit1.Name = "comboBoxEdit1";
            this.comboBoxEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEdit1.Size = new System.Drawing.Size(70, 20);
            this.comboBoxEdit1.TabIndex = 1;
            this.comboBoxEdit1.Tag = "1";
            // 
            // comboBoxEdit2
            // 
            this.comboBoxEdit2.EditValue = "2";
            this.comboBoxEdit2.Location = new System.Drawing.Point(474, 53);
            this.comboBoxEdit2.Name = "comboBoxEdit2";
            this.comboBoxEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEdit2.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.comboBoxEdit2.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.comboBoxEdit2.Size = new System.Drawing.Size(70, 20);
            this.comboBoxEdit2.TabIndex = 2;
            this.comboBoxEdit2.Tag = "2";
            // 
            // comboBoxEdit3
            // 
            this.comboBoxEdit3.EditValue = "3";
            this.comboBoxEdit3.Location = new System.Drawing.Point(610, 1084);
            this.comboBoxEdit3.Name = "comboBoxEdit3";
            this.comboBoxEdit3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEdit3.Properties.ReadOnly = true;
            this.comboBoxEdit3.Size = new System.Drawing.Size(132, 20);
            this.comboBoxEdit3.TabIndex = 3;
            this.comboBoxEdit3.TabStop = false;
            this.comboBoxEdit3.Tag = "3";
            // 
            // _pictLogo
            // 
            this._pictLogo.Cursor = System.Windows.Forms.Cursors.Default;
            this._pictLogo.Location = new System.Drawing.Point(587, 48);
            this._pictLogo.Name = "_pictLogo";
            this._pictLogo.Properties.AllowFocused = false;
            this._pictLogo.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._pictLogo.Properties.ShowMenu = false;
            this._pictLogo.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this._pictLogo.Size = new System.Drawing.Size(99, 65);
            this._pictLogo.TabIndex = 178;
            this._pictLogo.Tag = "73";
            // 
            // _fixedLogo_ECheck
            // 
            this._fixedLogo_ECheck.Cursor = System.Windows.Forms.Cursors.Default;
            this._fixedLogo_ECheck.EditValue = resources.GetObject("_fixedLogo_ECheck.EditValue");
            this._fixedLogo_ECheck.Location = new System.Drawing.Point(697, 48);
            this._fixedLogo_ECheck.Name = "_fixedLogo_ECheck";
            this._fixedLogo_ECheck.Properties.AllowFocused = false;
            this._fixedLogo_ECheck.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._fixedLogo_ECheck.Properties.ShowMenu = false;
            this._fixedLogo_ECheck.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this._fixedLogo_ECheck.Size = new System.Drawing.Size(51, 65);
            this._fixedLogo_ECheck.TabIndex = 177;
            this._fixedLogo_ECheck.Tag = "74";
            // 
            // t_tablePanel
            // 
            this.t_tablePanel.Controls.Add(this._rowPanel);
            this.t_tablePanel.Controls.Add(this.gridControl3);
            this.t_tablePanel.Location = new System.Drawing.Point(48, 132);
            this.t_tablePanel.Name = "t_tablePanel";
            this.t_tablePanel.Size = new System.Drawing.Size(700, 902);
            this.t_tablePanel.TabIndex = 194;
            this.t_tablePanel.Tag = "3;3;14";
            // 
            // _rowPanel
            // 
            this._rowPanel.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this._rowPanel.Appearance.Options.UseBackColor = true;
            this._rowPanel.Controls.Add(this.pnc_IconID);
            this._rowPanel.Controls.Add(this.pnc_PictureDescription);
            this._rowPanel.Controls.Add(this.pnc_Correction);
            this._rowPanel.Location = new System.Drawing.Point(0, -4);
            this._rowPanel.Name = "_rowPanel";
            this._rowPanel.Size = new System.Drawing.Size(703, 290);
            this._rowPanel.TabIndex = 0;
            this._rowPanel.Visible = false;
            // 
            // pnc_IconID
            // 
            this.pnc_IconID.Controls.Add(this.pe_Icon);
            this.pnc_IconID.Controls.Add(this.me_No);
            this.pnc_IconID.Location = new System.Drawing.Point(0, 4);
            this.pnc_IconID.Name = "pnc_IconID";
            this.pnc_IconID.Size = new System.Drawing.Size(30, 283);
            this.pnc_IconID.TabIndex = 0;
            // 
            // pe_Icon
            // 
            this.pe_Icon.Cursor = System.Windows.Forms.Cursors.Default;
            this.pe_Icon.Location = new System.Drawing.Point(2, 2);
            this.pe_Icon.Name = "pe_Icon";
            this.pe_Icon.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.pe_Icon.Size = new System.Drawing.Size(26, 26);
            this.pe_Icon.TabIndex = 0;
            this.pe_Icon.Tag = "71;0;0;;1";
            // 
            // me_No
            // 
            this.me_No.EditValue = "";
            this.me_No.Location = new System.Drawing.Point(0, 28);
            this.me_No.Name = "me_No";
            this.me_No.Size = new System.Drawing.Size(30, 252);
            this.me_No.TabIndex = 0;
            this.me_No.Tag = "72;1;0;;13";
            // 
            // pnc_PictureDescription
            // 
            this.pnc_PictureDescription.Controls.Add(this.cbe_Path);
            this.pnc_PictureDescription.Controls.Add(this.pe_Picture);
            this.pnc_PictureDescription.Controls.Add(this.re_Description);
            this.pnc_PictureDescription.Location = new System.Drawing.Point(30, 4);
            this.pnc_PictureDescription.Name = "pnc_PictureDescription";
            this.pnc_PictureDescription.Size = new System.Drawing.Size(449, 283);
            this.pnc_PictureDescription.TabIndex = 1;
            // 
            // cbe_Path
            // 
            this.cbe_Path.EditValue = "";
            this.cbe_Path.Location = new System.Drawing.Point(0, 2);
            this.cbe_Path.Name = "cbe_Path";
            this.cbe_Path.Properties.AutoHeight = false;
            this.cbe_Path.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbe_Path.Size = new System.Drawing.Size(449, 26);
            this.cbe_Path.TabIndex = 0;
            this.cbe_Path.Tag = "73;0;0;;1";
            // 
            // pe_Picture
            // 
            this.pe_Picture.Cursor = System.Windows.Forms.Cursors.Default;
            this.pe_Picture.Location = new System.Drawing.Point(0, 28);
            this.pe_Picture.Name = "pe_Picture";
            this.pe_Picture.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.pe_Picture.Size = new System.Drawing.Size(225, 252);
            this.pe_Picture.TabIndex = 1;
            this.pe_Picture.Tag = "74;1;0;;13";
            // 
            // re_Description
            // 
            this.re_Description.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
            this.re_Description.LayoutUnit = DevExpress.XtraRichEdit.DocumentLayoutUnit.Pixel;
            this.re_Description.Location = new System.Drawing.Point(224, 28);
            this.re_Description.Name = "re_Description";
            this.re_Description.Size = new System.Drawing.Size(225, 252);
            this.re_Description.TabIndex = 2;
            this.re_Description.Tag = "75;1;1;;13";
            // 
            // pnc_Correction
            // 
            this.pnc_Correction.Controls.Add(this.cbe_Empty);
            this.pnc_Correction.Controls.Add(this.re_Correction);
            this.pnc_Correction.Controls.Add(this.lbl_Date);
            this.pnc_Correction.Controls.Add(this.lbl_Signature);
            this.pnc_Correction.Controls.Add(this.cbe_Date);
            this.pnc_Correction.Controls.Add(this.cbe_Signature);
            this.pnc_Correction.Location = new System.Drawing.Point(479, 4);
            this.pnc_Correction.Name = "pnc_Correction";
            this.pnc_Correction.Size = new System.Drawing.Size(222, 283);
            this.pnc_Correction.TabIndex = 2;
            // 
            // cbe_Empty
            // 
            this.cbe_Empty.EditValue = "";
            this.cbe_Empty.Location = new System.Drawing.Point(0, 2);
            this.cbe_Empty.Name = "cbe_Empty";
            this.cbe_Empty.Properties.AutoHeight = false;
            this.cbe_Empty.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbe_Empty.Size = new System.Drawing.Size(221, 26);
            this.cbe_Empty.TabIndex = 0;
            this.cbe_Empty.Tag = "Empty;0;0;;1";
            // 
            // re_Correction
            // 
            this.re_Correction.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
            this.re_Correction.LayoutUnit = DevExpress.XtraRichEdit.DocumentLayoutUnit.Pixel;
            this.re_Correction.Location = new System.Drawing.Point(0, 28);
            this.re_Correction.Name = "re_Correction";
            this.re_Correction.Size = new System.Drawing.Size(221, 202);
            this.re_Correction.TabIndex = 1;
            this.re_Correction.Tag = "76;1;0;;11";
            // 
            // lbl_Date
            // 
            this.lbl_Date.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lbl_Date.Location = new System.Drawing.Point(6, 238);
            this.lbl_Date.Name = "lbl_Date";
            this.lbl_Date.Size = new System.Drawing.Size(76, 13);
            this.lbl_Date.TabIndex = 2;
            this.lbl_Date.Tag = "DateOfRepair;2;0;;1";
            this.lbl_Date.Text = "Date of repair";
            // 
            // lbl_Signature
            // 
            this.lbl_Signature.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lbl_Signature.Location = new System.Drawing.Point(6, 259);
            this.lbl_Signature.Name = "lbl_Signature";
            this.lbl_Signature.Size = new System.Drawing.Size(76, 13);
            this.lbl_Signature.TabIndex = 4;
            this.lbl_Signature.Tag = "Signature;3;0;;1";
            this.lbl_Signature.Text = "Signature";
            // 
            // cbe_Date
            // 
            this.cbe_Date.EditValue = "";
            this.cbe_Date.Location = new System.Drawing.Point(107, 235);
            this.cbe_Date.Name = "cbe_Date";
            this.cbe_Date.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbe_Date.Size = new System.Drawing.Size(113, 20);
            this.cbe_Date.TabIndex = 3;
            this.cbe_Date.Tag = "Date1;2;1;;1";
            // 
            // cbe_Signature
            // 
            this.cbe_Signature.EditValue = "";
            this.cbe_Signature.Location = new System.Drawing.Point(107, 259);
            this.cbe_Signature.Name = "cbe_Signature";
            this.cbe_Signature.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbe_Signature.Size = new System.Drawing.Size(113, 20);
            this.cbe_Signature.TabIndex = 5;
            this.cbe_Signature.Tag = "Signature1;3;1;;1";
            // 
            // gridControl3
            // 
            this.gridControl3.Cursor = System.Windows.Forms.Cursors.Default;
            this.gridControl3.Location = new System.Drawing.Point(141, 478);
            this.gridControl3.MainView = this.advBandedGridView3;
            this.gridControl3.Name = "gridControl3";
            this.gridControl3.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit,
            this.repositoryItemComboBox,
            this.repositoryItemCheckEdit1});
            this.gridControl3.Size = new System.Drawing.Size(372, 200);
            this.gridControl3.TabIndex = 31;
            this.gridControl3.Tag = "2";
            this.gridControl3.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.advBandedGridView3});
            // 
            // advBandedGridView3
            // 
            this.advBandedGridView3.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.gridBand2,
            this.gridBand3,
            this.gridBand4});
            this.advBandedGridView3.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
            this.Icon,
            this.Path,
            this.Number,
            this.Picture,
            this.Description,
            this.Correction,
            this.DateLabel,
            this.SignatureLabel,
            this.Date,
            this.Signature,
            this.Blanck});
            this.advBandedGridView3.GridControl = this.gridControl3;
            this.advBandedGridView3.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this.advBandedGridView3.Name = "advBandedGridView3";
            this.advBandedGridView3.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.advBandedGridView3.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.advBandedGridView3.OptionsBehavior.AllowPixelScrolling = DevExpress.Utils.DefaultBoolean.False;
            this.advBandedGridView3.OptionsCustomization.AllowColumnMoving = false;
            this.advBandedGridView3.OptionsCustomization.AllowColumnResizing = false;
            this.advBandedGridView3.OptionsCustomization.AllowFilter = false;
            this.advBandedGridView3.OptionsCustomization.AllowGroup = false;
            this.advBandedGridView3.OptionsCustomization.AllowQuickHideColumns = false;
            this.advBandedGridView3.OptionsCustomization.AllowSort = false;
            this.advBandedGridView3.OptionsView.ShowColumnHeaders = false;
            this.advBandedGridView3.OptionsView.ShowGroupPanel = false;
            this.advBandedGridView3.OptionsView.ShowIndicator = false;
            this.advBandedGridView3.RowHeight = 50;
            this.advBandedGridView3.ScrollStyle = DevExpress.XtraGrid.Views.Grid.ScrollStyleFlags.None;
            this.advBandedGridView3.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this.advBandedGridView3.CalcRowHeight += new DevExpress.XtraGrid.Views.Grid.RowHeightEventHandler(this.advBandedGridView3_CalcRowHeight);
            // 
            // gridBand2
            // 
            this.gridBand2.Caption = "gridBand2";
            this.gridBand2.Columns.Add(this.Icon);
            this.gridBand2.Columns.Add(this.Number);
            this.gridBand2.Name = "gridBand2";
            this.gridBand2.VisibleIndex = 0;
            this.gridBand2.Width = 29;
            // 
            // Icon
            // 
            this.Icon.Caption = "Icon";
            this.Icon.Name = "Icon";
            this.Icon.Visible = true;
            this.Icon.Width = 29;
            // 
            // Number
            // 
            this.Number.AppearanceCell.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Number.AppearanceCell.Options.UseFont = true;
            this.Number.Caption = "Number";
            this.Number.Name = "Number";
            this.Number.RowCount = 13;
            this.Number.RowIndex = 1;
            this.Number.Visible = true;
            this.Number.Width = 29;
            // 
            // gridBand3
            // 
            this.gridBand3.Caption = "gridBand3";
            this.gridBand3.Columns.Add(this.Path);
            this.gridBand3.Columns.Add(this.Picture);
            this.gridBand3.Columns.Add(this.Description);
            this.gridBand3.Name = "gridBand3";
            this.gridBand3.VisibleIndex = 1;
            this.gridBand3.Width = 447;
            // 
            // Path
            // 
            this.Path.Caption = "Path";
            this.Path.Name = "Path";
            this.Path.Visible = true;
            this.Path.Width = 447;
            // 
            // Picture
            // 
            this.Picture.Caption = "Picture";
            this.Picture.Name = "Picture";
            this.Picture.RowCount = 13;
            this.Picture.RowIndex = 1;
            this.Picture.Visible = true;
            this.Picture.Width = 222;
            // 
            // Description
            // 
            this.Description.Caption = "Description";
            this.Description.Name = "Description";
            this.Description.RowCount = 13;
            this.Description.RowIndex = 1;
            this.Description.Visible = true;
            this.Description.Width = 225;
            // 
            // gridBand4
            // 
            this.gridBand4.Caption = "gridBand4";
            this.gridBand4.Columns.Add(this.Blanck);
            this.gridBand4.Columns.Add(this.Correction);
            this.gridBand4.Columns.Add(this.DateLabel);
            this.gridBand4.Columns.Add(this.Date);
            this.gridBand4.Columns.Add(this.SignatureLabel);
            this.gridBand4.Columns.Add(this.Signature);
            this.gridBand4.Name = "gridBand4";
            this.gridBand4.VisibleIndex = 2;
            this.gridBand4.Width = 210;
            // 
            // Blanck
            // 
            this.Blanck.Caption = "Blanck";
            this.Blanck.Name = "Blanck";
            this.Blanck.Visible = true;
            this.Blanck.Width = 210;
            // 
            // Correction
            // 
            this.Correction.Caption = "Correction";
            this.Correction.Name = "Correction";
            this.Correction.RowCount = 11;
            this.Correction.RowIndex = 1;
            this.Correction.Visible = true;
            this.Correction.Width = 210;
            // 
            // DateLabel
            // 
            this.DateLabel.Caption = "DateLabel";
            this.DateLabel.Name = "DateLabel";
            this.DateLabel.RowIndex = 2;
            this.DateLabel.Visible = true;
            this.DateLabel.Width = 86;
            // 
            // Date
            // 
            this.Date.Caption = "Date";
            this.Date.Name = "Date";
            this.Date.RowIndex = 2;
            this.Date.Visible = true;
            this.Date.Width = 124;
            // 
            // SignatureLabel
            // 
            this.SignatureLabel.Caption = "SignatureLabel";
            this.SignatureLabel.Name = "SignatureLabel";
            this.SignatureLabel.RowIndex = 3;
            this.SignatureLabel.Visible = true;
            this.SignatureLabel.Width = 86;
            // 
            // Signature
            // 
            this.Signature.Caption = "Signature";
            this.Signature.Name = "Signature";
            this.Signature.RowIndex = 3;
            this.Signature.Visible = true;
            this.Signature.Width = 124;
            // 
            // repositoryItemTextEdit
            // 
            this.repositoryItemTextEdit.AutoHeight = false;
            this.repositoryItemTextEdit.Name = "repositoryItemTextEdit";
            // 
            // repositoryItemComboBox
            // 
            this.repositoryItemComboBox.AutoHeight = false;
            this.repositoryItemComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemComboBox.Name = "repositoryItemComboBox";
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.AutoHeight = false;
            this.repositoryItemCheckEdit1.Caption = "Check";
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // _pictSignature
            // 
            this._pictSignature.Cursor = System.Windows.Forms.Cursors.Default;
            this._pictSignature.Location = new System.Drawing.Point(546, 1024);
            this._pictSignature.Name = "_pictSignature";
            this._pictSignature.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this._pictSignature.Size = new System.Drawing.Size(250, 80);
            this._pictSignature.TabIndex = 0;
            this._pictSignature.Tag = "1001";
            // 
            // signaturePlaceholder1
            // 
            this.signaturePlaceholder1.EditValue = "<Signature Inserted>";
            this.signaturePlaceholder1.Location = new System.Drawing.Point(587, 1058);
            this.signaturePlaceholder1.Name = "signaturePlaceholder1";
            this.signaturePlaceholder1.Properties.Appearance.BackColor = System.Drawing.Color.LightYellow;
            this.signaturePlaceholder1.Properties.Appearance.Options.UseBackColor = true;
            this.signaturePlaceholder1.Size = new System.Drawing.Size(117, 20);
            this.signaturePlaceholder1.TabIndex = 195;
            this.signaturePlaceholder1.Tag = "tbSignPlaceholder";
            this.signaturePlaceholder1.Visible = false;
            // 
            // EETR_PRO_3
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.signaturePlaceholder1);
            this.Controls.Add(this._pictSignature);
            this.Controls.Add(this.t_tablePanel);
            this.Controls.Add(this._pictLogo);
            this.Controls.Add(this._fixedLogo_ECheck);
            this.Controls.Add(this.comboBoxEdit0);
            this.Controls.Add(this.comboBoxEdit1);
            this.Controls.Add(this.comboBoxEdit2);
            this.Controls.Add(this.comboBoxEdit3);
            this.Name = "EETR_PRO_3";
            this.Size = new System.Drawing.Size(796, 1127);
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit0.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._pictLogo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._fixedLogo_ECheck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.t_tablePanel)).EndInit();
            this.t_tablePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._rowPanel)).EndInit();
            this._rowPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnc_IconID)).EndInit();
            this.pnc_IconID.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pe_Icon.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.me_No.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnc_PictureDescription)).EndInit();
            this.pnc_PictureDescription.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbe_Path.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pe_Picture.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnc_Correction)).EndInit();
            this.pnc_Correction.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbe_Empty.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_Date.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_Signature.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.advBandedGridView3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._pictSignature.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.signaturePlaceholder1.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
