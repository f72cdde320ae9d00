/*
 * Adapts the DevExpress spin editor to IBasicControl, so callers can show or hide it and set its
 * value through the shared interface instead of the editor's own properties.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using System.ComponentModel;
using System.Windows.Forms;

namespace Manager.Controls.Editor
{
    public class CSpinEdit : SpinEdit, IBasicControl
    {
        public void SetVisible(bool visible)
        {
            this.Visible = visible;
        }

        public void SetAttributeVisible(string attributeName, bool visible)
        {

        }


        /// <summary>
        /// Hands the object straight to EditValue, with no conversion or check in this class.
        /// </summary>
        public void SetValue(object editvalue)
        {
            this.EditValue = editvalue;
        }








    }

}
