/*
 * Shows graph streams as a read-only DevExpress grid of text rather than a chart. The first
 * LoadStream call creates the grid and a key column from axis 0 of that stream, with one row per
 * value. Each call then adds a column for every further axis of its stream and rebinds the shared
 * DataTable. Rows are matched by position, not by key value, so the k-th value of every stream
 * lands in row k whatever its key.
 */
using System.Collections.Generic;
using System.Data;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Manager.Database.Graphs;
using Manager.Util;
using ResourceDealer;

namespace CommonControls.Forms.GraphForm
{
    public class TableCreator : IGraphCreator
    {
        /// <summary>
        /// Shared by all LoadStream calls; every column and row is added here, and the grid shows
        /// this table as its data source.
        /// </summary>
        DataTable table = new DataTable();

        private bool disposedValue;

        public System.Windows.Forms.Control GraphControl { get; set; }

        public Graph GraphData { get; private set; }

        public TableCreator(Graph _graph)
        {
            this.GraphData = _graph;
        }

        /// <summary>
        /// Only the first stream loaded creates the grid and the rows. Later streams add columns,
        /// and rows for the values past the last row.
        /// </summary>
        public void LoadStream(int i)
        {
            if (this.GraphControl == null)
            {
                this.GraphControl = this.CreateGridControl();
                this.addFirstColumn(this.GraphData.GraphStreams[i]);
            }
            // Index 1 skips axis 0, whose values serve as row keys rather than as a column of
            // their own.
            this.addNewColumns(this.GraphData.GraphStreams[i], 1);
            ((GridControl)this.GraphControl).DataSource = this.table;
        }

        /// <summary>
        /// Fills by row index k, so it writes into rows already created by addFirstColumn; a value
        /// past the last row adds a row with the value's first axis as its key.
        /// </summary>
        void addNewColumns(GStream stream, int startStreamColumnIndex)
        {
            for (int j = startStreamColumnIndex; j < stream.StreamDefinition.StreamAxes.Count; j++)
            {
                string columnName = GraphCreatorHelper.GetAxisTitle(stream.StreamDefinition.StreamAxes[j]);
                string baseColumnName = columnName;
                // For example, a second "Voltage [V]" column becomes "Voltage [V] (2)" and a third
                // becomes "Voltage [V] (3)".
                int suffix = 2;
                while (this.table.Columns.Contains(columnName))
                {
                    columnName = baseColumnName + " (" + suffix++ + ")";
                }
                // Column names come from axis titles, with a numeric suffix when the title is
                // already used; the caption keeps the plain title.
                this.table.Columns.Add(new DataColumn(columnName, typeof(string)));                
                this.table.Columns[columnName].Expression = "";
                this.table.Columns[columnName].Caption = GraphCreatorHelper.GetAxisTitle(stream.StreamDefinition.StreamAxes[j]);
                // A stream with null Values still gets its column, which is left empty.
                for (int k = 0; stream.Values != null && k < stream.Values.Count; k++)
                {
                    // Adds a row when this stream has more values than the table has rows;
                    // Rows.Add with one value fills only the first column. For example, a first
                    // stream of 3 values and a second of 5 give rows 3 and 4 keyed by the second
                    // stream's axis 0, with the first stream's columns left empty there.
                    if (k == this.table.Rows.Count)
                    {
                        this.table.Rows.Add((stream.Values[k].GetValue(0) as StoredValue)?.ToString(System.Globalization.CultureInfo.CurrentCulture, true));
                    }
                    // A value that is not a StoredValue, or is null, leaves the cell null.
                    this.table.Rows[k][columnName] = (stream.Values[k].GetValue(j) as StoredValue)?.ToString(System.Globalization.CultureInfo.CurrentCulture, true);
                }
            }
        }

        void addFirstColumn(GStream stream)
        {
            // The column is named from the raw axis Name, while its caption uses the formatted
            // title. A later axis title equal to that Name therefore gets a numeric suffix.
            string columnName = stream.StreamDefinition.StreamAxes[0].Name;
            this.table.Columns.Add(new DataColumn(columnName, typeof(string)));
            this.table.Columns[columnName].Expression = "";
            this.table.Columns[columnName].Caption = GraphCreatorHelper.GetAxisTitle(stream.StreamDefinition.StreamAxes[0]);
            // With null Values, the table gets the key column and no rows.
            if (stream.Values != null)
            {
                for (int i = 0; i < stream.Values.Count; i++)
                {
                    DataRow row = this.table.NewRow();
                    row[columnName] = (stream.Values[i].GetValue(0) as StoredValue)?.ToString(System.Globalization.CultureInfo.CurrentCulture, true);
                    this.table.Rows.Add(row);
                }
            }
        }

        /// <summary>
        /// Returns a grid docked to fill its parent. Editing, adding and deleting rows, sorting,
        /// grouping, filtering, the find panel, column moving and column menus are all turned off.
        /// </summary>
        GridControl CreateGridControl()
        {
            GridControl gridControl = new GridControl();
            GridView gridView = new GridView();
            gridControl.MainView = gridView;
            gridControl.MenuManager = null;
            gridControl.Name = "gridControl1";
            gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridView });            
            gridView.GridControl = gridControl;
            gridView.Name = "gridView1";
            gridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            gridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            gridView.OptionsBehavior.AllowFixedGroups = DevExpress.Utils.DefaultBoolean.False;
            gridView.OptionsBehavior.Editable = false;
            gridView.OptionsBehavior.ReadOnly = true;
            gridView.OptionsCustomization.AllowColumnMoving = false;
            gridView.OptionsCustomization.AllowFilter = false;
            gridView.OptionsCustomization.AllowGroup = false;
            gridView.OptionsCustomization.AllowQuickHideColumns = false;
            gridView.OptionsCustomization.AllowSort = false;
            gridView.OptionsFilter.AllowFilterEditor = false;
            gridView.OptionsFind.AllowFindPanel = false;
            gridView.OptionsMenu.EnableColumnMenu = false;
            gridView.OptionsMenu.EnableFooterMenu = false;
            gridView.OptionsMenu.EnableGroupPanelMenu = false;
            gridView.OptionsMenu.ShowAddNewSummaryItem = DevExpress.Utils.DefaultBoolean.False;
            gridView.OptionsPrint.AllowCancelPrintExport = false;
            gridView.OptionsView.ShowDetailButtons = false;
            gridView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            gridView.OptionsView.ShowGroupPanel = false;
            gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            return gridControl;
        }

        /// <summary>
        /// Only records that disposal ran; the grid and the table are not released here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposedValue)
            {
                this.disposedValue = true;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
        }
    }
}
