/**@file CComboBoxEdit.cs */
using System;
using System.Collections.Generic;
using System.Linq;
using Manager.Util;
using DevExpress.XtraEditors;
using Manager.Controls.Editor;
using DevExpress.XtraEditors.Controls;

namespace Manager.Controls.Editor
{
    /**@brief CComboBoxEdit Class */
    public class CComboBoxEdit : ComboBoxEdit, IBasicControl
    {
        /// <summary>
        /// Full set of pairs, hidden ones included; the drop-down items are rebuilt from this list.
        /// </summary>
        List<CaptionNamePair> captionNamePairColl = new List<CaptionNamePair>();

        /**@brief Constructor */
        public CComboBoxEdit() : base()
        {
            // Limits typed text to 100 characters.
            this.Properties.MaxLength = 100;
        }

        public List<CaptionNamePair> CaptionNamePairColl
        {
            get { return captionNamePairColl; }
            // Only stores the list; the drop-down items are not rebuilt until SetAttributeVisible
            // is called.
            set { captionNamePairColl = value; }
        }

        public void SetVisible(bool visible)
        {
            this.Visible = visible;
        }

        public void SetAttributeVisible(string attributeName, bool visible)
        {
            // Only the first pair with a matching Name has its flag changed; an unknown name
            // changes nothing but still rebuilds the items.
            for (int i = 0; i < this.captionNamePairColl.Count; i++)
            {
                if (this.captionNamePairColl[i].Name.Equals(attributeName))
                {
                    this.captionNamePairColl[i].Visible = visible;
                    break;
                }
            }

            this.BeginUpdate();
            // Clearing first stops items from piling up on each call. The pair objects themselves
            // become the items.
            this.Properties.Items.Clear();
            this.Properties.Items.AddRange(this.captionNamePairColl.Where(x => x.Visible).ToList());
            this.EndUpdate();
        }

        public void SetValue(object editvalue)
        {
            this.EditValue = editvalue;
        }
    }
}
