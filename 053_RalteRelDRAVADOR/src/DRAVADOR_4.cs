/*
 * Builds one fixed form page on an A4 portrait base, with DevExpress combo boxes, check boxes,
 * memo fields, a logo picture and a multi-line button editor. Each editor's layout and captions
 * come from embedded resources, and each gets a string Tag. The parameterless constructor builds
 * the controls and then sets the page's PDF file name and stream number. The wizard constructor
 * chains to it, then attaches the wizard object and copies its name into Text. Dispose clears the
 * background and logo images before the shared page cleanup and the base teardown.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Manager.Classes;
using Manager.DevHelper.AdvancedGUI;
using WData.Interfaces;

namespace RalteRel.DRAVADOR
{
    /// <summary>
    /// Esta clase represena una hoja generica dentro de una certificacion
    /// El parametro de inicializacion <paramref name="wizardStructureObject"/> tiene el diseno o especificacion de la pagina
    /// </summary>
    /// <param name="wizardStructureObject">IWizardObject</param>
    public class DRAVADOR_4 : PageA4Portrait
    {
        /// <summary>
        /// InitializeComponent must run before the page settings below, because they are assigned
        /// to a page whose controls already exist.
        /// </summary>
        public DRAVADOR_4()
        {
            InitializeComponent();

            // Se inicializan aqui los parametros propios de la hoja, de lo contrario se pierden en la edicion en Designer
            PdfPageFilePath = "DRAVADOR_ENG_4.pdf";
            PageStreamNumber = "4";
        }

        /// <summary>
        /// Chaining through this() guarantees the controls and PDF settings exist before
        /// WizardObject is set. A null argument throws when Name is read, after WizardObject has
        /// already been assigned.
        /// </summary>
        public DRAVADOR_4(IWizardObject wizardStructureObject)
            : this()
        {
            WizardObject = wizardStructureObject;
            // This replaces the Text that ApplyResources applied to "$this" during
            // InitializeComponent.
            Text = wizardStructureObject.Name;
        }

        #region Disponer

        protected override void Dispose(bool disposing)
        {
            // Setting BackgroundImage to null detaches the image from the page before teardown. It
            // does not dispose the image itself.
            BackgroundImage = null;

            // The null-conditional calls let Dispose run even if the logo control or its image was
            // never created. The image is disposed before its PictureEdit, so the bitmap is
            // released directly.
            _pictLogo?.Image?.Dispose();
            _pictLogo?.Dispose();

            // This runs on every Dispose call, whether disposing is true or false, and before
            // base.Dispose removes the child controls.
            Reports.ReportUtils.DisposePage(this);
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base call comes last, so the page-specific cleanup above still sees the controls
            // in place.
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Field indexes do not match the Tag strings set in InitializeComponent. For example,
        /// comboBoxEdit5 gets "232" and comboBoxEdit12 gets "4", so read tags there rather than
        /// inferring them from names.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit0;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit1;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit2;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit5;
        private DevExpress.XtraEditors.CheckEdit checkEdit6;
        private DevExpress.XtraEditors.CheckEdit checkEdit7;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit8;
        private DevExpress.XtraEditors.CheckEdit checkEdit9;
        private DevExpress.XtraEditors.CheckEdit checkEdit10;
        private DevExpress.XtraEditors.MemoEdit memoEdit11;
        private DevExpress.XtraEditors.MemoEdit memoEdit12;
        private DevExpress.XtraEditors.CheckEdit checkEdit13;
        private DevExpress.XtraEditors.CheckEdit checkEdit14;
        private DevExpress.XtraEditors.CheckEdit checkEdit15;
        private DevExpress.XtraEditors.CheckEdit checkEdit16;
        private DevExpress.XtraEditors.CheckEdit checkEdit17;
        private DevExpress.XtraEditors.CheckEdit checkEdit18;
        private DevExpress.XtraEditors.CheckEdit checkEdit19;
        private DevExpress.XtraEditors.CheckEdit checkEdit20;
        private DevExpress.XtraEditors.CheckEdit checkEdit21;
        private DevExpress.XtraEditors.CheckEdit checkEdit22;
        private DevExpress.XtraEditors.CheckEdit checkEdit23;
        private DevExpress.XtraEditors.CheckEdit checkEdit24;
        private DevExpress.XtraEditors.CheckEdit checkEdit25;
        private DevExpress.XtraEditors.CheckEdit checkEdit26;
        private DevExpress.XtraEditors.CheckEdit checkEdit27;
        private DevExpress.XtraEditors.CheckEdit checkEdit28;
        private DevExpress.XtraEditors.CheckEdit checkEdit29;
        private DevExpress.XtraEditors.CheckEdit checkEdit30;
        private DevExpress.XtraEditors.MemoEdit memoEdit31;
        private DevExpress.XtraEditors.CheckEdit checkEdit32;
        private DevExpress.XtraEditors.CheckEdit checkEdit33;
        private DevExpress.XtraEditors.CheckEdit checkEdit34;
        private DevExpress.XtraEditors.CheckEdit checkEdit35;
        private DevExpress.XtraEditors.CheckEdit checkEdit36;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit37;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit38;
        private DevExpress.XtraEditors.CheckEdit checkEdit39;
        private DevExpress.XtraEditors.CheckEdit checkEdit40;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit41;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit42;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit43;
        private DevExpress.XtraEditors.CheckEdit checkEdit44;
        private DevExpress.XtraEditors.CheckEdit checkEdit45;
        private DevExpress.XtraEditors.MemoEdit memoEdit46;
        private DevExpress.XtraEditors.MemoEdit memoEdit47;
        private DevExpress.XtraEditors.MemoEdit memoEdit48;
        private DevExpress.XtraEditors.MemoEdit memoEdit49;
        private DevExpress.XtraEditors.CheckEdit checkEdit50;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit12;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit16;
        /// <summary>
        /// The logo is the only editor Dispose handles directly. It is tagged "3", cannot take
        /// focus, has no border or menu, and squeezes its image to fit.
        /// </summary>
        private DevExpress.XtraEditors.PictureEdit _pictLogo;
        /// <summary>
        /// This editor is tagged "306". It gets one default button, LinesCount 0 and no scroll
        /// bars.
        /// </summary>
        private MultiLineButtonEdit multiLineButtonEdit1;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RalteRel.DRAVADOR.DRAVADOR_4));
			this.comboBoxEdit0 = new DevExpress.XtraEditors.ComboBoxEdit();
			this.comboBoxEdit1 = new DevExpress.XtraEditors.ComboBoxEdit();
			this.comboBoxEdit2 = new DevExpress.XtraEditors.ComboBoxEdit();
			this.comboBoxEdit5 = new DevExpress.XtraEditors.ComboBoxEdit();
			this.checkEdit6 = new DevExpress.XtraEditors.CheckEdit();
			this.checkEdit7 = new DevExpress.XtraEditors.CheckEdit();
			this.comboBoxEdit8 = new DevExpress.XtraEditors.ComboBoxEdit();
			this.checkEdit9 = new DevExpress.XtraEditors.CheckEdit();
			this.checkEdit10 = new DevExpress.XtraEditors.CheckEdit();
			this.memoEdit11 = new DevExpress.XtraEditors.MemoEdit();
			this.memoEdit12 = new DevExpress.XtraEditors.MemoEdit();
			this.checkEdit13 = new DevExpress.XtraEditors.CheckEdit();
			this.checkEdit14 = new DevExpress.XtraEditors.CheckEdit();
			this.checkEdit15 = new DevExpress.XtraEditors.CheckEdit();
			this.checkEdit16 = new DevExpress.XtraEditors.CheckEdit();
			this.checkEdit17 = new DevExpress.XtraEditors.CheckEdit();
			this.checkEdit18 = new DevExpress.XtraEditors.CheckEdit();
			this.checkEdit19 = new DevExpress.XtraEditors.CheckEdit();
			this.checkEdit20 = new DevExpress.XtraEditors.CheckEdit();
			this.checkEdit21 = new DevExpress.XtraEditors.CheckEdit();
			this.checkEdit22 = new DevExpress.XtraEditors.CheckEdit();
			this.checkEdit23 = new DevExpress.XtraEditors.CheckEdit();
			this.checkEdit24 = new DevExpress.XtraEditors.CheckEdit();
			this.checkEdit25 = new DevExpress.XtraEditors.CheckEdit();
			this.checkEdit26 = new DevExpress.XtraEditors.CheckEdit();
			this.checkEdit27 = new DevExpress.XtraEditors.CheckEdit();
			this.checkEdit28 = new DevExpress.XtraEditors.CheckEdit();
			this.checkEdit29 = new DevExpress.XtraEditors.CheckEdit();
			this.checkEdit30 = new DevExpress.XtraEditors.CheckEdit();
			this.memoEdit31 = new DevExpress.XtraEditors.MemoEdit();
			this.checkEdit32 = new DevExpress.XtraEditors.CheckEdit();
			this.checkEdit33 = new DevExpress.XtraEditors.CheckEdit();
			this.checkEdit34 = new DevExpress.XtraEditors.CheckEdit();
			this.checkEdit35 = new DevExpress.XtraEditors.CheckEdit();
			this.checkEdit36 = new DevExpress.XtraEditors.CheckEdit();
			this.comboBoxEdit37 = new DevExpress.XtraEditors.ComboBoxEdit();
			this.comboBoxEdit38 = new DevExpress.XtraEditors.ComboBoxEdit();
			this.checkEdit39 = new DevExpress.XtraEditors.CheckEdit();
			this.checkEdit40 = new DevExpress.XtraEditors.CheckEdit();
			this.comboBoxEdit41 = new DevExpress.XtraEditors.ComboBoxEdit();
			this.comboBoxEdit42 = new DevExpress.XtraEditors.ComboBoxEdit();
			this.comboBoxEdit43 = new DevExpress.XtraEditors.ComboBoxEdit();
			this.checkEdit44 = new DevExpress.XtraEditors.CheckEdit();
			this.checkEdit45 = new DevExpress.XtraEditors.CheckEdit();
			this.memoEdit46 = new DevExpress.XtraEditors.MemoEdit();
			this.memoEdit47 = new DevExpress.XtraEditors.MemoEdit();
			this.memoEdit48 = new DevExpress.XtraEditors.MemoEdit();
			this.memoEdit49 = new DevExpress.XtraEditors.MemoEdit();
			this.checkEdit50 = new DevExpress.XtraEditors.CheckEdit();
			this.comboBoxEdit12 = new DevExpress.XtraEditors.ComboBoxEdit();
			this.comboBoxEdit16 = new DevExpress.XtraEditors.ComboBoxEdit();
			this._pictLogo = new DevExpress.XtraEditors.PictureEdit();
			this.multiLineButtonEdit1 = new Manager.DevHelper.AdvancedGUI.MultiLineButtonEdit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit0.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit5.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit6.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit7.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit8.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit9.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit10.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.memoEdit11.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.memoEdit12.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit13.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit14.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit15.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit16.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit17.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit18.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit19.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit20.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit21.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit22.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit23.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit24.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit25.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit26.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit27.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit28.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit29.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit30.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.memoEdit31.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit32.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit33.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit34.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit35.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit36.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit37.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit38.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit39.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit40.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit41.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit42.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit43.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit44.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit45.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.memoEdit46.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.memoEdit47.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.memoEdit48.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.memoEdit49.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit50.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit12.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit16.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._pictLogo.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.multiLineButtonEdit1.Properties)).BeginInit();
			this.SuspendLayout();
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
			this.comboBoxEdit2.Tag = "2";
			// 
			// comboBoxEdit5
			// 
			resources.ApplyResources(this.comboBoxEdit5, "comboBoxEdit5");
			this.comboBoxEdit5.Name = "comboBoxEdit5";
			this.comboBoxEdit5.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEdit5.Properties.Buttons"))))});
			this.comboBoxEdit5.Tag = "232";
			// 
			// checkEdit6
			// 
			resources.ApplyResources(this.checkEdit6, "checkEdit6");
			this.checkEdit6.Name = "checkEdit6";
			this.checkEdit6.Properties.Appearance.Options.UseFont = true;
			this.checkEdit6.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit6.Properties.AutoHeight")));
			this.checkEdit6.Properties.Caption = resources.GetString("checkEdit6.Properties.Caption");
			this.checkEdit6.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit6.Properties.GlyphAlignment")));
			this.checkEdit6.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
			this.checkEdit6.Tag = "233";
			// 
			// checkEdit7
			// 
			resources.ApplyResources(this.checkEdit7, "checkEdit7");
			this.checkEdit7.Name = "checkEdit7";
			this.checkEdit7.Properties.Appearance.Options.UseFont = true;
			this.checkEdit7.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit7.Properties.AutoHeight")));
			this.checkEdit7.Properties.Caption = resources.GetString("checkEdit7.Properties.Caption");
			this.checkEdit7.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit7.Properties.GlyphAlignment")));
			this.checkEdit7.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
			this.checkEdit7.Tag = "234";
			// 
			// comboBoxEdit8
			// 
			resources.ApplyResources(this.comboBoxEdit8, "comboBoxEdit8");
			this.comboBoxEdit8.Name = "comboBoxEdit8";
			this.comboBoxEdit8.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEdit8.Properties.Buttons"))))});
			this.comboBoxEdit8.Tag = "235";
			// 
			// checkEdit9
			// 
			resources.ApplyResources(this.checkEdit9, "checkEdit9");
			this.checkEdit9.Name = "checkEdit9";
			this.checkEdit9.Properties.Appearance.Options.UseFont = true;
			this.checkEdit9.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit9.Properties.AutoHeight")));
			this.checkEdit9.Properties.Caption = resources.GetString("checkEdit9.Properties.Caption");
			this.checkEdit9.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit9.Properties.GlyphAlignment")));
			this.checkEdit9.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
			this.checkEdit9.Tag = "236";
			// 
			// checkEdit10
			// 
			resources.ApplyResources(this.checkEdit10, "checkEdit10");
			this.checkEdit10.Name = "checkEdit10";
			this.checkEdit10.Properties.Appearance.Options.UseFont = true;
			this.checkEdit10.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit10.Properties.AutoHeight")));
			this.checkEdit10.Properties.Caption = resources.GetString("checkEdit10.Properties.Caption");
			this.checkEdit10.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit10.Properties.GlyphAlignment")));
			this.checkEdit10.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
			this.checkEdit10.Tag = "237";
			// 
			// memoEdit11
			// 
			resources.ApplyResources(this.memoEdit11, "memoEdit11");
			this.memoEdit11.Name = "memoEdit11";
			this.memoEdit11.Properties.Appearance.BackColor = System.Drawing.Color.White;
			this.memoEdit11.Properties.Appearance.Options.UseBackColor = true;
			this.memoEdit11.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
			this.memoEdit11.Tag = "238";
			// 
			// memoEdit12
			// 
			resources.ApplyResources(this.memoEdit12, "memoEdit12");
			this.memoEdit12.Name = "memoEdit12";
			this.memoEdit12.Properties.Appearance.BackColor = System.Drawing.Color.White;
			this.memoEdit12.Properties.Appearance.Options.UseBackColor = true;
			this.memoEdit12.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
			this.memoEdit12.Tag = "239";
			// 
			// checkEdit13
			// 
			resources.ApplyResources(this.checkEdit13, "checkEdit13");
			this.checkEdit13.Name = "checkEdit13";
			this.checkEdit13.Properties.Appearance.Options.UseFont = true;
			this.checkEdit13.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit13.Properties.AutoHeight")));
			this.checkEdit13.Properties.Caption = resources.GetString("checkEdit13.Properties.Caption");
			this.checkEdit13.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit13.Properties.GlyphAlignment")));
			this.checkEdit13.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
			this.checkEdit13.Tag = "240";
			// 
			// checkEdit14
			// 
			resources.ApplyResources(this.checkEdit14, "checkEdit14");
			this.checkEdit14.Name = "checkEdit14";
			this.checkEdit14.Properties.Appearance.Options.UseFont = true;
			this.checkEdit14.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit14.Properties.AutoHeight")));
			this.checkEdit14.Properties.Caption = resources.GetString("checkEdit14.Properties.Caption");
			this.checkEdit14.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit14.Properties.GlyphAlignment")));
			this.checkEdit14.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
			this.checkEdit14.Tag = "241";
			// 
			// checkEdit15
			// 
			resources.ApplyResources(this.checkEdit15, "checkEdit15");
			this.checkEdit15.Name = "checkEdit15";
			this.checkEdit15.Properties.Appearance.Options.UseFont = true;
			this.checkEdit15.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit15.Properties.AutoHeight")));
			this.checkEdit15.Properties.Caption = resources.GetString("checkEdit15.Properties.Caption");
			this.checkEdit15.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit15.Properties.GlyphAlignment")));
			this.checkEdit15.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
			this.checkEdit15.Tag = "242";
			// 
			// checkEdit16
			// 
			resources.ApplyResources(this.checkEdit16, "checkEdit16");
			this.checkEdit16.Name = "checkEdit16";
			this.checkEdit16.Properties.Appearance.Options.UseFont = true;
			this.checkEdit16.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit16.Properties.AutoHeight")));
			this.checkEdit16.Properties.Caption = resources.GetString("checkEdit16.Properties.Caption");
			this.checkEdit16.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit16.Properties.GlyphAlignment")));
			this.checkEdit16.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
			this.checkEdit16.Tag = "243";
			// 
			// checkEdit17
			// 
			resources.ApplyResources(this.checkEdit17, "checkEdit17");
			this.checkEdit17.Name = "checkEdit17";
			this.checkEdit17.Properties.Appearance.Options.UseFont = true;
			this.checkEdit17.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit17.Properties.AutoHeight")));
			this.checkEdit17.Properties.Caption = resources.GetString("checkEdit17.Properties.Caption");
			this.checkEdit17.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit17.Properties.GlyphAlignment")));
			this.checkEdit17.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
			this.checkEdit17.Tag = "244";
			// 
			// checkEdit18
			// 
			resources.ApplyResources(this.checkEdit18, "checkEdit18");
			this.checkEdit18.Name = "checkEdit18";
			this.checkEdit18.Properties.Appearance.Options.UseFont = true;
			this.checkEdit18.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit18.Properties.AutoHeight")));
			this.checkEdit18.Properties.Caption = resources.GetString("checkEdit18.Properties.Caption");
			this.checkEdit18.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit18.Properties.GlyphAlignment")));
			this.checkEdit18.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
			this.checkEdit18.Tag = "245";
			// 
			// checkEdit19
			// 
			resources.ApplyResources(this.checkEdit19, "checkEdit19");
			this.checkEdit19.Name = "checkEdit19";
			this.checkEdit19.Properties.Appearance.Options.UseFont = true;
			this.checkEdit19.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit19.Properties.AutoHeight")));
			this.checkEdit19.Properties.Caption = resources.GetString("checkEdit19.Properties.Caption");
			this.checkEdit19.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit19.Properties.GlyphAlignment")));
			this.checkEdit19.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
			this.checkEdit19.Tag = "246";
			// 
			// checkEdit20
			// 
			resources.ApplyResources(this.checkEdit20, "checkEdit20");
			this.checkEdit20.Name = "checkEdit20";
			this.checkEdit20.Properties.Appearance.Options.UseFont = true;
			this.checkEdit20.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit20.Properties.AutoHeight")));
			this.checkEdit20.Properties.Caption = resources.GetString("checkEdit20.Properties.Caption");
			this.checkEdit20.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit20.Properties.GlyphAlignment")));
			this.checkEdit20.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
			this.checkEdit20.Tag = "247";
			// 
			// checkEdit21
			// 
			resources.ApplyResources(this.checkEdit21, "checkEdit21");
			this.checkEdit21.Name = "checkEdit21";
			this.checkEdit21.Properties.Appearance.Options.UseFont = true;
			this.checkEdit21.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit21.Properties.AutoHeight")));
			this.checkEdit21.Properties.Caption = resources.GetString("checkEdit21.Properties.Caption");
			this.checkEdit21.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit21.Properties.GlyphAlignment")));
			this.checkEdit21.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
			this.checkEdit21.Tag = "248";
			// 
			// checkEdit22
			// 
			resources.ApplyResources(this.checkEdit22, "checkEdit22");
			this.checkEdit22.Name = "checkEdit22";
			this.checkEdit22.Properties.Appearance.Options.UseFont = true;
			this.checkEdit22.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit22.Properties.AutoHeight")));
			this.checkEdit22.Properties.Caption = resources.GetString("checkEdit22.Properties.Caption");
			this.checkEdit22.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit22.Properties.GlyphAlignment")));
			this.checkEdit22.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
			this.checkEdit22.Tag = "249";
			// 
			// checkEdit23
			// 
			resources.ApplyResources(this.checkEdit23, "checkEdit23");
			this.checkEdit23.Name = "checkEdit23";
			this.checkEdit23.Properties.Appearance.Options.UseFont = true;
			this.checkEdit23.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit23.Properties.AutoHeight")));
			this.checkEdit23.Properties.Caption = resources.GetString("checkEdit23.Properties.Caption");
			this.checkEdit23.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit23.Properties.GlyphAlignment")));
			this.checkEdit23.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
			this.checkEdit23.Tag = "250";
			// 
			// checkEdit24
			// 
			resources.ApplyResources(this.checkEdit24, "checkEdit24");
			this.checkEdit24.Name = "checkEdit24";
			this.checkEdit24.Properties.Appearance.Options.UseFont = true;
			this.checkEdit24.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit24.Properties.AutoHeight")));
			this.checkEdit24.Properties.Caption = resources.GetString("checkEdit24.Properties.Caption");
			this.checkEdit24.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit24.Properties.GlyphAlignment")));
			this.checkEdit24.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
			this.checkEdit24.Tag = "251";
			// 
			// checkEdit25
			// 
			resources.ApplyResources(this.checkEdit25, "checkEdit25");
			this.checkEdit25.Name = "checkEdit25";
			this.checkEdit25.Properties.Appearance.Options.UseFont = true;
			this.checkEdit25.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit25.Properties.AutoHeight")));
			this.checkEdit25.Properties.Caption = resources.GetString("checkEdit25.Properties.Caption");
			this.checkEdit25.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit25.Properties.GlyphAlignment")));
			this.checkEdit25.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
			this.checkEdit25.Tag = "252";
			// 
			// checkEdit26
			// 
			resources.ApplyResources(this.checkEdit26, "checkEdit26");
			this.checkEdit26.Name = "checkEdit26";
			this.checkEdit26.Properties.Appearance.Options.UseFont = true;
			this.checkEdit26.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit26.Properties.AutoHeight")));
			this.checkEdit26.Properties.Caption = resources.GetString("checkEdit26.Properties.Caption");
			this.checkEdit26.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit26.Properties.GlyphAlignment")));
			this.checkEdit26.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
			this.checkEdit26.Tag = "253";
			// 
			// checkEdit27
			// 
			resources.ApplyResources(this.checkEdit27, "checkEdit27");
			this.checkEdit27.Name = "checkEdit27";
			this.checkEdit27.Properties.Appearance.Options.UseFont = true;
			this.checkEdit27.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit27.Properties.AutoHeight")));
			this.checkEdit27.Properties.Caption = resources.GetString("checkEdit27.Properties.Caption");
			this.checkEdit27.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit27.Properties.GlyphAlignment")));
			this.checkEdit27.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
			this.checkEdit27.Tag = "254";
			// 
			// checkEdit28
			// 
			resources.ApplyResources(this.checkEdit28, "checkEdit28");
			this.checkEdit28.Name = "checkEdit28";
			this.checkEdit28.Properties.Appearance.Options.UseFont = true;
			this.checkEdit28.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit28.Properties.AutoHeight")));
			this.checkEdit28.Properties.Caption = resources.GetString("checkEdit28.Properties.Caption");
			this.checkEdit28.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit28.Properties.GlyphAlignment")));
			this.checkEdit28.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
			this.checkEdit28.Tag = "255";
			// 
			// checkEdit29
			// 
			resources.ApplyResources(this.checkEdit29, "checkEdit29");
			this.checkEdit29.Name = "checkEdit29";
			this.checkEdit29.Properties.Appearance.Options.UseFont = true;
			this.checkEdit29.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit29.Properties.AutoHeight")));
			this.checkEdit29.Properties.Caption = resources.GetString("checkEdit29.Properties.Caption");
			this.checkEdit29.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit29.Properties.GlyphAlignment")));
			this.checkEdit29.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
			this.checkEdit29.Tag = "256";
			// 
			// checkEdit30
			// 
			resources.ApplyResources(this.checkEdit30, "checkEdit30");
			this.checkEdit30.Name = "checkEdit30";
			this.checkEdit30.Properties.Appearance.Options.UseFont = true;
			this.checkEdit30.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit30.Properties.AutoHeight")));
			this.checkEdit30.Properties.Caption = resources.GetString("checkEdit30.Properties.Caption");
			this.checkEdit30.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit30.Properties.GlyphAlignment")));
			this.checkEdit30.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
			this.checkEdit30.Tag = "257";
			// 
			// memoEdit31
			// 
			resources.ApplyResources(this.memoEdit31, "memoEdit31");
			this.memoEdit31.Name = "memoEdit31";
			this.memoEdit31.Properties.Appearance.BackColor = System.Drawing.Color.White;
			this.memoEdit31.Properties.Appearance.Options.UseBackColor = true;
			this.memoEdit31.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
			this.memoEdit31.Tag = "258";
			// 
			// checkEdit32
			// 
			resources.ApplyResources(this.checkEdit32, "checkEdit32");
			this.checkEdit32.Name = "checkEdit32";
			this.checkEdit32.Properties.Appearance.Options.UseFont = true;
			this.checkEdit32.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit32.Properties.AutoHeight")));
			this.checkEdit32.Properties.Caption = resources.GetString("checkEdit32.Properties.Caption");
			this.checkEdit32.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit32.Properties.GlyphAlignment")));
			this.checkEdit32.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
			this.checkEdit32.Tag = "259";
			// 
			// checkEdit33
			// 
			resources.ApplyResources(this.checkEdit33, "checkEdit33");
			this.checkEdit33.Name = "checkEdit33";
			this.checkEdit33.Properties.Appearance.Options.UseFont = true;
			this.checkEdit33.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit33.Properties.AutoHeight")));
			this.checkEdit33.Properties.Caption = resources.GetString("checkEdit33.Properties.Caption");
			this.checkEdit33.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit33.Properties.GlyphAlignment")));
			this.checkEdit33.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
			this.checkEdit33.Tag = "260";
			// 
			// checkEdit34
			// 
			resources.ApplyResources(this.checkEdit34, "checkEdit34");
			this.checkEdit34.Name = "checkEdit34";
			this.checkEdit34.Properties.Appearance.Options.UseFont = true;
			this.checkEdit34.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit34.Properties.AutoHeight")));
			this.checkEdit34.Properties.Caption = resources.GetString("checkEdit34.Properties.Caption");
			this.checkEdit34.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit34.Properties.GlyphAlignment")));
			this.checkEdit34.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
			this.checkEdit34.Tag = "261";
			// 
			// checkEdit35
			// 
			resources.ApplyResources(this.checkEdit35, "checkEdit35");
			this.checkEdit35.Name = "checkEdit35";
			this.checkEdit35.Properties.Appearance.Options.UseFont = true;
			this.checkEdit35.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit35.Properties.AutoHeight")));
			this.checkEdit35.Properties.Caption = resources.GetString("checkEdit35.Properties.Caption");
			this.checkEdit35.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit35.Properties.GlyphAlignment")));
			this.checkEdit35.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
			this.checkEdit35.Tag = "262";
			// 
			// checkEdit36
			// 
			resources.ApplyResources(this.checkEdit36, "checkEdit36");
			this.checkEdit36.Name = "checkEdit36";
			this.checkEdit36.Properties.Appearance.Options.UseFont = true;
			this.checkEdit36.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit36.Properties.AutoHeight")));
			this.checkEdit36.Properties.Caption = resources.GetString("checkEdit36.Properties.Caption");
			this.checkEdit36.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit36.Properties.GlyphAlignment")));
			this.checkEdit36.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
			this.checkEdit36.Tag = "263";
			// 
			// comboBoxEdit37
			// 
			resources.ApplyResources(this.comboBoxEdit37, "comboBoxEdit37");
			this.comboBoxEdit37.Name = "comboBoxEdit37";
			this.comboBoxEdit37.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEdit37.Properties.Buttons"))))});
			this.comboBoxEdit37.Tag = "264";
			// 
			// comboBoxEdit38
			// 
			resources.ApplyResources(this.comboBoxEdit38, "comboBoxEdit38");
			this.comboBoxEdit38.Name = "comboBoxEdit38";
			this.comboBoxEdit38.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEdit38.Properties.Buttons"))))});
			this.comboBoxEdit38.Tag = "265";
			// 
			// checkEdit39
			// 
			resources.ApplyResources(this.checkEdit39, "checkEdit39");
			this.checkEdit39.Name = "checkEdit39";
			this.checkEdit39.Properties.Appearance.Options.UseFont = true;
			this.checkEdit39.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit39.Properties.AutoHeight")));
			this.checkEdit39.Properties.Caption = resources.GetString("checkEdit39.Properties.Caption");
			this.checkEdit39.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit39.Properties.GlyphAlignment")));
			this.checkEdit39.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
			this.checkEdit39.Tag = "266";
			// 
			// checkEdit40
			// 
			resources.ApplyResources(this.checkEdit40, "checkEdit40");
			this.checkEdit40.Name = "checkEdit40";
			this.checkEdit40.Properties.Appearance.Options.UseFont = true;
			this.checkEdit40.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit40.Properties.AutoHeight")));
			this.checkEdit40.Properties.Caption = resources.GetString("checkEdit40.Properties.Caption");
			this.checkEdit40.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit40.Properties.GlyphAlignment")));
			this.checkEdit40.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
			this.checkEdit40.Tag = "267";
			// 
			// comboBoxEdit41
			// 
			resources.ApplyResources(this.comboBoxEdit41, "comboBoxEdit41");
			this.comboBoxEdit41.Name = "comboBoxEdit41";
			this.comboBoxEdit41.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEdit41.Properties.Buttons"))))});
			this.comboBoxEdit41.Tag = "268";
			// 
			// comboBoxEdit42
			// 
			resources.ApplyResources(this.comboBoxEdit42, "comboBoxEdit42");
			this.comboBoxEdit42.Name = "comboBoxEdit42";
			this.comboBoxEdit42.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEdit42.Properties.Buttons"))))});
			this.comboBoxEdit42.Tag = "269";
			// 
			// comboBoxEdit43
			// 
			resources.ApplyResources(this.comboBoxEdit43, "comboBoxEdit43");
			this.comboBoxEdit43.Name = "comboBoxEdit43";
			this.comboBoxEdit43.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEdit43.Properties.Buttons"))))});
			this.comboBoxEdit43.Tag = "270";
			// 
			// checkEdit44
			// 
			resources.ApplyResources(this.checkEdit44, "checkEdit44");
			this.checkEdit44.Name = "checkEdit44";
			this.checkEdit44.Properties.Appearance.Options.UseFont = true;
			this.checkEdit44.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit44.Properties.AutoHeight")));
			this.checkEdit44.Properties.Caption = resources.GetString("checkEdit44.Properties.Caption");
			this.checkEdit44.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit44.Properties.GlyphAlignment")));
			this.checkEdit44.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
			this.checkEdit44.Tag = "271";
			// 
			// checkEdit45
			// 
			resources.ApplyResources(this.checkEdit45, "checkEdit45");
			this.checkEdit45.Name = "checkEdit45";
			this.checkEdit45.Properties.Appearance.Options.UseFont = true;
			this.checkEdit45.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit45.Properties.AutoHeight")));
			this.checkEdit45.Properties.Caption = resources.GetString("checkEdit45.Properties.Caption");
			this.checkEdit45.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit45.Properties.GlyphAlignment")));
			this.checkEdit45.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
			this.checkEdit45.Tag = "272";
			// 
			// memoEdit46
			// 
			resources.ApplyResources(this.memoEdit46, "memoEdit46");
			this.memoEdit46.Name = "memoEdit46";
			this.memoEdit46.Properties.Appearance.BackColor = System.Drawing.Color.White;
			this.memoEdit46.Properties.Appearance.Options.UseBackColor = true;
			this.memoEdit46.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
			this.memoEdit46.Tag = "273";
			// 
			// memoEdit47
			// 
			resources.ApplyResources(this.memoEdit47, "memoEdit47");
			this.memoEdit47.Name = "memoEdit47";
			this.memoEdit47.Properties.Appearance.BackColor = System.Drawing.Color.White;
			this.memoEdit47.Properties.Appearance.Options.UseBackColor = true;
			this.memoEdit47.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
			this.memoEdit47.Tag = "274";
			// 
			// memoEdit48
			// 
			resources.ApplyResources(this.memoEdit48, "memoEdit48");
			this.memoEdit48.Name = "memoEdit48";
			this.memoEdit48.Properties.Appearance.BackColor = System.Drawing.Color.White;
			this.memoEdit48.Properties.Appearance.Options.UseBackColor = true;
			this.memoEdit48.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
			this.memoEdit48.Tag = "275";
			// 
			// memoEdit49
			// 
			resources.ApplyResources(this.memoEdit49, "memoEdit49");
			this.memoEdit49.Name = "memoEdit49";
			this.memoEdit49.Properties.Appearance.BackColor = System.Drawing.Color.White;
			this.memoEdit49.Properties.Appearance.Options.UseBackColor = true;
			this.memoEdit49.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
			this.memoEdit49.Tag = "276";
			// 
			// checkEdit50
			// 
			resources.ApplyResources(this.checkEdit50, "checkEdit50");
			this.checkEdit50.Name = "checkEdit50";
			this.checkEdit50.Properties.Appearance.Options.UseFont = true;
			this.checkEdit50.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit50.Properties.AutoHeight")));
			this.checkEdit50.Properties.Caption = resources.GetString("checkEdit50.Properties.Caption");
			this.checkEdit50.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit50.Properties.GlyphAlignment")));
			this.checkEdit50.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
			this.checkEdit50.Tag = "277";
			// 
			// comboBoxEdit12
			// 
			resources.ApplyResources(this.comboBoxEdit12, "comboBoxEdit12");
			this.comboBoxEdit12.Name = "comboBoxEdit12";
			this.comboBoxEdit12.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEdit12.Properties.Buttons"))))});
			this.comboBoxEdit12.Tag = "4";
			// 
			// comboBoxEdit16
			// 
			resources.ApplyResources(this.comboBoxEdit16, "comboBoxEdit16");
			this.comboBoxEdit16.Name = "comboBoxEdit16";
			this.comboBoxEdit16.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("comboBoxEdit16.Properties.Appearance.Font")));
			this.comboBoxEdit16.Properties.Appearance.Options.UseFont = true;
			this.comboBoxEdit16.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEdit16.Properties.Buttons"))))});
			this.comboBoxEdit16.Tag = "305";
			// 
			// _pictLogo
			// 
			resources.ApplyResources(this._pictLogo, "_pictLogo");
			this._pictLogo.Name = "_pictLogo";
			this._pictLogo.Properties.AllowFocused = false;
			this._pictLogo.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._pictLogo.Properties.ShowMenu = false;
			this._pictLogo.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
			this._pictLogo.Tag = "3";
			// 
			// multiLineButtonEdit1
			// 
			resources.ApplyResources(this.multiLineButtonEdit1, "multiLineButtonEdit1");
			this.multiLineButtonEdit1.Name = "multiLineButtonEdit1";
			this.multiLineButtonEdit1.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("multiLineButtonEdit1.Properties.Appearance.Font")));
			this.multiLineButtonEdit1.Properties.Appearance.Options.UseFont = true;
			this.multiLineButtonEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.multiLineButtonEdit1.Properties.LinesCount = 0;
			this.multiLineButtonEdit1.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
			this.multiLineButtonEdit1.Tag = "306";
			// 
			// DRAVADOR_4
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.multiLineButtonEdit1);
			this.Controls.Add(this._pictLogo);
			this.Controls.Add(this.comboBoxEdit16);
			this.Controls.Add(this.comboBoxEdit12);
			this.Controls.Add(this.comboBoxEdit0);
			this.Controls.Add(this.comboBoxEdit1);
			this.Controls.Add(this.comboBoxEdit2);
			this.Controls.Add(this.comboBoxEdit5);
			this.Controls.Add(this.checkEdit6);
			this.Controls.Add(this.checkEdit7);
			this.Controls.Add(this.comboBoxEdit8);
			this.Controls.Add(this.checkEdit9);
			this.Controls.Add(this.checkEdit10);
			this.Controls.Add(this.memoEdit11);
			this.Controls.Add(this.memoEdit12);
			this.Controls.Add(this.checkEdit13);
			this.Controls.Add(this.checkEdit14);
			this.Controls.Add(this.checkEdit15);
			this.Controls.Add(this.checkEdit16);
			this.Controls.Add(this.checkEdit17);
			this.Controls.Add(this.checkEdit18);
			this.Controls.Add(this.checkEdit19);
			this.Controls.Add(this.checkEdit20);
			this.Controls.Add(this.checkEdit21);
			this.Controls.Add(this.checkEdit22);
			this.Controls.Add(this.checkEdit23);
			this.Controls.Add(this.checkEdit24);
			this.Controls.Add(this.checkEdit25);
			this.Controls.Add(this.checkEdit26);
			this.Controls.Add(this.checkEdit27);
			this.Controls.Add(this.checkEdit28);
			this.Controls.Add(this.checkEdit29);
			this.Controls.Add(this.checkEdit30);
			this.Controls.Add(this.memoEdit31);
			this.Controls.Add(this.checkEdit32);
			this.Controls.Add(this.checkEdit33);
			this.Controls.Add(this.checkEdit34);
			this.Controls.Add(this.checkEdit35);
			this.Controls.Add(this.checkEdit36);
			this.Controls.Add(this.comboBoxEdit37);
			this.Controls.Add(this.comboBoxEdit38);
			this.Controls.Add(this.checkEdit39);
			this.Controls.Add(this.checkEdit40);
			this.Controls.Add(this.comboBoxEdit41);
			this.Controls.Add(this.comboBoxEdit42);
			this.Controls.Add(this.comboBoxEdit43);
			this.Controls.Add(this.checkEdit44);
			this.Controls.Add(this.checkEdit45);
			this.Controls.Add(this.memoEdit46);
			this.Controls.Add(this.memoEdit47);
			this.Controls.Add(this.memoEdit48);
			this.Controls.Add(this.memoEdit49);
			this.Controls.Add(this.checkEdit50);
			this.DoubleBuffered = true;
			this.Name = "DRAVADOR_4";
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit0.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit5.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit6.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit7.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit8.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit9.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit10.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.memoEdit11.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.memoEdit12.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit13.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit14.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit15.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit16.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit17.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit18.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit19.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit20.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit21.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit22.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit23.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit24.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit25.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit26.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit27.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit28.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit29.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit30.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.memoEdit31.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit32.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit33.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit34.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit35.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit36.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit37.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit38.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit39.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit40.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit41.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit42.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit43.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit44.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit45.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.memoEdit46.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.memoEdit47.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.memoEdit48.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.memoEdit49.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit50.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit12.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit16.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._pictLogo.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.multiLineButtonEdit1.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}

}
