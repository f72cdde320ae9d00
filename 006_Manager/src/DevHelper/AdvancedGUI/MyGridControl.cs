using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace Manager.DevHelper.AdvancedGUI
{
    /// <summary>
    /// Grid control of the transfer explorers; its main view is a MyGridView.
    /// </summary>
    public class MyGridControl : GridControl
    {
        public MyGridControl() { }
    }
    public class MyGridView : GridView
    {
        public MyGridView() { SelectionChanged += OnSelectionChanged; }
        public MyGridView(GridControl grid) : base(grid) { SelectionChanged += OnSelectionChanged; }

        /// <summary>
        /// The most rows that can be selected at once; -1 (the default) allows any number.
        /// </summary>
        public int MaxSelectedRowsCount { get; set; } = -1;

        /// <summary>
        /// Rows selected beyond MaxSelectedRowsCount are unselected again, the latest first.
        /// </summary>
        private void OnSelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            if (MaxSelectedRowsCount < 0 || SelectedRowsCount <= MaxSelectedRowsCount)
                return;
            var selected = GetSelectedRows();
            UnselectRow(selected[selected.Length - 1]);
        }
    }
}
