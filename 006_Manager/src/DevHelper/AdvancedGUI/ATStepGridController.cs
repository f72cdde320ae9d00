/*
 * Defines a grid view variant and a registrator that creates it. Both report the same view name,
 * which is how the registrator is paired with the view it builds.
 */
using DevExpress.XtraGrid.Registrator;
using DevExpress.Utils.Registrator;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace Manager.DevHelper.AdvancedGUI
{
    public class ATStepGridView : GridView
    {
        /// <summary>
        /// The view and the registrator both return this name, so changing it keeps them matched.
        /// </summary>
        internal const string MyGridViewName = "ATStepGridView";
        public ATStepGridView() : base() { }
        public ATStepGridView(GridControl grid) : base(grid) { }
        protected override string ViewName
        {
            get { return ATStepGridView.MyGridViewName; }
        }
        /// <summary>
        /// True only in the column-down or row-sizing state; any other state, column resizing
        /// included, reports not sizing.
        /// </summary>
        public override bool IsSizingState
        {
            get { return State == DevExpress.XtraGrid.Views.Grid.GridState.ColumnDown || State == DevExpress.XtraGrid.Views.Grid.GridState.RowSizing; }
        }
    }

    public class ATStepGridViewInfoRegistrator : GridInfoRegistrator
    {
        public ATStepGridViewInfoRegistrator() { }
        public override string ViewName { get { return ATStepGridView.MyGridViewName; } }
        public override BaseView CreateView(GridControl grid)
        {
            return new ATStepGridView(grid);
        }
    }
}
