/*
 * Tests the report plug-in manager against the plug-ins that ReportCatalogue.PluginsBesideHost
 * copies beside the loaded program assembly; each test reads ReportCatalogue.IntLayer first and
 * then makes sure the plug-in folder is in place. One test checks which plug-ins load and which
 * certificates they carry. One gives each plug-in a certificate with chosen regions and filters
 * them by a master region. One compiles a subclass of EETR_PRO at run time into a throwaway
 * subfolder of the plug-in folder, to see whether its file version decides if it loads.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.CSharp;
using InterLayer.BaseClasses.Regions;
using InterLayer.Certificates;
using Reports;
using Xunit;

namespace Manager.Tests.Reports
{
    /// <summary>
    /// The report plug-in manager as the report selection uses it: every plug-in in Reports\ beside
    /// the program whose file version is the program's own.
    /// </summary>
    public class ReportPluginTests
    {
        /// <summary>
        /// Built from CodeBase, so it is the build folder even when the runner loads a shadow copy;
        /// the run-time compile takes its references from here.
        /// </summary>
        private static readonly string ProgramFolder = Path.GetDirectoryName(new Uri(typeof(ReportPluginManager).Assembly.CodeBase).LocalPath);

        /// <summary>
        /// Each plug-in finds its certificate, with the wizard parameters its pages read, in the
        /// catalogue the program ships.
        /// </summary>
        [Fact]
        public void ManagerLoadsThePluginsBuiltBesideTheProgram()
        {
            // The value is discarded; the read only makes the catalogue load before the plug-ins
            // are copied and asked for their certificates.
            _ = ReportCatalogue.IntLayer;
            ReportCatalogue.PluginsBesideHost();
            using (var manager = new ReportPluginManager("Reports"))
            {
                var plugins = manager.ReportPlugins;

                // Both lists are sorted, so the order the plug-ins load in does not matter; the
                // ReportsELNERIO plug-in carries the MACHINE certificate, so certificate names and
                // definition names differ.
                Assert.Equal(new[] { "EETR_FD_Single_ENG", "EETR_PRO_DEU", "ReportsELNERIO" }, plugins.Select(p => p.CertificateName).OrderBy(n => n));
                Assert.Equal(new[] { "EETR_FD_Single:54", "EETR_PRO:48", "MACHINE:53" }, plugins.Select(p => p.CertificateDefinition.Name + ":" + p.CertificateDefinition.Id).OrderBy(n => n));
                Assert.All(plugins, p => Assert.NotEmpty(p.CertificateDefinition.WizardParameters));
                // A second read is expected to return the very same collection instance, not a new
                // load.
                Assert.Same(plugins, manager.ReportPlugins);
            }
        }

        /// <summary>
        /// The report selection offers the reports whose certificate holds the project's master
        /// region; reports also made for the development region stay out of release builds.
        /// </summary>
        [Theory]
        [InlineData(1, false, "EETR_FD_Single_ENG EETR_PRO_DEU")]
        [InlineData(1, true, "EETR_FD_Single_ENG")]
        [InlineData(3000, true, "ReportsELNERIO")]
        public void ReportsOfTheProjectsRegionAreOffered(int masterRegion, bool excludeDevelopmentRegion, string offered)
        {
            _ = ReportCatalogue.IntLayer;
            ReportCatalogue.PluginsBesideHost();
            var europe = new SimpleRegion(1, 1);
            // The lookup is keyed by CertificateName, so a plug-in missing from it throws
            // KeyNotFoundException in the loop below. EETR_PRO_DEU also holds -1000, and the cases
            // that exclude the development region drop it for that id: master 1 with no exclusion
            // gives FD and PRO, and with exclusion only FD.
            var regions = new Dictionary<string, int[]>
            {
                { "EETR_FD_Single_ENG", new[] { 1 } },
                { "EETR_PRO_DEU", new[] { 1, -1000 } },
                { "ReportsELNERIO", new[] { 3000 } }
            };
            using (var manager = new ReportPluginManager())
            {
                foreach (var plugin in manager.ReportPlugins)
                {
                    // The new certificate keeps the plug-in's id and name but holds exactly the
                    // listed regions, so the filter sees only the test's regions.
                    var certificate = new Certificate(plugin.CertificateDefinition.Id, plugin.CertificateDefinition.Name) { InRegions = new SimpleRegions() };
                    certificate.InRegions.AddRange(regions[plugin.CertificateName].Select(id => new SimpleRegion(europe) { Id = id }));
                    plugin.CertificateDefinition = certificate;
                }

                // The master region is built from europe with only its Id changed, the same way as
                // the certificate regions.
                var found = manager.ReportPlugins.GetByRegion(new SimpleRegion(europe) { Id = masterRegion }, excludeDevelopmentRegion);

                Assert.Equal(offered, string.Join(" ", found.Select(p => p.CertificateName).OrderBy(n => n)));
            }
        }

        [Theory]
        [InlineData("1.0.0.0", true)]
        [InlineData("0.9.0.0", false)]
        public void PluginOfAnotherFileVersionIsRefused(string fileVersion, bool loaded)
        {
            _ = ReportCatalogue.IntLayer;
            var name = "OtherPro" + fileVersion.Replace(".", "");
            // A unique subfolder of the plug-in folder keeps runs apart; the finally block deletes
            // it again.
            var folder = Path.Combine(ReportCatalogue.PluginsBesideHost(), "Test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                var options = new CompilerParameters { OutputAssembly = Path.Combine(folder, name + ".dll") };
                foreach (var reference in new[] { "Manager.exe", "InterLayer.dll", "ManagerUtil.dll", "DevExpress.dll", "Reports/ReportsPAT.dll", "Reports/EETR_PRO_DEU.dll" })
                    options.ReferencedAssemblies.Add(Path.Combine(ProgramFolder, reference));
                options.ReferencedAssemblies.AddRange(new[] { "System.dll", "System.Data.dll", "System.Drawing.dll", "System.Windows.Forms.dll", "System.Xml.Linq.dll" });
                // The source sets nothing but the file version attribute and an empty subclass, so
                // the version is the only difference from EETR_PRO.
                var source = "[assembly: System.Reflection.AssemblyFileVersion(\"" + fileVersion + "\")]\n" +
                             "namespace Other { public class OtherPro : Reports.PAT.EETR_PRO { } }";
                using (var compiler = new CSharpCodeProvider())
                {
                    var compiled = compiler.CompileAssemblyFromSource(options, source);
                    // The compiler errors are joined into the failure message.
                    Assert.False(compiled.Errors.HasErrors, string.Join("\n", compiled.Errors.Cast<CompilerError>()));
                }

                // The manager is made after the compile, so its scan includes the new subfolder.
                using (var manager = new ReportPluginManager())
                {
                    Assert.Equal(loaded, manager.ReportPlugins.Any(p => p.CertificateName == name));
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
