/*
 * Registers the view name "MyGridView" with the grid and creates the matching view, view info
 * (minimum row height 1) and handler (Delete key deletes the focused row in the normal state).
 */
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.Handler;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid;


namespace Reports.CustomControls
{
    // Define a registrator
    /// <summary>
    /// registrator for the <see cref="MyGridView"/>
    /// </summary>
    public class MyGridViewInfoRegistrator : GridInfoRegistrator
    {
        /// <inheritdoc/>
        public override string ViewName { get { return "MyGridView"; } }

        /// <inheritdoc/>
        public override BaseView CreateView(GridControl grid)
        {
            return new MyGridView(grid);
        }

        /// <inheritdoc/>
        public override BaseViewInfo CreateViewInfo(BaseView view)
        {
            // Casting with "as" yields null when the view is not a MyGridView, and that null is
            // passed to the constructor.
            return new MyGridViewInfo(view as MyGridView);
        }

        /// <inheritdoc/>
        public override BaseViewHandler CreateHandler(BaseView view)
        {
            return new MyGridHandler(view as MyGridView);
        }

    }
}
