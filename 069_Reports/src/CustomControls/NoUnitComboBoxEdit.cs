/*
 * Combo box that, after each selection change, keeps only the first whitespace-separated word of
 * its value.
 */
using System;
using System.Linq;

namespace Reports.CustomControls
{
    using System.ComponentModel;
    
    using DevExpress.XtraEditors;

    /// <summary>
    /// combobox that keeps only the first word of the selected value
    /// </summary>
    public class NoUnitComboBoxEdit : ComboBoxEdit
    {
        private IContainer components;

        /// <summary>
        /// Initializes a new instance of the <see cref="NoUnitComboBoxEdit"/> class
        /// </summary>
        public NoUnitComboBoxEdit()
        {
            this.InitializeComponent();
        }

        public void NoUnitComboBoxEdit_SelectedIndexChanged(object o, System.EventArgs e)
        {

            var cb = o as NoUnitComboBoxEdit;
            // Does nothing when the sender is not a NoUnitComboBoxEdit or has no value.
            if (cb == null || cb.EditValue == null) return;

            // Split with no arguments splits on whitespace, so "12 mm" becomes "12". An empty
            // value gives one empty word, so the value becomes "".
            cb.EditValue = cb.EditValue.ToString().Split().FirstOrDefault();

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SelectedIndexChanged += new System.EventHandler(this.NoUnitComboBoxEdit_SelectedIndexChanged);
        }
    }
}
