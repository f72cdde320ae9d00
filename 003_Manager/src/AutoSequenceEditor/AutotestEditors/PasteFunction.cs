using DevExpress.Utils.DragDrop;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace AutoSequenceEditor.AutotestEditors
{
    /// <summary>
    /// Works out where a measurement, inspection or custom inspection dropped from a palette goes
    /// in the step grid: before or after the row under the pointer, never before the header step
    /// (the first row) nor after the footer step (the last row).
    /// </summary>
    public class PasteFunction
    {
        private readonly DragDropEventArgs dragDropEventArgs;
        private readonly GridView targetGrid;
        private readonly GridView sourceGrid;
        private readonly GridHitInfo hitInfo;

        public PasteFunction(DragDropEventArgs e, GridView targetGrid, GridView sourceGrid, GridHitInfo hitInfo)
        {
            this.dragDropEventArgs = e;
            this.targetGrid = targetGrid;
            this.sourceGrid = sourceGrid;
            this.hitInfo = hitInfo;
        }

        /// <summary>
        /// The step index the dropped item is inserted at; DropFunction sets it.
        /// </summary>
        public int NewRowIndex { get; private set; }

        public void DropFunction()
        {
            int lastRow = targetGrid.RowCount - 1;
            int rowHandle = hitInfo.RowHandle;
            // A drop outside any row goes before the footer.
            if (rowHandle < 0 || rowHandle > lastRow)
            {
                NewRowIndex = lastRow;
                return;
            }

            int index = dragDropEventArgs.InsertType == InsertType.After ? rowHandle + 1 : rowHandle;
            if (index < 1)
                index = 1;
            if (index > lastRow)
                index = lastRow;
            NewRowIndex = index;
        }
    }
}
