/*
 * Loads every file in the ReportVariations folder under the application's startup path into a list
 * of MlReport entries. Each entry is paired with the report plugin whose certificate id matches
 * its own. A shared lazy instance builds the list once, on first access. A separate static method
 * reads the same folder one file at a time and writes a catalogue of id, caption, culture and file
 * name, stamped with a CRC, into MlReports.dat inside the startup Reports folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using Manager.Util;
using Ml2Rep;
using Manager.WindowsComponents;
using Reports.Interfaces;
using static InterLayer.InterLayer;

namespace Reports.Components
    {
    public class MlReports : List<MlReport>
        {
        #region Constructors
		private const string ReportsString = "Reports";
        private static readonly string MlReportsFile = "MlReports.dat";
        private static readonly string _MlReportsFile = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Reports", MlReportsFile);

        private static readonly string MlReportVariatonDir = "ReportVariations";
        private static readonly string _VariationFolder = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, MlReportVariatonDir);

        public MlReports()
            {
            using (new WaitCursor())
                {
                if (Count == 0)
                    {
                    CreateList();
                    }
                }
            }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// The default Lazy&lt;T&gt; constructor uses the parameterless constructor with
        /// thread-safe initialization, so concurrent first callers share one loaded list.
        /// </summary>
        public static System.Lazy<MlReports> LazyMlReports = new System.Lazy<MlReports>();
        
        private void CreateList()
            {
            var doc = new XDocument(
			  new XElement(MStructure.MlReports.ToString(),
				new XElement(ReportsString, "")));

			XElement root = doc.Root.Element(ReportsString);
            ReportPluginManager pluginManager = new ReportPluginManager();

              try
                {
                    // Files are parsed in parallel, so the list order is not the folder order and
                    // can vary between runs. Directory.GetFiles runs before the loop, so a missing
                    // folder reaches the outer catch directly.
                    Parallel.ForEach(Directory.GetFiles(_VariationFolder), (file) =>
                    {
                        try
                        {
                            CMlRepProjectExtractor extractor = new CMlRepProjectExtractor();
                            using (var stream = new FileStream(file, FileMode.Open, FileAccess.Read))
                            using (var result = extractor.GetResult(stream))
                            {
                                var report = new MlReport(result, file);
                                // FirstOrDefault leaves IReport null when no plugin's certificate
                                // id matches this file.
                                report.IReport = pluginManager.ReportPlugins.FirstOrDefault(x => x.CertificateDefinition.Id == report.Id);
                                // List<T> is not thread-safe, so adds from parallel workers are
                                // serialized on the list itself.
                                lock (this) { Add(report); }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A file that fails to open, parse or resolve its certificate is
                            // written to the console and left out, while the remaining files still
                            // load.
                            Console.WriteLine(ex);
                        }
                    });
                }
                catch (Exception exp)
                {
                MLogger.WriteError("CreateList: Can not load report file!", true);
                throw exp;
                }

            }

        public static void CreateMultiLanguageXmlFile()
            {
			var doc = new XDocument(
			  new XElement(MStructure.MlReports.ToString(),
				new XElement(ReportsString, "")));

			XElement root = doc.Root.Element(ReportsString);
			try
                {
                CMlRepProjectExtractor extractor = null;
                // Unlike CreateList, this walks the folder on one thread and stops at the first
                // file that throws, which is logged and rethrown.
                foreach (string file in Directory.GetFiles(_VariationFolder))
                    {
                    extractor = new CMlRepProjectExtractor();
                    using (var stream = new FileStream(file, FileMode.Open, FileAccess.Read))
                    using (var result = extractor.GetResult(stream))
                        {
						var reportElement = new XElement("Report");
						reportElement.SetElementValue("Id", result.TemplateEnumId);
						var certi = IntLayer.Certificates.GetById(int.Parse(result.TemplateEnumId));
						reportElement.SetElementValue("Name", certi.Caption??"");
						reportElement.SetElementValue("Culture", result.TemplateLanguage);
						// Only the file name is stored, so a file at
						// StartupPath\ReportVariations\report1.xml is recorded as report1.xml and
						// readers must rebuild the folder path.
						reportElement.SetElementValue("File", new FileInfo(file).Name);
						root.Add(reportElement);
                        }
                    }
				var writer = new Utf8StringWriter();
				var crCheck = new CRCheck();
				var unEncryptedcontent = crCheck.getContentForElsalixCrcChecking(doc.Root.ToString(), ReportsString);
				// The CRC is taken before the Id attribute is set, so the checksum does not cover
				// itself; the root then carries it as its Id attribute.
				var crc = crCheck.ComputeCRC(unEncryptedcontent);
				doc.Root.SetAttributeValue(MStructure.Id.StringValue, crc);


                doc.Save(writer);
                // The root is serialized again here, after the attribute is added, and handed to
                // MZip with the entry name and the full archive path.
                MZip.AddTextToZip(doc.Root.ToString(), MlReportsFile, _MlReportsFile);

                }
            catch (Exception exp)
                {
                MLogger.WriteError("CreateMultiLanguageXmlFile: Can not load report file!", true);
                throw exp;
                }
            }


		#endregion Methods
		}
}
