/*
 * Static helpers bind a WizardTable's DataTable to a DevExpress grid sized to fill a report panel,
 * build grid and DataTable columns from the editor controls in a row panel, and point a lookup
 * grid at parameter data when a drop-down opens. Tag strings drive all of it: the table panel's
 * Tag carries ';'-separated row and header counts or an explicit height, and each editor's Tag is
 * split on ';' and matched against wizard parameter ids. fillBandedTable and fillTable show one
 * page of rows by filtering an Indexer column, and they return where the next page starts so a
 * caller can chain them across panels.
 */
using System;
using System.Drawing;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Manager.Util;
using WData;
using InterLayer.Certificates;
using InterLayer.Wizard;
using InterLayer.Wizard.WizardParameters;
using Reports.Interfaces;
using System.Data;

namespace Reports
{
    public static partial class ReportUtils
    {
        #region Public Methods

        /// <summary>
        /// Shows one page of rows in a banded grid that fills tablePanel, and returns the start
        /// index of the next page. tablePanel.Tag must hold at least three ';'-separated fields,
        /// with integer row and header counts in the second and third. These reads sit outside the
        /// try, so a bad Tag throws to the caller. A null grid returns 1000 and changes nothing.
        /// </summary>
        public static int fillBandedTable(WizardTable table, int startIndex, PanelControl tablePanel, PanelControl rowPanel, GridControl gridControl1, GridView gridView1)
        {
            double scaleFactor = 0;
            if (gridControl1 == null) return 1000;
            string[] tag = tablePanel.Tag.ToString().Split(';');
            int numberOfRows = Convert.ToInt32(tag[1]);
            int numberOfHeaders = Convert.ToInt32(tag[2]);
            // Row height in unscaled pixels is the panel height divided by the grid's DPI scale,
            // the row count and the header count. Example: height 300, scale 1.0, 10 rows and 1
            // header give 30.
            scaleFactor = tablePanel.Height / (double)gridControl1.ScaleFactor.Height / numberOfRows / numberOfHeaders;
            try
            {
                modifyGridControlOptions(gridView1);

                gridControl1.Location = new Point(0, 0);
                
                gridControl1.Height = tablePanel.Height;
                gridControl1.Width = tablePanel.Width;
                gridControl1.Font = gridView1.Appearance.Row.Font;

                gridView1.RowHeight = (int)(scaleFactor);
                gridView1.TopRowIndex = startIndex;

                var controlHeight = (gridControl1.Parent.Parent as DevExpress.XtraEditors.XtraUserControl).Height;
                var tableHeight = numberOfRows * (gridView1.RowHeight);

                // If the panel has height left over per row, the row height drops by one. Example:
                // height 305 with 10 rows and 1 header gives 30.5, so RowHeight is 30 and the
                // table is 300. That leaves 0.5 per row, so the factor becomes 29.5 and RowHeight
                // becomes 29. An exact fit, such as height 300, keeps 30.
                if ((((tablePanel.Height / (double)gridControl1.ScaleFactor.Height) - tableHeight) / numberOfRows) > 0)
                {
                    scaleFactor--;
                    gridView1.RowHeight = (int)(scaleFactor);
                    tableHeight = numberOfRows * (gridView1.RowHeight);
                }

                gridView1.BestFitMaxRowCount = numberOfRows;
                gridView1.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;

                // Shows only rows whose Indexer lies in [startIndex, startIndex + numberOfRows).
                // For example, start 10 with 10 rows shows Indexer 10 to 19.
                gridView1.ActiveFilterString = @"[Indexer] >= " + startIndex.ToString() + " AND [Indexer] < " + (startIndex + numberOfRows).ToString();


                // The grid is bound only when rows exist at that position. A page past the end
                // leaves the grid's previous DataSource in place.
                if (table.Table.AsEnumerable().Skip(startIndex).Take(numberOfRows).Count() != 0)
                {
                    gridControl1.DataSource = table.Table;
                }

                // These subscriptions are added on every call. The lambda captures this table, so
                // later DataSource changes pass it to table_RowChanged.
                gridView1.RowStyle += new RowStyleEventHandler(gridView1_RowStyle);

                gridControl1.DataSourceChanged += (sender, e) =>
                {
                    table_RowChanged(gridControl1, table.Table);
                };
            }
            catch (Exception e)
            {
                // A failure after setup is only logged, and the method still returns the next
                // start index, so a caller's paging carries on.
                MLogger.WriteError("Error on FillTable --> " + e.Message, true);
            }

            // Example: start 10 with 10 rows returns 20, whether or not the page held any rows.
            return startIndex + numberOfRows;
        }

        /// <summary>
        /// Uses the same paging as fillBandedTable but has no header divisor. An optional third Tag
        /// field replaces the panel height as the total height shared among rows, and -1 marks that
        /// field as absent.
        /// </summary>
        public static int fillTable(WizardTable table, int startIndex, PanelControl tablePanel, PanelControl rowPanel, GridControl gridControl1, GridView gridView1, Certificate Certificate)
        {
            double scaleFactor = -1;
            double X = 0;
            if (gridControl1 == null) return 1000;
            string[] tag = tablePanel.Tag.ToString().Split(';');
            int numberOfRows = Convert.ToInt32(tag[1]);

            try
            {
                // A missing or non-integer third field leaves -1, because the empty catch swallows
                // the conversion error.
                if (tag.Length >= 3)
                    scaleFactor = Convert.ToInt32(tag[2]);
            }
            catch { }
            // Example: a third field of 200 with 5 rows gives X = 40 whatever the panel height.
            // Without that field, a 200-pixel panel at scale 1.0 also gives 40.
            if(scaleFactor == -1) X = tablePanel.Height / (double)gridControl1.ScaleFactor.Height / numberOfRows;
            else X = scaleFactor / numberOfRows;
            // rowPanel must hold at least one control here, since this read is outside the try.
            var index = (int)(X - (rowPanel.Controls[0].Height)) / 2;

            try
            {
                modifyGridControlOptions(gridView1);
                gridControl1.Location = new Point(0, 0);
                gridControl1.Height = tablePanel.Height;
                gridControl1.Width = tablePanel.Width;
                gridControl1.Font = gridView1.Appearance.Row.Font;

                gridView1.RowHeight = (int)(X);
                gridView1.TopRowIndex = startIndex;

                var controlHeight = (gridControl1.Parent.Parent as DevExpress.XtraEditors.XtraUserControl).Height;
                var tableHeight = numberOfRows * (gridView1.RowHeight);

                // Leftover height is still measured against the panel, not the Tag height. So a
                // Tag height of 200 in a 300-pixel panel with 5 rows leaves 20 per row, and X
                // drops from 40 to 39.
                if ((((tablePanel.Height / (double)gridControl1.ScaleFactor.Height) - tableHeight) / numberOfRows) > 0)
                {
                    X--;
                    gridView1.RowHeight = (int)(X);
                    tableHeight = numberOfRows * (gridView1.RowHeight);
                }

                gridView1.BestFitMaxRowCount = numberOfRows;
                gridView1.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;

                gridView1.ActiveFilterString = @"[Indexer] >= " + startIndex.ToString() + " AND [Indexer] < " + (startIndex + numberOfRows).ToString();


                if (table.Table.AsEnumerable().Skip(startIndex).Take(numberOfRows).Count() != 0)
                {
                    gridControl1.DataSource = table.Table;
                }

                gridView1.RowStyle += new RowStyleEventHandler(gridView1_RowStyle);

                gridControl1.DataSourceChanged += (sender, e) =>
                {
                    table_RowChanged(gridControl1, table.Table);
                };
            }
            catch (Exception e)
            {
                MLogger.WriteError("Error on FillTable --> " + e.Message, true);
            }

            return startIndex + numberOfRows;
        }

        /// <summary>
        /// Binds the whole table with no paging, filter or row sizing, using the editing variant of
        /// the grid options.
        /// </summary>
        public static void fillTableforEditing(WizardTable table, int startIndex, PanelControl tablePanel, PanelControl rowPanel, GridControl gridControl1, GridView gridView1, Certificate Certificate)
        {
            try
            {
                modifyGridControlOptionsForEditi(gridView1);

                gridControl1.Location = new Point(0, 0);
                gridControl1.Height = tablePanel.Height;
                gridControl1.Width = tablePanel.Width;
                gridControl1.Font = gridView1.Appearance.Row.Font;

                gridView1.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;


                // This binding is unconditional, unlike in the paging fills, so an empty table
                // still replaces the previous source.
                gridControl1.DataSource = table.Table;


                gridView1.RowStyle += new RowStyleEventHandler(gridView1_RowStyle);

                gridControl1.DataSourceChanged += (sender, e) =>
                {
                    table_RowChanged(gridControl1, table.Table);
                };
            }
            catch (Exception e)
            {
                MLogger.WriteError("Error on FillTable --> " + e.Message, true);
            }
        }

        /// <summary>
        /// Adds one grid column per editor control in rowPanel, skipping any control whose first
        /// Tag field already names a grid column. It also adds a matching DataTable column when the
        /// table lacks one. The try wraps the whole loop, so one exception stops the remaining
        /// controls.
        /// </summary>
        public static void CreateColumns(IReportPlugin ireport, CertificatePage page, WizardTable table, PanelControl rowPanel, GridControl gridControl1, GridView gridView1, Certificate Certificate)
        {
            try
            {
                GridColumn column = null;
                string tagAttribute = null;
                foreach (BaseControl row in rowPanel.Controls)
                {
                    string[] values = row.Tag.ToString().Split(';');
                    if (!gridView1.Columns.Any(x => x.Name == values[0]))
                    {

                        // The cast needs a string Tag. The lookup below compares the whole Tag
                        // with the id text, so a Tag with extra ';' fields finds no parameter, and
                        // UpdateColumn receives null.
                        tagAttribute = (string)row.Tag;
                        column = new GridColumn();

                        // Combo box cells take their horizontal alignment from the editor.
                        if (row is ComboBoxEdit)
                        {
                            column.AppearanceCell.TextOptions.HAlignment = ((row as ComboBoxEdit).Properties).Appearance.TextOptions.HAlignment;
                            column.AppearanceCell.Options.UseTextOptions = true;
                        }

                        if (!string.IsNullOrEmpty(tagAttribute))
                        {
                            WizardParameter wizardParameter = Certificate.WizardParameters.FirstOrDefault(p => p.Id.ToString().Equals(tagAttribute));
                            UpdateColumn(ireport, page, column, row, gridControl1, wizardParameter);
                        }
                        gridView1.Columns.Add(column);
                        // The DataTable column is named from column.Name as it stands after
                        // UpdateColumn, while the skip test above used the Tag's first field.
                        if (!table.Table.Columns.Contains(column.Name))
                        {
                            // The control type is detected by its runtime type.
                            if (row is CheckEdit)
                            {
                                table.Table.Columns.Add(column.Name, typeof(bool));
                            }
                            else
                            {
                                table.Table.Columns.Add(column.Name, typeof(string));

                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MLogger.WriteError("Can not create Columns", ex, true);
            }
        }

        /// <summary>
        /// Adds DataTable columns only, each named by a control's first Tag field; no grid columns
        /// are created. Check editors get bool columns and all other controls get string columns.
        /// Columns that already exist are left unchanged.
        /// </summary>
        public static void CreateColumnsInDataTable(IReportPlugin ireport, CertificatePage page, WizardTable table, PanelControl rowPanel, GridControl gridControl1, GridView gridView1, Certificate Certificate)
        {
            try
            {
                foreach (var row in rowPanel.Controls)
                {
                    string[] values = ((BaseControl)row).Tag.ToString().Split(';');

                    if (!table.Table.Columns.Contains(values[0]))
                    {
                        if (row is CheckEdit)
                        {
                            table.Table.Columns.Add(values[0], typeof(bool));
                        }
                        else
                        {
                            table.Table.Columns.Add(values[0], typeof(string));

                        }
                        
                    }
                }
            }
            catch(Exception ex)
            {
                MLogger.WriteError("Can not create Columns", ex, true);
            }
        }

        /// <summary>
        /// This grid-only variant has no duplicate check, so calling it twice on the same view adds
        /// every column again.
        /// </summary>
        public static void CreateColumns(IReportPlugin ireport, CertificatePage page, PanelControl rowPanel, GridControl gridControl1, GridView gridView1, Certificate Certificate)
        {
            try
            {
                GridColumn column = null;
                string tagAttribute = null;
                foreach (BaseControl row in rowPanel.Controls)
                {
                    tagAttribute = (string)row.Tag;
                    column = new GridColumn();

                    if (row is ComboBoxEdit)
                    {
                        column.AppearanceCell.TextOptions.HAlignment = ((row as ComboBoxEdit).Properties).Appearance.TextOptions.HAlignment;
                        column.AppearanceCell.Options.UseTextOptions = true;
                    }

                    if (!string.IsNullOrEmpty(tagAttribute))
                    {
                        // The id match uses the whole Tag, as in the other overload.
                        WizardParameter wizardParameter = Certificate.WizardParameters.FirstOrDefault(p => p.Id.ToString().Equals(tagAttribute));
                        UpdateColumn(ireport, page, column, row, gridControl1, wizardParameter);

                    }
                    gridView1.Columns.Add(column);
                }

            }
            catch (Exception ex)
            {
                MLogger.WriteError("Can not create Columns", ex, true);
            }
        }

        /// <summary>
        /// Prepares the lookup grid when a DropDownButton opens. The first non-empty Tag field is
        /// parsed as a wizard parameter id, and that parameter's data parameter filters the shared
        /// coll by ParameterId before coll is bound. The out values are set before the try, so the
        /// caller gets the button and fields even when the drop-down is refused. sender must be a
        /// DropDownButton with a Tag, or this throws.
        /// </summary>
        public static void ShowDropDownControl(object sender, ShowDropDownControlEventArgs e, GridView gridView1, GridControl _gridControl1, Certificate Cert, out DropDownButton activeDropDownButton, out string[] fields)
        {
            DropDownButton dropDownButton = sender as DropDownButton;
            System.Data.DataTable data = new System.Data.DataTable("Table");
            activeDropDownButton = dropDownButton;
            fields = dropDownButton.Tag.ToString().Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
            try
            {
                var wp = Cert.WizardParameters.GetById(int.Parse(fields[0]));
                if (wp.DataParameterAttributePointer != null)
                {
                    var site = wp.DataParameterAttributePointer;
                    // coll is a static member shared with the other overload, so this filter id
                    // stays until the next drop-down sets it.
                    coll.FilterParameterId = site.DbParameterRef.Id;
                    // Example: a data parameter id of 42 gives the filter [ParameterId]='42',
                    // which compares the value as text.
                    gridView1.ActiveFilterString = "[ParameterId]='" + coll.FilterParameterId.ToString() + "'";
                    _gridControl1.DataSource = coll;
                }
                else
                {
                    // A parameter without a data pointer cancels the drop-down. So does any
                    // failure in the try, such as a non-numeric id.
                    e.Allow = false;
                }
            }
            catch
            {
                e.Allow = false;
            }
        }

        /// <summary>
        /// ComboBoxEdit variant of the same setup. ButtonPressedEventArgs offers no Allow flag
        /// here, so a parameter without data, or a failure, simply leaves the grid and its filter
        /// as they were.
        /// </summary>
        public static void ShowDropDownControl(object sender, ButtonPressedEventArgs e, GridView gridView1, GridControl _gridControl1, Certificate Cert, out ComboBoxEdit activeComboBoxEdit, out string[] fields)
        {
            ComboBoxEdit comboBoxEdit = sender as ComboBoxEdit;
            System.Data.DataTable data = new System.Data.DataTable("Table");
            activeComboBoxEdit = comboBoxEdit;
            fields = comboBoxEdit.Tag.ToString().Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
            try
            {
                var wp = Cert.WizardParameters.GetById(int.Parse(fields[0]));
                if (wp.DataParameterAttributePointer != null)
                {
                    var site = wp.DataParameterAttributePointer;
                    coll.FilterParameterId = site.DbParameterRef.Id;
                    gridView1.ActiveFilterString = "[ParameterId]='" + coll.FilterParameterId.ToString() + "'";
                    _gridControl1.DataSource = coll;
                }
            }
            catch
            {
                return;
            }
        }
        #endregion Public Methods
        
    }
}
