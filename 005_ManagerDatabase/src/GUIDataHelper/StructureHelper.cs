/*
 * Fixed parameter id sets and GridView extensions that decide which structure columns are shown.
 * Parameter columns use the decimal string of the parameter id as their field name, as in
 * DefaultVisibleColumns, and the other columns use property names. ShowColumnsBasedOnFilter first
 * shows only the default columns, then removes the test standard columns, and last makes visible
 * every column named in square brackets in the filter string.
 */
namespace Manager.Database.GUIDataHelper
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid;


    using ResourceDealer;

    using Util;

    public static class StructureHelper
    {
        /// <summary>
        /// Determines the structure parameters that should be used in gui.
        /// </summary>
        /// <value>
        /// The used parameters.
        /// These can be defined globally.
        /// </value>
        public static int[] StructureParameterIds = new int[]
                                                    {
                                                        193,
                                                        195,
                                                        196,
                                                        198,
                                                        199,
                                                        200,
                                                        201,
                                                        202,
                                                        203,
                                                        204,
                                                        205,
                                                        206,
                                                        211,
                                                        212,
                                                        213,
                                                        215,
                                                        217,
                                                        257,
                                                        259,
                                                        261,
                                                        389,
                                                        442
                                                    };

        /// <summary>
        /// Used both to fill the computed TestStandard column in StructureBaseObjectList and to
        /// remove those parameter columns from the grid; 389 also appears in StructureParameterIds,
        /// so its column is removed as well.
        /// </summary>
        public static int[] TestStandardIds = new[]
        {
            208,
            209,
            210,
            389,
            390,
            391
        };

        /// <summary>
        /// Mixes property names and parameter ids written as strings, matching the grid's field
        /// names.
        /// </summary>
        public static string[] DefaultVisibleColumns = new[] { nameof(StructureBaseObject.ObjectName),
                                                                nameof(StructureBaseObject.StructurePath),
                                                                "195",
                                                                "257",
                                                                "261",
                                                                "212",
                                                                nameof(StructureBaseObject.Status) };

        public static void ShowColumnsBasedOnFilter(this GridView gridView, string filterString = null)
        {
            //Hide all columns but default visible columns
            foreach (GridColumn column in gridView.Columns)
            {
                // Every column is hidden except the defaults; their VisibleIndex values are left
                // unchanged.
                column.Visible = DefaultVisibleColumns.Contains(column.FieldName);
            }

            //Remove Test Standard Columns
            foreach (var tsId in TestStandardIds)
            {
                // Removal comes after the visibility pass, so a filter that names a test standard
                // column will not find it and only logs it.
                GridColumn c = gridView.Columns.ColumnByFieldName(tsId.ToString());
                gridView.Columns.Remove(c);
            }

            // Runs last, so filtered columns become visible even when they are not defaults.
            gridView.ShowColumnsFromFilterInGridView(filterString);
        }

        /// <summary>
        /// Gets columns from filter and makes them visible.
        /// </summary>
        /// <param name="gridView">The grid view that should be controlled. This one gets changes in column visibility based on filter string.</param>
        /// <param name="filterString">The filter string that defines filter columns.</param>
        private static void ShowColumnsFromFilterInGridView(this GridView gridView, string filterString)
        {
            // Without a filter, only the default columns stay visible.
            if (string.IsNullOrEmpty(filterString))
            {
                return;
            }

            List<string> columns = new List<string>();
            bool containsFieldName = false;
            StringBuilder stringBuilder = new StringBuilder();

            // Collects the text between each '[' and the next ']'. The ']' check comes before
            // appending and the '[' check after it, so neither bracket is included. For example,
            // "[195] = 'a' And [Status] = 'b'" gives "195" and "Status". Text after an unmatched
            // '[' is dropped, and a ']' without a '[' adds an empty name.
            for (int i = 0; i < filterString.Length; i++)
            {
                if (filterString[i] == ']')
                {
                    columns.Add(stringBuilder.ToString());
                    stringBuilder.Clear();
                    containsFieldName = false;
                }

                if (containsFieldName)
                {
                    stringBuilder.Append(filterString[i]);
                }

                if (filterString[i] == '[')
                {
                    containsFieldName = true;
                }
            }

            // Make filter columns visible in gridview.
            foreach (var column in columns)
            {
                var foundColumn = gridView.Columns.ColumnByFieldName(column);
                if (foundColumn == null)
                {
                    // An unknown name is only logged in debug builds and does not stop the other
                    // columns.
                    MLogger.ShowErrorinDebug("Column \"" + column + "\" was not found!");
                    continue;
                }

                if (!foundColumn.Visible)
                {
                    foundColumn.Visible = true;
                    // Only columns that were hidden are moved; Columns.Count is at least any
                    // visible index, so the column goes after the visible ones. Duplicate names in
                    // the filter change nothing the second time.
                    foundColumn.VisibleIndex = gridView.Columns.Count;
                }
            }
        }
    }
}
