/*
 * Adapts the DevExpress time editor to IBasicControl, so shared code can toggle its visibility and
 * assign its value in the same way as the other editors.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using System.ComponentModel;
using System.Windows.Forms;

namespace Manager.Controls.Editor
{
    public class CTimeEdit : TimeEdit, IBasicControl
    {
        public void SetVisible(bool visible)
        {
            this.Visible = visible;
        }

        public void SetAttributeVisible(string attributeName, bool visible)
        {

        }


        /// <summary>
        /// Assigns the object to EditValue unchanged, with no conversion or check in this class.
        /// </summary>
        public void SetValue(object editvalue)
        {
            this.EditValue = editvalue;
        }








    }

}
