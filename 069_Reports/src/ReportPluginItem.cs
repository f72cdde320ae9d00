/*
 * Wraps one MlReport for selection; the constructor attaches the plugin to that MlReport, and Id
 * resolves through it.
 */
using Reports.Components;
using Reports.Interfaces;

namespace Reports
{
    public class ReportPluginItem
    {
        public MlReport MlReport { get; set; }

        public string Name { get => MlReport.DispayName; }

        public int Id { get => MlReport.IReport.CertificateDefinition.Id; }

        public SelectedReportsInfo SelectedReportsInfo { get; set; } = new SelectedReportsInfo();

        /// <summary>
        /// Sets IReport on the passed MlReport itself, so every holder of that object sees the
        /// change; a null mlReport throws here.
        /// </summary>
        public ReportPluginItem(IReportPlugin ireport, MlReport mlReport)
        {
            this.MlReport = mlReport;
            this.MlReport.IReport = ireport;
        }
    }
}
