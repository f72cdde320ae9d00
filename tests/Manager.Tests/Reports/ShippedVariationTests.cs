/*
 * Copies the built ReportVariations files into the folder beside the test runner's startup path,
 * where MlReports reads them. It then checks the loaded variations against the plug-in manager's
 * list, plug-in by plug-in. Only what it added is removed afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Manager.AppUtility;
using Reports;
using Reports.Components;
using Xunit;

namespace Manager.Tests.Reports
{
    /// <summary>
    /// The report variations that ship in ReportVariations beside the program, as the report
    /// selection loads them: one for each report plug-in, in the plug-in's language.
    /// </summary>
    public class ShippedVariationTests
    {
        [Fact]
        public void EachShippedPluginHasItsVariation()
        {
            _ = ReportCatalogue.IntLayer;
            ReportCatalogue.PluginsBesideHost();
            var built = Path.Combine(Path.GetDirectoryName(new Uri(typeof(MlReports).Assembly.CodeBase).LocalPath), "ReportVariations");
            // The variations are looked for beside the program (here the test runner).
            var variations = Path.Combine(Application.StartupPath, "ReportVariations");
            bool existed = Directory.Exists(variations);
            Directory.CreateDirectory(variations);
            // The target names are listed before the copy, so cleanup knows which files came from
            // this test.
            var shipped = Directory.GetFiles(built).Select(file => Path.Combine(variations, Path.GetFileName(file))).ToList();
            foreach (var file in Directory.GetFiles(built))
                File.Copy(file, Path.Combine(variations, Path.GetFileName(file)), true);
            try
            {
                var reports = new MlReports();

                var plugins = new ReportPluginManager().ReportPlugins;
                // The sorted id lists match only if each plug-in id appears as often among the
                // variations as among the plug-ins.
                Assert.Equal(plugins.Select(p => p.CertificateDefinition.Id).OrderBy(id => id), reports.Select(r => r.Id).OrderBy(id => id));
                foreach (var report in reports)
                {
                    Assert.Equal(plugins.Single(p => p.CertificateDefinition.Id == report.Id).GetType(), report.IReport?.GetType());
                    // A variation's file name is its certificate name, an underscore, the
                    // culture's text and .mlrep.
                    Assert.Equal(report.IReport.CertificateDefinition.Name + "_" + report.CultureInfo.GetMyCultureInfoText() + ".mlrep", report.FileInfo.Name);
                    Assert.StartsWith(report.IReport.CertificateDefinition.Caption, report.DispayName);
                }
            }
            finally
            {
                // If the folder existed before, only the copied names are deleted; otherwise the
                // whole folder goes.
                if (existed)
                    shipped.ForEach(File.Delete);
                else
                    Directory.Delete(variations, true);
            }
        }
    }
}
