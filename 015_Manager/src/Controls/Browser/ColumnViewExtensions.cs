using System.Collections.Generic;
using DevExpress.XtraGrid.Views.Base;

namespace Manager.Controls.Browser
{
    public static class ColumnViewExtensions
    {
        public static List<T> GetFilteredData<T>(this ColumnView view)
        {
            List<T> collection = new List<T>();
            // The loop covers DataRowCount and maps each index through GetVisibleRowHandle, so the
            // returned rows keep their on-screen filtered order.
            for (int i = 0; i < view.DataRowCount; i++)
            {
                int rowHandle = view.GetVisibleRowHandle(i);
                // The cast throws if a row is not of type T.
                collection.Add((T)view.GetRow(rowHandle));
            }
            return collection;
        }
    }
}
