using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid.ViewInfo.GridThemes;
using DevExpress.XtraPrinting;
using System.Windows.Forms;

namespace Reports.CustomControls
{
    // Define a view info
    /// <summary>
    /// info for the <see cref="MyGridView"/>
    /// </summary>
    public class MyGridViewInfo : GridViewInfo
    {
        /// <inheritdoc/>
        public MyGridViewInfo(GridView gridView) : base(gridView) { }

        /// <summary>
        /// gets the minimal row height of the grid in the report
        /// </summary>
        public override int MinRowHeight
        {
            // Allows row heights down to one pixel instead of the base class minimum, so report
            // rows can be made as small as needed.
            get
            {
                return 1;
            }
        }
    }
}
