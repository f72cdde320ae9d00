/*
 * Holds a report date range whose bounds may each be null, meaning unset.
 */
using System;

namespace Manager.Database.GUIDataHelper
{
    public class ReportFilter
    {
        public ReportFilter()
        {
        }

        public ReportFilter(DateTime? dateFrom, DateTime? dateTo)
        {
            DateFrom = dateFrom;
            DateTo = dateTo;
        }
        public DateTime? DateFrom { get; set; }
        public DateTime? DateTo { get; set; }
    }
}
