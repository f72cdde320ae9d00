using DevExpress.XtraEditors.Controls;
using Manager.Database;
using GUIDataHelper = Manager.Database.GUIDataHelper;
using System;
using System.Windows.Forms;

namespace Manager.Controls
{
    public partial class DateFilterForm : OKCancelForm
    {
        public DateFilterForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets the date from.
        /// </summary>
        public DateTime DateFrom
        {
            get { return dateFilterControl1.DateFrom; }
        }

        /// <summary>
        /// Gets the date to.
        /// </summary>
        public DateTime DateTo
        {
            get { return dateFilterControl1.DateTo; }
        }

        /// <summary>
        /// Gets report filter dates from specific report filter.
        /// </summary>
        /// <param name="reportFilter">Report filter dates.</param>
        public void SetDates(GUIDataHelper.ReportFilter reportFilter)
        {
            // A missing bound falls back to the default range: from three months before today up
            // to today. AddMonths clamps to the month end, so three months before a 31st can land
            // on the 30th or earlier.
            dateFilterControl1.DateFrom = (reportFilter.DateFrom == null) ? DateTime.Today.AddMonths(-3) : reportFilter.DateFrom.GetValueOrDefault();
            dateFilterControl1.DateTo = (reportFilter.DateTo == null) ? DateTime.Today : reportFilter.DateTo.GetValueOrDefault();
        }
        /// <summary>
        /// Sets the default filter dates.
        /// </summary>
        public void SetDefaultsDates()
        {
            // These are the same defaults SetDates uses for missing bounds, so keep the two in
            // step.
            dateFilterControl1.DateFrom = DateTime.Today.AddMonths(-3);
            dateFilterControl1.DateTo = DateTime.Today;
        }


    }
}
