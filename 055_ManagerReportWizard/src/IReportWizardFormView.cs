using Manager.Database.GUIDataHelper;
using System;
using System.Windows.Forms;
using Reports.Interfaces;

namespace Manager.ReportWizard
{
	/// <summary>
	/// In diesem Interface werden sämtliche Eventhandler abgelegt, welche für die Darstellung des Reportfensters relevant sind.
	/// </summary>
	public interface IReportWizardFormView
	{
		/// <summary>
		/// Liste der TreeviewObjekte (als verschachtelte TreeviewDaten).
		/// <seealso cref="RecursiveTreeViewdataCollection"/>
		/// </summary>
		RecursiveTreeViewdataCollection RecursiveTreeViewdataCollection { get; }

		/// <summary>
		/// Report data the form edits; the MDI host uses Header.CertificateName from it as a
		/// fallback PDF file name.
		/// </summary>
		WData.WizardData WizardData { get; set; }

		/// <summary>
		/// Datenbasis für den TreeView
		/// </summary>
		ListTreeViewData DatasourceTV { get; }

		event EventHandler pePrintToPDF_DoubleClick;

		event EventHandler ReportWizardForm_Load;

		event EventHandler ReportWizardForm_FormClosed;

    }
}
