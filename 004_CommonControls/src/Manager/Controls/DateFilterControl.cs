/*
 * Pairs two date editors into a from/to range that must not run backwards. Each editor's
 * Validating handler compares only the date parts and cancels validation when the from date is
 * later than the to date. InvalidValue then supplies the shared error text, and any value change
 * in either editor calls ValidateChildren, so editing one date rechecks both.
 */
using DevExpress.XtraEditors;
using ResourceDealer.Properties;
using System;
using System.Windows.Forms;

namespace Manager.Controls
{
    public partial class DateFilterControl : XtraUserControl
    {
        public DateFilterControl()
        {
            InitializeComponent();
        }

        public DateTime DateFrom
        {
            get { return dateEditFrom.DateTime; }
            set { dateEditFrom.EditValue = value; }
        }

        public DateTime DateTo
        {
            get { return dateEditTo.DateTime; }
            set { this.dateEditTo.DateTime = value; }
        }

        /// <summary>
        /// Times are dropped before comparing, so a from of 14:00 and a to of 09:00 on the same day
        /// pass, while a from of 6 March and a to of 5 March cancel.
        /// </summary>
        private void dateEditFrom_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (DateTime.Compare(dateEditFrom.DateTime.Date, dateEditTo.DateTime.Date) == 1)
            {
                e.Cancel = true;
            }
        }

        private void dateEditTo_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (DateTime.Compare(dateEditFrom.DateTime.Date, dateEditTo.DateTime.Date) == 1)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Both editors show the same resource message when their check fails.
        /// </summary>
        private void dateEditFrom_InvalidValue(object sender, DevExpress.XtraEditors.Controls.InvalidValueExceptionEventArgs e)
        {
            e.ErrorText = ErrorMessages.DateComparisonError;
        }

        private void dateEditTo_InvalidValue(object sender, DevExpress.XtraEditors.Controls.InvalidValueExceptionEventArgs e)
        {
            e.ErrorText = ErrorMessages.DateComparisonError;
        }

        /// <summary>
        /// Shared by both editors.
        /// </summary>
        private void dateEdit_EditValueChanged(object sender, EventArgs e)
        {
            ValidateChildren();
        }
    }
}
