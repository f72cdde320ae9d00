/*
 * Builds a form page derived from PageA4Portrait that holds DevExpress combo boxes, date editors,
 * check boxes, a memo, a logo picture and one multi-line button editor, with each editor's
 * placement and caption read from the class's resource file. The parameterless constructor creates
 * every control first and then sets the PDF file name and the stream number "2". The wizard
 * overload chains to it, then stores the wizard object and uses its name as the display text.
 * Every editor carries a numeric string in Tag, and disposal releases the logo image before
 * passing the page to the shared report utility.
 */
namespace RalteRel.DRAVADOR
{
    using Manager.Database;
    using Manager.Database.AffiliationFromFile;
    using Manager.DevHelper;
    using Manager.DevHelper.AdvancedGUI;
    using Manager.DevHelper.Interposition;
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Menu;
    using DevExpress.XtraEditors.Repository;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using WData;
    using WData.Interfaces;
    using Utils = Reports.ReportUtils;

    public class DRAVADOR_2 : PageA4Portrait
    {
        #region Fields

        DropDownButton activeDropDownButton;
        ComboBoxEdit activeComboBoxEdit;
        private System.ComponentModel.IContainer components;
        private ComboBoxEdit comboBoxEdit0;
        private ComboBoxEdit comboBoxEdit1;
        private ComboBoxEdit comboBoxEdit2;
        /// <summary>
        /// From here through checkEdit91, each Tag equals the number in the field name plus 68, so
        /// comboBoxEdit5 gets "73", memoEdit17 gets "85" and checkEdit91 gets "159".
        /// </summary>
        private ComboBoxEdit comboBoxEdit5;
        private ComboBoxEdit comboBoxEdit6;
        private ComboBoxEdit comboBoxEdit7;
        private ComboBoxEdit comboBoxEdit8;
        private ComboBoxEdit comboBoxEdit9;
        private ComboBoxEdit comboBoxEdit10;
        private ComboBoxEdit comboBoxEdit11;
        private ComboBoxEdit comboBoxEdit12;
        /// <summary>
        /// Both date editors get a default extra button on their calendar time properties, in
        /// addition to the drop-down button read from resources.
        /// </summary>
        private DateEdit dateEdit13;
        private ComboBoxEdit comboBoxEdit14;
        private ComboBoxEdit comboBoxEdit15;
        private ComboBoxEdit comboBoxEdit16;
        /// <summary>
        /// Drawn on a white background with scroll bars turned off.
        /// </summary>
        private MemoEdit memoEdit17;
        private ComboBoxEdit comboBoxEdit18;
        /// <summary>
        /// Every check box sets NullStyle to Unchecked, so a null value draws as an empty box
        /// instead of the indeterminate state. Auto height, caption and glyph alignment come from
        /// resources.
        /// </summary>
        private CheckEdit checkEdit19;
        private ComboBoxEdit comboBoxEdit20;
        private CheckEdit checkEdit21;
        private ComboBoxEdit comboBoxEdit22;
        private CheckEdit checkEdit23;
        private ComboBoxEdit comboBoxEdit24;
        private CheckEdit checkEdit25;
        private ComboBoxEdit comboBoxEdit26;
        private CheckEdit checkEdit27;
        private ComboBoxEdit comboBoxEdit28;
        private CheckEdit checkEdit29;
        private ComboBoxEdit comboBoxEdit30;
        private CheckEdit checkEdit31;
        private CheckEdit checkEdit32;
        private CheckEdit checkEdit33;
        private CheckEdit checkEdit34;
        private CheckEdit checkEdit35;
        private ComboBoxEdit comboBoxEdit36;
        private ComboBoxEdit comboBoxEdit37;
        private DateEdit dateEdit38;
        private CheckEdit checkEdit39;
        private CheckEdit checkEdit40;
        private CheckEdit checkEdit41;
        private CheckEdit checkEdit42;
        private CheckEdit checkEdit43;
        private CheckEdit checkEdit44;
        private CheckEdit checkEdit45;
        private CheckEdit checkEdit46;
        private CheckEdit checkEdit47;
        private CheckEdit checkEdit48;
        private CheckEdit checkEdit49;
        private CheckEdit checkEdit50;
        private CheckEdit checkEdit51;
        private CheckEdit checkEdit52;
        private CheckEdit checkEdit53;
        private CheckEdit checkEdit54;
        private CheckEdit checkEdit55;
        private CheckEdit checkEdit56;
        private CheckEdit checkEdit57;
        private CheckEdit checkEdit58;
        private CheckEdit checkEdit59;
        private CheckEdit checkEdit60;
        private CheckEdit checkEdit61;
        private CheckEdit checkEdit62;
        private CheckEdit checkEdit63;
        private CheckEdit checkEdit64;
        private CheckEdit checkEdit65;
        private CheckEdit checkEdit66;
        private CheckEdit checkEdit67;
        private CheckEdit checkEdit68;
        private CheckEdit checkEdit69;
        private CheckEdit checkEdit70;
        private CheckEdit checkEdit71;
        private ComboBoxEdit comboBoxEdit72;
        private CheckEdit checkEdit73;
        private CheckEdit checkEdit74;
        private CheckEdit checkEdit75;
        private CheckEdit checkEdit76;
        private CheckEdit checkEdit77;
        private CheckEdit checkEdit78;
        private CheckEdit checkEdit79;
        private CheckEdit checkEdit80;
        private CheckEdit checkEdit81;
        private CheckEdit checkEdit82;
        private CheckEdit checkEdit83;
        private CheckEdit checkEdit84;
        private CheckEdit checkEdit85;
        private CheckEdit checkEdit86;
        private CheckEdit checkEdit87;
        private ComboBoxEdit comboBoxEdit88;
        private CheckEdit checkEdit89;
        private ComboBoxEdit comboBoxEdit90;
        private CheckEdit checkEdit91;
        /// <summary>
        /// Tagged "4" even though it is declared after the others. It is added to Controls right
        /// after the multi-line editor and the logo, ahead of comboBoxEdit0.
        /// </summary>
        private ComboBoxEdit comboBoxEdit3;
        /// <summary>
        /// Shown without border, menu or focus and squeezed to fit, with the tag "3". Dispose frees
        /// its image explicitly.
        /// </summary>
        private PictureEdit _pictLogo;
        /// <summary>
        /// Tagged "306", with a lines count of zero, no scroll bars and its font read from
        /// resources.
        /// </summary>
        private MultiLineButtonEdit multiLineButtonEdit1;
        /// <summary>
        ///     Collection of organizations
        /// </summary>
        private AffiliationObjectTypedList coll = AffiliationObjectCollection.AffObjectColl;
        /// <summary>
        /// Starts as an empty array rather than null.
        /// </summary>
        private string[] fields = new string[0];

        #endregion

        #region DRAVADOR2

        /// <summary>
        /// Constructor
        /// </summary>
        public DRAVADOR_2()
        {
            // This call must come first because it creates every editor that the rest of the page
            // and Dispose refer to. The wizard constructor reaches it through this().
            InitializeComponent();

            // Filename of the page
            PdfPageFilePath = "DRAVADOR_ENG_2.pdf";

            // Command that needs to be passed to the SS system
            PageStreamNumber = "2";
        }


        /// <summary>
        /// Constructor with wizard object
        /// </summary>
        /// <param name="wizardStructureObject"></param>
        public DRAVADOR_2(IWizardObject wizardStructureObject) : this()
        {
            // Save structure for the later use
            WizardObject = wizardStructureObject;

            // Set display text, so we have a head start on initializing
            Text = wizardStructureObject.Name;
        }

        #region Function DISPOSE

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Drops the background image reference before the controls are released.
            this.BackgroundImage = null;

            // This block runs whatever the disposing flag is. The null checks let Dispose continue
            // when the logo or its image was never set, and the image is freed before the control
            // that holds it.
            if (_pictLogo != null)
            {
                if (_pictLogo.Image != null)
                    _pictLogo.Image.Dispose();
                _pictLogo.Dispose();
            }

            // Passes the page to the shared report helper, also regardless of the disposing flag.
            Utils.DisposePage(this);

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Base cleanup comes last, after the page's own resources are released.
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DRAVADOR_2));
            this.comboBoxEdit0 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboBoxEdit1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboBoxEdit2 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboBoxEdit5 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboBoxEdit6 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboBoxEdit7 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboBoxEdit8 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboBoxEdit9 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboBoxEdit10 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboBoxEdit11 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboBoxEdit12 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.dateEdit13 = new DevExpress.XtraEditors.DateEdit();
            this.comboBoxEdit14 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboBoxEdit15 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboBoxEdit16 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.memoEdit17 = new DevExpress.XtraEditors.MemoEdit();
            this.comboBoxEdit18 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.checkEdit19 = new DevExpress.XtraEditors.CheckEdit();
            this.comboBoxEdit20 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.checkEdit21 = new DevExpress.XtraEditors.CheckEdit();
            this.comboBoxEdit22 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.checkEdit23 = new DevExpress.XtraEditors.CheckEdit();
            this.comboBoxEdit24 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.checkEdit25 = new DevExpress.XtraEditors.CheckEdit();
            this.comboBoxEdit26 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.checkEdit27 = new DevExpress.XtraEditors.CheckEdit();
            this.comboBoxEdit28 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.checkEdit29 = new DevExpress.XtraEditors.CheckEdit();
            this.comboBoxEdit30 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.checkEdit31 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit32 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit33 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit34 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit35 = new DevExpress.XtraEditors.CheckEdit();
            this.comboBoxEdit36 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboBoxEdit37 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.dateEdit38 = new DevExpress.XtraEditors.DateEdit();
            this.checkEdit39 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit40 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit41 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit42 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit43 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit44 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit45 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit46 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit47 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit48 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit49 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit50 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit51 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit52 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit53 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit54 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit55 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit56 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit57 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit58 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit59 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit60 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit61 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit62 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit63 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit64 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit65 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit66 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit67 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit68 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit69 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit70 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit71 = new DevExpress.XtraEditors.CheckEdit();
            this.comboBoxEdit72 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.checkEdit73 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit74 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit75 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit76 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit77 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit78 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit79 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit80 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit81 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit82 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit83 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit84 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit85 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit86 = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit87 = new DevExpress.XtraEditors.CheckEdit();
            this.comboBoxEdit88 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.checkEdit89 = new DevExpress.XtraEditors.CheckEdit();
            this.comboBoxEdit90 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.checkEdit91 = new DevExpress.XtraEditors.CheckEdit();
            this.comboBoxEdit3 = new DevExpress.XtraEditors.ComboBoxEdit();
            this._pictLogo = new DevExpress.XtraEditors.PictureEdit();
            this.multiLineButtonEdit1 = new Manager.DevHelper.AdvancedGUI.MultiLineButtonEdit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit0.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit6.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit7.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit8.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit9.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit10.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit11.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit12.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit13.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit13.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit14.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit15.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit16.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit17.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit18.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit19.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit20.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit21.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit22.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit23.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit24.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit25.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit26.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit27.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit28.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit29.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit30.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit31.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit32.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit33.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit34.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit35.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit36.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit37.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit38.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit38.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit39.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit40.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit41.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit42.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit43.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit44.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit45.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit46.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit47.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit48.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit49.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit50.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit51.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit52.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit53.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit54.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit55.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit56.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit57.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit58.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit59.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit60.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit61.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit62.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit63.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit64.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit65.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit66.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit67.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit68.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit69.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit70.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit71.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit72.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit73.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit74.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit75.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit76.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit77.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit78.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit79.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit80.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit81.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit82.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit83.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit84.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit85.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit86.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit87.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit88.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit89.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit90.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit91.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit3.Properties)).BeginInit();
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
            this.comboBoxEdit5.Tag = "73";
            // 
            // comboBoxEdit6
            // 
            resources.ApplyResources(this.comboBoxEdit6, "comboBoxEdit6");
            this.comboBoxEdit6.Name = "comboBoxEdit6";
            this.comboBoxEdit6.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEdit6.Properties.Buttons"))))});
            this.comboBoxEdit6.Tag = "74";
            // 
            // comboBoxEdit7
            // 
            resources.ApplyResources(this.comboBoxEdit7, "comboBoxEdit7");
            this.comboBoxEdit7.Name = "comboBoxEdit7";
            this.comboBoxEdit7.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEdit7.Properties.Buttons"))))});
            this.comboBoxEdit7.Tag = "75";
            // 
            // comboBoxEdit8
            // 
            resources.ApplyResources(this.comboBoxEdit8, "comboBoxEdit8");
            this.comboBoxEdit8.Name = "comboBoxEdit8";
            this.comboBoxEdit8.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEdit8.Properties.Buttons"))))});
            this.comboBoxEdit8.Tag = "76";
            // 
            // comboBoxEdit9
            // 
            resources.ApplyResources(this.comboBoxEdit9, "comboBoxEdit9");
            this.comboBoxEdit9.Name = "comboBoxEdit9";
            this.comboBoxEdit9.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEdit9.Properties.Buttons"))))});
            this.comboBoxEdit9.Tag = "77";
            // 
            // comboBoxEdit10
            // 
            resources.ApplyResources(this.comboBoxEdit10, "comboBoxEdit10");
            this.comboBoxEdit10.Name = "comboBoxEdit10";
            this.comboBoxEdit10.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEdit10.Properties.Buttons"))))});
            this.comboBoxEdit10.Tag = "78";
            // 
            // comboBoxEdit11
            // 
            resources.ApplyResources(this.comboBoxEdit11, "comboBoxEdit11");
            this.comboBoxEdit11.Name = "comboBoxEdit11";
            this.comboBoxEdit11.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEdit11.Properties.Buttons"))))});
            this.comboBoxEdit11.Tag = "79";
            // 
            // comboBoxEdit12
            // 
            resources.ApplyResources(this.comboBoxEdit12, "comboBoxEdit12");
            this.comboBoxEdit12.Name = "comboBoxEdit12";
            this.comboBoxEdit12.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEdit12.Properties.Buttons"))))});
            this.comboBoxEdit12.Tag = "80";
            // 
            // dateEdit13
            // 
            resources.ApplyResources(this.dateEdit13, "dateEdit13");
            this.dateEdit13.Name = "dateEdit13";
            this.dateEdit13.Properties.Appearance.Options.UseFont = true;
            this.dateEdit13.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("dateEdit13.Properties.Buttons"))))});
            this.dateEdit13.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateEdit13.Tag = "81";
            // 
            // comboBoxEdit14
            // 
            resources.ApplyResources(this.comboBoxEdit14, "comboBoxEdit14");
            this.comboBoxEdit14.Name = "comboBoxEdit14";
            this.comboBoxEdit14.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEdit14.Properties.Buttons"))))});
            this.comboBoxEdit14.Tag = "82";
            // 
            // comboBoxEdit15
            // 
            resources.ApplyResources(this.comboBoxEdit15, "comboBoxEdit15");
            this.comboBoxEdit15.Name = "comboBoxEdit15";
            this.comboBoxEdit15.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEdit15.Properties.Buttons"))))});
            this.comboBoxEdit15.Tag = "83";
            // 
            // comboBoxEdit16
            // 
            resources.ApplyResources(this.comboBoxEdit16, "comboBoxEdit16");
            this.comboBoxEdit16.Name = "comboBoxEdit16";
            this.comboBoxEdit16.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEdit16.Properties.Buttons"))))});
            this.comboBoxEdit16.Tag = "84";
            // 
            // memoEdit17
            // 
            resources.ApplyResources(this.memoEdit17, "memoEdit17");
            this.memoEdit17.Name = "memoEdit17";
            this.memoEdit17.Properties.Appearance.BackColor = System.Drawing.Color.White;
            this.memoEdit17.Properties.Appearance.Options.UseBackColor = true;
            this.memoEdit17.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.memoEdit17.Tag = "85";
            // 
            // comboBoxEdit18
            // 
            resources.ApplyResources(this.comboBoxEdit18, "comboBoxEdit18");
            this.comboBoxEdit18.Name = "comboBoxEdit18";
            this.comboBoxEdit18.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEdit18.Properties.Buttons"))))});
            this.comboBoxEdit18.Tag = "86";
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
            this.checkEdit19.Tag = "87";
            // 
            // comboBoxEdit20
            // 
            resources.ApplyResources(this.comboBoxEdit20, "comboBoxEdit20");
            this.comboBoxEdit20.Name = "comboBoxEdit20";
            this.comboBoxEdit20.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEdit20.Properties.Buttons"))))});
            this.comboBoxEdit20.Tag = "88";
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
            this.checkEdit21.Tag = "89";
            // 
            // comboBoxEdit22
            // 
            resources.ApplyResources(this.comboBoxEdit22, "comboBoxEdit22");
            this.comboBoxEdit22.Name = "comboBoxEdit22";
            this.comboBoxEdit22.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEdit22.Properties.Buttons"))))});
            this.comboBoxEdit22.Tag = "90";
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
            this.checkEdit23.Tag = "91";
            // 
            // comboBoxEdit24
            // 
            resources.ApplyResources(this.comboBoxEdit24, "comboBoxEdit24");
            this.comboBoxEdit24.Name = "comboBoxEdit24";
            this.comboBoxEdit24.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEdit24.Properties.Buttons"))))});
            this.comboBoxEdit24.Tag = "92";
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
            this.checkEdit25.Tag = "93";
            // 
            // comboBoxEdit26
            // 
            resources.ApplyResources(this.comboBoxEdit26, "comboBoxEdit26");
            this.comboBoxEdit26.Name = "comboBoxEdit26";
            this.comboBoxEdit26.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEdit26.Properties.Buttons"))))});
            this.comboBoxEdit26.Tag = "94";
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
            this.checkEdit27.Tag = "95";
            // 
            // comboBoxEdit28
            // 
            resources.ApplyResources(this.comboBoxEdit28, "comboBoxEdit28");
            this.comboBoxEdit28.Name = "comboBoxEdit28";
            this.comboBoxEdit28.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEdit28.Properties.Buttons"))))});
            this.comboBoxEdit28.Tag = "96";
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
            this.checkEdit29.Tag = "97";
            // 
            // comboBoxEdit30
            // 
            resources.ApplyResources(this.comboBoxEdit30, "comboBoxEdit30");
            this.comboBoxEdit30.Name = "comboBoxEdit30";
            this.comboBoxEdit30.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEdit30.Properties.Buttons"))))});
            this.comboBoxEdit30.Tag = "98";
            // 
            // checkEdit31
            // 
            resources.ApplyResources(this.checkEdit31, "checkEdit31");
            this.checkEdit31.Name = "checkEdit31";
            this.checkEdit31.Properties.Appearance.Options.UseFont = true;
            this.checkEdit31.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit31.Properties.AutoHeight")));
            this.checkEdit31.Properties.Caption = resources.GetString("checkEdit31.Properties.Caption");
            this.checkEdit31.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit31.Properties.GlyphAlignment")));
            this.checkEdit31.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.checkEdit31.Tag = "99";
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
            this.checkEdit32.Tag = "100";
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
            this.checkEdit33.Tag = "101";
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
            this.checkEdit34.Tag = "102";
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
            this.checkEdit35.Tag = "103";
            // 
            // comboBoxEdit36
            // 
            resources.ApplyResources(this.comboBoxEdit36, "comboBoxEdit36");
            this.comboBoxEdit36.Name = "comboBoxEdit36";
            this.comboBoxEdit36.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEdit36.Properties.Buttons"))))});
            this.comboBoxEdit36.Tag = "104";
            // 
            // comboBoxEdit37
            // 
            resources.ApplyResources(this.comboBoxEdit37, "comboBoxEdit37");
            this.comboBoxEdit37.Name = "comboBoxEdit37";
            this.comboBoxEdit37.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEdit37.Properties.Buttons"))))});
            this.comboBoxEdit37.Tag = "105";
            // 
            // dateEdit38
            // 
            resources.ApplyResources(this.dateEdit38, "dateEdit38");
            this.dateEdit38.Name = "dateEdit38";
            this.dateEdit38.Properties.Appearance.Options.UseFont = true;
            this.dateEdit38.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("dateEdit38.Properties.Buttons"))))});
            this.dateEdit38.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateEdit38.Tag = "106";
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
            this.checkEdit39.Tag = "107";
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
            this.checkEdit40.Tag = "108";
            // 
            // checkEdit41
            // 
            resources.ApplyResources(this.checkEdit41, "checkEdit41");
            this.checkEdit41.Name = "checkEdit41";
            this.checkEdit41.Properties.Appearance.Options.UseFont = true;
            this.checkEdit41.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit41.Properties.AutoHeight")));
            this.checkEdit41.Properties.Caption = resources.GetString("checkEdit41.Properties.Caption");
            this.checkEdit41.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit41.Properties.GlyphAlignment")));
            this.checkEdit41.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.checkEdit41.Tag = "109";
            // 
            // checkEdit42
            // 
            resources.ApplyResources(this.checkEdit42, "checkEdit42");
            this.checkEdit42.Name = "checkEdit42";
            this.checkEdit42.Properties.Appearance.Options.UseFont = true;
            this.checkEdit42.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit42.Properties.AutoHeight")));
            this.checkEdit42.Properties.Caption = resources.GetString("checkEdit42.Properties.Caption");
            this.checkEdit42.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit42.Properties.GlyphAlignment")));
            this.checkEdit42.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.checkEdit42.Tag = "110";
            // 
            // checkEdit43
            // 
            resources.ApplyResources(this.checkEdit43, "checkEdit43");
            this.checkEdit43.Name = "checkEdit43";
            this.checkEdit43.Properties.Appearance.Options.UseFont = true;
            this.checkEdit43.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit43.Properties.AutoHeight")));
            this.checkEdit43.Properties.Caption = resources.GetString("checkEdit43.Properties.Caption");
            this.checkEdit43.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit43.Properties.GlyphAlignment")));
            this.checkEdit43.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.checkEdit43.Tag = "111";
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
            this.checkEdit44.Tag = "112";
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
            this.checkEdit45.Tag = "113";
            // 
            // checkEdit46
            // 
            resources.ApplyResources(this.checkEdit46, "checkEdit46");
            this.checkEdit46.Name = "checkEdit46";
            this.checkEdit46.Properties.Appearance.Options.UseFont = true;
            this.checkEdit46.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit46.Properties.AutoHeight")));
            this.checkEdit46.Properties.Caption = resources.GetString("checkEdit46.Properties.Caption");
            this.checkEdit46.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit46.Properties.GlyphAlignment")));
            this.checkEdit46.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.checkEdit46.Tag = "114";
            // 
            // checkEdit47
            // 
            resources.ApplyResources(this.checkEdit47, "checkEdit47");
            this.checkEdit47.Name = "checkEdit47";
            this.checkEdit47.Properties.Appearance.Options.UseFont = true;
            this.checkEdit47.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit47.Properties.AutoHeight")));
            this.checkEdit47.Properties.Caption = resources.GetString("checkEdit47.Properties.Caption");
            this.checkEdit47.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit47.Properties.GlyphAlignment")));
            this.checkEdit47.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.checkEdit47.Tag = "115";
            // 
            // checkEdit48
            // 
            resources.ApplyResources(this.checkEdit48, "checkEdit48");
            this.checkEdit48.Name = "checkEdit48";
            this.checkEdit48.Properties.Appearance.Options.UseFont = true;
            this.checkEdit48.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit48.Properties.AutoHeight")));
            this.checkEdit48.Properties.Caption = resources.GetString("checkEdit48.Properties.Caption");
            this.checkEdit48.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit48.Properties.GlyphAlignment")));
            this.checkEdit48.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.checkEdit48.Tag = "116";
            // 
            // checkEdit49
            // 
            resources.ApplyResources(this.checkEdit49, "checkEdit49");
            this.checkEdit49.Name = "checkEdit49";
            this.checkEdit49.Properties.Appearance.Options.UseFont = true;
            this.checkEdit49.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit49.Properties.AutoHeight")));
            this.checkEdit49.Properties.Caption = resources.GetString("checkEdit49.Properties.Caption");
            this.checkEdit49.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit49.Properties.GlyphAlignment")));
            this.checkEdit49.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.checkEdit49.Tag = "117";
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
            this.checkEdit50.Tag = "118";
            // 
            // checkEdit51
            // 
            resources.ApplyResources(this.checkEdit51, "checkEdit51");
            this.checkEdit51.Name = "checkEdit51";
            this.checkEdit51.Properties.Appearance.Options.UseFont = true;
            this.checkEdit51.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit51.Properties.AutoHeight")));
            this.checkEdit51.Properties.Caption = resources.GetString("checkEdit51.Properties.Caption");
            this.checkEdit51.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit51.Properties.GlyphAlignment")));
            this.checkEdit51.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.checkEdit51.Tag = "119";
            // 
            // checkEdit52
            // 
            resources.ApplyResources(this.checkEdit52, "checkEdit52");
            this.checkEdit52.Name = "checkEdit52";
            this.checkEdit52.Properties.Appearance.Options.UseFont = true;
            this.checkEdit52.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit52.Properties.AutoHeight")));
            this.checkEdit52.Properties.Caption = resources.GetString("checkEdit52.Properties.Caption");
            this.checkEdit52.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit52.Properties.GlyphAlignment")));
            this.checkEdit52.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.checkEdit52.Tag = "120";
            // 
            // checkEdit53
            // 
            resources.ApplyResources(this.checkEdit53, "checkEdit53");
            this.checkEdit53.Name = "checkEdit53";
            this.checkEdit53.Properties.Appearance.Options.UseFont = true;
            this.checkEdit53.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit53.Properties.AutoHeight")));
            this.checkEdit53.Properties.Caption = resources.GetString("checkEdit53.Properties.Caption");
            this.checkEdit53.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit53.Properties.GlyphAlignment")));
            this.checkEdit53.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.checkEdit53.Tag = "121";
            // 
            // checkEdit54
            // 
            resources.ApplyResources(this.checkEdit54, "checkEdit54");
            this.checkEdit54.Name = "checkEdit54";
            this.checkEdit54.Properties.Appearance.Options.UseFont = true;
            this.checkEdit54.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit54.Properties.AutoHeight")));
            this.checkEdit54.Properties.Caption = resources.GetString("checkEdit54.Properties.Caption");
            this.checkEdit54.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit54.Properties.GlyphAlignment")));
            this.checkEdit54.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.checkEdit54.Tag = "122";
            // 
            // checkEdit55
            // 
            resources.ApplyResources(this.checkEdit55, "checkEdit55");
            this.checkEdit55.Name = "checkEdit55";
            this.checkEdit55.Properties.Appearance.Options.UseFont = true;
            this.checkEdit55.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit55.Properties.AutoHeight")));
            this.checkEdit55.Properties.Caption = resources.GetString("checkEdit55.Properties.Caption");
            this.checkEdit55.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit55.Properties.GlyphAlignment")));
            this.checkEdit55.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.checkEdit55.Tag = "123";
            // 
            // checkEdit56
            // 
            resources.ApplyResources(this.checkEdit56, "checkEdit56");
            this.checkEdit56.Name = "checkEdit56";
            this.checkEdit56.Properties.Appearance.Options.UseFont = true;
            this.checkEdit56.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit56.Properties.AutoHeight")));
            this.checkEdit56.Properties.Caption = resources.GetString("checkEdit56.Properties.Caption");
            this.checkEdit56.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit56.Properties.GlyphAlignment")));
            this.checkEdit56.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.checkEdit56.Tag = "124";
            // 
            // checkEdit57
            // 
            resources.ApplyResources(this.checkEdit57, "checkEdit57");
            this.checkEdit57.Name = "checkEdit57";
            this.checkEdit57.Properties.Appearance.Options.UseFont = true;
            this.checkEdit57.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit57.Properties.AutoHeight")));
            this.checkEdit57.Properties.Caption = resources.GetString("checkEdit57.Properties.Caption");
            this.checkEdit57.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit57.Properties.GlyphAlignment")));
            this.checkEdit57.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.checkEdit57.Tag = "125";
            // 
            // checkEdit58
            // 
            resources.ApplyResources(this.checkEdit58, "checkEdit58");
            this.checkEdit58.Name = "checkEdit58";
            this.checkEdit58.Properties.Appearance.Options.UseFont = true;
            this.checkEdit58.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit58.Properties.AutoHeight")));
            this.checkEdit58.Properties.Caption = resources.GetString("checkEdit58.Properties.Caption");
            this.checkEdit58.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit58.Properties.GlyphAlignment")));
            this.checkEdit58.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.checkEdit58.Tag = "126";
            // 
            // checkEdit59
            // 
            resources.ApplyResources(this.checkEdit59, "checkEdit59");
            this.checkEdit59.Name = "checkEdit59";
            this.checkEdit59.Properties.Appearance.Options.UseFont = true;
            this.checkEdit59.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit59.Properties.AutoHeight")));
            this.checkEdit59.Properties.Caption = resources.GetString("checkEdit59.Properties.Caption");
            this.checkEdit59.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit59.Properties.GlyphAlignment")));
            this.checkEdit59.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.checkEdit59.Tag = "127";
            // 
            // checkEdit60
            // 
            resources.ApplyResources(this.checkEdit60, "checkEdit60");
            this.checkEdit60.Name = "checkEdit60";
            this.checkEdit60.Properties.Appearance.Options.UseFont = true;
            this.checkEdit60.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit60.Properties.AutoHeight")));
            this.checkEdit60.Properties.Caption = resources.GetString("checkEdit60.Properties.Caption");
            this.checkEdit60.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit60.Properties.GlyphAlignment")));
            this.checkEdit60.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.checkEdit60.Tag = "128";
            // 
            // checkEdit61
            // 
            resources.ApplyResources(this.checkEdit61, "checkEdit61");
            this.checkEdit61.Name = "checkEdit61";
            this.checkEdit61.Properties.Appearance.Options.UseFont = true;
            this.checkEdit61.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit61.Properties.AutoHeight")));
            this.checkEdit61.Properties.Caption = resources.GetString("checkEdit61.Properties.Caption");
            this.checkEdit61.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit61.Properties.GlyphAlignment")));
            this.checkEdit61.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.checkEdit61.Tag = "129";
            // 
            // checkEdit62
            // 
            resources.ApplyResources(this.checkEdit62, "checkEdit62");
            this.checkEdit62.Name = "checkEdit62";
            this.checkEdit62.Properties.Appearance.Options.UseFont = true;
            this.checkEdit62.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit62.Properties.AutoHeight")));
            this.checkEdit62.Properties.Caption = resources.GetString("checkEdit62.Properties.Caption");
            this.checkEdit62.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit62.Properties.GlyphAlignment")));
            this.checkEdit62.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.checkEdit62.Tag = "130";
            // 
            // checkEdit63
            // 
            resources.ApplyResources(this.checkEdit63, "checkEdit63");
            this.checkEdit63.Name = "checkEdit63";
            this.checkEdit63.Properties.Appearance.Options.UseFont = true;
            this.checkEdit63.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit63.Properties.AutoHeight")));
            this.checkEdit63.Properties.Caption = resources.GetString("checkEdit63.Properties.Caption");
            this.checkEdit63.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit63.Properties.GlyphAlignment")));
            this.checkEdit63.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.checkEdit63.Tag = "131";
            // 
            // checkEdit64
            // 
            resources.ApplyResources(this.checkEdit64, "checkEdit64");
            this.checkEdit64.Name = "checkEdit64";
            this.checkEdit64.Properties.Appearance.Options.UseFont = true;
            this.checkEdit64.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit64.Properties.AutoHeight")));
            this.checkEdit64.Properties.Caption = resources.GetString("checkEdit64.Properties.Caption");
            this.checkEdit64.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit64.Properties.GlyphAlignment")));
            this.checkEdit64.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.checkEdit64.Tag = "132";
            // 
            // checkEdit65
            // 
            resources.ApplyResources(this.checkEdit65, "checkEdit65");
            this.checkEdit65.Name = "checkEdit65";
            this.checkEdit65.Properties.Appearance.Options.UseFont = true;
            this.checkEdit65.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit65.Properties.AutoHeight")));
            this.checkEdit65.Properties.Caption = resources.GetString("checkEdit65.Properties.Caption");
            this.checkEdit65.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit65.Properties.GlyphAlignment")));
            this.checkEdit65.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.checkEdit65.Tag = "133";
            // 
            // checkEdit66
            // 
            resources.ApplyResources(this.checkEdit66, "checkEdit66");
            this.checkEdit66.Name = "checkEdit66";
            this.checkEdit66.Properties.Appearance.Options.UseFont = true;
            this.checkEdit66.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit66.Properties.AutoHeight")));
            this.checkEdit66.Properties.Caption = resources.GetString("checkEdit66.Properties.Caption");
            this.checkEdit66.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit66.Properties.GlyphAlignment")));
            this.checkEdit66.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.checkEdit66.Tag = "134";
            // 
            // checkEdit67
            // 
            resources.ApplyResources(this.checkEdit67, "checkEdit67");
            this.checkEdit67.Name = "checkEdit67";
            this.checkEdit67.Properties.Appearance.Options.UseFont = true;
            this.checkEdit67.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit67.Properties.AutoHeight")));
            this.checkEdit67.Properties.Caption = resources.GetString("checkEdit67.Properties.Caption");
            this.checkEdit67.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit67.Properties.GlyphAlignment")));
            this.checkEdit67.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.checkEdit67.Tag = "135";
            // 
            // checkEdit68
            // 
            resources.ApplyResources(this.checkEdit68, "checkEdit68");
            this.checkEdit68.Name = "checkEdit68";
            this.checkEdit68.Properties.Appearance.Options.UseFont = true;
            this.checkEdit68.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit68.Properties.AutoHeight")));
            this.checkEdit68.Properties.Caption = resources.GetString("checkEdit68.Properties.Caption");
            this.checkEdit68.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit68.Properties.GlyphAlignment")));
            this.checkEdit68.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.checkEdit68.Tag = "136";
            // 
            // checkEdit69
            // 
            resources.ApplyResources(this.checkEdit69, "checkEdit69");
            this.checkEdit69.Name = "checkEdit69";
            this.checkEdit69.Properties.Appearance.Options.UseFont = true;
            this.checkEdit69.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit69.Properties.AutoHeight")));
            this.checkEdit69.Properties.Caption = resources.GetString("checkEdit69.Properties.Caption");
            this.checkEdit69.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit69.Properties.GlyphAlignment")));
            this.checkEdit69.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.checkEdit69.Tag = "137";
            // 
            // checkEdit70
            // 
            resources.ApplyResources(this.checkEdit70, "checkEdit70");
            this.checkEdit70.Name = "checkEdit70";
            this.checkEdit70.Properties.Appearance.Options.UseFont = true;
            this.checkEdit70.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit70.Properties.AutoHeight")));
            this.checkEdit70.Properties.Caption = resources.GetString("checkEdit70.Properties.Caption");
            this.checkEdit70.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit70.Properties.GlyphAlignment")));
            this.checkEdit70.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.checkEdit70.Tag = "138";
            // 
            // checkEdit71
            // 
            resources.ApplyResources(this.checkEdit71, "checkEdit71");
            this.checkEdit71.Name = "checkEdit71";
            this.checkEdit71.Properties.Appearance.Options.UseFont = true;
            this.checkEdit71.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit71.Properties.AutoHeight")));
            this.checkEdit71.Properties.Caption = resources.GetString("checkEdit71.Properties.Caption");
            this.checkEdit71.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit71.Properties.GlyphAlignment")));
            this.checkEdit71.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.checkEdit71.Tag = "139";
            // 
            // comboBoxEdit72
            // 
            resources.ApplyResources(this.comboBoxEdit72, "comboBoxEdit72");
            this.comboBoxEdit72.Name = "comboBoxEdit72";
            this.comboBoxEdit72.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEdit72.Properties.Buttons"))))});
            this.comboBoxEdit72.Tag = "140";
            // 
            // checkEdit73
            // 
            resources.ApplyResources(this.checkEdit73, "checkEdit73");
            this.checkEdit73.Name = "checkEdit73";
            this.checkEdit73.Properties.Appearance.Options.UseFont = true;
            this.checkEdit73.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit73.Properties.AutoHeight")));
            this.checkEdit73.Properties.Caption = resources.GetString("checkEdit73.Properties.Caption");
            this.checkEdit73.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit73.Properties.GlyphAlignment")));
            this.checkEdit73.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.checkEdit73.Tag = "141";
            // 
            // checkEdit74
            // 
            resources.ApplyResources(this.checkEdit74, "checkEdit74");
            this.checkEdit74.Name = "checkEdit74";
            this.checkEdit74.Properties.Appearance.Options.UseFont = true;
            this.checkEdit74.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit74.Properties.AutoHeight")));
            this.checkEdit74.Properties.Caption = resources.GetString("checkEdit74.Properties.Caption");
            this.checkEdit74.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit74.Properties.GlyphAlignment")));
            this.checkEdit74.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.checkEdit74.Tag = "142";
            // 
            // checkEdit75
            // 
            resources.ApplyResources(this.checkEdit75, "checkEdit75");
            this.checkEdit75.Name = "checkEdit75";
            this.checkEdit75.Properties.Appearance.Options.UseFont = true;
            this.checkEdit75.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit75.Properties.AutoHeight")));
            this.checkEdit75.Properties.Caption = resources.GetString("checkEdit75.Properties.Caption");
            this.checkEdit75.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit75.Properties.GlyphAlignment")));
            this.checkEdit75.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.checkEdit75.Tag = "143";
            // 
            // checkEdit76
            // 
            resources.ApplyResources(this.checkEdit76, "checkEdit76");
            this.checkEdit76.Name = "checkEdit76";
            this.checkEdit76.Properties.Appearance.Options.UseFont = true;
            this.checkEdit76.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit76.Properties.AutoHeight")));
            this.checkEdit76.Properties.Caption = resources.GetString("checkEdit76.Properties.Caption");
            this.checkEdit76.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit76.Properties.GlyphAlignment")));
            this.checkEdit76.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.checkEdit76.Tag = "144";
            // 
            // checkEdit77
            // 
            resources.ApplyResources(this.checkEdit77, "checkEdit77");
            this.checkEdit77.Name = "checkEdit77";
            this.checkEdit77.Properties.Appearance.Options.UseFont = true;
            this.checkEdit77.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit77.Properties.AutoHeight")));
            this.checkEdit77.Properties.Caption = resources.GetString("checkEdit77.Properties.Caption");
            this.checkEdit77.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit77.Properties.GlyphAlignment")));
            this.checkEdit77.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.checkEdit77.Tag = "145";
            // 
            // checkEdit78
            // 
            resources.ApplyResources(this.checkEdit78, "checkEdit78");
            this.checkEdit78.Name = "checkEdit78";
            this.checkEdit78.Properties.Appearance.Options.UseFont = true;
            this.checkEdit78.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit78.Properties.AutoHeight")));
            this.checkEdit78.Properties.Caption = resources.GetString("checkEdit78.Properties.Caption");
            this.checkEdit78.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit78.Properties.GlyphAlignment")));
            this.checkEdit78.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.checkEdit78.Tag = "146";
            // 
            // checkEdit79
            // 
            resources.ApplyResources(this.checkEdit79, "checkEdit79");
            this.checkEdit79.Name = "checkEdit79";
            this.checkEdit79.Properties.Appearance.Options.UseFont = true;
            this.checkEdit79.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit79.Properties.AutoHeight")));
            this.checkEdit79.Properties.Caption = resources.GetString("checkEdit79.Properties.Caption");
            this.checkEdit79.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit79.Properties.GlyphAlignment")));
            this.checkEdit79.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.checkEdit79.Tag = "147";
            // 
            // checkEdit80
            // 
            resources.ApplyResources(this.checkEdit80, "checkEdit80");
            this.checkEdit80.Name = "checkEdit80";
            this.checkEdit80.Properties.Appearance.Options.UseFont = true;
            this.checkEdit80.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit80.Properties.AutoHeight")));
            this.checkEdit80.Properties.Caption = resources.GetString("checkEdit80.Properties.Caption");
            this.checkEdit80.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit80.Properties.GlyphAlignment")));
            this.checkEdit80.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.checkEdit80.Tag = "148";
            // 
            // checkEdit81
            // 
            resources.ApplyResources(this.checkEdit81, "checkEdit81");
            this.checkEdit81.Name = "checkEdit81";
            this.checkEdit81.Properties.Appearance.Options.UseFont = true;
            this.checkEdit81.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit81.Properties.AutoHeight")));
            this.checkEdit81.Properties.Caption = resources.GetString("checkEdit81.Properties.Caption");
            this.checkEdit81.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit81.Properties.GlyphAlignment")));
            this.checkEdit81.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.checkEdit81.Tag = "149";
            // 
            // checkEdit82
            // 
            resources.ApplyResources(this.checkEdit82, "checkEdit82");
            this.checkEdit82.Name = "checkEdit82";
            this.checkEdit82.Properties.Appearance.Options.UseFont = true;
            this.checkEdit82.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit82.Properties.AutoHeight")));
            this.checkEdit82.Properties.Caption = resources.GetString("checkEdit82.Properties.Caption");
            this.checkEdit82.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit82.Properties.GlyphAlignment")));
            this.checkEdit82.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.checkEdit82.Tag = "150";
            // 
            // checkEdit83
            // 
            resources.ApplyResources(this.checkEdit83, "checkEdit83");
            this.checkEdit83.Name = "checkEdit83";
            this.checkEdit83.Properties.Appearance.Options.UseFont = true;
            this.checkEdit83.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit83.Properties.AutoHeight")));
            this.checkEdit83.Properties.Caption = resources.GetString("checkEdit83.Properties.Caption");
            this.checkEdit83.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit83.Properties.GlyphAlignment")));
            this.checkEdit83.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.checkEdit83.Tag = "151";
            // 
            // checkEdit84
            // 
            resources.ApplyResources(this.checkEdit84, "checkEdit84");
            this.checkEdit84.Name = "checkEdit84";
            this.checkEdit84.Properties.Appearance.Options.UseFont = true;
            this.checkEdit84.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit84.Properties.AutoHeight")));
            this.checkEdit84.Properties.Caption = resources.GetString("checkEdit84.Properties.Caption");
            this.checkEdit84.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit84.Properties.GlyphAlignment")));
            this.checkEdit84.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.checkEdit84.Tag = "152";
            // 
            // checkEdit85
            // 
            resources.ApplyResources(this.checkEdit85, "checkEdit85");
            this.checkEdit85.Name = "checkEdit85";
            this.checkEdit85.Properties.Appearance.Options.UseFont = true;
            this.checkEdit85.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit85.Properties.AutoHeight")));
            this.checkEdit85.Properties.Caption = resources.GetString("checkEdit85.Properties.Caption");
            this.checkEdit85.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit85.Properties.GlyphAlignment")));
            this.checkEdit85.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.checkEdit85.Tag = "153";
            // 
            // checkEdit86
            // 
            resources.ApplyResources(this.checkEdit86, "checkEdit86");
            this.checkEdit86.Name = "checkEdit86";
            this.checkEdit86.Properties.Appearance.Options.UseFont = true;
            this.checkEdit86.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit86.Properties.AutoHeight")));
            this.checkEdit86.Properties.Caption = resources.GetString("checkEdit86.Properties.Caption");
            this.checkEdit86.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit86.Properties.GlyphAlignment")));
            this.checkEdit86.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.checkEdit86.Tag = "154";
            // 
            // checkEdit87
            // 
            resources.ApplyResources(this.checkEdit87, "checkEdit87");
            this.checkEdit87.Name = "checkEdit87";
            this.checkEdit87.Properties.Appearance.Options.UseFont = true;
            this.checkEdit87.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit87.Properties.AutoHeight")));
            this.checkEdit87.Properties.Caption = resources.GetString("checkEdit87.Properties.Caption");
            this.checkEdit87.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit87.Properties.GlyphAlignment")));
            this.checkEdit87.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.checkEdit87.Tag = "155";
            // 
            // comboBoxEdit88
            // 
            resources.ApplyResources(this.comboBoxEdit88, "comboBoxEdit88");
            this.comboBoxEdit88.Name = "comboBoxEdit88";
            this.comboBoxEdit88.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEdit88.Properties.Buttons"))))});
            this.comboBoxEdit88.Tag = "156";
            // 
            // checkEdit89
            // 
            resources.ApplyResources(this.checkEdit89, "checkEdit89");
            this.checkEdit89.Name = "checkEdit89";
            this.checkEdit89.Properties.Appearance.Options.UseFont = true;
            this.checkEdit89.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit89.Properties.AutoHeight")));
            this.checkEdit89.Properties.Caption = resources.GetString("checkEdit89.Properties.Caption");
            this.checkEdit89.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit89.Properties.GlyphAlignment")));
            this.checkEdit89.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.checkEdit89.Tag = "157";
            // 
            // comboBoxEdit90
            // 
            resources.ApplyResources(this.comboBoxEdit90, "comboBoxEdit90");
            this.comboBoxEdit90.Name = "comboBoxEdit90";
            this.comboBoxEdit90.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEdit90.Properties.Buttons"))))});
            this.comboBoxEdit90.Tag = "158";
            // 
            // checkEdit91
            // 
            resources.ApplyResources(this.checkEdit91, "checkEdit91");
            this.checkEdit91.Name = "checkEdit91";
            this.checkEdit91.Properties.Appearance.Options.UseFont = true;
            this.checkEdit91.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit91.Properties.AutoHeight")));
            this.checkEdit91.Properties.Caption = resources.GetString("checkEdit91.Properties.Caption");
            this.checkEdit91.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEdit91.Properties.GlyphAlignment")));
            this.checkEdit91.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.checkEdit91.Tag = "159";
            // 
            // comboBoxEdit3
            // 
            resources.ApplyResources(this.comboBoxEdit3, "comboBoxEdit3");
            this.comboBoxEdit3.Name = "comboBoxEdit3";
            this.comboBoxEdit3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEdit3.Properties.Buttons"))))});
            this.comboBoxEdit3.Tag = "4";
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
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.multiLineButtonEdit1);
            this.Controls.Add(this._pictLogo);
            this.Controls.Add(this.comboBoxEdit3);
            this.Controls.Add(this.comboBoxEdit0);
            this.Controls.Add(this.comboBoxEdit1);
            this.Controls.Add(this.comboBoxEdit2);
            this.Controls.Add(this.comboBoxEdit5);
            this.Controls.Add(this.comboBoxEdit6);
            this.Controls.Add(this.comboBoxEdit7);
            this.Controls.Add(this.comboBoxEdit8);
            this.Controls.Add(this.comboBoxEdit9);
            this.Controls.Add(this.comboBoxEdit10);
            this.Controls.Add(this.comboBoxEdit11);
            this.Controls.Add(this.comboBoxEdit12);
            this.Controls.Add(this.dateEdit13);
            this.Controls.Add(this.comboBoxEdit14);
            this.Controls.Add(this.comboBoxEdit15);
            this.Controls.Add(this.comboBoxEdit16);
            this.Controls.Add(this.memoEdit17);
            this.Controls.Add(this.comboBoxEdit18);
            this.Controls.Add(this.checkEdit19);
            this.Controls.Add(this.comboBoxEdit20);
            this.Controls.Add(this.checkEdit21);
            this.Controls.Add(this.comboBoxEdit22);
            this.Controls.Add(this.checkEdit23);
            this.Controls.Add(this.comboBoxEdit24);
            this.Controls.Add(this.checkEdit25);
            this.Controls.Add(this.comboBoxEdit26);
            this.Controls.Add(this.checkEdit27);
            this.Controls.Add(this.comboBoxEdit28);
            this.Controls.Add(this.checkEdit29);
            this.Controls.Add(this.comboBoxEdit30);
            this.Controls.Add(this.checkEdit31);
            this.Controls.Add(this.checkEdit32);
            this.Controls.Add(this.checkEdit33);
            this.Controls.Add(this.checkEdit34);
            this.Controls.Add(this.checkEdit35);
            this.Controls.Add(this.comboBoxEdit36);
            this.Controls.Add(this.comboBoxEdit37);
            this.Controls.Add(this.dateEdit38);
            this.Controls.Add(this.checkEdit39);
            this.Controls.Add(this.checkEdit40);
            this.Controls.Add(this.checkEdit41);
            this.Controls.Add(this.checkEdit42);
            this.Controls.Add(this.checkEdit43);
            this.Controls.Add(this.checkEdit44);
            this.Controls.Add(this.checkEdit45);
            this.Controls.Add(this.checkEdit46);
            this.Controls.Add(this.checkEdit47);
            this.Controls.Add(this.checkEdit48);
            this.Controls.Add(this.checkEdit49);
            this.Controls.Add(this.checkEdit50);
            this.Controls.Add(this.checkEdit51);
            this.Controls.Add(this.checkEdit52);
            this.Controls.Add(this.checkEdit53);
            this.Controls.Add(this.checkEdit54);
            this.Controls.Add(this.checkEdit55);
            this.Controls.Add(this.checkEdit56);
            this.Controls.Add(this.checkEdit57);
            this.Controls.Add(this.checkEdit58);
            this.Controls.Add(this.checkEdit59);
            this.Controls.Add(this.checkEdit60);
            this.Controls.Add(this.checkEdit61);
            this.Controls.Add(this.checkEdit62);
            this.Controls.Add(this.checkEdit63);
            this.Controls.Add(this.checkEdit64);
            this.Controls.Add(this.checkEdit65);
            this.Controls.Add(this.checkEdit66);
            this.Controls.Add(this.checkEdit67);
            this.Controls.Add(this.checkEdit68);
            this.Controls.Add(this.checkEdit69);
            this.Controls.Add(this.checkEdit70);
            this.Controls.Add(this.checkEdit71);
            this.Controls.Add(this.comboBoxEdit72);
            this.Controls.Add(this.checkEdit73);
            this.Controls.Add(this.checkEdit74);
            this.Controls.Add(this.checkEdit75);
            this.Controls.Add(this.checkEdit76);
            this.Controls.Add(this.checkEdit77);
            this.Controls.Add(this.checkEdit78);
            this.Controls.Add(this.checkEdit79);
            this.Controls.Add(this.checkEdit80);
            this.Controls.Add(this.checkEdit81);
            this.Controls.Add(this.checkEdit82);
            this.Controls.Add(this.checkEdit83);
            this.Controls.Add(this.checkEdit84);
            this.Controls.Add(this.checkEdit85);
            this.Controls.Add(this.checkEdit86);
            this.Controls.Add(this.checkEdit87);
            this.Controls.Add(this.comboBoxEdit88);
            this.Controls.Add(this.checkEdit89);
            this.Controls.Add(this.comboBoxEdit90);
            this.Controls.Add(this.checkEdit91);
            this.DoubleBuffered = true;
            this.Name = "DRAVADOR_2";
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit0.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit6.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit7.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit8.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit9.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit10.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit11.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit12.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit13.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit13.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit14.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit15.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit16.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit17.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit18.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit19.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit20.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit21.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit22.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit23.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit24.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit25.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit26.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit27.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit28.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit29.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit30.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit31.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit32.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit33.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit34.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit35.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit36.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit37.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit38.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit38.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit39.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit40.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit41.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit42.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit43.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit44.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit45.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit46.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit47.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit48.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit49.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit50.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit51.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit52.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit53.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit54.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit55.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit56.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit57.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit58.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit59.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit60.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit61.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit62.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit63.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit64.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit65.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit66.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit67.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit68.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit69.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit70.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit71.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit72.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit73.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit74.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit75.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit76.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit77.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit78.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit79.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit80.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit81.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit82.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit83.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit84.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit85.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit86.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit87.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit88.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit89.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit90.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit91.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._pictLogo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.multiLineButtonEdit1.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #endregion DRAVADOR2
    }
}
