/*
 * Binding list of wizard tables that disposes every table and then empties itself on Dispose. It
 * can append tables either as given or as independent copies made through the WizardTable copy
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace WData
{
    public class WizardTableList: BindingList<WizardTable>, IDisposable
    {
        public void Dispose()
        {
            foreach (var item in this)
            {
                item.Dispose();
            }
            this.Clear();
        }

        internal void AddRange(IEnumerable<WizardTable> list)
        {
            foreach (var item in list)
            {
                this.Add(item);
            }
        }

        internal void Copy(IEnumerable<WizardTable> list)
        {
            foreach (var item in list)
            {
                WizardTable wt = new WizardTable(item);
                this.Add(wt);
            }
        }
    }
}
