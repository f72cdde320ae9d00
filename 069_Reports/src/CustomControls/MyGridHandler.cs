using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.Handler;
using System.Windows.Forms;

namespace Reports.CustomControls
{
    // Define a custom handler
    /// <summary>
    /// handles events on the <see cref="MyGridView"/>
    /// </summary>
    public class MyGridHandler : GridHandler
    {

        /// <inheritdoc/>
        public MyGridHandler(GridView gridView) : base(gridView) { }


        /// <summary>
        /// event that is triggered if a key on the keyboard is pressed
        /// </summary>
        /// <param name="e"><see cref="KeyEventArgs"/> event args</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Runs after the base handling. The focused row is deleted only in the normal state,
            // so Delete pressed while a cell editor is open does not remove the row.
            if (e.KeyData == Keys.Delete && View.State == GridState.Normal)
            {
                View.DeleteRow(View.FocusedRowHandle);
            }
        }
    }
}
