/*
 * Registers NoScrollGridView for DevExpress grids under the name
 * NoScrollGridView.NoScrollGridViewName, so a grid asked for that view name gets a new
 * NoScrollGridView built on that grid.
 */
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;

namespace Manager.DevHelper.AdvancedGUI
{
    public class NoScrollGridViewInfoRegistrator : GridInfoRegistrator
    {
        public NoScrollGridViewInfoRegistrator() { }
        public override string ViewName {
            get {
                return NoScrollGridView.NoScrollGridViewName;
            }
        }
        public override BaseView CreateView(GridControl grid) { return new NoScrollGridView(grid); }
    }
}
