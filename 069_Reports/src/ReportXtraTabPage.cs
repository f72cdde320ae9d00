/*
 * A tab page that treats its first child control as its certificate page and passes its Text
 * through that control. If there are no children, or the first child is not a CertificatePage,
 * Text reads null and writes are ignored.
 */
namespace Reports;

using DevExpress.XtraTab;
using Reports.Interfaces;
using System.Windows.Forms;

public class ReportXtraTabPage : XtraTabPage
{
    public ICertificatePage CertificatePage
    {
        get
        {
            if(this.Controls.Count > 0)
            {
                return Controls[0] as ICertificatePage;
            }
            return null;
        }
    }

    public override string Text
    {
        get
        {
            return (this.CertificatePage as Reports.CertificatePage)?.Text;
        }
        set
        {
            if (this.CertificatePage is Reports.CertificatePage control)
            {
                control.Text = value;
            }
        }
    }

    public ReportXtraTabPage() { }
}
