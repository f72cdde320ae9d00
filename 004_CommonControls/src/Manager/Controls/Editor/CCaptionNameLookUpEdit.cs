/**@file CCaptionNameLookUpEdit.cs */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraEditors;
using Manager.Util;
using Manager.Controls.Editor;

namespace Manager.Controls.Editor
{
    /**@brief LookUpEdit  */
    public class CCaptionNameLookUpEdit : LookUpEdit, IBasicControl
    {
        /// <summary>
        /// Holds every pair, including hidden ones. The editor may be bound to a filtered copy of
        /// this list instead.
        /// </summary>
        List<CaptionNamePair> values = new List<CaptionNamePair>();

        /**@brief Value */
        public List<CaptionNamePair> Values
        {
            get { return values; }
            set 
            { 
                this.values = value;
                // Binds the whole list without filtering on Visible, so pairs hidden earlier show
                // again until SetAttributeVisible runs.
                this.Properties.DataSource = values;
            }
        }

        public void SetVisible(bool visible)
        {
            this.Visible = visible;
        }

        /**@brief Attribute */
        public void SetAttributeVisible(string attributeName, bool visible)
        {
            // Only the first pair with a matching Name is changed. An unknown name changes
            // nothing, but the list is still rebound below.
            for (int i = 0; i < this.values.Count; i++)
            {
                if (values[i].Name.Equals(attributeName))
                {
                    values[i].Visible = visible;
                    break;
                }
            }

            this.BeginUpdate();
            // Binds a new list of only the visible pairs. Values still returns the full list,
            // hidden pairs included.
            Properties.DataSource = values.Where(x => x.Visible).ToList();
            this.EndUpdate();
        }

        public void SetValue(object editvalue)
        {
            this.EditValue = editvalue;
        }
    }
}
