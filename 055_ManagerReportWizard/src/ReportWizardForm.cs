using Manager.Database.Interfaces;
using DevExpress.Pdf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Mime;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Manager.WindowsComponents;
using DevExpress.XtraPrinting.Preview;
using DevExpress.XtraBars.Ribbon;
using Manager.Database.GUIDataHelper;
using WData;
using PdfSharp.Drawing;
using ResourceDealer.Properties;
using DevExpress.Data.Helpers;
using PdfSharp.Drawing.Layout;
using System.Drawing.Drawing2D;
using DevExpress.XtraReports.UI;
using PdfSharp.Pdf.IO;
using PdfSharp.Pdf;
using DevExpress.XtraPdfViewer;
using DevExpress.Utils;
using Reports;
using Reports.Helper;
using Manager.Util;
using DevExpress.XtraTab;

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

		#region Fields

		private readonly List<ReportInfoHolder> reportInfoHolders;
		private RibbonControl ribbon;
		private RibbonPage ribbonPage1;
		private RibbonPageGroup ribbonPageGroup1;
		private BarButtonItem btnSaveToPdf;
		private BarButtonItem btnSaveTemplate;
		private XtraTabControl tabPages;

		#endregion

		#region Constructors

		/// <summary>
		/// Wizard of one report: its pages come from the plug-in through the holder.
		/// </summary>
		public ReportWizardForm(ReportInfoHolder reportInfoHolder)
			: this(new List<ReportInfoHolder> { reportInfoHolder })
		{
		}

		/// <summary>
		/// Wizard of several reports of one plug-in (one for each selected item); their pages follow
		/// one another and go into one PDF.
		/// </summary>
		public ReportWizardForm(List<ReportInfoHolder> reportInfoHolders)
		{
			this.reportInfoHolders = reportInfoHolders;
			var first = reportInfoHolders.First();
			_SelectTVD = first.LicensedItems?.ToList();
			RecursiveTreeViewdataCollection = first.DataCollection;
			DatasourceTV = first.DatasourceTV;
			InitializeComponent();
			Text = first.WizardName;
			ShowPages();
		}

		/// <summary>
		/// Wizard for the selected items, whose wizard data the caller sets afterwards.
		/// </summary>
		public ReportWizardForm(IEnumerable<ITreeViewData> selectedItems, RecursiveTreeViewdataCollection dataCollection, ListTreeViewData datasourceTV, Reports.Interfaces.IReportPlugin report)
			: this(new ReportInfoHolder(selectedItems, dataCollection, datasourceTV, report))
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// The tree items the report is made for; the first names the PDF when all open wizards are
		/// saved.
		/// </summary>
		public List<ITreeViewData> _SelectTVD { get; private set; }

		public RecursiveTreeViewdataCollection RecursiveTreeViewdataCollection { get; private set; }

		public ListTreeViewData DatasourceTV { get; private set; }

		/// <summary>
		/// Wizard data of the (first) report. Setting it builds the pages again from the new data.
		/// </summary>
		public WData.WizardData WizardData
		{
			get { return reportInfoHolders.First().WizardData; }
			set
			{
				var first = reportInfoHolders.First();
				reportInfoHolders[0] = new ReportInfoHolder(first.LicensedItems, first.DataCollection, first.DatasourceTV, first.Report, value);
				ShowPages();
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// One tab for each visible page of every report, filled from the wizard data.
		/// </summary>
		private void ShowPages()
		{
			tabPages.TabPages.Clear();
			foreach (var pageInfo in reportInfoHolders.SelectMany(h => h.Pages).Where(p => p.PageVisible))
			{
				var page = (CertificatePage)Activator.CreateInstance(pageInfo.CertificatePageType, pageInfo);
				page.FillAndModifyPageControls();
				var tab = new Reports.ReportXtraTabPage();
				tab.Controls.Add(page);
				tab.Text = string.IsNullOrEmpty(page.Text) ? pageInfo.PageIndex.ToString() : page.Text;
				tabPages.TabPages.Add(tab);
			}
		}

		/// <summary>
		/// The PDF of all pages of the wizard's reports.
		/// </summary>
		public PdfSharp.Pdf.PdfDocument createPDFDocument()
		{
			if (reportInfoHolders.Count == 1)
			{
				using (var pdfCreator = new PdfCreator(reportInfoHolders[0].Pages, reportInfoHolders[0].Report))
				{
					return pdfCreator.createPDFDocument(true);
				}
			}

			var merged = new PdfSharp.Pdf.PdfDocument();
			foreach (var holder in reportInfoHolders)
			{
				using (var pdfCreator = new PdfCreator(holder.Pages, holder.Report))
				using (var pdf = pdfCreator.createPDFDocument(true))
				using (var ms = new MemoryStream())
				{
					// Pages go into another document only from a document opened for import.
					pdf.Save(ms, false);
					using (var imported = PdfReader.Open(ms, PdfDocumentOpenMode.Import))
					{
						foreach (PdfPage page in imported.Pages)
						{
							merged.AddPage(page);
						}
					}
				}
			}
			return merged;
		}

		/// <summary>
		/// Saves the report PDF under fileName and opens it when openFile is set. Returns true when
		/// the PDF could not be written, so that a caller saving several wizards stops.
		/// </summary>
		public bool SaveToPdf(string fileName, bool openFile = true)
		{
			try
			{
				using (var pdf = createPDFDocument())
				{
					pdf.Save(fileName);
				}
				if (openFile)
				{
					MFile.OpenWithItsProgram(fileName);
				}
				return false;
			}
			catch (Exception ex)
			{
				MLogger.WriteError("SaveToPdf: " + fileName, ex, true);
				Prompt.ShowMessageBoxError(Messages.ErrorOccured);
				return true;
			}
		}

		private void btnSaveToPdf_ItemClick(object sender, ItemClickEventArgs e)
		{
			using (var saveDialog = new SaveFileDialog { Filter = "PDF (*.pdf)|*.pdf", FileName = reportInfoHolders.First().WizardName + ".pdf" })
			{
				if (saveDialog.ShowDialog(this) == DialogResult.OK)
				{
					SaveToPdf(saveDialog.FileName);
				}
			}
		}

		/// <summary>
		/// Writes the wizard data as a report template (.rtmpl): its header, stored parameters and
		/// structure objects, without the project's tree, stamped with the checksum that opening a
		/// template checks. The template editor and "create from template" read it.
		/// </summary>
		public void SaveTemplate(string fileName)
		{
			var xml = new WizardDataStorer(WizardData, false).WizardXml;
			var crc = new CRCheck();
			xml.Root.SetAttributeValue(MStructure.Id.StringValue, crc.ComputeCRC(crc.getContentForElsalixReportCrcChecking(xml.ToString())));
			xml.Save(fileName);
		}

		private void btnSaveTemplate_ItemClick(object sender, ItemClickEventArgs e)
		{
			// An opened template is saved back to its file unless another is chosen.
			using (var saveDialog = new SaveFileDialog { Filter = "Report Template files (*.rtmpl)|*.rtmpl", DefaultExt = ".rtmpl", FileName = WizardData.FileInfo?.FullName ?? reportInfoHolders.First().WizardName + ".rtmpl" })
			{
				if (saveDialog.ShowDialog(this) == DialogResult.OK)
				{
					try
					{
						SaveTemplate(saveDialog.FileName);
					}
					catch (Exception ex)
					{
						MLogger.WriteError("SaveTemplate: " + saveDialog.FileName, ex, true);
						Prompt.ShowMessageBoxError(Messages.CreateTemplateError);
					}
				}
			}
		}

		private void InitializeComponent()
		{
			this.ribbon = new RibbonControl();
			this.btnSaveToPdf = new BarButtonItem();
			this.btnSaveTemplate = new BarButtonItem();
			this.ribbonPage1 = new RibbonPage();
			this.ribbonPageGroup1 = new RibbonPageGroup();
			this.tabPages = new XtraTabControl();
			((ISupportInitialize)(this.ribbon)).BeginInit();
			this.SuspendLayout();
			this.ribbon.Items.AddRange(new BarItem[] { this.btnSaveToPdf, this.btnSaveTemplate });
			this.ribbon.MdiMergeStyle = RibbonMdiMergeStyle.Always;
			this.ribbon.Name = "ribbon";
			this.ribbon.Pages.AddRange(new RibbonPage[] { this.ribbonPage1 });
			this.btnSaveToPdf.Caption = "Save to PDF";
			this.btnSaveToPdf.Id = 1;
			this.btnSaveToPdf.ImageOptions.LargeImage = global::Manager.ReportWizard.Properties.Resources.acrobat;
			this.btnSaveToPdf.Name = "btnSaveToPdf";
			this.btnSaveToPdf.ItemClick += new ItemClickEventHandler(this.btnSaveToPdf_ItemClick);
			this.btnSaveTemplate.Caption = "Save template";
			this.btnSaveTemplate.Id = 2;
			this.btnSaveTemplate.Name = "btnSaveTemplate";
			this.btnSaveTemplate.ItemClick += new ItemClickEventHandler(this.btnSaveTemplate_ItemClick);
			this.ribbonPage1.Groups.AddRange(new RibbonPageGroup[] { this.ribbonPageGroup1 });
			this.ribbonPage1.Name = "ribbonPage1";
			this.ribbonPage1.Text = "Report";
			this.ribbonPageGroup1.ItemLinks.Add(this.btnSaveToPdf);
			this.ribbonPageGroup1.ItemLinks.Add(this.btnSaveTemplate);
			this.ribbonPageGroup1.Name = "ribbonPageGroup1";
			this.tabPages.Dock = DockStyle.Fill;
			this.tabPages.Name = "tabPages";
			this.ClientSize = new System.Drawing.Size(860, 1000);
			this.Controls.Add(this.tabPages);
			this.Controls.Add(this.ribbon);
			this.Name = "ReportWizardForm";
			this.Ribbon = this.ribbon;
			((ISupportInitialize)(this.ribbon)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
