using System;

namespace Manager.Controls
{
    public partial class DateFilterFormEx : DateFilterForm
    {
        /// <summary>
        /// Gets whether results related to sub-results should be included.
        /// </summary>
        public bool IncludeSubResults
        {
            get { return chkIncludeSubResults.Checked; }
        }

        /// <summary>
        /// Gets whether results related to limits should be included.
        /// </summary>
        public bool IncludeLimits
        {
            get { return chkIncludeLimits.Checked; }
        }

        /// <summary>
        /// Creats instance of a DateFilterFormEx class.
        /// </summary>
        public DateFilterFormEx()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Limits depend on sub-results, so clearing sub-results also clears limits.
        /// </summary>
        private void chkIncludeSubResults_CheckedChanged(object sender, EventArgs e)
        {
            if (!(sender as DevExpress.XtraEditors.CheckEdit).Checked)
            {
                chkIncludeLimits.Checked = false;
            }
        }

        /// <summary>
        /// Checking limits turns sub-results on. With the handler above, limits are never left
        /// checked without sub-results. Each handler only moves the other box into a consistent
        /// state, so the cascade stops.
        /// </summary>
        private void chkIncludeLimits_CheckedChanged(object sender, EventArgs e)
        {
            if ((sender as DevExpress.XtraEditors.CheckEdit).Checked)
            {
                chkIncludeSubResults.Checked = true;
            }
        }
    }
}
