/*
 * Defines one portrait A4 page as a partial class whose fields hold DevExpress combo boxes, check
 * boxes, memo fields, a picture editor and a multi-line button editor. The parameterless
 * constructor runs InitializeComponent, then ties the page to a fixed PDF file name and stream
 * number. The wizard constructor chains to it before storing the wizard object and caption.
 */
using DevExpress.XtraEditors;
using Manager.DevHelper.AdvancedGUI;
using System.Windows.Forms;
using WData.Interfaces;

namespace RalteRel.DRAVADOR
{
	public partial class DRAVADOR_3 : PageA4Portrait
	{
		private System.ComponentModel.IContainer components;

		#region Controls

		/// <summary>
		/// The numeric suffixes are neither consecutive nor unique across types: 66 is absent, and
		/// 12 names both a CheckEdit and a ComboBoxEdit. A field's editor type therefore cannot be
		/// inferred from its number.
		/// </summary>
		private ComboBoxEdit comboBoxEdit0;
		private ComboBoxEdit comboBoxEdit1;
		private ComboBoxEdit comboBoxEdit2;
		private CheckEdit checkEdit4;
		private CheckEdit checkEdit5;
		private CheckEdit checkEdit6;
		private CheckEdit checkEdit7;
		private CheckEdit checkEdit8;
		private CheckEdit checkEdit9;
		private CheckEdit checkEdit10;
		private CheckEdit checkEdit11;
		private CheckEdit checkEdit12;
		private CheckEdit checkEdit13;
		private CheckEdit checkEdit14;
		private ComboBoxEdit comboBoxEdit16;
		private CheckEdit checkEdit17;
		private CheckEdit checkEdit18;
		private CheckEdit checkEdit19;
		private CheckEdit checkEdit20;
		private CheckEdit checkEdit21;
		private CheckEdit checkEdit22;
		private ComboBoxEdit comboBoxEdit23;
		private ComboBoxEdit comboBoxEdit24;
		private ComboBoxEdit comboBoxEdit25;
		private ComboBoxEdit comboBoxEdit26;
		private CheckEdit checkEdit27;
		private CheckEdit checkEdit28;
		private CheckEdit checkEdit29;
		private CheckEdit checkEdit30;
		private ComboBoxEdit comboBoxEdit31;
		private ComboBoxEdit comboBoxEdit32;
		private MemoEdit memoEdit33;
		private ComboBoxEdit comboBoxEdit34;
		private CheckEdit checkEdit35;
		private CheckEdit checkEdit36;
		private CheckEdit checkEdit37;
		private CheckEdit checkEdit38;
		private ComboBoxEdit comboBoxEdit39;
		private ComboBoxEdit comboBoxEdit40;
		private ComboBoxEdit comboBoxEdit41;
		private ComboBoxEdit comboBoxEdit42;
		private ComboBoxEdit comboBoxEdit43;
		private ComboBoxEdit comboBoxEdit44;
		private MemoEdit memoEdit45;
		private CheckEdit checkEdit46;
		private CheckEdit checkEdit47;
		private CheckEdit checkEdit48;
		private CheckEdit checkEdit49;
		private CheckEdit checkEdit50;
		private CheckEdit checkEdit51;
		private ComboBoxEdit comboBoxEdit52;
		private CheckEdit checkEdit53;
		private CheckEdit checkEdit54;
		private CheckEdit checkEdit55;
		private CheckEdit checkEdit56;
		private CheckEdit checkEdit57;
		private CheckEdit checkEdit58;
		private ComboBoxEdit comboBoxEdit59;
		private CheckEdit checkEdit60;
		private CheckEdit checkEdit61;
		private CheckEdit checkEdit62;
		private CheckEdit checkEdit63;
		private ComboBoxEdit comboBoxEdit64;
		private CheckEdit checkEdit65;
		private CheckEdit checkEdit67;
		private CheckEdit checkEdit68;
		private CheckEdit checkEdit69;
		private CheckEdit checkEdit70;
		private ComboBoxEdit comboBoxEdit71;
		private CheckEdit checkEdit72;
		private CheckEdit checkEdit73;
		private CheckEdit checkEdit74;
		private CheckEdit checkEdit75;
		private MemoEdit memoEdit76;
		private ComboBoxEdit comboBoxEdit12;
		private ComboBoxEdit comboBoxEdit3;
		private PictureEdit _pictLogo;
		private MultiLineButtonEdit multiLineButtonEdit1;

		#endregion

		public DRAVADOR_3()
		{
			// The two assignments below come after this call, so any value it gives
			// PdfPageFilePath or PageStreamNumber is replaced here.
			InitializeComponent();
			// The file name is a bare relative name with no directory part. The stream number is
			// stored as the string "3", not as an integer.
			PdfPageFilePath = "PRIROVO_3.pdf";
			PageStreamNumber = "3";
		}

		/// <summary>
		/// Use this if you are using this class to represent just an 
		/// actual Report. This builder takes Instance node parameter to 
		/// populate other variable controls.
		/// </summary>
		/// <param name="wizardStructureObject"></param>
		public DRAVADOR_3(IWizardObject wizardStructureObject) : this()
		{
			// Because of the : this() chain, the controls and PDF settings are already in place
			// when the wizard object is stored. A null argument is stored first, and the Name read
			// on the next line then throws NullReferenceException.
			WizardObject = wizardStructureObject;
			// The page caption is copied from the wizard object's Name once, at construction.
			Text = wizardStructureObject.Name;
		}
	}
}
