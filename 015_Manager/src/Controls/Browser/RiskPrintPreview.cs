using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraPrinting.Preview;
using DevExpress.XtraReports.UI;

namespace Manager.Controls.Browser
{
    /// <summary>
    /// Shows the risk analysis report of the selected nodes in a print preview, from where it is
    /// printed or exported.
    /// </summary>
    public class RiskPrintPreview : DevExpress.XtraEditors.XtraForm
    {
        private readonly DocumentViewer documentViewer1;

        public RiskPrintPreview()
        {
            documentViewer1 = new DocumentViewer
            {
                Dock = DockStyle.Fill,
                Name = "documentViewer1"
            };
            ClientSize = new Size(900, 700);
            Controls.Add(documentViewer1);
            Name = "RiskPrintPreview";
            StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// Builds the report's pages and shows them.
        /// </summary>
        public void SetDocumentViewer(XtraReport report)
        {
            Text = report.DisplayName;
            report.CreateDocument();
            documentViewer1.DocumentSource = report;
        }
    }
}
