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
        private static bool copied;

        private const string Certificates = @"<?xml version=""1.0"" encoding=""utf-8""?>
<CertificatesObjects>
  <Certificates>
    <Certificate Id=""7""><Name>EETR_PRO</Name><maskValue>0</maskValue><fileName>EETR_PRO</fileName><Caption>EETR PRO</Caption><Description>Electrical equipment test report</Description></Certificate>
    <Certificate Id=""8""><Name>EETR_FD_Single</Name><maskValue>0</maskValue><fileName>EETR_FD_Single</fileName><Caption>EETR FD</Caption><Description>Electrical equipment test report, one appliance</Description></Certificate>
    <Certificate Id=""9""><Name>MACHINE</Name><maskValue>0</maskValue><fileName>MACHINE</fileName><Caption>MACHINE</Caption><Description>Machine test report</Description></Certificate>
  </Certificates>
</CertificatesObjects>";

        /// <summary>
        /// The EETR PRO wizard's parameters, one for each field its pages tag (all text).
        /// </summary>
        private const string ProParameters = @"<?xml version=""1.0"" encoding=""utf-8""?>
<WizardParametersObjects>
  <WizardParameters>
    <WizardParameter Id=""0""><Name>Header0</Name><Caption>Header0</Caption><Description>Header0</Description><ParameterValueType>0</ParameterValueType></WizardParameter>
    <WizardParameter Id=""1""><Name>Header1</Name><Caption>Header1</Caption><Description>Header1</Description><ParameterValueType>0</ParameterValueType></WizardParameter>
    <WizardParameter Id=""2""><Name>Header2</Name><Caption>Header2</Caption><Description>Header2</Description><ParameterValueType>0</ParameterValueType></WizardParameter>
    <WizardParameter Id=""3""><Name>Header3</Name><Caption>Header3</Caption><Description>Header3</Description><ParameterValueType>0</ParameterValueType></WizardParameter>
    <WizardParameter Id=""55""><Name>Project</Name><Caption>Project</Caption><Description>Project</Description><ParameterValueType>0</ParameterValueType></WizardParameter>
    <WizardParameter Id=""56""><Name>Project2</Name><Caption>Project2</Caption><Description>Project2</Description><ParameterValueType>0</ParameterValueType></WizardParameter>
    <WizardParameter Id=""57""><Name>ApplianceID</Name><Caption>ApplianceID</Caption><Description>ApplianceID</Description><ParameterValueType>0</ParameterValueType></WizardParameter>
    <WizardParameter Id=""58""><Name>TestDate</Name><Caption>TestDate</Caption><Description>TestDate</Description><ParameterValueType>0</ParameterValueType></WizardParameter>
    <WizardParameter Id=""59""><Name>RetestDate</Name><Caption>RetestDate</Caption><Description>RetestDate</Description><ParameterValueType>0</ParameterValueType></WizardParameter>
    <WizardParameter Id=""60""><Name>Comment</Name><Caption>Comment</Caption><Description>Comment</Description><ParameterValueType>0</ParameterValueType></WizardParameter>
    <WizardParameter Id=""61""><Name>TestSite</Name><Caption>TestSite</Caption><Description>TestSite</Description><ParameterValueType>0</ParameterValueType></WizardParameter>
    <WizardParameter Id=""62""><Name>Serial</Name><Caption>Serial</Caption><Description>Serial</Description><ParameterValueType>0</ParameterValueType></WizardParameter>
    <WizardParameter Id=""63""><Name>User</Name><Caption>User</Caption><Description>User</Description><ParameterValueType>0</ParameterValueType></WizardParameter>
    <WizardParameter Id=""73""><Name>Logo</Name><Caption>Logo</Caption><Description>Logo</Description><ParameterValueType>0</ParameterValueType></WizardParameter>
    <WizardParameter Id=""78""><Name>MasterName</Name><Caption>MasterName</Caption><Description>MasterName</Description><ParameterValueType>0</ParameterValueType></WizardParameter>
  </WizardParameters>
</WizardParametersObjects>";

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
                if (!copied && !string.Equals(built, host))
                {
                    // The program has its own libraries loaded before any report is made; loading
                    // them here keeps the plug-ins from resolving them from the copy all at once.
                    foreach (var reference in Directory.GetFiles(Path.GetDirectoryName(built), "*.dll"))
                        try { System.Reflection.Assembly.Load(System.Reflection.AssemblyName.GetAssemblyName(reference)); } catch (BadImageFormatException) { }
                    Directory.CreateDirectory(host);
                    foreach (var file in Directory.GetFiles(built, "*.dll"))
                        File.Copy(file, Path.Combine(host, Path.GetFileName(file)), true);
                }
                copied = true;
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
                        File.WriteAllText(Path.Combine(folder, "EETR_PRO.xml"), ProParameters);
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
