/*
 * Holds a data row with its table and a measurement id, plus an optional appliance id, as settable
 * properties passed around together.
 */
using System;
using System.Data;

namespace Reports.Components
{
    public class DataRowDataKeeper
    {
        /// <summary>
        /// ApplianceId is left null by this overload.
        /// </summary>
        public DataRowDataKeeper(DataRow parentRow, DataTable dt, String mid)
        {
            this.Row = parentRow;
            this.Table = dt;
            this.MeasurementId = mid;
        }

        public DataRowDataKeeper(DataRow parentRow, DataTable dt, String mid, String appId)
        {
            this.Row = parentRow;
            this.Table = dt;
            this.MeasurementId = mid;
            this.ApplianceId = appId;
        }

        public DataRow Row { get; set; }
        public DataTable Table { get; set; }
        public String MeasurementId { get; set; }
        public String ApplianceId { get; set; }
    }
}
