/*
 * Builds an A4 portrait report page that lists PAT appliances in a banded master grid, with nested
 * detail grids for each appliance's test rows, which are split into "Measurements" and "Visuals"
 * by their RowType. The constructor wires cell renderers that draw the designer's popup containers
 * into detail rows. These renderers share the dataKeeper list with the child-list handlers.
 * FillAndModifyPageControls (screen) and CreateAndFillPdfPages (PDF) both scan the Appliances
 * table to decide which five editor groups are visible, then call
 * ReportUtils.CreateAndFillBandedMasterDetailTable. Grid event handlers toggle expansion from the
 * row indicator, shrink fonts to fit, expand rows while printing, and route the mouse wheel to the
 * outer scrollable control.
 */
#region usings

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Drawing.Native;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Controls;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Printing;
using Manager.AppUtility;
using Manager.Database.GUIDataHelper;
using Manager.Util;
using Manager.WindowsComponents;
using Reports.Components;
using Reports.CustomControls;
using Reports.Helper;
using Reports.Interfaces;
using WData;

#endregion

namespace Reports.PAT
{
    public partial class EETR_FD_2 : PageA4Portrait
    {
        #region private fields

        /// <summary>
        /// Holds the appliance collection only while one of the two fill methods runs; both set it
        /// back to null before returning.
        /// </summary>
        private WizardApplianceCollection dataset;

        /// <summary>
        /// Filled in the constructor and disposed in Dispose, but only when disposing is true and
        /// components is non-null.
        /// </summary>
        private readonly List<IDisposable> cellRenderers = new List<IDisposable>();

        /// <summary>
        /// The same list instance is handed to every renderer and to ReportUtils.GetDetailData.
        /// This lets the detail grids and the renderers' SetText, which writes edits into the
        /// keeper row whose MeasurementId equals the row's "mid", see the same rows.
        /// </summary>
        private List<DataRowDataKeeper> dataKeeper = new List<DataRowDataKeeper>();

        /// <summary>
        /// The id used to look up this page's table definition among the wizard tables.
        /// </summary>
        private int tableId = 101;
        /// <summary>
        /// Becomes true after the first RowStyle call, so the shared font shrink runs only once per
        /// page instance.
        /// </summary>
        private bool isCalculated;
        /// <summary>
        /// Starts at 16 and can only fall. RowStyle lowers it to the smallest size any column
        /// needs, and BeforePrintRow caps each row's font at it.
        /// </summary>
        private float MinFontHeight = 16.0f;
        /// <summary>
        /// Captured when row 0's indicator is painted. FillAndModifyPageControls clicks 2 px inside
        /// it. If that row has not been painted yet, the bounds are empty and the click lands at
        /// (2, 2).
        /// </summary>
        private Rectangle rowIndicatorBounds;

        /// <summary>
        /// A click in a row's indicator opens or closes that appliance's detail rows, as the +/-
        /// drawn there shows.
        /// </summary>
        private void advBandedGridView1_RowClick(object sender, DevExpress.XtraGrid.Views.Grid.RowClickEventArgs e)
        {
            var view = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            // Only hits on the row indicator toggle the row; clicks on cells return here without
            // changing anything.
            if (view.CalcHitInfo(e.Location).HitTest != DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest.RowIndicator)
                return;
            // Flips the current state. CustomDrawRowIndicator then paints "-" for an expanded row
            // and "+" for a collapsed one.
            view.SetMasterRowExpanded(e.RowHandle, !view.GetMasterRowExpanded(e.RowHandle));
        }

        /// <summary>
        /// Counts printed master rows so AfterPrintRow can pump the message loop periodically.
        /// </summary>
        private int printedRowCount;

        #endregion
        #region  Constructors

        public EETR_FD_2()
        {
            // Must come first, because the renderers below hold references to the views and popup
            // containers that InitializeComponent creates.
            this.InitializeComponent();

            this.PdfPageFilePath = "PAT_ENG_2.pdf";
            this.PageStreamNumber = "2";

            
            // Group rows of the SAV detail view get the label container with the Results, Limits,
            // Parameters and Status headings only when RowType equals Measurement. For every other
            // row the selector returns null, so no template is used.
            this.cellRenderers.Add(new GroupRenderer<Control>
            {
                GridView = this.detailGridViewSAV,
                DataKeeper = this.dataKeeper,
                TemplateSelector = row =>
                {
                    var dataRow = (row as DataRowView)?.Row;
                    if (dataRow != null && dataRow.Table.Columns.Contains("RowType") &&
                        DatasourceHelper.ValueToString(dataRow["RowType"], null) == TableRowType.Measurement.ToString())
                    {
                        return this.groupRowdetailSAVPopupContainer;
                    }

                    return null;
                }
            });

            // Renders each SAV detail row from detailSAVPopupContainer, which holds the name and
            // StatusAll editors. Its child renderers handle the two nested levels, each with its
            // own grid view, template container and editor.
            this.cellRenderers.Add(new CellRenderer
            {
                GridView = this.detailGridViewSAV,
                DataKeeper = this.dataKeeper,
                Template = this.detailSAVPopupContainer,
                Editor = new CellEditor(this.detailSAVPopupContainer),
                ChildRenderers =
                    {
                        new CellRenderer
                        {
                            // Must equal the relation name set in
                            // detailGridViewSAV_MasterRowGetRelationName and the level node name
                            // in InitializeComponent; otherwise this renderer will not match the
                            // measurement rows.
                            RelationName = "Measurements",
                            GridView = this.measurementsGridView,
                            DataKeeper = this.dataKeeper,
                            Template = this.measurementsPopupContainer,
                            Editor = new CellEditor(this.measurementsPopupContainer)
                        },
                        new CellRenderer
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
        /// Chains to the parameterless constructor first, so the controls and renderers exist
        /// before the page info is applied.
        /// </summary>
        public EETR_FD_2(ReportPageInfo info) : this()
        {
            this.ReportPageInfo = info;
            this.Text = info.WizardObject.Name;
            // ReportPageInfo is assigned beforehand because SetGroupTexts reads the report culture
            // from it.
            this.SetGroupTexts();
        }

        #endregion
        #region private Methods

        /// <summary>
        /// If called off the UI thread, it re-invokes itself synchronously on that thread and
        /// returns. It then sets the four measurement heading labels from resources in the report's
        /// culture, or in the current culture when MlReport is null.
        /// </summary>
        private void SetGroupTexts()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => this.SetGroupTexts()));
                return;
            }

            this.lbl_Results.Text = ResourceDealer.Properties.Resources.ResourceManager.GetString("Results", this.ReportPageInfo.IReport.MlReport?.CultureInfo ?? CultureInfo.CurrentCulture);
            this.lbl_Limits.Text = ResourceDealer.Properties.Resources.ResourceManager.GetString("Limits",this.ReportPageInfo.IReport.MlReport?.CultureInfo ?? CultureInfo.CurrentCulture);
            this.lbl_Parameters.Text = ResourceDealer.Properties.Resources.ResourceManager.GetString("Parameters",this.ReportPageInfo.IReport.MlReport?.CultureInfo ?? CultureInfo.CurrentCulture);
            this.lbl_Status.Text = ResourceDealer.Properties.Resources.ResourceManager.GetString("Status",this.ReportPageInfo.IReport.MlReport?.CultureInfo ?? CultureInfo.CurrentCulture);
        }

        #endregion

        #region public Methods

        /// <summary>
        /// Screen path. After the base fill, it computes which editor groups have data, builds the
        /// master/detail table into the scrollable control, expands the first appliance and then
        /// drops the dataset reference.
        /// </summary>
        public override void FillAndModifyPageControls()
        {
            base.FillAndModifyPageControls();

            var definition =
                this.ReportPageInfo.WizardObject.WizardObjectData.WizardTables.FirstOrDefault(t => t.TableId == this.tableId);
            this.dataset = (this.ReportPageInfo.WizardObject.WizardObjectData as WizardObjectDataClassPAT)
            .ApplianceList;

            // Nur Anzeigen, wenn Informationen für diese Spalte im Datensatz vorhanden sind.
            var front = true;
            // These column names match the leading numbers in the Tags of the master-panel editors
            // (for example "60;0;1;G1"). Only the first group starts visible, so it is always
            // shown even when it has no data.
            var index = new string[] { "60", "61", "62", "63", "64", "65", "66", "67", "68" };
            var front1 = false;
            var index1 = new string[] { "69", "70", "71" };
            var front2 = false;
            var index2 = new string[] { "72", "73", "74", "75", "76", "77" };
            var front3 = false;
            var index3 = new string[] { "78", "79", "80" };
            var front4 = false;
            var index4 = new string[] { "81", "82" };

            // A group flag turns true as soon as any appliance row has a non-empty value in any
            // column of that group. Null cells hold DBNull, whose ToString is empty, so they count
            // as empty. Example: if only column "70" is filled in one row, the result is {true,
            // true, false, false, false}.
            if (this.dataset.Tables["Appliances"] != null)
            {
                foreach (DataRow row in (this.ReportPageInfo.WizardObject.WizardObjectData as WizardObjectDataClassPAT)
                .ApplianceList.Tables["Appliances"].Rows)
                {
                    foreach (DataColumn column in row.Table.Columns)
                    {
                        // Each column name appears in at most one array, so the else-if order
                        // never changes which flag is set.
                        if (index.Contains(column.ToString()) && !string.IsNullOrEmpty(row[column.Ordinal].ToString()))
                        {
                            front = true;
                        }

                        else if (index1.Contains(column.ToString()) && !string.IsNullOrEmpty(row[column.Ordinal].ToString()))
                        {
                            front1 = true;
                        }
                        else if (index2.Contains(column.ToString()) && !string.IsNullOrEmpty(row[column.Ordinal].ToString()))
                        {
                            front2 = true;
                        }
                        else if (index3.Contains(column.ToString()) && !string.IsNullOrEmpty(row[column.Ordinal].ToString()))
                        {
                            front3 = true;
                        }
                        else if (index4.Contains(column.ToString()) && !string.IsNullOrEmpty(row[column.Ordinal].ToString()))
                        {
                            front4 = true;
                        }

                        // This only leaves the column loop for the current row; the loop over
                        // appliance rows continues.
                        if (front && front1 && front2 && front3 && front4)
                        {
                            break;
                        }
                    }
                }
            }

            // Flag order follows the group order, the first through fifth array, as the table
            // builder expects.
            var columnvisible = new bool[] { front, front1, front2, front3, front4 };

            if (this.dataset != null)
            {
                ReportUtils.CreateAndFillBandedMasterDetailTable(this.ReportPageInfo.IReport, this, this.dataset,
                this._mds_xtraScrollableControl3, this._pnc_MasterRowPanel, this.abg_gridControl1,
                this.advBandedGridView1, this.detailGridViewSAV, this.ReportPageInfo.IReport.CertificateDefinition, columnvisible);

                // Simulates a left click at the row-0 indicator on master row handle 0. RowClick's
                // hit test then toggles that row, which expands it if it was collapsed.
                this.advBandedGridView1_RowClick(this.advBandedGridView1, new RowCellClickEventArgs(new DXMouseEventArgs(MouseButtons.Left, 1, this.rowIndicatorBounds.X + 2, this.rowIndicatorBounds.Y + 2, 1), 0, null));
            }

            this.dataset = null;
        }
        
        /// <summary>
        /// PDF path. It uses the same visibility scan as FillAndModifyPageControls, then builds the
        /// table and lets PdfCreatorHelper turn the grid into pages. The helper is disposed when
        /// the using block ends.
        /// </summary>
        public override void CreateAndFillPdfPages(PdfSharp.Pdf.PdfPage referencedPage,
            PdfdocumentInfo pdfDoc, PdfPrintSettings prSettings)
        {
            // The PDF text uses the grid's own font so the printed layout matches the on-screen
            // one.
            prSettings.Font = this.abg_gridControl1.Font;

            using (var helper = new PdfCreatorHelper(this.ReportPageInfo, this))
            {
                var definition =
                    this.ReportPageInfo.WizardObject.WizardObjectData.WizardTables.FirstOrDefault(t =>
                        t.TableId == this.tableId);
                this.dataset = (this.ReportPageInfo.WizardObject.WizardObjectData as WizardObjectDataClassPAT)
                .ApplianceList;

                // Nur Anzeigen, wenn Informationen für diese Spalte im Datensatz vorhanden sind.
                var front = true;
                var index = new string[] { "60", "61", "62", "63", "64", "65", "66", "67", "68" };
                var front1 = false;
                var index1 = new string[] { "69", "70", "71" };
                var front2 = false;
                var index2 = new string[] { "72", "73", "74", "75", "76", "77" };
                var front3 = false;
                var index3 = new string[] { "78", "79", "80" };
                var front4 = false;
                var index4 = new string[] { "81", "82" };

                if (this.dataset.Tables["Appliances"] != null)
                {
                    foreach (DataRow row in (this.ReportPageInfo.WizardObject.WizardObjectData as WizardObjectDataClassPAT)
                    .ApplianceList.Tables["Appliances"].Rows)
                    {
                        foreach (DataColumn column in row.Table.Columns)
                        {
                            if (index.Contains(column.ToString()) && !string.IsNullOrEmpty(row[column.Ordinal].ToString()))
                            {
                                front = true;
                            }

                            else if (index1.Contains(column.ToString()) && !string.IsNullOrEmpty(row[column.Ordinal].ToString()))
                            {
                                front1 = true;
                            }
                            else if (index2.Contains(column.ToString()) && !string.IsNullOrEmpty(row[column.Ordinal].ToString()))
                            {
                                front2 = true;
                            }
                            else if (index3.Contains(column.ToString()) && !string.IsNullOrEmpty(row[column.Ordinal].ToString()))
                            {
                                front3 = true;
                            }
                            else if (index4.Contains(column.ToString()) && !string.IsNullOrEmpty(row[column.Ordinal].ToString()))
                            {
                                front4 = true;
                            }

                            if (front && front1 && front2 && front3 && front4)
                            {
                                break;
                            }
                        }
                    }
                }

                var columnvisible = new bool[] { front, front1, front2, front3, front4 };

                if (this.dataset != null)
                {
                    ReportUtils.CreateAndFillBandedMasterDetailTable(this.ReportPageInfo.IReport, this,
                        this.dataset, this._mds_xtraScrollableControl3,
                        this._pnc_MasterRowPanel, this.abg_gridControl1, this.advBandedGridView1,
                        this.detailGridViewSAV, this.ReportPageInfo.IReport.CertificateDefinition, columnvisible);

                    // Page output is limited to the bounds of the scrollable control that hosts
                    // the grid and master panel.
                    helper.CreatePdfPagesFromGridView(referencedPage, pdfDoc, prSettings, this.abg_gridControl1,
                    this._mds_xtraScrollableControl3.Bounds);
                }
            }

            this.dataset = null;
        }
        #endregion
        /// <summary>
        /// The logo images and picture controls are released whatever the value of disposing. The
        /// renderers and the component container are released only on an explicit dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            this.BackgroundImage = null;
            this._fixedLogo_ECheck?.Image?.Dispose();
            this._fixedLogo_ECheck?.Dispose();
            this._pictLogo?.Image?.Dispose();
            this._pictLogo?.Dispose();

            if (disposing && (this.components != null))
            {
                foreach (var cellRenderer in cellRenderers)
                {
                    cellRenderer.Dispose();
                }
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void advBandedGridView1_MasterRowGetChildList(object sender, MasterRowGetChildListEventArgs e)
        {
            DataRow row = this.advBandedGridView1.GetDataRow(e.RowHandle);
        }

        private void advBandedGridView1_MasterRowGetRelationName(object sender, MasterRowGetRelationNameEventArgs e)
        {
            // Every master row uses the same relation, which is the level node under which
            // detailGridViewSAV is registered.
            e.RelationName = "SingleAutoVisualCollection";
        }

        private void advBandedGridView2_CalcRowHeight(object sender, RowHeightEventArgs e)
        {
            try
            {
                // Gives every row a fixed height of 30 pixels.
                e.RowHeight = 30;
            }
            catch (Exception ex)
            {
                MLogger.WriteError("Error on calculate row height", ex, true);
            }
        }

        /// <summary>
        /// All four grid views share this handler, so the wheel scrolls the outer scrollable
        /// control instead of a grid. Example: Value 100 and Delta 120 give -20, which is not above
        /// 0, so Value becomes 0. Value 300 and Delta 120 give 180. A negative Delta, from
        /// scrolling down, increases Value.
        /// </summary>
        private void advBandedGridView1_MouseWheel(object sender, MouseEventArgs e)
        {
            if (!((this._mds_xtraScrollableControl3.VerticalScroll.Value - e.Delta) > 0))
            {
                this._mds_xtraScrollableControl3.VerticalScroll.Value = 0;
                return;
            }
            this._mds_xtraScrollableControl3.VerticalScroll.Value -= e.Delta;
        }

        private void detailGridViewSAV_MasterRowGetRelationName(object sender, MasterRowGetRelationNameEventArgs e)
        {
            var gridView = sender as GridView;
            // Invalid handles, such as group rows, keep the default relation name.
            if (gridView.IsValidRowHandle(e.RowHandle))
            {
                var dataRow = gridView.GetDataRow(e.RowHandle);
                // Measurement rows map to "Measurements" and visual-inspection rows to "Visuals";
                // any other RowType leaves the name unchanged.
                if (dataRow.Table.Columns.Contains("RowType") &&dataRow["RowType"]
                .ToString() == TableRowType.Measurement.ToString())
                {
                    e.RelationName = "Measurements";
                }

                if (dataRow.Table.Columns.Contains("RowType") &&dataRow["RowType"]
                .ToString() == TableRowType.VisualInspection.ToString())
                {
                    e.RelationName = "Visuals";
                }
            }
        }

        private void detailGridViewSAV_MasterRowGetChildList(object sender, MasterRowGetChildListEventArgs e)
        {
            var view = sender as GridView;
            var parentRow = view.GetDataRow(e.RowHandle);
            var relationName = view.GetRelationName(e.RowHandle, 0);
            // Uses the relation name from the handler above (index 0, the only one) to pick the
            // matching rows from dataKeeper. It binds their DefaultView as the child list.
            e.ChildList = ReportUtils.GetDetailData(this.dataKeeper, relationName, parentRow).DefaultView;
        }

        private void detailGridViewSAV_MasterRowEmpty(object sender, MasterRowEmptyEventArgs e)
        {
            var view = sender as GridView;
            var parentRow = view.GetDataRow(e.RowHandle);
            var relationName = view.GetRelationName(e.RowHandle, 0);
            // Uses the same lookup as the child list, so a row reports itself empty exactly when
            // it would have no detail rows to show.
            e.IsEmpty = ReportUtils.GetDetailData(this.dataKeeper, relationName, parentRow).DefaultView.Count == 0;
        }

        private void detailGridViewSAV_MasterRowGetRelationCount(object sender, MasterRowGetRelationCountEventArgs e)
        {
            // Each SAV row offers a single relation, either Measurements or Visuals.
            e.RelationCount = 1;
        }

        private void detailGridViewSAV_CustomDrawGroupRow(object sender, RowObjectCustomDrawEventArgs e)
        {
        }

        private void advBandedGridView1_CustomDrawRowIndicator(object sender, RowIndicatorCustomDrawEventArgs e)
        {
            // Negative handles, such as group and header rows, keep the grid's default indicator
            // painting.
            if (!e.Info.IsRowIndicator || (e.RowHandle < 0))
            {
                return;
            }
            var gray = new SolidBrush(System.Drawing.Color.LightGray);
            e.Graphics.FillRectangle(gray, e.Bounds);
            // The border is one pixel narrower than the cell so the right edge stays inside the
            // clip area.
            e.Graphics.DrawRectangle(Pens.Black, new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width - 1, e.Bounds.Height));
            gray.Dispose();

            if (e.RowHandle == 0)
            {
                this.rowIndicatorBounds = e.Bounds;
            }

            // Detail views get the gray fill and border, but they return before e.Handled is set,
            // so default painting still follows for them.
            if (!(sender is AdvBandedGridView gridView) || (gridView != this.advBandedGridView1))
                return;
            if (gridView?.GetMasterRowExpanded(e.RowHandle) == true)
            {
                // The glyph is drawn 8 px left of and 10 px above the cell center, a 16 pt bold
                // "-".
                var point = e.Bounds.Center();
                point.Offset(-8, -10);
                e.Graphics.DrawString("-", new Font(e.Appearance.Font.FontFamily,16, FontStyle.Bold), new SolidBrush(System.Drawing.Color.DimGray), point);
            }
            else
            {
                // The "+" is shifted 10 px left instead of 8 px.
                var point2 = e.Bounds.Center();
                point2.Offset(-10, -10);
                e.Graphics.DrawString("+", new Font(e.Appearance.Font.FontFamily,16, FontStyle.Bold), new SolidBrush(System.Drawing.Color.DimGray), point2);
            }
            // Suppresses the default indicator so the drawn +/- remains the only marker.
            e.Handled = true;
        }

        private void advBandedGridView1_RowStyle(object sender, RowStyleEventArgs e)
        {
            // On the first styled row, the smallest font that fits each column's width minus 9 px,
            // measured with the column editor's NullText, becomes MinFontHeight. Every column is
            // then given that one size.
            if (!this.isCalculated)
            {
                foreach (GridColumn column in (sender as AdvBandedGridView).Columns)
                {
                    var newFontSize = MFont.ScaleFontSize(column.Width - 9, column.AppearanceCell.Font, column.ColumnEdit?.NullText, ' ', 5.9f);
                    this.MinFontHeight = Math.Min(newFontSize, this.MinFontHeight);
                }

                foreach (GridColumn column in (sender as AdvBandedGridView).Columns)
                {
                    column.AppearanceCell.Font = new Font(column.AppearanceCell.Font.FontFamily, this.MinFontHeight, column.AppearanceCell.Font.Style);
                }
                this.isCalculated = true;
            }
        }

        private void advBandedGridView1_BeforePrintRow(object sender, CancelPrintRowEventArgs e)
        {
            // Group rows have negative handles and are printed unchanged.
            if (e.RowHandle < 0)
            {
                return;
            }

            var view = sender as AdvBandedGridView;
            // Expands the row before it prints so its detail levels are included. AfterPrintRow
            // collapses it again.
            view.ExpandMasterRow(e.RowHandle);
            foreach (BandedGridColumn column in view.Columns)
            {
                if (view.GetRowCellValue(e.RowHandle, column) is string value)
                {
                    // The size is recomputed per string cell from the column's current font and
                    // capped at MinFontHeight. The change stays on the column, so later rows start
                    // from it.
                    var fontSize = MFont.ScaleFontSize(column.Width - 9, column.AppearanceCell.Font, value, ' ', 5.9f);
                    column.AppearanceCell.Font = new Font(column.AppearanceCell.Font.FontFamily, Math.Min(fontSize, this.MinFontHeight), column.AppearanceCell.Font.Style);
                }
            }
        }

        private void advBandedGridView1_AfterPrintRow(object sender, PrintRowEventArgs e)
        {
            (sender as AdvBandedGridView).CollapseMasterRow(e.RowHandle);
            // The post-increment compares the old count, so the message loop is pumped after rows
            // 0, 50, 100 and so on, which keeps the UI responsive during long prints.
            if (this.printedRowCount++ % 50 == 0)
            {
                Application.DoEvents();
            }
        }
    }
}
