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
        public MyGridView() { }
        public MyGridView(GridControl grid) : base(grid) { }
    }
}
