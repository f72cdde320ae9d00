/*
 * Displays an appliance list as a banded master-detail grid on an A4 portrait report page, both on
 * screen and when exported to PDF. Each appliance row expands through the
 * "SingleAutoVisualCollection" relation into detail rows. Each detail row then expands into
 * "Measurements" or "Visuals" rows, chosen by its RowType column. The constructor sets up
 * renderers that paint the popup-container templates into the detail cells and write edits back to
 * the row and to the shared dataKeeper list. FillAndModifyPageControls and CreateAndFillPdfPages
 * both rebuild the grid through ReportUtils.CreateAndFillBandedMasterDetailTable. During printing,
 * each row is expanded before it prints, its fonts are shrunk to fit, and it is collapsed
 * afterwards.
 */
namespace Reports.ELNERIO
{
    using DevExpress.Utils;
    using DevExpress.XtraBars;
    using DevExpress.XtraEditors;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.BandedGrid;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;
    using DevExpress.XtraGrid.Views.Printing;
    using global::Reports.Components;
    using global::Reports.CustomControls;
    using global::Reports.Helper;
    using Manager.Util;
    using PdfSharp.Pdf;
    using ResourceDealer;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Forms;
    using WData;

    public partial class MACHINE_2 : PageA4Portrait
    {
        /// <summary>
        /// Holds every renderer built in the constructor; Dispose disposes them only when disposing
        /// is true and components is not null.
        /// </summary>
        private readonly List<IDisposable> cellRenderers;
        /// <summary>
        /// Set only while FillAndModifyPageControls or CreateAndFillPdfPages runs, and reset to
        /// null at the end of each.
        /// </summary>
        private WizardApplianceCollection dataset;
        /// <summary>
        /// The same list instance goes to every renderer and to ReportUtils.GetDetailData, so
        /// detail lookups and edits written back in CellRenderer.SetText all see one shared set of
        /// kept rows.
        /// </summary>
        private List<DataRowDataKeeper> dataKeeper;
        /// <summary>
        /// Captured once after InitializeComponent so every rescale in
        /// comboBoxEdit4_SelectedIndexChanged starts from the designer font, not from the last
        /// scaled one.
        /// </summary>
        private Font _mainComboFont;
        /// <summary>
        /// Bounds of row 0's indicator, recorded while it is drawn; it stays all-zero until that
        /// first draw happens.
        /// </summary>
        private Rectangle rowIndicatorBounds;

        /// <summary>
        /// A click in a row's indicator opens or closes that appliance's detail rows, as the +/-
        /// drawn there shows.
        /// </summary>
        private void advBandedGridView1_RowClick(object sender, DevExpress.XtraGrid.Views.Grid.RowClickEventArgs e)
        {
            var view = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            // The hit test is recomputed from e.Location, so a synthetic click placed inside the
            // indicator (as FillAndModifyPageControls sends) toggles a row in the same way as a
            // real one.
            if (view.CalcHitInfo(e.Location).HitTest != DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest.RowIndicator)
                return;
            view.SetMasterRowExpanded(e.RowHandle, !view.GetMasterRowExpanded(e.RowHandle));
        }
        /// <summary>
        /// Set by the first RowStyle call and never reset in this class, so the shared column font
        /// size is computed once per page instance.
        /// </summary>
        private bool isCalculated;
        /// <summary>
        /// Starts at 16 and only decreases; it is the smallest font size that fits any column's
        /// NullText, and it caps the per-row font sizes used when printing.
        /// </summary>
        private float MinFontHeight;
        /// <summary>
        /// Counts printed rows across the page's lifetime so that AfterPrintRow can pump the
        /// message queue every 50 rows.
        /// </summary>
        private int printedRowCount;
        private IContainer components;

        private ComboBoxEdit comboBoxEdit0;
        private ComboBoxEdit comboBoxEdit1;
        private ComboBoxEdit comboBoxEdit2;
        private ComboBoxEdit comboBoxEdit3;
        private PanelControl _pnc_MasterRowPanel;
        private AdvBandedGridView advBandedGridView1;
        private GridBand gridBand1;
        private GridBand gridBand2;
        private XtraScrollableControl _mds_xtraScrollableControl3;
        private GridControl abg_gridControl1;
        private GridView visualsGridView;
        private PopupControlContainer visualsPopupContainer;
        private Manager.WindowsComponents.MemoEditMWheel me_Results_Visual_nowordwrap;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private PopupControlContainer measurementsPopupContainer;
        private Manager.WindowsComponents.MemoEditMWheel me_Results;
        private Manager.WindowsComponents.MemoEditMWheel me_Limits;
        private Manager.WindowsComponents.MemoEditMWheel me_Parameters;
        private Manager.WindowsComponents.MemoEditMWheel me_Comment;
        private GridView measurementsGridView;
        private Manager.WindowsComponents.MemoEditMWheel me_Status;
        private Manager.WindowsComponents.MemoEditMWheel me_Status_Visual_nowordwrap;
        private GridView detailGridViewSAV;
        private PopupControlContainer detailSAVPopupContainer;
        private ComboBoxEdit cbe_Name_SAV;
        private ComboBoxEdit cbe_StatusAll_SAV_nowordwrap;
        private GridColumn GroupName;
        private PopupControlContainer groupRowdetailSAVPopupContainer;
        private PictureEdit _pictLogo;
        private ComboBoxEdit comboBoxEdit4;
        private LabelControl lbl_Status;
        private LabelControl lbl_Parameters;
        private LabelControl lbl_Limits;
        private LabelControl lbl_Results;
        private Manager.WindowsComponents.MemoEditMWheel me_Comment_Visual;
        private ComboBoxEdit cbe_Project1;
        private SignaturePictureEdit _pictSignature;
        private SignaturePlaceholder signaturePlaceholder1;

        public MACHINE_2()
        {
            this.cellRenderers = new List<IDisposable>();
            this.dataKeeper = new List<DataRowDataKeeper>();
            // Upper bound for the shared cell font size; RowStyle takes the minimum against it, so
            // columns never print larger than 16.
            this.MinFontHeight = 16F;

            // Must run before the renderer setup below, because the renderers reference grid views
            // and popup containers that only exist after this call.
            this.InitializeComponent();

            this.PdfPageFilePath = "MACHINE_2_ENG.pdf";
            this.PageStreamNumber = "2";
            // Read here rather than earlier because comboBoxEdit4 is created by
            // InitializeComponent.
            this._mainComboFont = this.comboBoxEdit4.Font;

            ////  1.)
            Func<object, Control> templateSelector = (row) =>
            {
                // Only rows whose RowType equals Measurement get the header template with the
                // Results/Limits/Parameters/Status labels. A non-DataRowView item, a table without
                // RowType or any other type returns null.
                DataRow d = (row as DataRowView)?.Row;

                if (d != null && d.Table.Columns.Contains("RowType"))
                {
                    if (Manager.Database.GUIDataHelper.DatasourceHelper.ValueToString(d["RowType"], null) == Manager.AppUtility.TableRowType.Measurement.ToString())
                    {
                        return this.groupRowdetailSAVPopupContainer;
                    }
                }

                return null;
            };

            // Draws group rows of detailGridViewSAV with the template returned by the selector
            // above, sharing dataKeeper with the cell renderers.
            GroupRenderer<Control> groupRenderer = new GroupRenderer<Control>()
            {
                GridView = this.detailGridViewSAV,
                DataKeeper = this.dataKeeper,
                TemplateSelector = templateSelector
            };

            // Added to cellRenderers so it is disposed together with the others in Dispose.
            this.cellRenderers.Add(groupRenderer);

            ////  2.)
            this.cellRenderers.Add(new CellRenderer()
            {
                GridView = this.detailGridViewSAV,
                DataKeeper = this.dataKeeper,
                Template = this.detailSAVPopupContainer,
                Editor = new CellEditor(this.detailSAVPopupContainer),
                ChildRenderers =
                {
                    new CellRenderer()
                    {
                        // These relation names match the level nodes built in InitializeComponent
                        // and the names chosen in detailGridViewSAV_MasterRowGetRelationName; a
                        // child renderer only applies to rows under its own relation.
                        RelationName = "Measurements",
                        GridView = this.measurementsGridView,
                        DataKeeper = this.dataKeeper,
                        Template = this.measurementsPopupContainer,
                        Editor = new CellEditor(this.measurementsPopupContainer)
                    },
                    new CellRenderer()
                    {
                        RelationName = "Visuals",
                        GridView = this.visualsGridView,
                        DataKeeper = this.dataKeeper,
                        Template = this.visualsPopupContainer,
                        Editor = new CellEditor(this.visualsPopupContainer)
                    }
                }
            });
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so controls and renderers exist before
        /// ReportPageInfo is assigned, which SetGroupTexts reads.
        /// </summary>
        public MACHINE_2(ReportPageInfo info) : this()
        {
            this.ReportPageInfo = info;
            this.Text = info.WizardObject.Name;
            this.SetGroupTexts();
        }

        private void SetGroupTexts()
        {
            // Re-enters itself on the control's UI thread, because the label texts must be set
            // there.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => this.SetGroupTexts()));
                return;
            }

            // Uses the report's multilingual culture when MlReport is present, otherwise the
            // current thread culture; each label text comes from the shared resource table under
            // its key.
            this.lbl_Results.Text = ResourceDealer.Properties.Resources.ResourceManager.GetString("Results", this.ReportPageInfo.IReport.MlReport?.CultureInfo ?? CultureInfo.CurrentCulture);
            this.lbl_Limits.Text = ResourceDealer.Properties.Resources.ResourceManager.GetString("Limits", this.ReportPageInfo.IReport.MlReport?.CultureInfo ?? CultureInfo.CurrentCulture);
            this.lbl_Parameters.Text = ResourceDealer.Properties.Resources.ResourceManager.GetString("Parameters", this.ReportPageInfo.IReport.MlReport?.CultureInfo ?? CultureInfo.CurrentCulture);
            this.lbl_Status.Text = ResourceDealer.Properties.Resources.ResourceManager.GetString("Status", this.ReportPageInfo.IReport.MlReport?.CultureInfo ?? CultureInfo.CurrentCulture);
        }

        public override void FillAndModifyPageControls()
        {
            base.FillAndModifyPageControls();
            // Only a null ApplianceList is guarded below; with no list, the grid is left unfilled
            // and nothing is expanded.
            dataset = (ReportPageInfo.WizardObject.WizardObjectData as WizardObjectDataClassPAT).ApplianceList;

            if (dataset != null)
            {
                // The helper's return value becomes StartIndex for this page; the PDF path calls
                // the same helper but discards it.
                this.StartIndex = ReportUtils.CreateAndFillBandedMasterDetailTable(ReportPageInfo.IReport, this, dataset,
                                                                                  this._mds_xtraScrollableControl3,
                                                                                  this._pnc_MasterRowPanel,
                                                                                  this.abg_gridControl1,
                                                                                  this.advBandedGridView1,
                                                                                  this.detailGridViewSAV,
                                                                                  ReportPageInfo.IReport.CertificateDefinition);
                this.advBandedGridView1.SelectRow(0);
                // Fakes a left click 2 pixels inside row 0's remembered indicator; for example,
                // bounds at (0,40) give a click at (2,42). Through RowClick this toggles the first
                // appliance's details open after filling.
                this.advBandedGridView1_RowClick(this.advBandedGridView1, new RowCellClickEventArgs(new DevExpress.Utils.DXMouseEventArgs(MouseButtons.Left, 1, this.rowIndicatorBounds.X + 2, this.rowIndicatorBounds.Y + 2, 1), 0, null));
            }

            // Cleared so the appliance list is held only while the grid is being filled.
            dataset = null;
        }

        private void advBandedGridView1_CustomDrawRowIndicator(object sender, RowIndicatorCustomDrawEventArgs e)
        {
            // Only row 0 is tracked, because the synthetic click in FillAndModifyPageControls
            // targets that row alone.
            if (e.RowHandle == 0)
            {
                this.rowIndicatorBounds = e.Bounds;
            }
        }

        /// <summary>
        /// Rebuilds the grid from the current data before export. The PDF pages are taken from the
        /// grid, limited to the bounds of the scrollable container, and the helper is disposed when
        /// the using block ends.
        /// </summary>
        public override void CreateAndFillPdfPages(PdfPage referencedPage, PdfdocumentInfo pdfDoc, PdfPrintSettings prSettings)
        {
            using (var Pdf = new PdfCreatorHelper(this.ReportPageInfo, this))
            {
                // The print settings take the grid's font, so PDF text starts from the same base
                // font as the screen grid.
                prSettings.Font = this.abg_gridControl1.Font;
                dataset = (this.ReportPageInfo.WizardObject.WizardObjectData as WizardObjectDataClassPAT).ApplianceList;

                ReportUtils.CreateAndFillBandedMasterDetailTable(this.ReportPageInfo.IReport, this, dataset,
                                                                 this._mds_xtraScrollableControl3,
                                                                 this._pnc_MasterRowPanel,
                                                                 this.abg_gridControl1,
                                                                 this.advBandedGridView1,
                                                                 this.detailGridViewSAV,
                                                                 ReportPageInfo.IReport.CertificateDefinition);

                Pdf.CreatePdfPagesFromGridView(referencedPage, pdfDoc, prSettings, this.abg_gridControl1, this._mds_xtraScrollableControl3.Bounds);
            }

            dataset = null;
        }

        protected override void Dispose(bool disposing)
        {
            // Runs whatever the value of disposing, so the logo image and control are released
            // even on the finalizer path.
            this.BackgroundImage = null;
            this._pictLogo?.Image?.Dispose();
            this._pictLogo?.Dispose();

            if (disposing && this.components != null)
            {
                foreach (var cr in this.cellRenderers)
                {
                    cr.Dispose();
                }

                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void advBandedGridView1_MasterRowGetChildList(object sender, DevExpress.XtraGrid.Views.Grid.MasterRowGetChildListEventArgs e)
        {
            this.advBandedGridView1.GetDataRow(e.RowHandle);
        }

        private void advBandedGridView1_MasterRowGetRelationName(object sender, DevExpress.XtraGrid.Views.Grid.MasterRowGetRelationNameEventArgs e)
        {
            // Every appliance row uses this single relation, which matches the top level node
            // whose template is detailGridViewSAV.
            e.RelationName = "SingleAutoVisualCollection";
        }

        private void advBandedGridView1_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
        }

        /// <summary>
        /// The grid's own scroll bars are hidden, so a wheel over any grid view scrolls the outer
        /// container. A positive delta moves up; for example, value 30 with delta 120 gives -90,
        /// which is clamped to 0, while value 300 with delta -120 gives 420.
        /// </summary>
        private void advBandedGridView1_MouseWheel(object sender, MouseEventArgs e)
        {
            if (this._mds_xtraScrollableControl3.VerticalScroll.Value - e.Delta < 0)
            {
                this._mds_xtraScrollableControl3.VerticalScroll.Value = 0;
            }
            else
            {
                this._mds_xtraScrollableControl3.VerticalScroll.Value = this._mds_xtraScrollableControl3.VerticalScroll.Value - e.Delta;
            }
        }

        /// <summary>
        /// Chooses the child relation from RowType: Measurement maps to "Measurements" and
        /// VisualInspection to "Visuals". Any other value leaves e.RelationName as the grid
        /// supplied it.
        /// </summary>
        private void detailGridViewSAV_MasterRowGetRelationName(object sender, DevExpress.XtraGrid.Views.Grid.MasterRowGetRelationNameEventArgs e)
        {
            var view = sender as GridView;

            if (view.IsValidRowHandle(e.RowHandle))
            {
                var row = view.GetDataRow(e.RowHandle);

                if (row.Table.Columns.Contains("RowType"))
                {
                    if (row["RowType"].ToString() == Manager.AppUtility.TableRowType.Measurement.ToString())
                    {
                        e.RelationName = "Measurements";
                    }
                }

                if (row.Table.Columns.Contains("RowType"))
                {
                    if (row["RowType"].ToString() == Manager.AppUtility.TableRowType.VisualInspection.ToString())
                    {
                        e.RelationName = "Visuals";
                    }
                }
            }
        }

        /// <summary>
        /// Takes the relation name at index 0, which is the one set by the handler above, since the
        /// relation count is fixed at 1. The rows come from dataKeeper through
        /// ReportUtils.GetDetailData.
        /// </summary>
        private void detailGridViewSAV_MasterRowGetChildList(object sender, DevExpress.XtraGrid.Views.Grid.MasterRowGetChildListEventArgs e)
        {
            var view = sender as GridView;
            DataRow row = view.GetDataRow(e.RowHandle);
            string relationName = view.GetRelationName(e.RowHandle, 0);
            e.ChildList = ReportUtils.GetDetailData(this.dataKeeper, relationName, row).DefaultView;
        }

        private void detailGridViewSAV_MasterRowEmpty(object sender, DevExpress.XtraGrid.Views.Grid.MasterRowEmptyEventArgs e)
        {
            var view = sender as GridView;
            DataRow row = view.GetDataRow(e.RowHandle);
            string relationName = view.GetRelationName(e.RowHandle, 0);
            // Uses the same lookup as the child-list handler, so a detail row counts as empty
            // exactly when that lookup yields no rows.
            e.IsEmpty = ReportUtils.GetDetailData(this.dataKeeper, relationName, row).DefaultView.Count == 0;
        }

        private void detailGridViewSAV_MasterRowGetRelationCount(object sender, DevExpress.XtraGrid.Views.Grid.MasterRowGetRelationCountEventArgs e)
        {
            // Each detail row exposes one relation, either Measurements or Visuals, never both.
            e.RelationCount = 1;
        }

        private void comboBoxEdit4_SelectedIndexChanged(object sender, EventArgs e)
        {
            var c = sender as ComboBoxEdit;
            // Passes the box width, the font captured at construction and the new text to
            // MFont.ScaleFont, so the text is fitted afresh for each selection.
            c.Font = MFont.ScaleFont(c.Width, this._mainComboFont, c.EditValue as string, '\0', 6f);
        }

        /// <summary>
        /// On the first row style request, measures every column's NullText in its width minus 9
        /// and takes the smallest resulting size. That size is applied to all columns; for example,
        /// fits of 14 and 11.5 give 11.5 everywhere.
        /// </summary>
        private void advBandedGridView1_RowStyle(object sender, RowStyleEventArgs e)
        {
            if (!this.isCalculated)
            {
                var view = sender as AdvBandedGridView;

                foreach (GridColumn o in view.Columns)
                {
                    // A column without an editor passes a null NullText to the measurement.
                    var h = MFont.ScaleFontSize(o.Width - 9, o.AppearanceCell.Font, o.ColumnEdit?.NullText, ' ', 5.9f);
                    this.MinFontHeight = Math.Min(h, this.MinFontHeight);
                }

                foreach (GridColumn o in view.Columns)
                {
                    o.AppearanceCell.Font = new Font(o.AppearanceCell.Font.FontFamily, this.MinFontHeight, o.AppearanceCell.Font.Style);
                }

                this.isCalculated = true;
            }
        }

        /// <summary>
        /// Negative handles are skipped. For a data row, the master row is expanded so its details
        /// print with it. Each string cell's column font is then reduced to fit the value, never
        /// above MinFontHeight.
        /// </summary>
        private void advBandedGridView1_BeforePrintRow(object sender, DevExpress.XtraGrid.Views.Printing.CancelPrintRowEventArgs e)
        {
            if (e.RowHandle < 0)
            {
                return;
            }

            var view = sender as AdvBandedGridView;

            view.ExpandMasterRow(e.RowHandle);

            foreach (BandedGridColumn c in view.Columns)
            {
                if (view.GetRowCellValue(e.RowHandle, c) is string s)
                {
                    var h = MFont.ScaleFontSize(c.Width - 9, c.AppearanceCell.Font, s, ' ', 5.9f);
                    c.AppearanceCell.Font = new Font(c.AppearanceCell.Font.FontFamily, Math.Min(h, this.MinFontHeight), c.AppearanceCell.Font.Style);
                }
            }
        }

        /// <summary>
        /// Collapses the row once it has printed. Because the counter is post-incremented, the
        /// message queue is pumped on the 1st, 51st, 101st and later rows.
        /// </summary>
        private void advBandedGridView1_AfterPrintRow(object sender, DevExpress.XtraGrid.Views.Printing.PrintRowEventArgs e)
        {
            (sender as AdvBandedGridView).CollapseMasterRow(e.RowHandle);
            if (this.printedRowCount++ % 50 == 0)
            {
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Builds the level tree: appliance rows in advBandedGridView1, then detailGridViewSAV
        /// through "SingleAutoVisualCollection", then visualsGridView or measurementsGridView
        /// through "Visuals" or "Measurements". It also wires the grid events handled above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MACHINE_2));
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
            this._pnc_MasterRowPanel = new DevExpress.XtraEditors.PanelControl();
            this.cbe_Project1 = new DevExpress.XtraEditors.ComboBoxEdit();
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
            this._pictSignature = new Reports.CustomControls.SignaturePictureEdit();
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
            this.me_Comment_Visual = new Manager.WindowsComponents.MemoEditMWheel();
            this.me_Status_Visual_nowordwrap = new Manager.WindowsComponents.MemoEditMWheel();
            this.me_Results_Visual_nowordwrap = new Manager.WindowsComponents.MemoEditMWheel();
            this._pictLogo = new DevExpress.XtraEditors.PictureEdit();
            this.comboBoxEdit4 = new DevExpress.XtraEditors.ComboBoxEdit();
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
            ((System.ComponentModel.ISupportInitialize)(this._pnc_MasterRowPanel)).BeginInit();
            this._pnc_MasterRowPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbe_Project1.Properties)).BeginInit();
            this._mds_xtraScrollableControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupRowdetailSAVPopupContainer)).BeginInit();
            this.groupRowdetailSAVPopupContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._pictSignature.Properties)).BeginInit();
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
            ((System.ComponentModel.ISupportInitialize)(this.me_Comment_Visual.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.me_Status_Visual_nowordwrap.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.me_Results_Visual_nowordwrap.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._pictLogo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit4.Properties)).BeginInit();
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
            this.detailGridViewSAV.Name = "detailGridViewSAV";
            this.detailGridViewSAV.OptionsCustomization.AllowColumnResizing = false;
            this.detailGridViewSAV.OptionsPrint.ExpandAllDetails = true;
            this.detailGridViewSAV.OptionsPrint.PrintDetails = true;
            this.detailGridViewSAV.OptionsPrint.PrintFooter = false;
            this.detailGridViewSAV.OptionsPrint.PrintGroupFooter = false;
            this.detailGridViewSAV.OptionsPrint.PrintHeader = false;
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
            // gridLevelNode1
            // 
            gridLevelNode1.LevelTemplate = this.detailGridViewSAV;
            // 
            // gridLevelNode2
            // 
            gridLevelNode2.LevelTemplate = this.visualsGridView;
            gridLevelNode2.RelationName = "Visuals";
            // 
            // gridLevelNode3
            // 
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
            this.advBandedGridView1.Appearance.RowSeparator.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.advBandedGridView1.Appearance.RowSeparator.Options.UseBackColor = true;
            this.advBandedGridView1.AppearancePrint.Row.BackColor = System.Drawing.Color.AliceBlue;
            this.advBandedGridView1.AppearancePrint.Row.Options.UseBackColor = true;
            this.advBandedGridView1.DetailHeight = 5000;
            this.advBandedGridView1.GridControl = this.abg_gridControl1;
            this.advBandedGridView1.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this.advBandedGridView1.LevelIndent = 0;
            this.advBandedGridView1.Name = "advBandedGridView1";
            this.advBandedGridView1.OptionsCustomization.AllowColumnResizing = false;
            this.advBandedGridView1.OptionsEditForm.ActionOnModifiedRowChange = DevExpress.XtraGrid.Views.Grid.EditFormModifiedAction.Save;
            this.advBandedGridView1.OptionsPrint.ExpandAllDetails = true;
            this.advBandedGridView1.OptionsPrint.PrintBandHeader = false;
            this.advBandedGridView1.OptionsPrint.PrintDetails = true;
            this.advBandedGridView1.OptionsPrint.PrintFooter = false;
            this.advBandedGridView1.OptionsPrint.PrintGroupFooter = false;
            this.advBandedGridView1.OptionsPrint.PrintHeader = false;
            this.advBandedGridView1.RowSeparatorHeight = 2;
            this.advBandedGridView1.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this.advBandedGridView1.BeforePrintRow += new DevExpress.XtraGrid.Views.Base.BeforePrintRowEventHandler(this.advBandedGridView1_BeforePrintRow);
            this.advBandedGridView1.AfterPrintRow += new DevExpress.XtraGrid.Views.Base.AfterPrintRowEventHandler(this.advBandedGridView1_AfterPrintRow);
            this.advBandedGridView1.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.advBandedGridView1_RowClick);
            this.advBandedGridView1.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.advBandedGridView1_CustomDrawRowIndicator);
            this.advBandedGridView1.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.advBandedGridView1_RowStyle);
            this.advBandedGridView1.MasterRowGetChildList += new DevExpress.XtraGrid.Views.Grid.MasterRowGetChildListEventHandler(this.advBandedGridView1_MasterRowGetChildList);
            this.advBandedGridView1.MasterRowGetRelationName += new DevExpress.XtraGrid.Views.Grid.MasterRowGetRelationNameEventHandler(this.advBandedGridView1_MasterRowGetRelationName);
            this.advBandedGridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.advBandedGridView1_FocusedRowChanged);
            this.advBandedGridView1.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.advBandedGridView1_MouseWheel);
            // 
            // visualsGridView
            // 
            this.visualsGridView.DetailHeight = 5000;
            this.visualsGridView.GridControl = this.abg_gridControl1;
            this.visualsGridView.LevelIndent = 0;
            this.visualsGridView.Name = "visualsGridView";
            this.visualsGridView.OptionsCustomization.AllowColumnResizing = false;
            this.visualsGridView.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.advBandedGridView1_MouseWheel);
            // 
            // measurementsGridView
            // 
            this.measurementsGridView.DetailHeight = 5000;
            this.measurementsGridView.GridControl = this.abg_gridControl1;
            this.measurementsGridView.LevelIndent = 0;
            this.measurementsGridView.Name = "measurementsGridView";
            this.measurementsGridView.OptionsCustomization.AllowColumnResizing = false;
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
            this.comboBoxEdit3.Properties.AutoHeight = ((bool)(resources.GetObject("comboBoxEdit3.Properties.AutoHeight")));
            this.comboBoxEdit3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEdit3.Properties.Buttons"))))});
            this.comboBoxEdit3.Tag = "4";
            // 
            // _pnc_MasterRowPanel
            // 
            this._pnc_MasterRowPanel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this._pnc_MasterRowPanel.Appearance.Options.UseBackColor = true;
            this._pnc_MasterRowPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._pnc_MasterRowPanel.Controls.Add(this.cbe_Project1);
            resources.ApplyResources(this._pnc_MasterRowPanel, "_pnc_MasterRowPanel");
            this._pnc_MasterRowPanel.Name = "_pnc_MasterRowPanel";
            this._pnc_MasterRowPanel.Tag = "Appliances";
            // 
            // cbe_Project1
            // 
            resources.ApplyResources(this.cbe_Project1, "cbe_Project1");
            this.cbe_Project1.Name = "cbe_Project1";
            this.cbe_Project1.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(243)))), ((int)(((byte)(255)))));
            this.cbe_Project1.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("cbe_Project1.Properties.Appearance.Font")));
            this.cbe_Project1.Properties.Appearance.Options.UseBackColor = true;
            this.cbe_Project1.Properties.Appearance.Options.UseFont = true;
            this.cbe_Project1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbe_Project1.Properties.Buttons"))))});
            this.cbe_Project1.Tag = "75;0;0;G1";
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
            // _pictSignature
            // 
            this._pictSignature.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this._pictSignature, "_pictSignature");
            this._pictSignature.Name = "_pictSignature";
            this._pictSignature.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this._pictSignature.Tag = "1001";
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
            this.me_Status.Tag = "Status;0;3;true";
            // 
            // me_Results
            // 
            resources.ApplyResources(this.me_Results, "me_Results");
            this.me_Results.Name = "me_Results";
            this.me_Results.Tag = "Results;0;0;true";
            // 
            // me_Limits
            // 
            resources.ApplyResources(this.me_Limits, "me_Limits");
            this.me_Limits.Name = "me_Limits";
            this.me_Limits.Properties.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
            this.me_Limits.Properties.Appearance.Options.UseForeColor = true;
            this.me_Limits.Tag = "Limits;0;1;true";
            // 
            // me_Parameters
            // 
            resources.ApplyResources(this.me_Parameters, "me_Parameters");
            this.me_Parameters.Name = "me_Parameters";
            this.me_Parameters.Tag = "Parameters;0;2;true";
            // 
            // me_Comment
            // 
            resources.ApplyResources(this.me_Comment, "me_Comment");
            this.me_Comment.Name = "me_Comment";
            this.me_Comment.Tag = "Comment;1;0;false";
            // 
            // visualsPopupContainer
            // 
            resources.ApplyResources(this.visualsPopupContainer, "visualsPopupContainer");
            this.visualsPopupContainer.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.visualsPopupContainer.Controls.Add(this.me_Comment_Visual);
            this.visualsPopupContainer.Controls.Add(this.me_Status_Visual_nowordwrap);
            this.visualsPopupContainer.Controls.Add(this.me_Results_Visual_nowordwrap);
            this.visualsPopupContainer.FormMinimumSize = new System.Drawing.Size(50, 20);
            this.visualsPopupContainer.Manager = this.barManager1;
            this.visualsPopupContainer.Name = "visualsPopupContainer";
            // 
            // me_Comment_Visual
            // 
            resources.ApplyResources(this.me_Comment_Visual, "me_Comment_Visual");
            this.me_Comment_Visual.Name = "me_Comment_Visual";
            this.me_Comment_Visual.Tag = "Comment;1;0;false";
            // 
            // me_Status_Visual_nowordwrap
            // 
            resources.ApplyResources(this.me_Status_Visual_nowordwrap, "me_Status_Visual_nowordwrap");
            this.me_Status_Visual_nowordwrap.Name = "me_Status_Visual_nowordwrap";
            this.me_Status_Visual_nowordwrap.Tag = "Status;0;1;true";
            // 
            // me_Results_Visual_nowordwrap
            // 
            resources.ApplyResources(this.me_Results_Visual_nowordwrap, "me_Results_Visual_nowordwrap");
            this.me_Results_Visual_nowordwrap.Name = "me_Results_Visual_nowordwrap";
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
            this._pictLogo.Tag = "3";
            // 
            // comboBoxEdit4
            // 
            resources.ApplyResources(this.comboBoxEdit4, "comboBoxEdit4");
            this.comboBoxEdit4.Name = "comboBoxEdit4";
            this.comboBoxEdit4.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("comboBoxEdit4.Properties.Appearance.Font")));
            this.comboBoxEdit4.Properties.Appearance.Options.UseFont = true;
            this.comboBoxEdit4.Properties.Appearance.Options.UseTextOptions = true;
            this.comboBoxEdit4.Properties.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.comboBoxEdit4.Properties.AutoHeight = ((bool)(resources.GetObject("comboBoxEdit4.Properties.AutoHeight")));
            this.comboBoxEdit4.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEdit4.Properties.Buttons"))))});
            this.comboBoxEdit4.Tag = "5";
            this.comboBoxEdit4.SelectedIndexChanged += new System.EventHandler(this.comboBoxEdit4_SelectedIndexChanged);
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
            // MACHINE_2
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.signaturePlaceholder1);
            this.Controls.Add(this._pictSignature);
            this.Controls.Add(this.comboBoxEdit4);
            this.Controls.Add(this._pictLogo);
            this.Controls.Add(this._mds_xtraScrollableControl3);
            this.Controls.Add(this.comboBoxEdit0);
            this.Controls.Add(this.comboBoxEdit1);
            this.Controls.Add(this.comboBoxEdit2);
            this.Controls.Add(this.comboBoxEdit3);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "MACHINE_2";
            ((System.ComponentModel.ISupportInitialize)(this.detailGridViewSAV)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.abg_gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.advBandedGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.visualsGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.measurementsGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit0.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._pnc_MasterRowPanel)).EndInit();
            this._pnc_MasterRowPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbe_Project1.Properties)).EndInit();
            this._mds_xtraScrollableControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupRowdetailSAVPopupContainer)).EndInit();
            this.groupRowdetailSAVPopupContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._pictSignature.Properties)).EndInit();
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
            ((System.ComponentModel.ISupportInitialize)(this.me_Comment_Visual.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.me_Status_Visual_nowordwrap.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.me_Results_Visual_nowordwrap.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._pictLogo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.signaturePlaceholder1.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Applies the same RowType test as the template selector lambda in the constructor.
        /// </summary>
        private Control SelectRowTemplate(object row)
        {
            DataRow d = (row as DataRowView)?.Row;

            if (d != null && d.Table.Columns.Contains("RowType"))
            {
                if (Manager.Database.GUIDataHelper.DatasourceHelper.ValueToString(d["RowType"], null) == Manager.AppUtility.TableRowType.Measurement.ToString())
                {
                    return this.groupRowdetailSAVPopupContainer;
                }
            }

            return null;
        }

        /// <summary>
        /// Maps each template control to a data column through the first ';'-separated field of its
        /// Tag; for example, "Status;0;3;true" maps to "Status".
        /// </summary>
        private class CellRenderer : CellRenderer<PopupControlContainer>
        {
            /// <summary>
            /// Returns empty text when the item is not a DataRowView, the template has no Tag or
            /// the column is absent. Line breaks are normalised: "\r" is removed, then each "\n"
            /// becomes "\r\n", so "a\r\nb" and "a\nb" both yield "a\r\nb".
            /// </summary>
            protected override string GetText(object rowData, Control cellTemplate)
            {
                string text = string.Empty;
                DataRow d = (rowData as DataRowView)?.Row;

                if (d == null)
                {
                    return text;
                }

                string columnName = GetColumnName(cellTemplate);

                if (string.IsNullOrEmpty(columnName))
                {
                    return text;
                }

                if (d.Table.Columns.Contains(columnName))
                {
                    text = d[columnName].ToString().Replace("\r", "").Replace("\n", "\r\n");
                }

                return text;
            }

            /// <summary>
            /// Writes the template's text into the row's column, then into the first dataKeeper
            /// entry whose MeasurementId equals the row's "mid" value, keeping both copies in step.
            /// </summary>
            protected override void SetText(object rowData, Control cellTemplate)
            {
                DataRow row = (rowData as DataRowView)?.Row;

                if (row == null)
                {
                    return;
                }

                string columnName = GetColumnName(cellTemplate);

                if (string.IsNullOrEmpty(columnName))
                {
                    return;
                }

                if (row.Table.Columns.Contains(columnName))
                {
                    row[columnName] = cellTemplate.Text;
                }

                var rr = this.DataKeeper.FirstOrDefault(x => x.MeasurementId.Equals(row["mid"]));

                // Skips the write-back when no kept entry matches or the matching entry has no
                // row.
                if (rr?.Row != null)
                {
                    rr.Row[columnName] = cellTemplate.Text;
                }
            }

            private string GetColumnName(Control cellTemplate)
            {
                if (cellTemplate == null)
                {
                    return null;
                }

                object tag = cellTemplate.Tag;

                if (tag == null)
                {
                    return null;
                }

                // Splitting into at most two parts returns the text before the first ';', or the
                // whole Tag when it has none.
                return tag.ToString().Split(new[] { ';' }, 2).FirstOrDefault();
            }
        }

        /// <summary>
        /// Adds nothing to the base editor; it only passes the popup container on to it.
        /// </summary>
        private class CellEditor : CellEditor<PopupControlContainer>
        {
            public CellEditor(PopupControlContainer popupContainer)
                : base(popupContainer)
            {
            }
        }
    }
}
