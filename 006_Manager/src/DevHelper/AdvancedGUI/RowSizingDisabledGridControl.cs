/*
 * Adds RowSizingDisabledGridView to a GridControl through its registrator. The view reports a
 * sizing state only while columns or rows are being resized. The registrator supplies only the
 * view and its name, so the view info comes from GridInfoRegistrator's default.
 */
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace Manager.DevHelper.AdvancedGUI
{
    /// <summary>
    /// 下面是常规格式
    /// 只是最外层的GridControl要用这个RowSizingDisabledGridControl
    /// 内部的GridControl直接用GridControl就行
    /// 里面会用一个RowSizingDisabledGridView
    /// GridView: new GridView, GridControl, 
    /// GridViewInfo：GridViewInfo, GridView, 当没有要修改的地方时，是可以不设置创建方法和RegisterViewsCore()方法的
    /// GridViewInfoRegistrator：GridInfoRegistrator，CreateView(GridControl grid)
    /// </summary>
    public class RowSizingDisabledGridControl : GridControl
    {
        public RowSizingDisabledGridControl() { }
        protected override void RegisterAvailableViewsCore(InfoCollection collection)
        {
            base.RegisterAvailableViewsCore(collection);
            collection.Add(new RowSizingDisabledGridViewInfoRegistrator());
        }
    }
    public class RowSizingDisabledGridView: GridView
    {
        /// <summary>
        /// The constant "ATStepGridView" differs from the class name, and the registrator below
        /// returns this same constant, so both sides stay matched.
        /// </summary>
        internal const string MyGridViewName = "ATStepGridView";
        public RowSizingDisabledGridView() { }
        public RowSizingDisabledGridView(GridControl grid) : base(grid) { }
        protected override string ViewName { get { return MyGridViewName; } }   
        public override bool IsSizingState
        {
            get
            {
                // Only the ColumnSizing and RowSizing states count as sizing, and every other
                // GridState returns false.
                return State == GridState.ColumnSizing || State == GridState.RowSizing;
            }
        }
    }
    public class RowSizingDisabledGridViewInfoRegistrator : GridInfoRegistrator
    {
        public RowSizingDisabledGridViewInfoRegistrator() { }
        public override string ViewName {
            get {
                return RowSizingDisabledGridView.MyGridViewName;
            }
        }
        /// <summary>
        /// CreateViewInfo is not overridden here, so the view gets the view info that the base
        /// registrator creates.
        /// </summary>
        public override BaseView CreateView(GridControl grid) { return new RowSizingDisabledGridView(grid); }
    }
}
