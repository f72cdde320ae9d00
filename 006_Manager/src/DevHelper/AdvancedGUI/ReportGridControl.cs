/*
 * Adds ReportGridView to a GridControl, and the view's view info reports a settable minimum row
 * height. ReportGridViewInfoRegistrator links the view name to the factories for the view and its
 * view info. Only the outer control and its view need these types.
 */
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace Manager.DevHelper.AdvancedGUI
{
    /// <summary>
    /// 和正常项目一样，只改GridControl和最外层的GridView，内部的GridView不用动
    /// 正常项目不设置MinRowHeight，这里想设置行高，就把MinRowHeight改了
    /// 
    /// GridControl：new GridControl
    /// GridView：new GridView
    /// GridViewInfo：GridViewInfo
    /// GridInfoRegistrator中的CreateView返回GridView，CreateViewInfo返回GridViewInfo
    /// </summary>
    public class ReportGridControl : GridControl
    {
        public ReportGridControl() { }
        /// <summary>
        /// The base registration runs first, so the standard views stay available next to the
        /// report view.
        /// </summary>
        protected override void RegisterAvailableViewsCore(InfoCollection collection)
        {
            base.RegisterAvailableViewsCore(collection);
            collection.Add(new ReportGridViewInfoRegistrator());
        }
    }
    public class ReportGridView : GridView
    {
        internal const string ReportGridViewName = "ReportGridView";
        public ReportGridView() { }
        public ReportGridView(GridControl grid) : base(grid) { }
        protected override string ViewName { get { return ReportGridViewName;} }
    }
    public class ReportGridViewInfo : GridViewInfo
    {
        /// <summary>
        /// The minimum row height defaults to 20 and changes only through SetMinRowHeight.
        /// </summary>
        private int _MinRowHeight = 20;
        public ReportGridViewInfo(GridView gridView) : base(gridView) { }
        /// <summary>
        /// The override returns the stored field instead of the base class's own minimum.
        /// </summary>
        public override int MinRowHeight { get { return _MinRowHeight; } }
        /// <summary>
        /// The value is stored as given, with no range check, so zero or a negative number is kept
        /// as well.
        /// </summary>
        public void SetMinRowHeight(int minRowHeight) { _MinRowHeight = minRowHeight; }
    }
    public class ReportGridViewInfoRegistrator : GridInfoRegistrator
    {
        public ReportGridViewInfoRegistrator() { }
        public override string ViewName
        {
            get
            {
                // The same constant is returned by ReportGridView.ViewName, which ties this
                // registrator to that view.
                return ReportGridView.ReportGridViewName;
            }
        }
        public override BaseView CreateView(GridControl grid) { return new ReportGridView(grid); }
        public override BaseViewInfo CreateViewInfo(BaseView view)
        {
            // Because of the "as" cast, a view that is not a ReportGridView reaches the view info
            // constructor as null.
            return new ReportGridViewInfo(view as ReportGridView);
        }
    }
}
