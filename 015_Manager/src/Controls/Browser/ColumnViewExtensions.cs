using System.Collections.Generic;
using DevExpress.XtraGrid.Views.Base;

namespace Manager.Controls.Browser
{
    public static class ColumnViewExtensions
    {
        public static List<T> GetFilteredData<T>(this ColumnView view)
        {
            List<T> collection = new List<T>();
            // The loop covers DataRowCount and uses each index as a data row handle, so the
            // returned rows keep their filtered order.
            for (int i = 0; i < view.DataRowCount; i++)
            {
                int rowHandle = i;
                // The cast throws if a row is not of type T.
                collection.Add((T)view.GetRow(rowHandle));
            }
            return collection;
        }
    }
}
