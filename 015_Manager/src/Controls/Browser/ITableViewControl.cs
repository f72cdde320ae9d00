/*
 * Gives access to a control's grid and the largest item count allowed in reports.
 */
using DevExpress.XtraGrid;

namespace Manager.Controls.Browser
{
    internal interface ITableViewControl
    {
        GridControl GetGridControl();

        int MaximumItemNumberForReport { get; }
    }
}
