/**@file CDateEdit.cs */
using System;

namespace Manager.Controls.Editor
{
    /**@brief CDateEdit  */
    public class CDateEdit : DevExpress.XtraEditors.DateEdit, IBasicControl
    {

        /**@brief Constructor */
        public CDateEdit()
            : base()
        {
            // With no value set, the calendar opens at the moment the control was constructed, not
            // the moment it is opened.
            this.Properties.NullDateCalendarValue = DateTime.Now;
        }

        public void SetVisible(bool visible)
        {
            this.Visible = visible;
        }

        /// <summary>
        /// A date editor has no per-attribute items, so this does nothing.
        /// </summary>
        public void SetAttributeVisible(string attributeName, bool visible)
        {

        }

        public void SetValue(object editvalue)
        {
            this.EditValue = editvalue;
        }
    }
}
