/*
 * Builds the catalogue of multi-language report templates, one MlReport per file in the
 * ReportVariations folder under the startup path. Constructing MlReports scans that folder in
 * parallel. For each file it reads the template id and language, takes the name from the matching
 * certificate and wraps the resulting Report element. CreateMultiLanguageXmlFile builds the same
 * elements one file at a time, stamps a CRC on the root and stores the document in the
 * MlReports.dat archive; parseReports reads that archive back and checks the CRC before loading.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using Manager.AppUtility;
using static InterLayer.InterLayer;
using Ml2Rep;
using ResourceDealer.Properties;
using Manager.Util;
using Manager.Util.Exceptions;

namespace Manager.Database.Reports
{
    public class MlReport
    {
        private XElement xReport;
        private const string ReportsString = "Reports";
        private const string ReportString = "Report";
        private const string IdString = "Id";
        private const string NameString = "Name";
        private const string CultureString = "Culture";
        private const string FileString = "File";

        /// <summary>
        /// Id, Name, Culture and File must all be present. A missing element throws on Value, a
        /// non-numeric Id fails int.Parse and an unknown culture name makes CultureInfo throw. File
        /// holds only a name, so File "x.rep" resolves to StartupPath\ReportVariations\x.rep.
        /// </summary>
        public MlReport(XElement xReport)
        {
            this.xReport = xReport;
            Id = int.Parse(xReport.Element(IdString).Value);
            Name = xReport.Element(NameString).Value;
            CultureInfo = new CultureInfo(xReport.Element(CultureString).Value);
            FileInfo =
                new FileInfo(Path.Combine(Application.StartupPath, "ReportVariations", xReport.Element(FileString).Value));
        }

        public int Id { get; set; }
        public string Name { get; set; }

        public CultureInfo CultureInfo { get; set; }
        public FileInfo FileInfo { get; set; }

        /// <summary>
        /// Joins Name and the culture text with a single space, so variants that share a name
        /// differ by their culture part.
        /// </summary>
        public string Caption => Name + " " + ApplicationObjectHelper.GetMyCultureInfoText(CultureInfo);
    }

    public class MlReports : List<MlReport>
    {
        private const string ReportsString = "Reports";

        public MlReports()
        {
            using (new WindowsComponents.WaitCursor())
            {
                // A freshly constructed list is always empty, so every new MlReports rescans the
                // folder while the wait cursor is shown.
                if (Count == 0) CreateList();
            }
        }

        private void parseReports()
        {
            try
            {
                if (!new FileInfo(_MlReportsFile).Exists)
                {
                    MLogger.WriteError("Can not file " + MlReportsFile);
                    return;
                }

                var doc = MZip.GetXDocumentFromZipEntry(MlReportsFile, _MlReportsFile);
                var crc = new CRCheck();
                // The checksum is taken over the same extracted content that
                // CreateMultiLanguageXmlFile used, so both sides must keep calling
                // getContentForElsalixCrcChecking with ReportsString.
                var content = crc.getContentForElsalixCrcChecking(doc.Root.ToString(),
                    MlReports.ReportsString);

                // The stored checksum is read from the root attribute named by MStructure.Id; if
                // that attribute is absent, the access throws and the catch below logs it.
                if (!crc.ComputeCRC(content).Equals(doc.Root.Attribute(MStructure.Id.StringValue).Value))
                {
                    // With Constants.Nadstandard set, a mismatch only shows a warning and loading
                    // continues. Otherwise the exception thrown below is caught by this method's
                    // own catch, so callers only see a logged error and an empty list.
                    if (Constants.Nadstandard)
                    {
                        WindowsComponents.Prompt.ShowMessageBoxWarning(
                            "Spet imaš napačen CRC. Lahko te spustimo skozi, vendar te bo stalo eno pivo. !!!");
                    }
                    else
                    {
                        MLogger.WriteError("Report definition file is corrupteed !!!");
                        throw new MessageBoxException(Messages.FileIsEmptyOrCorrupted);
                    }
                }

                foreach (var element in doc.Root.Element(ReportsString).Elements())
                {
                    Add(new MlReport(element));
                }
            }
            catch (Exception)
            {
                // A failure partway through the loop keeps the reports already added, so the list
                // can be partial.
                MLogger.WriteError("Error parsing multi language reports!");
            }
        }

        private void CreateList()
        {
            XDocument document = new XDocument(
                new XElement(MStructure.MlReports.ToString(), new XElement(ReportsString, "")));

            XElement xMlReports = document.Root.Element(ReportsString);
            try
            {
                object flock = new object();
                // Files are handled concurrently, so the list follows completion order, not the
                // order GetFiles returned.
                Parallel.ForEach(Directory.GetFiles(_VariationFolder), file =>
                {
                    var isr = new CMlRepProjectExtractor();
                    using (Stream stream = new FileStream(file, FileMode.Open, FileAccess.Read))
                    using (var result = isr.GetResult(stream))
                    {
                        XElement xMlReport = new XElement("Report");
                        xMlReport.SetElementValue("Id", result.TemplateEnumId);
                        InterLayer.Certificates.Certificate cert = null;
                        // Certificate lookups are serialized through flock; only extraction and
                        // element building run truly in parallel.
                        lock (flock)
                        {
                            cert = IntLayer.Certificates.GetById(int.Parse(result.TemplateEnumId));
                        }

                        // A null caption becomes an empty name, but no certificate for the id
                        // throws here and fails the whole scan.
                        xMlReport.SetElementValue("Name", cert.Caption ?? "");
                        xMlReport.SetElementValue("Culture", result.TemplateLanguage);
                        xMlReport.SetElementValue("File", new FileInfo(file).Name);
                        // List<T>.Add is not thread-safe, so adds from the workers are serialized
                        // on the list itself.
                        lock (this)
                        {
                            Add(new MlReport(xMlReport));
                        }
                    }
                });
            }
            catch (Exception e)
            {
                // Failures inside the loop body arrive wrapped in an AggregateException from
                // Parallel.ForEach; they are logged and rethrown, so the MlReports constructor
                // fails.
                MLogger.WriteError("CreateList: Can not load report file!");
                throw e;
            }
        }

        public static void CreateMultiLanguageXmlFile()
        {
            XDocument document = new XDocument(
                new XElement(MStructure.MlReports.ToString(), new XElement(ReportsString, "")));

            XElement xMlReports = document.Root.Element(ReportsString);
            try
            {
                CMlRepProjectExtractor isr = null;
                foreach (string file in Directory.GetFiles(_VariationFolder))
                {
                    isr = new CMlRepProjectExtractor();
                    using (Stream stream = new FileStream(file, FileMode.Open, FileAccess.Read))
                    using (var result = isr.GetResult(stream))
                    {
                        XElement xMlReport = new XElement("Report");
                        xMlReport.SetElementValue("Id", result.TemplateEnumId);
                        var cert = IntLayer.Certificates.GetById(int.Parse(result.TemplateEnumId));
                        xMlReport.SetElementValue("Name", cert.Caption ?? "");
                        xMlReport.SetElementValue("Culture", result.TemplateLanguage);
                        xMlReport.SetElementValue("File", new FileInfo(file).Name);
                        xMlReports.Add(xMlReport);
                    }
                }

                StringWriter textWriter = new Utf8StringWriter();
                var crc = new CRCheck();
                var content = crc.getContentForElsalixCrcChecking(document.Root.ToString(),
                    MlReports.ReportsString);

                // The CRC is computed before the Id attribute exists on the root, so the stored
                // value does not cover itself.
                var computedCRC = crc.ComputeCRC(content);
                document.Root.SetAttributeValue(MStructure.Id.StringValue, computedCRC);

                document.Save(textWriter, SaveOptions.None);
                // The same two names are used that parseReports reads with, so its CRC check sees
                // exactly this document.
                MZip.AddTextToZip(document.Root.ToString(), MlReports.MlReportsFile, MlReports._MlReportsFile);
            }
            catch (Exception e)
            {
                MLogger.WriteError("CreateMultiLanguageXmlFile: Can not load report file!");
                throw e;
            }
        }

        private static readonly string MlReportsFile = "MlReports.dat";

        private static readonly string MlReportVariatonDir = "ReportVariations";

        private static readonly string _MlReportsFile =
            Path.Combine(Application.StartupPath, "Reports", MlReportsFile);

        private static readonly string _VariationFolder =
            Path.Combine(Application.StartupPath, MlReportVariatonDir);

        /// <summary>
        /// First access to Value runs the MlReports constructor once, since the default Lazy mode
        /// is thread-safe; later reads share that list.
        /// </summary>
        public static Lazy<MlReports> LazyMlReports = new Lazy<MlReports>();
    }
}
