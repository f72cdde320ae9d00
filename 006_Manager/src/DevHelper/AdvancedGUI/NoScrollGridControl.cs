/*
 * Defines a GridControl that offers NoScrollGridView alongside the standard views, through
 * NoScrollGridViewInfoRegistrator. The view itself changes nothing in GridView except the name it
 * reports.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Manager.DevHelper.AdvancedGUI
{
    /// <summary>
    /// 和RowSizingDisabledGridControl相比大同小异
    /// </summary>
    public class NoScrollGridControl : GridControl
    {
        public NoScrollGridControl() { }
        /// <summary>
        /// Calling the base first keeps the built-in views registered, and then the extra
        /// registrator is added.
        /// </summary>
        protected override void RegisterAvailableViewsCore(InfoCollection collection)
        {
            base.RegisterAvailableViewsCore(collection);
            collection.Add(new NoScrollGridViewInfoRegistrator());
        }
    }
    public class NoScrollGridView : GridView
    {
        /// <summary>
        /// The name is internal so other code in the assembly can refer to the same string.
        /// </summary>
        internal const string NoScrollGridViewName = "NoScrollGridView";
        public NoScrollGridView() { }
        public NoScrollGridView(GridControl grid) : base(grid) { }
        protected override string ViewName { get { return NoScrollGridViewName; } }
    }
}
