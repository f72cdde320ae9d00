using Manager.ReportWizard.Controls;
using Manager.Core;
using Manager.Database.Interfaces;
using DevExpress.Pdf;
using System;
using System.Net.Mime;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Manager.WindowsComponents;
using DevExpress.XtraPrinting.Preview;
using DevExpress.XtraBars.Ribbon;
using Manager.Database.GUIDataHelper;
using Manager.Database.DetailValues;
using WData;
using PdfSharp.Drawing;
using ResourceDealer.Properties;
using DevExpress.Data.Helpers;
using PdfSharp.Drawing.Layout;
using System.Drawing.Drawing2D;
using DevExpress.XtraReports.UI;
using PdfSharp.Pdf.IO;
using PdfSharp.Pdf;
using WizardDataInterface;
using DevExpress.XtraPdfViewer;
using Manager.Util.Images;
using DevExpress.Utils;
using Reports;
using Reports.Enums;

namespace Manager.ReportWizard
{
	public partial class ReportWizardForm : RibbonForm, IReportWizardFormView
	{
		#region Eventhandler

		/// <summary>
		/// Eventhandler for printing a document to PDF.
		/// </summary>
		public event EventHandler pePrintToPDF_DoubleClick;

		/// <summary>
		/// Eventhandler for creating a project report
		/// </summary>
		public event EventHandler ReportWizardForm_Load;
		/// <summary>
		/// Eventhandler for closing a projectreport window.
		/// </summary>
		public event EventHandler ReportWizardForm_FormClosed;
		#endregion
	}
}
