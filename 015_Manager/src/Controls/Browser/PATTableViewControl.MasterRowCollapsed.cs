/*
 * Pairs BeginUpdate and EndUpdate on the grid view around a WaitCursor scope when a master row
 * collapses, and adds an empty mouse wheel handler for the grid.
 */
using DevExpress.XtraEditors;




using DevExpress.XtraEditors.Repository;


using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraScheduler;
using System.Windows.Forms;
using DevExpress.Data.Browsing;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using ResourceDealer;


namespace Manager.Controls.Browser
{
    public partial class PATTableViewControl : BaseBrowser, ITableViewControl
    {
        private void gridView1_MasterRowCollapsed(object sender, CustomMasterRowEventArgs e)
        {
            // If sender is not a GridView, gridView is null and both update calls are skipped.
            var gridView = sender as GridView;


            gridView?.BeginUpdate();


            using (new Manager.WindowsComponents.WaitCursor())
            {

            }

            // Must follow BeginUpdate so the view resumes redrawing.
            gridView?.EndUpdate();
        }

        private void gridView_MouseWheel(object sender, MouseEventArgs e)
        {

        }
    }
}
