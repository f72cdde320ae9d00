using System;
using Manager.Database.GUIDataHelper;

namespace Manager.ReportWizard
{
    /// <summary>
    /// The report tree of the data source, with the date range of the report selection attached
    /// as its ReportFilter (the plug-ins hand it on to the wizard data). A date bound that is not
    /// set (an empty date edit) leaves that side open.
    /// </summary>
    public class ReportTreeListConverter
    {
        public ReportTreeListConverter(ListTreeViewData datasourceTV, object dateFrom, object dateTo)
        {
            ConvertedTreeList = RecursiveTreeViewData.FlatObjectsToRecursiveObjects(datasourceTV, true);
            ConvertedTreeList.ReportFilter = new ReportFilter(dateFrom as DateTime?, dateTo as DateTime?);
        }

        public RecursiveTreeViewdataCollection ConvertedTreeList { get; }
    }
}
