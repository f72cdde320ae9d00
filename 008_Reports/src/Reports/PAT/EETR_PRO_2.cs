/*
 * Shows the second page of a PAT certificate: a master-detail banded grid of appliances, which can
 * also be exported to PDF. The constructor wires cell renderers for detailGridViewSAV and its two
 * child levels, "Measurements" and "Visuals", and all of them share one dataKeeper list.
 * FillAndModifyPageControls and CreateAndFillPdfPages both read the appliance list from the wizard
 * object and rebuild the grid through ReportUtils. They hold it in dataset only for the length of
 * that call. The grid event handlers choose relation names and child lists for detail rows, draw
 * +/- row indicators, shrink column fonts to fit, and expand master rows before printing and
 * collapse them after.
 */
using DevExpress.Drawing.Native;
using DevExpress.XtraEditors;
using PdfSharp.Pdf;
using Reports.Components;
using Reports.Helper;
using Reports.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Row = System.Data.DataRow;

namespace Reports.PAT
{
    /// <summary>
    /// Class to be implemented for a second page
    /// of the PAT certificate.
    /// </summary>
    public partial class EETR_PRO_2 : PageA4Portrait
    {
        // Member to hold the overall data
        // that belongs to this page.
        private WData.WizardApplianceCollection dataset;
        /// <summary>
        /// Holds the renderers built in the constructor so that Dispose can dispose each one;
        /// nothing else reads this list.
        /// </summary>
        private readonly List<IDisposable> cellRenderers = new List<IDisposable>();
        /// <summary>
        /// One list is shared by every renderer and by detailGridViewSAV's child-list and empty-row
        /// handlers through ReportUtils.GetDetailData; CellRenderer.SetText finds entries in it by
        /// MeasurementId matched against a row's "mid" value.
        /// </summary>
        private List<DataRowDataKeeper> dataKeeper = new List<DataRowDataKeeper>();
        /// <summary>
        /// Part of the indentifier for this page.
        /// </summary>
        public EETR_PRO_2()
        {
            // Must run first, because the renderers below reference the grid views and popup
            // containers that InitializeComponent creates.
            InitializeComponent();

            PageStreamNumber = "2";
            PdfPageFilePath = "PAT_DEU_2.pdf";

            // Create the cell renderer
            cellRenderers.Add(new GroupRenderer<Control>()
            {
                GridView = detailGridViewSAV,
                DataKeeper = dataKeeper,
                TemplateSelector = SelectGroupRowTemplate
            });

            // Renders detailGridViewSAV cells with detailSAVPopupContainer as template; its child
            // renderers carry the relation names "Measurements" and "Visuals", which match the
            // level-tree nodes and the names chosen in detailGridViewSAV_MasterRowGetRelationName.
            cellRenderers.Add(new CellRenderer()
            {
                GridView = detailGridViewSAV,
                Template = detailSAVPopupContainer,
                DataKeeper = dataKeeper,
                Editor = new CellEditor(detailSAVPopupContainer),
                ChildRenderers =
                {
                    new CellRenderer()
                    {
                        RelationName = "Measurements",
                        GridView = measurementsGridView,
                        DataKeeper = dataKeeper,
                        Template = measurementsPopupContainer,
                        Editor = new CellEditor(measurementsPopupContainer)
                    },
                    new CellRenderer()
                    {
                        RelationName = "Visuals",
                        GridView = visualsGridView,
                        DataKeeper = dataKeeper,
                        Template = visualsPopupContainer,
                        Editor = new CellEditor(visualsPopupContainer)
                    }
                }
            });
        }
        /// <summary>
        /// The constructor should set the title after .NET
        /// has initialized all it's internal control structures.
        /// </summary>
        public EETR_PRO_2(Helper.ReportPageInfo info)
            : this()
        {
            // Give some constructor parameters to our internal data
            // holders.
            ReportPageInfo = info;

            // Uses the wizard object's Name as the page title, so info and info.WizardObject must
            // be set.
            this.Text = info.WizardObject.Name;
            // Called after ReportPageInfo is assigned, because SetGroupTexts reads the report
            // culture from it.
            SetGroupTexts();
        }

        /// <summary>
        /// Sets the group texts of the certificate derived from our internal container store.
        /// </summary>
        private void SetGroupTexts()
        {
            // When called off the UI thread, it re-runs itself synchronously on that thread and
            // returns, so the labels are set only once and only on the UI thread.
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() =>
                {
                    SetGroupTexts();
                }));
                return;
            }

            // Each header label is looked up in the report's culture when MlReport exists,
            // otherwise in the current thread culture; ResourceManager.GetString yields null for a
            // missing key, leaving the label empty.
            this.lbl_Results.Text = ResourceDealer.Properties.Resources.ResourceManager.GetString("Results", ReportPageInfo.IReport.MlReport?.CultureInfo ?? CultureInfo.CurrentCulture);
            this.lbl_Limits.Text = ResourceDealer.Properties.Resources.ResourceManager.GetString("Limits", ReportPageInfo.IReport.MlReport?.CultureInfo ?? CultureInfo.CurrentCulture);
            this.lbl_Parameters.Text = ResourceDealer.Properties.Resources.ResourceManager.GetString("Parameters", ReportPageInfo.IReport.MlReport?.CultureInfo ?? CultureInfo.CurrentCulture);
            this.lbl_Status.Text = ResourceDealer.Properties.Resources.ResourceManager.GetString("Status", ReportPageInfo.IReport.MlReport?.CultureInfo ?? CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Fill and modify controls of the second page.
        /// It is opened as a copy of the first one, so all controls,
        /// that need to have other values for the PAT certificate etc.,
        /// need to be modified.
        /// </summary>
		public override void FillAndModifyPageControls()
		{
			// The base fill runs before the appliance list is read, so the base page controls are
			// ready before the grid is built.
			base.FillAndModifyPageControls();
            // The page expects PAT wizard data; the appliance list it exposes is the grid's data
            // source.
            dataset = (ReportPageInfo.WizardObject.WizardObjectData as WData.WizardObjectDataClassPAT).ApplianceList;

            if (dataset != null)
            {
                // Builds the master rows and detail levels into the scrollable control and grid;
                // the returned index is kept in StartIndex.
                StartIndex = Reports.ReportUtils.CreateAndFillBandedMasterDetailTable(ReportPageInfo.IReport, this, dataset, _mds_xtraScrollableControl3, _pnc_MasterRowPanel,
                    abg_gridControl1, advBandedGridView1, detailGridViewSAV, ReportPageInfo.IReport.CertificateDefinition);
                // Simulates a left click 2 px inside the indicator bounds recorded for row 0 (row
                // handle 0); RowClick toggles that row's expansion only if the point hits the row
                // indicator. If row 0 has not been painted yet, the bounds are empty and the point
                // is (2,2).
                advBandedGridView1_RowClick(advBandedGridView1, new DevExpress.XtraGrid.Views.Grid.RowCellClickEventArgs(new DevExpress.Utils.DXMouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, rowIndicatorBounds.X + 2, rowIndicatorBounds.Y + 2, 1), 0, null));
            }
            // The dataset is kept only while the grid is built; afterwards the page holds no
            // reference to it.
            dataset = null;
		}

        /// <summary>
        /// Updated by CustomDrawRowIndicator each time row handle 0 is painted, and read by
        /// FillAndModifyPageControls to aim its simulated click.
        /// </summary>
        private Rectangle rowIndicatorBounds = new Rectangle();

        /// <summary>
        /// A click in a row's indicator opens or closes that appliance's detail rows, as the +/-
        /// drawn there shows.
        /// </summary>
        private void advBandedGridView1_RowClick(object sender, DevExpress.XtraGrid.Views.Grid.RowClickEventArgs e)
        {
            var view = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            // Clicks outside the indicator, for example on a cell, are ignored, so only the +/-
            // area opens or closes details.
            if (view.CalcHitInfo(e.Location).HitTest != DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest.RowIndicator)
                return;
            // Toggles the row's state: an expanded row collapses, a collapsed row expands.
            view.SetMasterRowExpanded(e.RowHandle, !view.GetMasterRowExpanded(e.RowHandle));
        }

        private void advBandedGridView1_CustomDrawRowIndicator(object sender, DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventArgs e)
        {
            // Only data rows (handle >= 0) are custom painted; negative handles such as group rows
            // keep the default look.
            if(e.Info.IsRowIndicator && e.RowHandle >= 0)
            {
                System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(System.Drawing.Color.LightGray);
                e.Graphics.FillRectangle(brush, e.Bounds);
                // Width - 1 keeps the right edge of the border inside the indicator cell.
                e.Graphics.DrawRectangle(System.Drawing.Pens.Black, new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width - 1, e.Bounds.Height));
                brush.Dispose();
                // Remembers row 0's indicator so the simulated click in FillAndModifyPageControls
                // lands on it.
                if (e.RowHandle == 0)
                    rowIndicatorBounds = e.Bounds;
                DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView gridView = sender as DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView;
                // The glyph is drawn and default painting suppressed only for the master view; a
                // different sender keeps only the grey fill and border.
                if (gridView == advBandedGridView1)
                {
                    if(gridView?.GetMasterRowExpanded(e.RowHandle) == true)
                    {
                        Point point = e.Bounds.Center();
                        // Offsets from the centre place the 16 pt glyph roughly in the middle; "-"
                        // is narrower, so it moves 8 px left where "+" moves 10 px.
                        point.Offset(-8, -10); 
                        e.Graphics.DrawString("-", new Font(e.Appearance.Font.FontFamily, 16f, FontStyle.Bold), new System.Drawing.SolidBrush(Color.DimGray), point);
                    }
                    else
                    {
                        Point point = e.Bounds.Center();
                        point.Offset(-10, -10);
                        e.Graphics.DrawString("+", new Font(e.Appearance.Font.FontFamily, 16f, FontStyle.Bold), new System.Drawing.SolidBrush(Color.DimGray), point);
                    }
                    // Marks the indicator as handled so the grid does not paint its default
                    // indicator over the custom one.
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Create the PDF for this page from the example that has already been saved
        /// to a .pdf file.
        /// </summary>
		public override void CreateAndFillPdfPages(PdfPage referencedPage, PdfdocumentInfo pdfDoc, PdfPrintSettings prSettings)
		{
			// The helper is disposed when the block ends, after the pages are created.
			using (PdfCreatorHelper helper = new PdfCreatorHelper(ReportPageInfo, this))
			{
				// Grid text in the PDF uses the grid control's font.
				prSettings.Font = abg_gridControl1.Font;
                dataset = (ReportPageInfo.WizardObject.WizardObjectData as WData.WizardObjectDataClassPAT).ApplianceList;

                // Rebuilds the grid from the current appliance list before export; unlike the
                // screen fill, the start index is not stored here.
                Reports.ReportUtils.CreateAndFillBandedMasterDetailTable(ReportPageInfo.IReport, this, dataset, _mds_xtraScrollableControl3, _pnc_MasterRowPanel,
                    abg_gridControl1, advBandedGridView1, detailGridViewSAV, ReportPageInfo.IReport.CertificateDefinition);

				// Pages are produced from the grid, with the scrollable control's bounds passed as
				// the area to use.
				helper.CreatePdfPagesFromGridView(referencedPage, pdfDoc, prSettings, abg_gridControl1, _mds_xtraScrollableControl3.Bounds);
			}
			dataset = null;
		}

        /// <summary>
        /// The logo images are disposed whether or not disposing is true, so this also happens on
        /// the finalizer path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Work around disposing of embedded bitmap images in PictureEdit._fixedLogo_ECheck
            BackgroundImage = null;
            _fixedLogo_ECheck?.Image?.Dispose();
            _fixedLogo_ECheck?.Dispose();
            _pictLogo?.Image?.Dispose();
            _pictLogo?.Dispose();

            if (disposing)
            {
                // components is created in InitializeComponent, so the renderers are disposed
                // along with it on a normal Dispose(true).
                if (components != null) 
                {
                    foreach (IDisposable disposable in cellRenderers)
                        disposable.Dispose();
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }


        private void advBandedGridView1_MasterRowGetChildList(object sender, DevExpress.XtraGrid.Views.Grid.MasterRowGetChildListEventArgs e)
        {
            Row row = advBandedGridView1.GetDataRow(e.RowHandle);
        }

        private void advBandedGridView1_MasterRowGetRelationName(object sender, DevExpress.XtraGrid.Views.Grid.MasterRowGetRelationNameEventArgs e)
        {
            // Every master row names the root level node "SingleAutoVisualCollection", so
            // detailGridViewSAV is its detail template.
            e.RelationName = "SingleAutoVisualCollection";
        }

        /// <summary>
        /// All four grid views share this handler, so the wheel scrolls the outer scrollable
        /// control instead of any grid. Example: Value 30 with Delta 120 would give -90 and is
        /// clamped to 0; Value 300 with Delta -120 becomes 420.
        /// </summary>
        private void advBandedGridView1_MouseWheel(object sender, MouseEventArgs e)
        {
            if (_mds_xtraScrollableControl3.VerticalScroll.Value - e.Delta < 0)
                _mds_xtraScrollableControl3.VerticalScroll.Value = 0;
            else
                _mds_xtraScrollableControl3.VerticalScroll.Value -= e.Delta;
        }

        private void detailGridViewSAV_MasterRowGetRelationName(object sender, DevExpress.XtraGrid.Views.Grid.MasterRowGetRelationNameEventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView gridView = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            // Invalid handles leave the relation name as the grid supplied it.
            if (gridView.IsValidRowHandle(e.RowHandle))
            {
                DataRow dataRow = gridView.GetDataRow(e.RowHandle);
                if (dataRow.Table.Columns.Contains("RowType"))
                {
                    // A Measurement row opens the "Measurements" level and a VisualInspection row
                    // opens "Visuals"; other row types, or a table without RowType, keep the
                    // grid's own name.
                    if (dataRow["RowType"].ToString() == Manager.AppUtility.TableRowType.Measurement.ToString())
                        e.RelationName = "Measurements";
                }
                if (dataRow.Table.Columns.Contains("RowType"))
                {
                    if (dataRow["RowType"].ToString() == Manager.AppUtility.TableRowType.VisualInspection.ToString())
                        e.RelationName = "Visuals";
                }
            }
        }

        private void detailGridViewSAV_MasterRowGetChildList(object sender, DevExpress.XtraGrid.Views.Grid.MasterRowGetChildListEventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView gridView = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            DataRow dataRow = gridView.GetDataRow(e.RowHandle);
            // Index 0 is the only relation, because MasterRowGetRelationCount always reports one.
            string relationName = gridView.GetRelationName(e.RowHandle, 0);
            // The child rows come from dataKeeper, not from a DataSet relation, and are exposed
            // through the table's default view.
            e.ChildList = ReportUtils.GetDetailData(dataKeeper, relationName, dataRow).DefaultView;
        }


        private void detailGridViewSAV_MasterRowEmpty(object sender, DevExpress.XtraGrid.Views.Grid.MasterRowEmptyEventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView gridView = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            DataRow dataRow = gridView.GetDataRow(e.RowHandle);
            string relationName = gridView.GetRelationName(e.RowHandle, 0);
            // A row counts as empty when its detail view has no rows, so the grid offers nothing
            // to expand for it.
            e.IsEmpty = ReportUtils.GetDetailData(dataKeeper, relationName, dataRow).DefaultView.Count == 0;
        }

        private void detailGridViewSAV_MasterRowGetRelationCount(object sender, DevExpress.XtraGrid.Views.Grid.MasterRowGetRelationCountEventArgs e)
        {
            // Each detail row has exactly one child relation; its name is chosen per row in
            // detailGridViewSAV_MasterRowGetRelationName.
            e.RelationCount = 1;
        }


        private void detailGridViewSAV_CustomDrawGroupRow(object sender, DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventArgs e)
        {
        }

        private void advBandedGridView1_RowStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowStyleEventArgs e)
        {
            // Runs once, on the first row styled. It takes the smallest size ScaleFontSize returns
            // across all columns, starting from 16, and applies it to every column. Later width
            // changes do not recompute it because isCalculated stays true.
            if (!isCalculated)
            {
                foreach (DevExpress.XtraGrid.Columns.GridColumn col in (sender as DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView).Columns)
                {
                    // Width - 9 leaves a margin inside the cell; the sample text is the column
                    // editor's NullText, which may be null when a column has no editor.
                    float tmpFont = Manager.Util.MFont.ScaleFontSize(col.Width - 9, col.AppearanceCell.Font, col.ColumnEdit?.NullText, ' ', 5.9f);
                    MinFontHeight = Math.Min(tmpFont, MinFontHeight);
                }
                foreach (DevExpress.XtraGrid.Columns.GridColumn col in (sender as DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView).Columns)
                    col.AppearanceCell.Font = new System.Drawing.Font(col.AppearanceCell.Font.FontFamily, MinFontHeight, col.AppearanceCell.Font.Style);
                isCalculated = true;
            }
        }
        private bool isCalculated = false;

        /// <summary>
        /// Upper limit for column font sizes; RowStyle can only lower it, and BeforePrintRow never
        /// prints above it.
        /// </summary>
        private float MinFontHeight = 16;

        private void advBandedGridView1_BeforePrintRow(object sender, DevExpress.XtraGrid.Views.Printing.CancelPrintRowEventArgs e)
        {
            // Negative handles, such as group rows, are printed unchanged.
            if (e.RowHandle < 0)
                return;
            DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView view = sender as DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView;
            // Expands the row so its details print under it; AfterPrintRow collapses it again.
            view.ExpandMasterRow(e.RowHandle);
            foreach (DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn col in view.Columns)
            {
                if(view.GetRowCellValue(e.RowHandle, col) is string value)
                {
                    float tmpFont = Manager.Util.MFont.ScaleFontSize(col.Width - 9, col.AppearanceCell.Font, value, ' ', 5.9f);
                    // Shrinks each string cell's font to fit its value but never above
                    // MinFontHeight. Example: if ScaleFontSize returns 12 and MinFontHeight is 9,
                    // the font becomes 9. Non-string cells keep their font.
                    col.AppearanceCell.Font = new System.Drawing.Font(col.AppearanceCell.Font.FontFamily, Math.Min(tmpFont, MinFontHeight), col.AppearanceCell.Font.Style);
                }
            }
        }
        /// <summary>
        /// Counts printed master rows across the whole page lifetime and is never reset.
        /// </summary>
        int printedRowCount = 1;
        private void advBandedGridView1_AfterPrintRow(object sender, DevExpress.XtraGrid.Views.Printing.PrintRowEventArgs e)
        {
            (sender as DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView).CollapseMasterRow(e.RowHandle);
            // The postfix check sees the old value, so DoEvents runs on the 50th, 100th, … printed
            // row, letting the UI process messages during long prints.
            if (printedRowCount++ % 50 == 0)
                Application.DoEvents();
        }

        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit0;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit1;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit2;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit3;
        private DevExpress.XtraEditors.ComboBoxEdit cbe_Project;
        private DevExpress.XtraEditors.ComboBoxEdit cbe_MasterName;
        private DevExpress.XtraEditors.DateEdit de_TestEdit;
        private DevExpress.XtraEditors.DateEdit de_RetestDate;
        private DevExpress.XtraEditors.ComboBoxEdit cbe_Comment;
        private DevExpress.XtraEditors.ComboBoxEdit cbe_TestSite;
        private DevExpress.XtraEditors.ComboBoxEdit cbe_Serial;
        private DevExpress.XtraEditors.ComboBoxEdit cbe_User;
        private PanelControl _pnc_MasterRowPanel;
        private System.ComponentModel.IContainer components;
        private PanelControl pnc_ProjectName;
        private LabelControl lbl_Name;
        private PanelControl pnc_TestInfo;
        private LabelControl lbl_TestDate;
        private LabelControl lbl_retestdate;
        private LabelControl lbl_Coment;
        private LabelControl lbl_Testsite;
        private PanelControl pnc_SerialUser;
        private LabelControl lbl_User;
        private LabelControl lbl_Serial;
        private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView advBandedGridView1;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand1;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand2;
		private XtraScrollableControl _mds_xtraScrollableControl3;
		private DevExpress.XtraGrid.GridControl abg_gridControl1;
        private DevExpress.XtraEditors.ComboBoxEdit cbe_Project1;
        private DevExpress.XtraEditors.PictureEdit _pictLogo;
        private DevExpress.XtraEditors.PictureEdit _fixedLogo_ECheck;
        private DevExpress.XtraGrid.Views.Grid.GridView visualsGridView;
        private DevExpress.XtraBars.PopupControlContainer visualsPopupContainer;
        private Manager.WindowsComponents.MemoEditMWheel me_Results_Visual_nowordwrap;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.PopupControlContainer measurementsPopupContainer;
        private Manager.WindowsComponents.MemoEditMWheel me_Results;
        private Manager.WindowsComponents.MemoEditMWheel me_Limits;
        private Manager.WindowsComponents.MemoEditMWheel me_Parameters;
        private Manager.WindowsComponents.MemoEditMWheel me_Comment;
        private DevExpress.XtraGrid.Views.Grid.GridView measurementsGridView;
        private Manager.WindowsComponents.MemoEditMWheel me_Status;
        private Manager.WindowsComponents.MemoEditMWheel me_Status_Visual_nowordwrap;
        private DevExpress.XtraGrid.Views.Grid.GridView detailGridViewSAV;
        private DevExpress.XtraBars.PopupControlContainer detailSAVPopupContainer;
        private DevExpress.XtraEditors.ComboBoxEdit cbe_Name_SAV;
        private DevExpress.XtraEditors.ComboBoxEdit cbe_StatusAll_SAV_nowordwrap;
        private DevExpress.XtraGrid.Columns.GridColumn GroupName;
        private DevExpress.XtraBars.PopupControlContainer groupRowdetailSAVPopupContainer;
        private LabelControl lbl_Status;
        private LabelControl lbl_Parameters;
        private LabelControl lbl_Limits;
        private LabelControl lbl_Results;
        private DevExpress.XtraEditors.ComboBoxEdit cbe_MasterAppId;
        private LabelControl lbl_AppId;
        private DevExpress.Utils.SharedImageCollection reportTableImages;
        private CustomControls.SignaturePictureEdit _pictSignature;
        private CustomControls.SignaturePlaceholder signaturePlaceholder1;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EETR_PRO_2));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode2 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode3 = new DevExpress.XtraGrid.GridLevelNode();
            this.detailGridViewSAV = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.GroupName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.abg_gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.advBandedGridView1 = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.visualsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.measurementsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.comboBoxEdit0 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboBoxEdit1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboBoxEdit2 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboBoxEdit3 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cbe_Project = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cbe_MasterName = new DevExpress.XtraEditors.ComboBoxEdit();
            this.de_TestEdit = new DevExpress.XtraEditors.DateEdit();
            this.de_RetestDate = new DevExpress.XtraEditors.DateEdit();
            this.cbe_Comment = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cbe_TestSite = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cbe_Serial = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cbe_User = new DevExpress.XtraEditors.ComboBoxEdit();
            this._pnc_MasterRowPanel = new DevExpress.XtraEditors.PanelControl();
            this.pnc_ProjectName = new DevExpress.XtraEditors.PanelControl();
            this.cbe_Project1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lbl_Name = new DevExpress.XtraEditors.LabelControl();
            this.lbl_AppId = new DevExpress.XtraEditors.LabelControl();
            this.cbe_MasterAppId = new DevExpress.XtraEditors.ComboBoxEdit();
            this.pnc_TestInfo = new DevExpress.XtraEditors.PanelControl();
            this.lbl_TestDate = new DevExpress.XtraEditors.LabelControl();
            this.lbl_retestdate = new DevExpress.XtraEditors.LabelControl();
            this.lbl_Coment = new DevExpress.XtraEditors.LabelControl();
            this.lbl_Testsite = new DevExpress.XtraEditors.LabelControl();
            this.pnc_SerialUser = new DevExpress.XtraEditors.PanelControl();
            this.lbl_Serial = new DevExpress.XtraEditors.LabelControl();
            this.lbl_User = new DevExpress.XtraEditors.LabelControl();
            this.gridBand1 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.gridBand2 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this._mds_xtraScrollableControl3 = new DevExpress.XtraEditors.XtraScrollableControl();
            this.groupRowdetailSAVPopupContainer = new DevExpress.XtraBars.PopupControlContainer(this.components);
            this.lbl_Status = new DevExpress.XtraEditors.LabelControl();
            this.lbl_Parameters = new DevExpress.XtraEditors.LabelControl();
            this.lbl_Limits = new DevExpress.XtraEditors.LabelControl();
            this.lbl_Results = new DevExpress.XtraEditors.LabelControl();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.detailSAVPopupContainer = new DevExpress.XtraBars.PopupControlContainer(this.components);
            this.cbe_Name_SAV = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cbe_StatusAll_SAV_nowordwrap = new DevExpress.XtraEditors.ComboBoxEdit();
            this.measurementsPopupContainer = new DevExpress.XtraBars.PopupControlContainer(this.components);
            this.me_Status = new Manager.WindowsComponents.MemoEditMWheel();
            this.me_Results = new Manager.WindowsComponents.MemoEditMWheel();
            this.me_Limits = new Manager.WindowsComponents.MemoEditMWheel();
            this.me_Parameters = new Manager.WindowsComponents.MemoEditMWheel();
            this.me_Comment = new Manager.WindowsComponents.MemoEditMWheel();
            this.visualsPopupContainer = new DevExpress.XtraBars.PopupControlContainer(this.components);
            this.me_Status_Visual_nowordwrap = new Manager.WindowsComponents.MemoEditMWheel();
            this.me_Results_Visual_nowordwrap = new Manager.WindowsComponents.MemoEditMWheel();
            this._pictLogo = new DevExpress.XtraEditors.PictureEdit();
            this._fixedLogo_ECheck = new DevExpress.XtraEditors.PictureEdit();
            this.reportTableImages = new DevExpress.Utils.SharedImageCollection(this.components);
            this._pictSignature = new Reports.CustomControls.SignaturePictureEdit();
            this.signaturePlaceholder1 = new Reports.CustomControls.SignaturePlaceholder();
            ((System.ComponentModel.ISupportInitialize)(this.detailGridViewSAV)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.abg_gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.advBandedGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.visualsGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.measurementsGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit0.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_Project.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_MasterName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.de_TestEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.de_TestEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.de_RetestDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.de_RetestDate.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_Comment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_TestSite.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_Serial.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_User.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._pnc_MasterRowPanel)).BeginInit();
            this._pnc_MasterRowPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnc_ProjectName)).BeginInit();
            this.pnc_ProjectName.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_Project1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_MasterAppId.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnc_TestInfo)).BeginInit();
            this.pnc_TestInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnc_SerialUser)).BeginInit();
            this.pnc_SerialUser.SuspendLayout();
            this._mds_xtraScrollableControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupRowdetailSAVPopupContainer)).BeginInit();
            this.groupRowdetailSAVPopupContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.detailSAVPopupContainer)).BeginInit();
            this.detailSAVPopupContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_Name_SAV.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_StatusAll_SAV_nowordwrap.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.measurementsPopupContainer)).BeginInit();
            this.measurementsPopupContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.me_Status.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.me_Results.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.me_Limits.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.me_Parameters.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.me_Comment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.visualsPopupContainer)).BeginInit();
            this.visualsPopupContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.me_Status_Visual_nowordwrap.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.me_Results_Visual_nowordwrap.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._pictLogo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._fixedLogo_ECheck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportTableImages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportTableImages.ImageSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._pictSignature.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.signaturePlaceholder1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // detailGridViewSAV
            // 
            this.detailGridViewSAV.Appearance.GroupRow.BackColor = System.Drawing.SystemColors.Control;
            this.detailGridViewSAV.Appearance.GroupRow.Font = ((System.Drawing.Font)(resources.GetObject("detailGridViewSAV.Appearance.GroupRow.Font")));
            this.detailGridViewSAV.Appearance.GroupRow.Options.UseBackColor = true;
            this.detailGridViewSAV.Appearance.GroupRow.Options.UseFont = true;
            this.detailGridViewSAV.Appearance.Row.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            this.detailGridViewSAV.Appearance.Row.Options.UseBackColor = true;
            this.detailGridViewSAV.AppearancePrint.GroupRow.BackColor = System.Drawing.SystemColors.ControlLight;
            this.detailGridViewSAV.AppearancePrint.GroupRow.Options.UseBackColor = true;
            this.detailGridViewSAV.AppearancePrint.Row.BackColor = System.Drawing.Color.Beige;
            this.detailGridViewSAV.AppearancePrint.Row.Options.UseBackColor = true;
            this.detailGridViewSAV.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.GroupName});
            this.detailGridViewSAV.GridControl = this.abg_gridControl1;
            resources.ApplyResources(this.detailGridViewSAV, "detailGridViewSAV");
            this.detailGridViewSAV.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this.detailGridViewSAV.Name = "detailGridViewSAV";
            this.detailGridViewSAV.OptionsPrint.ExpandAllDetails = true;
            this.detailGridViewSAV.OptionsPrint.PrintDetails = true;
            this.detailGridViewSAV.CustomDrawGroupRow += new DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventHandler(this.detailGridViewSAV_CustomDrawGroupRow);
            this.detailGridViewSAV.MasterRowEmpty += new DevExpress.XtraGrid.Views.Grid.MasterRowEmptyEventHandler(this.detailGridViewSAV_MasterRowEmpty);
            this.detailGridViewSAV.MasterRowGetChildList += new DevExpress.XtraGrid.Views.Grid.MasterRowGetChildListEventHandler(this.detailGridViewSAV_MasterRowGetChildList);
            this.detailGridViewSAV.MasterRowGetRelationName += new DevExpress.XtraGrid.Views.Grid.MasterRowGetRelationNameEventHandler(this.detailGridViewSAV_MasterRowGetRelationName);
            this.detailGridViewSAV.MasterRowGetRelationCount += new DevExpress.XtraGrid.Views.Grid.MasterRowGetRelationCountEventHandler(this.detailGridViewSAV_MasterRowGetRelationCount);
            this.detailGridViewSAV.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.advBandedGridView1_MouseWheel);
            // 
            // GroupName
            // 
            resources.ApplyResources(this.GroupName, "GroupName");
            this.GroupName.FieldName = "GroupName";
            this.GroupName.Name = "GroupName";
            // 
            // abg_gridControl1
            // 
            gridLevelNode1.LevelTemplate = this.detailGridViewSAV;
            gridLevelNode2.LevelTemplate = this.visualsGridView;
            gridLevelNode2.RelationName = "Visuals";
            gridLevelNode3.LevelTemplate = this.measurementsGridView;
            gridLevelNode3.RelationName = "Measurements";
            gridLevelNode1.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode2,
            gridLevelNode3});
            gridLevelNode1.RelationName = "SingleAutoVisualCollection";
            this.abg_gridControl1.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            resources.ApplyResources(this.abg_gridControl1, "abg_gridControl1");
            this.abg_gridControl1.MainView = this.advBandedGridView1;
            this.abg_gridControl1.Name = "abg_gridControl1";
            this.abg_gridControl1.ShowOnlyPredefinedDetails = true;
            this.abg_gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.advBandedGridView1,
            this.visualsGridView,
            this.measurementsGridView,
            this.detailGridViewSAV});
            // 
            // advBandedGridView1
            // 
            this.advBandedGridView1.Appearance.Row.BackColor = System.Drawing.Color.AliceBlue;
            this.advBandedGridView1.Appearance.Row.Options.UseBackColor = true;
            this.advBandedGridView1.Appearance.RowSeparator.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.advBandedGridView1.Appearance.RowSeparator.Options.UseBackColor = true;
            this.advBandedGridView1.AppearancePrint.Row.BackColor = System.Drawing.Color.AliceBlue;
            this.advBandedGridView1.AppearancePrint.Row.Options.UseBackColor = true;
            this.advBandedGridView1.DetailHeight = 5000;
            this.advBandedGridView1.GridControl = this.abg_gridControl1;
            this.advBandedGridView1.HorzScrollStep = 3;
            this.advBandedGridView1.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this.advBandedGridView1.Name = "advBandedGridView1";
            this.advBandedGridView1.OptionsDetail.SmartDetailExpandButtonMode = DevExpress.XtraGrid.Views.Grid.DetailExpandButtonMode.AlwaysEnabled;
            this.advBandedGridView1.OptionsEditForm.ActionOnModifiedRowChange = DevExpress.XtraGrid.Views.Grid.EditFormModifiedAction.Nothing;
            this.advBandedGridView1.OptionsPrint.ExpandAllDetails = true;
            this.advBandedGridView1.OptionsPrint.PrintBandHeader = false;
            this.advBandedGridView1.OptionsPrint.PrintDetails = true;
            this.advBandedGridView1.OptionsPrint.PrintFooter = false;
            this.advBandedGridView1.OptionsPrint.PrintGroupFooter = false;
            this.advBandedGridView1.OptionsPrint.PrintHeader = false;
            this.advBandedGridView1.OptionsSelection.UseIndicatorForSelection = false;
            this.advBandedGridView1.RowSeparatorHeight = 2;
            this.advBandedGridView1.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this.advBandedGridView1.BeforePrintRow += new DevExpress.XtraGrid.Views.Base.BeforePrintRowEventHandler(this.advBandedGridView1_BeforePrintRow);
            this.advBandedGridView1.AfterPrintRow += new DevExpress.XtraGrid.Views.Base.AfterPrintRowEventHandler(this.advBandedGridView1_AfterPrintRow);
            this.advBandedGridView1.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.advBandedGridView1_RowClick);
            this.advBandedGridView1.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.advBandedGridView1_CustomDrawRowIndicator);
            this.advBandedGridView1.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.advBandedGridView1_RowStyle);
            this.advBandedGridView1.MasterRowGetChildList += new DevExpress.XtraGrid.Views.Grid.MasterRowGetChildListEventHandler(this.advBandedGridView1_MasterRowGetChildList);
            this.advBandedGridView1.MasterRowGetRelationName += new DevExpress.XtraGrid.Views.Grid.MasterRowGetRelationNameEventHandler(this.advBandedGridView1_MasterRowGetRelationName);
            this.advBandedGridView1.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.advBandedGridView1_MouseWheel);
            // 
            // visualsGridView
            // 
            this.visualsGridView.DetailHeight = 5000;
            this.visualsGridView.GridControl = this.abg_gridControl1;
            this.visualsGridView.LevelIndent = 0;
            this.visualsGridView.Name = "visualsGridView";
            this.visualsGridView.OptionsDetail.DetailMode = DevExpress.XtraGrid.Views.Grid.DetailMode.Embedded;
            this.visualsGridView.OptionsPrint.ExpandAllDetails = true;
            this.visualsGridView.OptionsPrint.PrintDetails = true;
            this.visualsGridView.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.advBandedGridView1_MouseWheel);
            // 
            // measurementsGridView
            // 
            this.measurementsGridView.DetailHeight = 5000;
            this.measurementsGridView.GridControl = this.abg_gridControl1;
            this.measurementsGridView.LevelIndent = 0;
            this.measurementsGridView.Name = "measurementsGridView";
            this.measurementsGridView.OptionsDetail.DetailMode = DevExpress.XtraGrid.Views.Grid.DetailMode.Embedded;
            this.measurementsGridView.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.advBandedGridView1_MouseWheel);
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
            this.comboBoxEdit2.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.comboBoxEdit2.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.comboBoxEdit2.Tag = "2";
            // 
            // comboBoxEdit3
            // 
            resources.ApplyResources(this.comboBoxEdit3, "comboBoxEdit3");
            this.comboBoxEdit3.Name = "comboBoxEdit3";
            this.comboBoxEdit3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEdit3.Properties.Buttons"))))});
            this.comboBoxEdit3.Properties.ReadOnly = true;
            this.comboBoxEdit3.TabStop = false;
            this.comboBoxEdit3.Tag = "3";
            // 
            // cbe_Project
            // 
            resources.ApplyResources(this.cbe_Project, "cbe_Project");
            this.cbe_Project.Name = "cbe_Project";
            this.cbe_Project.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(236, 243, 255);
            this.cbe_Project.Properties.Appearance.Options.UseBackColor = true;
            this.cbe_Project.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbe_Project.Properties.Buttons"))))});
            this.cbe_Project.Tag = "56;1;0;G2";
            // 
            // cbe_MasterName
            // 
            resources.ApplyResources(this.cbe_MasterName, "cbe_MasterName");
            this.cbe_MasterName.Name = "cbe_MasterName";
            this.cbe_MasterName.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(236, 243, 255);
            this.cbe_MasterName.Properties.Appearance.Options.UseBackColor = true;
            this.cbe_MasterName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbe_MasterName.Properties.Buttons"))))});
            this.cbe_MasterName.Tag = "78;2;1;G3";
            // 
            // de_TestEdit
            // 
            resources.ApplyResources(this.de_TestEdit, "de_TestEdit");
            this.de_TestEdit.Name = "de_TestEdit";
            this.de_TestEdit.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(236, 243, 255);
            this.de_TestEdit.Properties.Appearance.Options.UseBackColor = true;
            this.de_TestEdit.Properties.Appearance.Options.UseFont = true;
            this.de_TestEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("de_TestEdit.Properties.Buttons"))))});
            this.de_TestEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.de_TestEdit.Tag = "58;0;1;G1";
            // 
            // de_RetestDate
            // 
            resources.ApplyResources(this.de_RetestDate, "de_RetestDate");
            this.de_RetestDate.Name = "de_RetestDate";
            this.de_RetestDate.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(236, 243, 255);
            this.de_RetestDate.Properties.Appearance.Options.UseBackColor = true;
            this.de_RetestDate.Properties.Appearance.Options.UseFont = true;
            this.de_RetestDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("de_RetestDate.Properties.Buttons"))))});
            this.de_RetestDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.de_RetestDate.Tag = "59;1;1;G2";
            // 
            // cbe_Comment
            // 
            resources.ApplyResources(this.cbe_Comment, "cbe_Comment");
            this.cbe_Comment.Name = "cbe_Comment";
            this.cbe_Comment.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(236, 243, 255);
            this.cbe_Comment.Properties.Appearance.Options.UseBackColor = true;
            this.cbe_Comment.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbe_Comment.Properties.Buttons"))))});
            this.cbe_Comment.Tag = "60;2;1;G3";
            // 
            // cbe_TestSite
            // 
            resources.ApplyResources(this.cbe_TestSite, "cbe_TestSite");
            this.cbe_TestSite.Name = "cbe_TestSite";
            this.cbe_TestSite.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(236, 243, 255);
            this.cbe_TestSite.Properties.Appearance.Options.UseBackColor = true;
            this.cbe_TestSite.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbe_TestSite.Properties.Buttons"))))});
            this.cbe_TestSite.Tag = "61;3;1;G3";
            // 
            // cbe_Serial
            // 
            resources.ApplyResources(this.cbe_Serial, "cbe_Serial");
            this.cbe_Serial.Name = "cbe_Serial";
            this.cbe_Serial.Properties.Appearance.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.cbe_Serial.Properties.Appearance.Options.UseBackColor = true;
            this.cbe_Serial.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbe_Serial.Properties.Buttons"))))});
            this.cbe_Serial.Tag = "62;1;0;G2";
            // 
            // cbe_User
            // 
            resources.ApplyResources(this.cbe_User, "cbe_User");
            this.cbe_User.Name = "cbe_User";
            this.cbe_User.Properties.Appearance.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.cbe_User.Properties.Appearance.Options.UseBackColor = true;
            this.cbe_User.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbe_User.Properties.Buttons"))))});
            this.cbe_User.Tag = "63;3;0;G3";
            // 
            // _pnc_MasterRowPanel
            // 
            this._pnc_MasterRowPanel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this._pnc_MasterRowPanel.Appearance.Options.UseBackColor = true;
            this._pnc_MasterRowPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._pnc_MasterRowPanel.Controls.Add(this.pnc_ProjectName);
            this._pnc_MasterRowPanel.Controls.Add(this.pnc_TestInfo);
            this._pnc_MasterRowPanel.Controls.Add(this.pnc_SerialUser);
            resources.ApplyResources(this._pnc_MasterRowPanel, "_pnc_MasterRowPanel");
            this._pnc_MasterRowPanel.Name = "_pnc_MasterRowPanel";
            this._pnc_MasterRowPanel.Tag = "Appliances";
            // 
            // pnc_ProjectName
            // 
            this.pnc_ProjectName.Appearance.BackColor = System.Drawing.Color.FromArgb(235, 236, 239);
            this.pnc_ProjectName.Appearance.Options.UseBackColor = true;
            this.pnc_ProjectName.Controls.Add(this.cbe_Project1);
            this.pnc_ProjectName.Controls.Add(this.cbe_Project);
            this.pnc_ProjectName.Controls.Add(this.lbl_Name);
            this.pnc_ProjectName.Controls.Add(this.cbe_MasterName);
            this.pnc_ProjectName.Controls.Add(this.lbl_AppId);
            this.pnc_ProjectName.Controls.Add(this.cbe_MasterAppId);
            resources.ApplyResources(this.pnc_ProjectName, "pnc_ProjectName");
            this.pnc_ProjectName.Name = "pnc_ProjectName";
            this.pnc_ProjectName.Tag = "Vertical";
            // 
            // cbe_Project1
            // 
            resources.ApplyResources(this.cbe_Project1, "cbe_Project1");
            this.cbe_Project1.Name = "cbe_Project1";
            this.cbe_Project1.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(236, 243, 255);
            this.cbe_Project1.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("cbe_Project1.Properties.Appearance.Font")));
            this.cbe_Project1.Properties.Appearance.Options.UseBackColor = true;
            this.cbe_Project1.Properties.Appearance.Options.UseFont = true;
            this.cbe_Project1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbe_Project1.Properties.Buttons"))))});
            this.cbe_Project1.Tag = "55;0;0;G1";
            // 
            // lbl_Name
            // 
            this.lbl_Name.Appearance.BackColor = System.Drawing.Color.FromArgb(236, 243, 255);
            this.lbl_Name.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lbl_Name.Appearance.Font")));
            this.lbl_Name.Appearance.Options.UseBackColor = true;
            this.lbl_Name.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lbl_Name, "lbl_Name");
            this.lbl_Name.Name = "lbl_Name";
            this.lbl_Name.Tag = "Type;2;0;G3";
            // 
            // lbl_AppId
            // 
            this.lbl_AppId.Appearance.BackColor = System.Drawing.Color.FromArgb(236, 243, 255);
            this.lbl_AppId.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lbl_AppId.Appearance.Font")));
            this.lbl_AppId.Appearance.Options.UseBackColor = true;
            this.lbl_AppId.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lbl_AppId, "lbl_AppId");
            this.lbl_AppId.Name = "lbl_AppId";
            this.lbl_AppId.Tag = "ApplianceID;3;0;G3";
            // 
            // cbe_MasterAppId
            // 
            resources.ApplyResources(this.cbe_MasterAppId, "cbe_MasterAppId");
            this.cbe_MasterAppId.Name = "cbe_MasterAppId";
            this.cbe_MasterAppId.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(236, 243, 255);
            this.cbe_MasterAppId.Properties.Appearance.Options.UseBackColor = true;
            this.cbe_MasterAppId.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbe_MasterAppId.Properties.Buttons"))))});
            this.cbe_MasterAppId.Tag = "57;3;1;G3";
            // 
            // pnc_TestInfo
            // 
            this.pnc_TestInfo.Controls.Add(this.lbl_TestDate);
            this.pnc_TestInfo.Controls.Add(this.de_TestEdit);
            this.pnc_TestInfo.Controls.Add(this.lbl_retestdate);
            this.pnc_TestInfo.Controls.Add(this.de_RetestDate);
            this.pnc_TestInfo.Controls.Add(this.lbl_Coment);
            this.pnc_TestInfo.Controls.Add(this.cbe_Comment);
            this.pnc_TestInfo.Controls.Add(this.lbl_Testsite);
            this.pnc_TestInfo.Controls.Add(this.cbe_TestSite);
            resources.ApplyResources(this.pnc_TestInfo, "pnc_TestInfo");
            this.pnc_TestInfo.Name = "pnc_TestInfo";
            this.pnc_TestInfo.Tag = "Vertical";
            // 
            // lbl_TestDate
            // 
            this.lbl_TestDate.Appearance.BackColor = System.Drawing.Color.FromArgb(236, 243, 255);
            this.lbl_TestDate.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lbl_TestDate.Appearance.Font")));
            this.lbl_TestDate.Appearance.Options.UseBackColor = true;
            this.lbl_TestDate.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lbl_TestDate, "lbl_TestDate");
            this.lbl_TestDate.Name = "lbl_TestDate";
            this.lbl_TestDate.Tag = "TestDate;0;0;G1";
            // 
            // lbl_retestdate
            // 
            this.lbl_retestdate.Appearance.BackColor = System.Drawing.Color.FromArgb(236, 243, 255);
            this.lbl_retestdate.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lbl_retestdate.Appearance.Font")));
            this.lbl_retestdate.Appearance.Options.UseBackColor = true;
            this.lbl_retestdate.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lbl_retestdate, "lbl_retestdate");
            this.lbl_retestdate.Name = "lbl_retestdate";
            this.lbl_retestdate.Tag = "RetestDate;1;0;G2";
            // 
            // lbl_Coment
            // 
            this.lbl_Coment.Appearance.BackColor = System.Drawing.Color.FromArgb(236, 243, 255);
            this.lbl_Coment.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lbl_Coment.Appearance.Font")));
            this.lbl_Coment.Appearance.Options.UseBackColor = true;
            this.lbl_Coment.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lbl_Coment, "lbl_Coment");
            this.lbl_Coment.Name = "lbl_Coment";
            this.lbl_Coment.Tag = "Comment;2;0;G1";
            // 
            // lbl_Testsite
            // 
            this.lbl_Testsite.Appearance.BackColor = System.Drawing.Color.FromArgb(236, 243, 255);
            this.lbl_Testsite.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lbl_Testsite.Appearance.Font")));
            this.lbl_Testsite.Appearance.Options.UseBackColor = true;
            this.lbl_Testsite.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lbl_Testsite, "lbl_Testsite");
            this.lbl_Testsite.Name = "lbl_Testsite";
            this.lbl_Testsite.Tag = "TestSite;3;0;G3";
            // 
            // pnc_SerialUser
            // 
            this.pnc_SerialUser.Controls.Add(this.lbl_Serial);
            this.pnc_SerialUser.Controls.Add(this.cbe_Serial);
            this.pnc_SerialUser.Controls.Add(this.lbl_User);
            this.pnc_SerialUser.Controls.Add(this.cbe_User);
            resources.ApplyResources(this.pnc_SerialUser, "pnc_SerialUser");
            this.pnc_SerialUser.Name = "pnc_SerialUser";
            this.pnc_SerialUser.Tag = "Vertical";
            // 
            // lbl_Serial
            // 
            this.lbl_Serial.Appearance.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.lbl_Serial.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lbl_Serial.Appearance.Font")));
            this.lbl_Serial.Appearance.Options.UseBackColor = true;
            this.lbl_Serial.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lbl_Serial, "lbl_Serial");
            this.lbl_Serial.Name = "lbl_Serial";
            this.lbl_Serial.Tag = "Serial;0;0;G1";
            // 
            // lbl_User
            // 
            this.lbl_User.Appearance.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.lbl_User.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lbl_User.Appearance.Font")));
            this.lbl_User.Appearance.Options.UseBackColor = true;
            this.lbl_User.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lbl_User, "lbl_User");
            this.lbl_User.Name = "lbl_User";
            this.lbl_User.Tag = "User;2;0;G3";
            // 
            // gridBand1
            // 
            resources.ApplyResources(this.gridBand1, "gridBand1");
            this.gridBand1.VisibleIndex = -1;
            // 
            // gridBand2
            // 
            resources.ApplyResources(this.gridBand2, "gridBand2");
            this.gridBand2.VisibleIndex = -1;
            // 
            // _mds_xtraScrollableControl3
            // 
            this._mds_xtraScrollableControl3.AlwaysScrollActiveControlIntoView = false;
            this._mds_xtraScrollableControl3.Appearance.BackColor = System.Drawing.Color.White;
            this._mds_xtraScrollableControl3.Appearance.Options.UseBackColor = true;
            this._mds_xtraScrollableControl3.Controls.Add(this.groupRowdetailSAVPopupContainer);
            this._mds_xtraScrollableControl3.Controls.Add(this.detailSAVPopupContainer);
            this._mds_xtraScrollableControl3.Controls.Add(this.measurementsPopupContainer);
            this._mds_xtraScrollableControl3.Controls.Add(this.visualsPopupContainer);
            this._mds_xtraScrollableControl3.Controls.Add(this.abg_gridControl1);
            this._mds_xtraScrollableControl3.Controls.Add(this._pnc_MasterRowPanel);
            resources.ApplyResources(this._mds_xtraScrollableControl3, "_mds_xtraScrollableControl3");
            this._mds_xtraScrollableControl3.Name = "_mds_xtraScrollableControl3";
            this._mds_xtraScrollableControl3.ScrollBarSmallChange = 3;
            // 
            // groupRowdetailSAVPopupContainer
            // 
            resources.ApplyResources(this.groupRowdetailSAVPopupContainer, "groupRowdetailSAVPopupContainer");
            this.groupRowdetailSAVPopupContainer.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.groupRowdetailSAVPopupContainer.Controls.Add(this.lbl_Status);
            this.groupRowdetailSAVPopupContainer.Controls.Add(this.lbl_Parameters);
            this.groupRowdetailSAVPopupContainer.Controls.Add(this.lbl_Limits);
            this.groupRowdetailSAVPopupContainer.Controls.Add(this.lbl_Results);
            this.groupRowdetailSAVPopupContainer.FormMinimumSize = new System.Drawing.Size(50, 20);
            this.groupRowdetailSAVPopupContainer.Manager = this.barManager1;
            this.groupRowdetailSAVPopupContainer.Name = "groupRowdetailSAVPopupContainer";
            // 
            // lbl_Status
            // 
            this.lbl_Status.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lbl_Status.Appearance.Font")));
            this.lbl_Status.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lbl_Status, "lbl_Status");
            this.lbl_Status.Name = "lbl_Status";
            this.lbl_Status.Tag = "Status;0;3";
            // 
            // lbl_Parameters
            // 
            this.lbl_Parameters.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lbl_Parameters.Appearance.Font")));
            this.lbl_Parameters.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lbl_Parameters, "lbl_Parameters");
            this.lbl_Parameters.Name = "lbl_Parameters";
            this.lbl_Parameters.Tag = "Parameters;0;2";
            // 
            // lbl_Limits
            // 
            this.lbl_Limits.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lbl_Limits.Appearance.Font")));
            this.lbl_Limits.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lbl_Limits, "lbl_Limits");
            this.lbl_Limits.Name = "lbl_Limits";
            this.lbl_Limits.Tag = "Limits;0;1";
            // 
            // lbl_Results
            // 
            this.lbl_Results.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lbl_Results.Appearance.Font")));
            this.lbl_Results.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lbl_Results, "lbl_Results");
            this.lbl_Results.Name = "lbl_Results";
            this.lbl_Results.Tag = "Results;0;0";
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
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
            // detailSAVPopupContainer
            // 
            resources.ApplyResources(this.detailSAVPopupContainer, "detailSAVPopupContainer");
            this.detailSAVPopupContainer.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.detailSAVPopupContainer.Controls.Add(this.cbe_Name_SAV);
            this.detailSAVPopupContainer.Controls.Add(this.cbe_StatusAll_SAV_nowordwrap);
            this.detailSAVPopupContainer.FormMinimumSize = new System.Drawing.Size(50, 20);
            this.detailSAVPopupContainer.Manager = this.barManager1;
            this.detailSAVPopupContainer.Name = "detailSAVPopupContainer";
            // 
            // cbe_Name_SAV
            // 
            resources.ApplyResources(this.cbe_Name_SAV, "cbe_Name_SAV");
            this.cbe_Name_SAV.Name = "cbe_Name_SAV";
            this.cbe_Name_SAV.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("cbe_Name_SAV.Properties.Appearance.Font")));
            this.cbe_Name_SAV.Properties.Appearance.Options.UseFont = true;
            this.cbe_Name_SAV.Properties.Appearance.Options.UseTextOptions = true;
            this.cbe_Name_SAV.Properties.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.cbe_Name_SAV.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbe_Name_SAV.Properties.Buttons"))))});
            this.cbe_Name_SAV.Tag = "Name;0;0;true";
            // 
            // cbe_StatusAll_SAV_nowordwrap
            // 
            resources.ApplyResources(this.cbe_StatusAll_SAV_nowordwrap, "cbe_StatusAll_SAV_nowordwrap");
            this.cbe_StatusAll_SAV_nowordwrap.Name = "cbe_StatusAll_SAV_nowordwrap";
            this.cbe_StatusAll_SAV_nowordwrap.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("cbe_StatusAll_SAV_nowordwrap.Properties.Appearance.Font")));
            this.cbe_StatusAll_SAV_nowordwrap.Properties.Appearance.Options.UseFont = true;
            this.cbe_StatusAll_SAV_nowordwrap.Properties.Appearance.Options.UseTextOptions = true;
            this.cbe_StatusAll_SAV_nowordwrap.Properties.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.cbe_StatusAll_SAV_nowordwrap.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbe_StatusAll_SAV_nowordwrap.Properties.Buttons"))))});
            this.cbe_StatusAll_SAV_nowordwrap.Tag = "StatusAll;0;1;false";
            // 
            // measurementsPopupContainer
            // 
            resources.ApplyResources(this.measurementsPopupContainer, "measurementsPopupContainer");
            this.measurementsPopupContainer.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.measurementsPopupContainer.Controls.Add(this.me_Status);
            this.measurementsPopupContainer.Controls.Add(this.me_Results);
            this.measurementsPopupContainer.Controls.Add(this.me_Limits);
            this.measurementsPopupContainer.Controls.Add(this.me_Parameters);
            this.measurementsPopupContainer.Controls.Add(this.me_Comment);
            this.measurementsPopupContainer.FormMinimumSize = new System.Drawing.Size(50, 20);
            this.measurementsPopupContainer.Manager = this.barManager1;
            this.measurementsPopupContainer.Name = "measurementsPopupContainer";
            // 
            // me_Status
            // 
            resources.ApplyResources(this.me_Status, "me_Status");
            this.me_Status.Name = "me_Status";
            this.me_Status.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("me_Status.Properties.Appearance.Font")));
            this.me_Status.Properties.Appearance.Options.UseFont = true;
            this.me_Status.Tag = "Status;0;3;true";
            // 
            // me_Results
            // 
            resources.ApplyResources(this.me_Results, "me_Results");
            this.me_Results.Name = "me_Results";
            this.me_Results.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("me_Results.Properties.Appearance.Font")));
            this.me_Results.Properties.Appearance.Options.UseFont = true;
            this.me_Results.Tag = "Results;0;0;true";
            // 
            // me_Limits
            // 
            resources.ApplyResources(this.me_Limits, "me_Limits");
            this.me_Limits.Name = "me_Limits";
            this.me_Limits.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("me_Limits.Properties.Appearance.Font")));
            this.me_Limits.Properties.Appearance.ForeColor = System.Drawing.Color.FromArgb(32, 31, 53);
            this.me_Limits.Properties.Appearance.Options.UseFont = true;
            this.me_Limits.Properties.Appearance.Options.UseForeColor = true;
            this.me_Limits.Tag = "Limits;0;1;true";
            // 
            // me_Parameters
            // 
            resources.ApplyResources(this.me_Parameters, "me_Parameters");
            this.me_Parameters.Name = "me_Parameters";
            this.me_Parameters.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("me_Parameters.Properties.Appearance.Font")));
            this.me_Parameters.Properties.Appearance.Options.UseFont = true;
            this.me_Parameters.Tag = "Parameters;0;2;true";
            // 
            // me_Comment
            // 
            resources.ApplyResources(this.me_Comment, "me_Comment");
            this.me_Comment.Name = "me_Comment";
            this.me_Comment.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("me_Comment.Properties.Appearance.Font")));
            this.me_Comment.Properties.Appearance.Options.UseFont = true;
            this.me_Comment.Tag = "Comment;1;0;false";
            // 
            // visualsPopupContainer
            // 
            resources.ApplyResources(this.visualsPopupContainer, "visualsPopupContainer");
            this.visualsPopupContainer.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.visualsPopupContainer.Controls.Add(this.me_Status_Visual_nowordwrap);
            this.visualsPopupContainer.Controls.Add(this.me_Results_Visual_nowordwrap);
            this.visualsPopupContainer.FormMinimumSize = new System.Drawing.Size(50, 20);
            this.visualsPopupContainer.Manager = this.barManager1;
            this.visualsPopupContainer.Name = "visualsPopupContainer";
            // 
            // me_Status_Visual_nowordwrap
            // 
            resources.ApplyResources(this.me_Status_Visual_nowordwrap, "me_Status_Visual_nowordwrap");
            this.me_Status_Visual_nowordwrap.Name = "me_Status_Visual_nowordwrap";
            this.me_Status_Visual_nowordwrap.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("me_Status_Visual_nowordwrap.Properties.Appearance.Font")));
            this.me_Status_Visual_nowordwrap.Properties.Appearance.Options.UseFont = true;
            this.me_Status_Visual_nowordwrap.Tag = "Status;0;1;true";
            // 
            // me_Results_Visual_nowordwrap
            // 
            resources.ApplyResources(this.me_Results_Visual_nowordwrap, "me_Results_Visual_nowordwrap");
            this.me_Results_Visual_nowordwrap.Name = "me_Results_Visual_nowordwrap";
            this.me_Results_Visual_nowordwrap.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("me_Results_Visual_nowordwrap.Properties.Appearance.Font")));
            this.me_Results_Visual_nowordwrap.Properties.Appearance.Options.UseFont = true;
            this.me_Results_Visual_nowordwrap.Tag = "Results;0;0;true";
            // 
            // _pictLogo
            // 
            this._pictLogo.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this._pictLogo, "_pictLogo");
            this._pictLogo.Name = "_pictLogo";
            this._pictLogo.Properties.AllowFocused = false;
            this._pictLogo.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._pictLogo.Properties.ShowMenu = false;
            this._pictLogo.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this._pictLogo.Tag = "73";
            // 
            // _fixedLogo_ECheck
            // 
            this._fixedLogo_ECheck.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this._fixedLogo_ECheck, "_fixedLogo_ECheck");
            this._fixedLogo_ECheck.Name = "_fixedLogo_ECheck";
            this._fixedLogo_ECheck.Properties.AllowFocused = false;
            this._fixedLogo_ECheck.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._fixedLogo_ECheck.Properties.ShowMenu = false;
            this._fixedLogo_ECheck.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this._fixedLogo_ECheck.Tag = "74";
            // 
            // reportTableImages
            // 
            this.reportTableImages.ImageSource.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("reportTableImages.ImageSource.ImageStream")));
            this.reportTableImages.ImageSource.Images.SetKeyName(0, "book_16.png");
            this.reportTableImages.ImageSource.Images.SetKeyName(1, "diskette_16.png");
            this.reportTableImages.ImageSource.Images.SetKeyName(2, "document_16.png");
            this.reportTableImages.ImageSource.Images.SetKeyName(3, "folder_16.png");
            this.reportTableImages.ImageSource.Images.SetKeyName(4, "autotests16.png");
            this.reportTableImages.ImageSource.Images.SetKeyName(5, "ShortcutAutotest16.png");
            this.reportTableImages.ImageSource.Images.SetKeyName(6, "help_16.png");
            this.reportTableImages.ImageSource.Images.SetKeyName(7, "Collapse_blue_16.png");
            this.reportTableImages.ImageSource.Images.SetKeyName(8, "Expand_blue_16.png");
            this.reportTableImages.ImageSource.Images.SetKeyName(9, "find_in_file.png");
            this.reportTableImages.ImageSource.Images.SetKeyName(10, "views_16.png");
            this.reportTableImages.ImageSource.Images.SetKeyName(11, "add_row.png");
            this.reportTableImages.ImageSource.Images.SetKeyName(12, "delete_row.png");
            this.reportTableImages.ImageSource.Images.SetKeyName(13, "white_list_16.png");
            this.reportTableImages.ImageSource.Images.SetKeyName(14, "document_orientation_landscape.png");
            this.reportTableImages.ParentControl = this;
            // 
            // _pictSignature
            // 
            this._pictSignature.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this._pictSignature, "_pictSignature");
            this._pictSignature.Name = "_pictSignature";
            this._pictSignature.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this._pictSignature.Tag = "1001";
            // 
            // signaturePlaceholder1
            // 
            resources.ApplyResources(this.signaturePlaceholder1, "signaturePlaceholder1");
            this.signaturePlaceholder1.MenuManager = this.barManager1;
            this.signaturePlaceholder1.Name = "signaturePlaceholder1";
            this.signaturePlaceholder1.Properties.Appearance.BackColor = System.Drawing.Color.LightYellow;
            this.signaturePlaceholder1.Properties.Appearance.Options.UseBackColor = true;
            this.signaturePlaceholder1.Tag = "tbSignPlaceholder";
            // 
            // EETR_PRO_2
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.signaturePlaceholder1);
            this.Controls.Add(this._pictSignature);
            this.Controls.Add(this._pictLogo);
            this.Controls.Add(this._fixedLogo_ECheck);
            this.Controls.Add(this._mds_xtraScrollableControl3);
            this.Controls.Add(this.comboBoxEdit0);
            this.Controls.Add(this.comboBoxEdit1);
            this.Controls.Add(this.comboBoxEdit2);
            this.Controls.Add(this.comboBoxEdit3);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "EETR_PRO_2";
            ((System.ComponentModel.ISupportInitialize)(this.detailGridViewSAV)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.abg_gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.advBandedGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.visualsGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.measurementsGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit0.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_Project.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_MasterName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.de_TestEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.de_TestEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.de_RetestDate.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.de_RetestDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_Comment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_TestSite.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_Serial.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_User.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._pnc_MasterRowPanel)).EndInit();
            this._pnc_MasterRowPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnc_ProjectName)).EndInit();
            this.pnc_ProjectName.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbe_Project1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_MasterAppId.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnc_TestInfo)).EndInit();
            this.pnc_TestInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnc_SerialUser)).EndInit();
            this.pnc_SerialUser.ResumeLayout(false);
            this._mds_xtraScrollableControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupRowdetailSAVPopupContainer)).EndInit();
            this.groupRowdetailSAVPopupContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.detailSAVPopupContainer)).EndInit();
            this.detailSAVPopupContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbe_Name_SAV.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_StatusAll_SAV_nowordwrap.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.measurementsPopupContainer)).EndInit();
            this.measurementsPopupContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.me_Status.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.me_Results.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.me_Limits.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.me_Parameters.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.me_Comment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.visualsPopupContainer)).EndInit();
            this.visualsPopupContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.me_Status_Visual_nowordwrap.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.me_Results_Visual_nowordwrap.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._pictLogo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._fixedLogo_ECheck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportTableImages.ImageSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportTableImages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._pictSignature.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.signaturePlaceholder1.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Chooses the group-row template: Measurement rows get the
        /// Results/Limits/Parameters/Status header container, all other rows (or non-DataRowView
        /// input) get null.
        /// </summary>
        private Control SelectGroupRowTemplate(object row)
        {
            DataRow dataRow = (row as DataRowView)?.Row;

            if (dataRow != null && dataRow.Table.Columns.Contains("RowType"))
            {
                if (Manager.Database.GUIDataHelper.DatasourceHelper.ValueToString(dataRow["RowType"], null) == Manager.AppUtility.TableRowType.Measurement.ToString())
                    return groupRowdetailSAVPopupContainer;
            }

            return null;
        }

        private class CellRenderer: CellRenderer<DevExpress.XtraBars.PopupControlContainer>
        {
            /// <summary>
            /// Reads the cell text from the row column named by the template's Tag. A missing row,
            /// tag or column gives an empty string.
            /// </summary>
            protected override string GetText(object rowData, Control cellTemplate)
            {
                string cellText = string.Empty;
                DataRow dataRow = (rowData as DataRowView)?.Row;
                if (dataRow == null)
                    return cellText;

                string columnName = GetColumnName(cellTemplate);

                if (string.IsNullOrEmpty(columnName))
                    return cellText;

                // Line breaks are normalised: "\r" is dropped and each "\n" becomes "\r\n", so
                // both "a\r\nb" and "a\nb" end up as "a\r\nb".
                if (dataRow.Table.Columns.Contains(columnName))
                    cellText = dataRow[columnName].ToString()
                                                  .Replace("\r", "")
                                                  .Replace("\n", "\r\n");

                return cellText;
            }

            /// <summary>
            /// Writes the edited template text back to the grid row and to the matching dataKeeper
            /// row, so GetDetailData later returns the edited value.
            /// </summary>
            protected override void SetText(object rowData, Control cellTemplate)
            {
                DataRow dataRow = (rowData as DataRowView)?.Row;
                if (dataRow == null)
                    return;

                string columnName = GetColumnName(cellTemplate);

                if (string.IsNullOrEmpty(columnName))
                    return;

                if (dataRow.Table.Columns.Contains(columnName))
                    dataRow[columnName] = cellTemplate.Text;

                // The keeper entry is matched by comparing MeasurementId with the row's "mid"
                // value.
                DataRowDataKeeper rowDataKeeper = DataKeeper
                                                  .FirstOrDefault(x => x.MeasurementId.Equals(dataRow["mid"]));

                // The keeper copy is updated only when an entry was found and it holds a row.
                if (rowDataKeeper?.Row != null)
                    rowDataKeeper.Row[columnName] = cellTemplate.Text;
            }

            private string GetColumnName(Control cellTemplate)
            {
                if (cellTemplate == null)
                    return null;

                object tag = cellTemplate.Tag;
                if (tag == null)
                    return null;

                // Splits into at most two parts and keeps the first, so "Results;0;0;true" gives
                // "Results"; a tag without ';' is returned whole.
                return tag.ToString().Split(new char[] { ';' }, 2).FirstOrDefault();
            }
        }

        private class CellEditor : CellEditor<DevExpress.XtraBars.PopupControlContainer>
        {
            /// <summary>
            /// Passes the popup container through to the base editor unchanged.
            /// </summary>
            public CellEditor(DevExpress.XtraBars.PopupControlContainer popupContainer) : base(popupContainer) { }
        }
    }
}
