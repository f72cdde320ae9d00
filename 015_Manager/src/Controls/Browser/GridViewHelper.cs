using System;
using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace Manager.Controls.Browser
{
    public static class GridViewHelper
    {
        /// <summary>
        /// Expands the master row of the first row of type T that matches; its handle, or -1 when
        /// no row matches.
        /// </summary>
        public static int ExpandMasterRow<T>(this GridView view, Func<T, bool> match)
        {
            for (int i = 0; i < view.DataRowCount; i++)
            {
                int rowHandle = i;
                if (view.GetRow(rowHandle) is T row && match(row))
                {
                    view.ExpandMasterRow(rowHandle);
                    return rowHandle;
                }
            }
            return -1;
        }

        /// <summary>
        /// An edited detail view changes what its master rows show: every view above it is
        /// refreshed.
        /// </summary>
        public static void UpdateParentViews(this GridView view)
        {
            for (var parent = view.ParentView as GridView; parent != null; parent = parent.ParentView as GridView)
            {
                parent.RefreshData();
                parent.LayoutChanged();
            }
        }

        /// <summary>
        /// Scrolls the panel that holds the grid so that the row of the view is in sight.
        /// </summary>
        public static void ScrollDataRowIntoView(this XtraScrollableControl scrollable, GridView view, int rowHandle)
        {
            var grid = view?.GridControl;
            if (grid == null || !view.IsValidRowHandle(rowHandle))
            {
                return;
            }

            var rowInfo = (view.GetViewInfo() as GridViewInfo)?.GetGridRowInfo(rowHandle);
            if (rowInfo == null)
            {
                scrollable.ScrollControlIntoView(grid);
                return;
            }

            // The row's place in the panel's scrolled surface.
            var rowTop = grid.Top + rowInfo.Bounds.Top - scrollable.AutoScrollPosition.Y;
            var visibleTop = -scrollable.AutoScrollPosition.Y;
            if (rowTop < visibleTop || rowTop + rowInfo.Bounds.Height > visibleTop + scrollable.ClientSize.Height)
            {
                scrollable.AutoScrollPosition = new Point(-scrollable.AutoScrollPosition.X, Math.Max(0, rowTop - scrollable.ClientSize.Height / 2));
            }
        }
    }
}
