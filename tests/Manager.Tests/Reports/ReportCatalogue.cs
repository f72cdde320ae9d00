using System;
using System.IO;
using Manager.Tests.InterLayer;
using Layer = global::InterLayer.InterLayer;

namespace Manager.Tests.Reports
{
    /// <summary>
    /// The report definitions the plug-ins look up by name (the shipped catalogue holds none):
    /// written beside the tests' catalogue copy and named in the loaded configuration before the
    /// certificate list is first read.
    /// </summary>
    internal static class ReportCatalogue
    {
        private static readonly object Locker = new object();
        private static bool written;

        private const string Certificates = @"<?xml version=""1.0"" encoding=""utf-8""?>
<CertificatesObjects>
  <Certificates>
    <Certificate Id=""7""><Name>EETR_PRO</Name><maskValue>0</maskValue><fileName>EETR_PRO</fileName><Caption>EETR PRO</Caption><Description>Electrical equipment test report</Description></Certificate>
    <Certificate Id=""8""><Name>EETR_FD_Single</Name><maskValue>0</maskValue><fileName>EETR_FD_Single</fileName><Caption>EETR FD</Caption><Description>Electrical equipment test report, one appliance</Description></Certificate>
    <Certificate Id=""9""><Name>MACHINE</Name><maskValue>0</maskValue><fileName>MACHINE</fileName><Caption>MACHINE</Caption><Description>Machine test report</Description></Certificate>
  </Certificates>
</CertificatesObjects>";

        private const string ReportDataTypes = @"<?xml version=""1.0"" encoding=""utf-8""?>
<WizardReportObjectEnhancedDataTypes>
  <WizardReportObjectEnhancedDataType Id=""0"">UndefinedReportType</WizardReportObjectEnhancedDataType>
</WizardReportObjectEnhancedDataTypes>";

        /// <summary>
        /// The plug-in folder beside the loaded program assembly. The test runner may run a shadow
        /// copy of it, which gets the built plug-ins as the program folder has them.
        /// </summary>
        public static string PluginsBesideHost()
        {
            lock (Locker)
            {
                var assembly = typeof(global::Reports.ReportPluginManager).Assembly;
                var built = Path.Combine(Path.GetDirectoryName(new Uri(assembly.CodeBase).LocalPath), "Reports");
                var host = Path.Combine(Path.GetDirectoryName(assembly.Location), "Reports");
                if (!Directory.Exists(host))
                {
                    Directory.CreateDirectory(host);
                    foreach (var file in Directory.GetFiles(built, "*.dll"))
                        File.Copy(file, Path.Combine(host, Path.GetFileName(file)));
                }
                return host;
            }
        }

        public static Layer IntLayer
        {
            get
            {
                lock (Locker)
                {
                    var layer = Catalogues.IntLayer;
                    if (!written)
                    {
                        var folder = Path.Combine(Catalogues.Folder, "Certificates");
                        Directory.CreateDirectory(folder);
                        File.WriteAllText(Path.Combine(folder, "Certificates.xml"), Certificates);
                        File.WriteAllText(Path.Combine(folder, "WizardReportObjectEnhancedDataTypes.xml"), ReportDataTypes);
                        var config = Layer.AppConfigInstance.XmlAppConfig;
                        config.Certificates.XMLCertificatesFolderPath = folder;
                        config.Certificates.XMLBaseCertificatesFilePath = Path.Combine(folder, "Certificates.xml");
                        config.BaseStructures.XMLWizardReportObjectEnhancedDataTypesFilePath = Path.Combine(folder, "WizardReportObjectEnhancedDataTypes.xml");
                        written = true;
                    }
                    return layer;
                }
            }
        }
    }
}
