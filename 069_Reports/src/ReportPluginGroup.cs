/*
 * Pairs one report plugin with a collection of its items; Id and CertificateGroup are read through
 * the plugin on every access, so its CertificateDefinition must be set.
 */
using Reports.Interfaces;

namespace Reports
{
    public class ReportPluginGroup
    {
        public IReportPlugin IReport { get; }
        public ReportPluginItemColl ReportPluginItems { get; set; } = new ReportPluginItemColl();

        public int Id { get => IReport.CertificateDefinition.Id; }
        public string CertificateGroup { get => IReport.CertificateGroup; }

        public ReportPluginGroup(IReportPlugin ireport)
        {
            IReport = ireport;
        }
    }
}
