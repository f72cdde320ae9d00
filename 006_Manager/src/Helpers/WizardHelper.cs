/*
 * Records wizard page neighbours. Each entry holds a page with the pages before and after it, and
 * a bindable list of entries tracks which entry is current.
 */
using System.ComponentModel;
using DevExpress.XtraWizard;

namespace Manager.Helpers
{
    public class WizardHelper
    {
        public class WizardPageHelper
        {
            public WizardPageHelper(BaseWizardPage previousPage, BaseWizardPage currentPage, BaseWizardPage nextPage)
            {
                PreviousPage = previousPage;
                CurrentPage = currentPage;
                NextPage = nextPage;
            }
            public BaseWizardPage CurrentPage { get; set; }
            public BaseWizardPage PreviousPage { get; set; }
            public BaseWizardPage NextPage { get; set; }
        }

        public class ListWizardPageHelper : BindingList<WizardPageHelper>
        {
            /// <summary>
            /// Assigned separately from the list contents, so nothing checks that it is one of the
            /// list's entries.
            /// </summary>
            public WizardPageHelper CurrentPageHelper { get; set; }
        }
    }
}
