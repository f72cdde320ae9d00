using Manager.AppUtility;
using System;


namespace Manager.Controls
{
    /// <summary>
    /// Represents the base class for forms with ok/cancel buttons.
    /// </summary>
    public partial class OKCancelForm : DevExpress.XtraEditors.XtraForm
    {
        public OKCancelForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stored privately behind the custom event accessors, so only this form's button handlers
        /// invoke them.
        /// </summary>
        private EventHandler btnOkClickHandler;
        private EventHandler btnCancelClickHandler;

        /// <summary>
        /// if handled on the OnOKClicked or something else, we can set this to true (so the form won't close)
        /// </summary>
        public bool Handled { get; set; }

        /// <summary>
        /// add an event delegate to OK button (we don't close the form automatically, we need user's handling first, e.g. validation)
        /// </summary>
        public event EventHandler BtnOkClickHandler
        {
            add
            {
                btnOkClickHandler += value;
            }
            remove
            {
                btnOkClickHandler -= value;
            }
        }

        /// <summary>
        /// add an event delegate to CANCEL button
        /// </summary>
        public event EventHandler BtnCancelClickHandler
        {
            add
            {
                btnCancelClickHandler += value;
            }
            remove
            {
                btnCancelClickHandler -= value;
            }
        }


        /// <summary>
        /// The current dealer specific properties.
        /// </summary>
        protected DealerSpecificPropertiesBase DealerSpecificProperties = DealerSpecificPropertiesBase.Current;


        /// <summary>
        /// Called when OK button has been clicked.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // When Handled is set, OK does nothing: no validation, no result and no close.
            if (Handled) return;

            // Every child must pass validation. On failure the form stays open and its result is
            // unchanged.
            if (this.ValidateChildren())
            {
                // The result is set before the handler runs, so the handler sees OK. The form is
                // closed afterwards unless the handler sets Handled.
                DialogResult = System.Windows.Forms.DialogResult.OK;
                if (btnOkClickHandler != null)
                {
                    btnOkClickHandler(this, e);
                }

                if (Handled)
                {
                    Handled = false;
                    DialogResult = System.Windows.Forms.DialogResult.None;
                    return;
                }

                Close();
            }
        }

        /// <summary>
        /// Called when the Cancel button has been clicked.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel skips validation and ignores Handled. It always closes after the handler
            // runs.
            DialogResult = System.Windows.Forms.DialogResult.Cancel;

            if (btnCancelClickHandler != null)
            {
                btnCancelClickHandler(this, e);
            }
            Close();
        }

        /// <summary>
        /// Gets ok button.
        /// </summary>
        public DevExpress.XtraEditors.SimpleButton OkButton
        {
            get { return btnOK; }
        }
    }
}
