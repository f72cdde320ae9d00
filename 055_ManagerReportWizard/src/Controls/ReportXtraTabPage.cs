/*
 * Tab page that holds a certificate page as its first child control and keeps the tab's caption in
 * that page's Text instead of its own.
 */
using DevExpress.XtraTab;
using Reports;
using Reports.Interfaces;
using InterLayer.BaseClasses;
using Manager.Util;
using Manager.Database.GUIDataHelper;

namespace Manager.ReportWizard.Controls
{
	public class ReportXtraTabPage : XtraTabPage
    {
        public override string Text
        {
            get
            {
                // Null when the tab has no child or its first child is not a
                // Reports.CertificatePage.
                return (CertificatePage as CertificatePage)?.Text;
            }
            set
            {
                if(CertificatePage is Reports.CertificatePage)
                (CertificatePage as CertificatePage).Text = (value);
            }
        }

        public ICertificatePage CertificatePage
        {
            get
            {
                if (this.Controls.Count > 0)
                    return this.Controls[0] as ICertificatePage;
                return null;
            }
        }
	}
}
