/*
 * Builds and fills DevExpress report grids from a layout of WinForms controls. Each entry method
 * first sets a grid view's options. It then turns a row panel into bands and columns: nested
 * PanelControls become nested bands, and editor controls become columns keyed by the first
 * ';'-separated field of their string Tag. Each column then gets its control's width and place,
 * and the data is bound. The master-detail path also adds missing DataTable columns, groups the
 * detail view by GroupName and sizes the GridControl inside a scrollable panel. ExpandAllRows
 * walks every master row recursively and reports progress when ShowProgress is set.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraRichEdit;
using DevExpress.XtraSplashScreen;
using InterLayer.Certificates;
using InterLayer.Wizard.WizardParameters;
using Manager;
using Manager.Util;
using Reports.Interfaces;
using WData;

namespace Reports
{
    public static partial class ReportUtils
    {
        /// <summary>
        /// Read by ExpandAllRows: when true, each expanded row sends a percentage to the default
        /// splash screen, if one is shown.
        /// </summary>
        public static bool ShowProgress
        {
            get { return _ShowProgress; }
            set { _ShowProgress = value; }
        }

        /// <summary>
        /// Sets up a banded view with no headers, bands, group panel or scrollbars, whose rows grow
        /// to fit their text. It checks the table against the panel, rebuilds the bands and columns
        /// from rowPanel, sizes and places them, and returns what the six-argument fillBandedTable
        /// returns.
        /// </summary>
        public static int CreateAndFillBandedTable(IReportPlugin ireport, CertificatePage page, WizardTable table,
            int startIndex, PanelControl tablePanel, PanelControl rowPanel,
            GridControl gridControl1, AdvBandedGridView gridView, Certificate Cert)
        {
            gridView.OptionsView.ShowGroupPanel = false;
            gridView.OptionsView.ShowBands = false;
            gridView.OptionsView.ShowColumnHeaders = false;
            gridView.OptionsView.ShowGroupedColumns = false;
            gridView.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            gridView.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            gridView.OptionsView.RowAutoHeight = true;

            try
            {
                // The panel's Tag starts with the table id before the first ';', so a Tag of
                // "12;..." only accepts TableId 12. A mismatch throws, and so does a null Tag or a
                // non-numeric first field; the catch passes every such exception on to the caller.
                if (table.TableId != int.Parse(((String)tablePanel.Tag).Split(';')[0]))
                {
                    throw new Exception("Table Ids are not the same-->");
                }
            }
            catch (Exception e)
            {
                throw e;
            }

            // Clearing first lets the same view be rebuilt without the previous columns or bands;
            // the null band makes each top-level panel a top-level band.
            gridView.Columns.Clear();
            gridView.Bands.Clear();
            CreateBandedColumns(ireport, page, null, rowPanel, gridControl1, gridView, Cert);
            // Must run after the columns exist, since it finds them by the key in each control's
            // Tag.
            SetGridViewColumnsWidthAndPosition(rowPanel.Controls, gridView);
            return fillBandedTable(table, startIndex, tablePanel, rowPanel, gridControl1, gridView);
        }

        /// <summary>
        /// Sets up a master view and its detail view as a headerless, non-scrolling layout and
        /// binds the first DataTable of appliances. It then groups the detail rows by GroupName and
        /// sizes the grid to the master view's full height. It always returns -1.
        /// </summary>
        public static int CreateAndFillMasterDetailTable(IReportPlugin ireport, CertificatePage page, WizardApplianceCollection appliances,
            XtraScrollableControl bt_bandedtableScrollablePanel, PanelControl masterRowPanel, GridControl gridControl1, GridView masterGridView, GridView detailGridView_SAV, Certificate Cert)
        {
            masterGridView.OptionsDetail.ShowDetailTabs = false;
            detailGridView_SAV.OptionsDetail.ShowDetailTabs = false;
            masterGridView.OptionsView.ShowGroupPanel = false;
            detailGridView_SAV.OptionsView.ShowGroupPanel = false;
            masterGridView.OptionsView.ShowColumnHeaders = false;
            detailGridView_SAV.OptionsView.ShowColumnHeaders = false;
            masterGridView.OptionsView.ShowIndicator = true;
            detailGridView_SAV.OptionsView.ShowIndicator = false;

            //View grid
            //Each view has several options that are the same as those that control the view's come features,
            //for example if you want your grid to auto width its colums by width the view then use this option
            masterGridView.OptionsView.ColumnAutoWidth = true;
            masterGridView.OptionsView.ShowGroupedColumns = false;
            detailGridView_SAV.OptionsView.ShowGroupedColumns = false;
            masterGridView.LevelIndent = 0;
            detailGridView_SAV.LevelIndent = 0;

            masterGridView.OptionsView.ShowGroupExpandCollapseButtons = false;
            detailGridView_SAV.OptionsView.ShowGroupExpandCollapseButtons = false;

            masterGridView.OptionsView.ShowDetailButtons = false;
            detailGridView_SAV.OptionsView.ShowDetailButtons = false;

            //Defines when In-place editors are shown and activated.
            masterGridView.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.Click;
            detailGridView_SAV.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.Click;

            masterGridView.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            detailGridView_SAV.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            masterGridView.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            detailGridView_SAV.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;

            masterGridView.OptionsView.AutoCalcPreviewLineCount = true;
            detailGridView_SAV.OptionsView.AutoCalcPreviewLineCount = true;
            masterGridView.OptionsDetail.AllowZoomDetail = false;
            detailGridView_SAV.OptionsDetail.AllowZoomDetail = false;
            masterGridView.DetailHeight = Int32.MaxValue; //defines detail heigth
            detailGridView_SAV.DetailHeight = Int32.MaxValue;

            masterGridView.OptionsView.RowAutoHeight = true;
            detailGridView_SAV.OptionsView.RowAutoHeight = true;

            // Fill...
            fillBandedTable(appliances, gridControl1, masterGridView);

            //Create not referenced columns 
            if (appliances.Tables.Count > 0 && masterRowPanel != null)
            {
                // Adds a column to the Appliances table for each editor key that it lacks, so
                // every layout column has a field. This only runs when there is at least one table
                // and a row panel.
                CreateNotReferencedColumns(appliances, masterRowPanel);
            }

            //group view by group name
            detailGridView_SAV.Columns.ColumnByName("GroupName").GroupIndex = 0;
            // The second argument of ClearAndAddRange is the group count: with 1, the first sort
            // entry, GroupName ascending, is also the grouping column, so groups appear in name
            // order.
            GridColumnSortInfo[] sortInfo = { new GridColumnSortInfo(detailGridView_SAV.Columns["GroupName"], DevExpress.Data.ColumnSortOrder.Ascending) };
            detailGridView_SAV.SortInfo.ClearAndAddRange(sortInfo, 1);
            detailGridView_SAV.Columns.ColumnByName("GroupName").Visible = false;
            detailGridView_SAV.OptionsBehavior.AutoExpandAllGroups = true;

            // With no tables the height stays 0 and the grid is stretched to fill the panel.
            // Otherwise CalcRealViewHeight lays the view out in a 100000-pixel-tall rectangle at
            // the grid's width and returns the height the rows need.
            int masterGridHeigth = 0;
            if (appliances.Tables.Count != 0)
                masterGridHeigth = ((masterGridView.GetViewInfo() as GridViewInfo).CalcRealViewHeight(new Rectangle(0, 0, gridControl1.Width, 100000), true));

            // A short table fills the panel; a taller one takes its full height so the scrollable
            // panel scrolls. With a 400-pixel panel, a 250-pixel view gives a 400-pixel grid, and
            // a 900-pixel view gives a 900-pixel grid one pixel wider than the panel.
            if (masterGridHeigth < bt_bandedtableScrollablePanel.Height)
            {
                gridControl1.Height = bt_bandedtableScrollablePanel.Height;
                gridControl1.Width = bt_bandedtableScrollablePanel.Width;
            }
            else
            {
                gridControl1.Height = masterGridHeigth;
                gridControl1.Width = bt_bandedtableScrollablePanel.Width + 1;
            }

            bt_bandedtableScrollablePanel.HorizontalScroll.Enabled = false;
            bt_bandedtableScrollablePanel.HorizontalScroll.Visible = false;
            bt_bandedtableScrollablePanel.VerticalScroll.Enabled = true;

            // With print styles off, the master view prints with its on-screen appearance; the
            // detail view instead gets its on-screen group row font copied into its print
            // appearance.
            masterGridView.OptionsPrint.UsePrintStyles = false;
            detailGridView_SAV.AppearancePrint.GroupRow.Font = detailGridView_SAV.Appearance.GroupRow.Font;
            return -1;
        }

        /// <summary>
        /// The master-detail table on a banded master view: the bands and columns are made from the
        /// master row panel's controls, and columnvisible holds the visibility of the column groups
        /// G1, G2, ... by position (a field of a hidden group gets no column).
        /// </summary>
        public static int CreateAndFillBandedMasterDetailTable(IReportPlugin ireport, CertificatePage page, WizardApplianceCollection appliances,
            XtraScrollableControl bt_bandedtableScrollablePanel, PanelControl masterRowPanel, GridControl gridControl1, AdvBandedGridView masterGridView, GridView detailGridView_SAV, Certificate Cert, bool[] columnvisible = null)
        {
            // Passing columnvisible, even as null, always selects the group-aware
            // CreateBandedColumns overload; with null, every editor becomes a column.
            masterGridView.Columns.Clear();
            masterGridView.Bands.Clear();
            CreateBandedColumns(ireport, page, null, masterRowPanel, gridControl1, masterGridView, Cert, columnvisible);
            SetGridViewColumnsWidthAndPosition(masterRowPanel.Controls, masterGridView);
            // The banded view is passed on as a GridView, so inside CreateAndFillMasterDetailTable
            // the GridView overload of fillBandedTable binds the data.
            return CreateAndFillMasterDetailTable(ireport, page, appliances, bt_bandedtableScrollablePanel, masterRowPanel, gridControl1, masterGridView, detailGridView_SAV, Cert);
        }


        /// <summary>
        /// Walks the panel tree recursively. Every non-panel control, labels included, needs a
        /// string Tag, because the Tag is split before labels are skipped; a null Tag throws
        /// NullReferenceException. A key already present is not added again, and Columns.Add with
        /// only a name makes a string column.
        /// </summary>
        private static void CreateNotReferencedColumns(WizardApplianceCollection appliances, PanelControl masterRowPanel)
        {
            //create not referenced columns 
            foreach (Control control in masterRowPanel.Controls)
            {
                if (!(control is PanelControl))
                {
                    var values = ((String)control.Tag).Split(';');
                    if (!appliances.Tables["Appliances"].Columns.Contains(values[0]) && !(control is LabelControl))
                        appliances.Tables["Appliances"].Columns.Add(values[0]);
                }
                else
                {
                    CreateNotReferencedColumns(appliances, control as PanelControl);
                }
            }
        }


        /// <summary>
        /// Row handles 0 to DataRowCount - 1 are taken as the data rows in order. Progress is i /
        /// rowCount * 100 sent after row i, so 4 rows report 0, 25, 50 and 75, and the loop never
        /// sends 100. The final 300 ms sleep blocks the calling thread.
        /// </summary>
        public static void ExpandAllRows(GridView view)
        {
            int rowCount = view.DataRowCount;
            for (int i = 0; i < rowCount; i++)
            {
                RecursExpand(view, i);
                if (ReportUtils.ShowProgress)
                {
                    if (SplashScreenManager.Default != null)
                        SplashScreenManager.Default.SendCommand(IndependentControls.WaitFormCommand.UpdateProgress,
                            Convert.ToInt32(((double)i / (double)rowCount) * 100));
                }
            }
            System.Threading.Thread.Sleep(300);
        }

        /// <summary>
        /// Depth-first: each relation of the row is expanded, from the last index down to 0, and
        /// every data row of each GridView detail is expanded the same way. CanExpandMasterRow is
        /// checked before each relation, and detail views of other types are not walked further.
        /// </summary>
        public static void RecursExpand(GridView masterView, int masterRowHandle)
        {
            for (int relationIndex = masterView.GetRelationCount(masterRowHandle) - 1; relationIndex >= 0; relationIndex--)
            {
                if (masterView.CanExpandMasterRow(masterRowHandle))
                {
                    masterView.ExpandMasterRow(masterRowHandle, relationIndex);
                    var detailView = masterView.GetDetailView(masterRowHandle, relationIndex) as GridView;
                    if (detailView != null)
                        for (int i = 0, detailRowCount = detailView.DataRowCount; i < detailRowCount; i++)
                            RecursExpand(detailView, i);
                }
            }

        }

        /// <summary>
        /// Builds only the band tree, with no columns. Each PanelControl becomes a band named after
        /// the panel, at top level when band is null and as a child of band otherwise, and its own
        /// panels become its children.
        /// </summary>
        private static void CreateBands(CertificatePage page, GridBand band, PanelControl rowPanel, GridControl gridControl1, AdvBandedGridView gridView, Certificate Cert)
        {
            GridBand band1 = null;
            foreach (Control control in rowPanel.Controls)
            {
                if (control is PanelControl)
                {
                    if (band == null)
                    {
                        band1 = gridView.Bands.AddBand(control.Name);
                        band1.Name = control.Name;
                        CreateBands(page, band1, control as PanelControl, gridControl1, gridView, Cert);
                    }
                    else
                    {
                        band1 = band.Children.AddBand(control.Name);
                        band1.Name = control.Name;
                        CreateBands(page, band1, control as PanelControl, gridControl1, gridView, Cert);
                    }
                }
            }
        }

        /// <summary>
        /// Group-aware column builder. Each BaseControl is hidden on the form and becomes a column
        /// in the current band. A control lying directly in the top-level panel goes into a band
        /// named Unknown, created once, which also parents any later panels at that level. An
        /// exception stops only the current panel's loop, keeping the columns made so far.
        /// </summary>
        private static void CreateBandedColumns(IReportPlugin ireport, CertificatePage page, GridBand band, PanelControl rowPanel, GridControl gridControl1, AdvBandedGridView gridView, Certificate Cert, bool[] groups)
        {
            try
            {
                BandedGridColumn column = null;
                String value = null;
                GridBand band1 = null;
                int nextGroup = 0;
                int groupHeigh;
                int groupTop = 0;
                gridControl1.Font = new Font(new FontFamily(ReportUtils.fontFamilyName), 8.25F);
                foreach (Control control in rowPanel.Controls)
                {
                    if (control is PanelControl)
                    {
                        if (band == null)
                        {
                            band1 = gridView.Bands.AddBand(control.Name);
                            band1.Name = control.Name;
                            band1.OptionsBand.AllowPress = false;
                            CreateBandedColumns(ireport, page, band1, control as PanelControl, gridControl1, gridView, Cert, groups);
                        }
                        else
                        {
                            band1 = band.Children.AddBand(control.Name);
                            band1.Name = control.Name;
                            CreateBandedColumns(ireport, page, band1, control as PanelControl, gridControl1, gridView, Cert, groups);
                        }
                    }
                    else if (control is BaseControl)
                    {
                        control.Visible = false;
                        value = (String)control.Tag;
                        column = new BandedGridColumn();
                        if (control is ComboBoxEdit)
                        {
                            column.AppearanceCell.TextOptions.HAlignment = (control as ComboBoxEdit).Properties.Appearance.TextOptions.HAlignment;
                            column.AppearanceCell.Options.UseTextOptions = true;
                        }

                        column.AppearanceCell.BackColor = control.BackColor;
                        column.AppearanceCell.Options.UseBackColor = true;
                        if (String.IsNullOrEmpty(value))
                            throw new NullReferenceException("Control.Tag must not be null");
                        var values = value.Split(';');
                        // parameter stays null when no wizard parameter's Id text equals the key,
                        // and UpdateColumn receives it as it is.
                        WizardParameter parameter = Cert.WizardParameters.FirstOrDefault(p => p.Id.ToString().Equals(values[0]));
                        int price;
                        try
                        {
                            // The fourth Tag field is a group name with one leading character
                            // before its number, so "G2" gives 2 and selects groups[1]. A missing
                            // field or a non-numeric rest gives -1, and the control is then
                            // treated as ungrouped.
                            price = Convert.ToInt32(values[3].Substring(1));
                        }
                        catch (Exception)
                        {
                            price = -1;
                        }
                        if (price != -1 && groups != null)
                        {
                            // The group number must lie from 1 to groups.Length; any other value
                            // throws, and the outer catch logs it. A control of a hidden group
                            // stays hidden and gets no column.
                            if (groups[price - 1].Equals(true))
                            {
                                UpdateColumn(ireport, page, column, control as BaseControl, gridControl1, parameter);
                                groupHeigh = control.Top;
                                if (band == null)
                                {
                                    band = gridView.Bands.AddBand("Unknown");
                                    band.Name = "Unknown";
                                    band.OptionsBand.AllowHotTrack = false;
                                    band.OptionsBand.AllowPress = false;
                                }
                                // A column starts a new layout row when its control's Top is more
                                // than 10 pixels below the previous visible grouped control's Top.
                                // Controls at Top 2, 5 and 30 give rows 0, 0 (gap 3) and 1 (gap
                                // 25); a band's first column stays in row 0.
                                if (band.Columns.Count > 0 && groupHeigh - groupTop > 10)
                                    nextGroup++;
                                // The row number replaces the second Tag field.
                                // SetGridViewColumnsWidthAndPosition uses that field as the row
                                // index, and CreateBandHederCaption tests it for row 0.
                                values[1] = nextGroup.ToString();
                                column.Tag = values;
                                band.Columns.Add(column);
                                groupTop = groupHeigh;
                            }
                        }
                        else
                        {
                            UpdateColumn(ireport, page, column, control as BaseControl, gridControl1, parameter);
                            if (band == null)
                            {
                                band = gridView.Bands.AddBand("Unknown");
                                band.Name = "Unknown";
                                band.OptionsBand.AllowHotTrack = false;
                                band.OptionsBand.AllowPress = false;
                            }
                            // Ungrouped columns keep the row and column index from the control's
                            // own Tag.
                            column.Tag = values;
                            band.Columns.Add(column);
                        }
                    }
                }
                // Only a band named pnc_DetailPanel gets a caption built from its row-0 columns;
                // band is still null at the top level when no editor lay directly in it.
                if (band?.Name == "pnc_DetailPanel") band.Caption = CreateBandHederCaption(band);
            }
            catch (Exception e)
            {
                // Exceptions are logged rather than thrown, so callers go on to size and fill
                // whatever columns were made.
                MLogger.WriteError("Can not create Columns", e, true);
            }
        }

        /// <summary>
        /// Builder without groups. Besides BaseControl editors, it turns RichEditControls into
        /// columns through their own UpdateColumn overload. It copies no back colour, keeps each
        /// Tag's row and column fields unchanged and sets AutoFillDown to false on top-level bands.
        /// </summary>
        private static void CreateBandedColumns(IReportPlugin ireport, CertificatePage page, GridBand band, PanelControl rowPanel, GridControl gridControl1, AdvBandedGridView gridView, Certificate Cert)
        {
            try
            {
                BandedGridColumn column = null;
                String value = null;
                GridBand band1 = null;
                gridControl1.Font = new Font(new FontFamily(ReportUtils.fontFamilyName), 8.25F);
                foreach (Control control in rowPanel.Controls)
                {
                    if (control is PanelControl)
                    {
                        if (band == null)
                        {
                            band1 = gridView.Bands.AddBand(control.Name);
                            band1.Name = control.Name;
                            band1.OptionsBand.AllowPress = false;
                            band1.AutoFillDown = false;
                            CreateBandedColumns(ireport, page, band1, control as PanelControl, gridControl1, gridView, Cert);
                        }
                        else
                        {
                            band1 = band.Children.AddBand(control.Name);
                            band1.Name = control.Name;
                            CreateBandedColumns(ireport, page, band1, control as PanelControl, gridControl1, gridView, Cert);
                        }
                    }
                    if (control is BaseControl || control is RichEditControl)
                    {
                        control.Visible = false;
                        value = (String)control.Tag;
                        column = new BandedGridColumn();
                        if (control is ComboBoxEdit)
                        {
                            column.AppearanceCell.TextOptions.HAlignment = (control as ComboBoxEdit).Properties.Appearance.TextOptions.HAlignment;
                            column.AppearanceCell.Options.UseTextOptions = true;
                        }
                        if (String.IsNullOrEmpty(value))
                            throw new NullReferenceException("Control.Tag must not be null");
                        var values = value.Split(';');
                        WizardParameter parameter = Cert.WizardParameters.FirstOrDefault(p => p.Id.ToString().Equals(values[0]));
                        if (control is BaseControl)
                            UpdateColumn(ireport, page, column, control as BaseControl, gridControl1, parameter);
                        if (control is RichEditControl)
                            UpdateColumn(page, column, control as RichEditControl, gridControl1, parameter);
                        // As in the group-aware overload, a control directly in the top-level
                        // panel goes into a band named Unknown, which then also parents later
                        // panels at that level.
                        if (band == null)
                        {
                            band = gridView.Bands.AddBand("Unknown");
                            band.Name = "Unknown";
                            band.OptionsBand.AllowHotTrack = false;
                            band.OptionsBand.AllowPress = false;
                        }
                        column.Tag = values;
                        band.Columns.Add(column);
                    }
                }
                if (band?.Name == "pnc_DetailPanel") band.Caption = CreateBandHederCaption(band);
            }
            catch (Exception e)
            {
                MLogger.WriteError("Can not create Columns", e, true);
            }
        }

        //Create Band Caption
        private static String CreateBandHederCaption(GridBand band)
        {
            // Pads each row-0 column's NullText with spaces until, in the bold header font, it is
            // wider than the column plus 10 pixels. Each result goes into one of four slots by the
            // third Tag field, 0 to 3; other indexes are dropped, and empty slots still add their
            // separating space.
            String caption1 = "";
            String caption2 = "";
            String caption3 = "";
            String caption4 = "";
            foreach (BandedGridColumn column in band.Columns)
            {
                if ((column.Tag as String[])[1] == "0")
                {
                    Graphics g = new Control().CreateGraphics();
                    Font f = new Font(band.AppearanceHeader.Font.Name, band.AppearanceHeader.Font.Size,
                        FontStyle.Bold);
                    SizeF size = new SizeF();
                    String s = column.ColumnEdit.NullText;
                    int w = s.Length;
                    // Each pass appends " I", measures, then cuts the I, so the text gains one
                    // space per pass while the measure counts that trailing space. w starts as a
                    // character count, not pixels: a 5-character NullText in a 60-pixel column is
                    // padded until it measures over 70 pixels.
                    while (w <= column.Width + 10)
                    {
                        s = s + " I";
                        size = g.MeasureString(s, f);
                        w = (int)size.Width;
                        s = s.Substring(0, s.Length - 1);
                    }
                    switch (Manager.Util.MString.ToInt((column.Tag as String[])[2]))
                    {
                        case 0:
                            caption1 = s;
                            break;
                        case 1:
                            caption2 = s;
                            break;
                        case 2:
                            caption3 = s;
                            break;
                        case 3:
                            caption4 = s;
                            break;
                    }
                    g.Dispose();
                }
            }
            return caption1 + " " + caption2 + " " + caption3 + " " + caption4;
        }

        /// <summary>
        /// Walks the panel tree recursively and gives each matching column its control's width and
        /// its place. The second and third fields of the column's Tag array are its row and column
        /// index in the band. Nothing is caught, so every non-panel control needs a string Tag, and
        /// each column's Tag must be the string array set by CreateBandedColumns.
        /// </summary>
        public static void SetGridViewColumnsWidthAndPosition(Control.ControlCollection controlCollection, AdvBandedGridView gridView)
        {
            String value = null;
            String[] values = null;
            BandedGridColumn col = new BandedGridColumn();
            foreach (Control control in controlCollection)
            {
                if (!(control is PanelControl))
                {
                    value = (String)control.Tag;
                    var tag = value.Split(';');
                    // The key is compared with each column's ToString() text; when no column
                    // matches, as for a field of a hidden group, the control is skipped.
                    col = gridView.Columns.FirstOrDefault(x => x.ToString() == tag[0]) as BandedGridColumn;
                    //controls may be created more than once; then FirstOrDefault returns null and the column is not set again
                    if (col != null)
                    {
                        values = (String[])col.Tag;
                        col.Width = control.Width;
                        gridView.SetColumnPosition(col, Manager.Util.MString.ToInt(values[1]), Manager.Util.MString.ToInt(values[2]));
                        // Width is set again after SetColumnPosition, so the column ends with the
                        // control's width even if repositioning changed it.
                        col.Width = control.Width;
                    }
                }
                else
                    SetGridViewColumnsWidthAndPosition(control.Controls, gridView);
            }
        }

        /// <summary>
        /// GridView variant without positions: each matched column is sized to its control's width
        /// and then locked at it.
        /// </summary>
        public static void SetGridViewColumnsWidthAndPosition(Control.ControlCollection controlCollection, GridView gridView)
        {
            String value = null;
            GridColumn col = new GridColumn();
            foreach (Control control in controlCollection)
            {
                if (!(control is PanelControl))
                {
                    value = (String)control.Tag;
                    var tag = value.Split(';');
                    col = gridView.Columns.FirstOrDefault(x => x.ToString() == tag[0]);
                    if (col != null)
                    {
                        col.Width = control.Width;
                        // AllowSize is on only while Resize and the MaxWidth cap apply, then off
                        // so users cannot resize the column; Width is assigned once more at the
                        // end.
                        col.OptionsColumn.AllowSize = true;
                        col.Resize(control.Width);
                        col.MaxWidth = control.Width;
                        col.OptionsColumn.AllowSize = false;
                        col.Width = control.Width;
                    }
                }
                else
                    SetGridViewColumnsWidthAndPosition(control.Controls, gridView);
            }
        }

        //*************************************************************************************
        // Table new
        //*************************************************************************************

        public static int createAndFillTable(IReportPlugin ireport, CertificatePage page, WizardTable table, int startIndex, PanelControl tablePanel, PanelControl rowPanel, GridControl gridControl1, GridView gridView1, Certificate Certificate)
        {
            // Same TableId check as CreateAndFillBandedTable; then the columns are built from
            // rowPanel and fillTable's result is returned.
            try
            {
                if (table.TableId != int.Parse(((String)tablePanel.Tag).Split(';')[0]))
                {
                    throw new Exception("Table Ids are not the same-->");
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            CreateColumns(ireport, page, table, rowPanel, gridControl1, gridView1, Certificate);
            return fillTable(table, startIndex, tablePanel, rowPanel, gridControl1, gridView1, Certificate);
        }

        /// <summary>
        /// Builds the same columns as createAndFillTable but fills through fillTableforEditing and
        /// returns nothing.
        /// </summary>
        public static void createAndFillTableForEdit(IReportPlugin ireport, CertificatePage page, WizardTable table, int startIndex, PanelControl tablePanel, PanelControl rowPanel, GridControl gridControl1, GridView gridView1, Certificate Certificate)
        {
            try
            {
                if (table.TableId != int.Parse(((String)tablePanel.Tag).Split(';')[0]))
                {
                    throw new Exception("Table Ids are not the same-->");
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            CreateColumns(ireport, page, table, rowPanel, gridControl1, gridView1, Certificate);
            fillTableforEditing(table, startIndex, tablePanel, rowPanel, gridControl1, gridView1, Certificate);
        }


        /// <summary>
        /// Both overloads do the same work between BeginUpdate and EndUpdate: move the grid to the
        /// top-left of its parent, take the view's row font and bind the first DataTable. With no
        /// tables, DataSource is left as it was. The static type of the view argument picks the
        /// overload.
        /// </summary>
        private static void fillBandedTable(WizardApplianceCollection appliances, GridControl gridControl1, AdvBandedGridView masterGridView)
        {
            gridControl1.BeginUpdate();
            gridControl1.Location = new Point(0, 0);
            gridControl1.Font = masterGridView.Appearance.Row.Font;
            if (appliances.Tables.Count != 0)
                gridControl1.DataSource = appliances.Tables[0];
            gridControl1.EndUpdate();
        }

        private static void fillBandedTable(WizardApplianceCollection appliances, GridControl gridControl1, GridView masterGridView)
        {
            gridControl1.BeginUpdate();
            gridControl1.Location = new Point(0, 0);
            gridControl1.Font = masterGridView.Appearance.Row.Font;
            if (appliances.Tables.Count != 0)
                gridControl1.DataSource = appliances.Tables[0];
            gridControl1.EndUpdate();
        }
    }
}
