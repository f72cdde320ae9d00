/*
 * Keeps one shared list of last-used report entries, kept in an XML file under the application
 * data folder. The LastUsedReports getter fills the list on first access from every child of the
 * LastUsedReports section under the file's root. SaveToXml writes the list back as a new Data
 * document.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Manager.AppUtility;

namespace Manager.Database.Reports
{
    public class LastUsedReports : List<LastUsedReport>
    {
    }

    public static class LastUsedReportManager
    {
        public static readonly string MlReportsAccesoriesFile = "MlReportAccesories.xml";
        public static readonly string LastUsedReportsString = "LastUsedReports";
        public static readonly string LastUsedReportString = "LastUsedReport";

        private static readonly string _fileName = Path.Combine(Constants.ApplicationDataFolder, MlReportsAccesoriesFile);

        private static LastUsedReports _lastUsedReports;

        public static LastUsedReports LastUsedReports
        {
            get
            {
                // Loads from disk on first access only; a missing file or section gives an empty list,
                // and a malformed entry throws here, leaving the field set to an empty or partial list.
                if (_lastUsedReports == null)
                    loadLastUsedReports();

                return _lastUsedReports;
            }
        }

        private static void loadLastUsedReports()
        {
            // The list is assigned before the file checks, so a missing file or section still
            // leaves a non-null empty list and the getter does not try to load again.
            _lastUsedReports = new LastUsedReports();
            if (!File.Exists(_fileName))
                return;
            // Root.Element only looks at direct children of the root, whatever the root element is
            // named.
            var xSection = XDocument.Load(_fileName).Root.Element(LastUsedReportsString);
            if (xSection == null)
                return;
            var xRepoEleemnts = xSection.Elements();
            foreach (var element in xRepoEleemnts.Select(x => new LastUsedReport(x)))
            {
                _lastUsedReports.Add(element);
            }
        }

        public static void SaveToXml()
        {
            // The document is built from scratch, so saving replaces the whole file and drops
            // anything in it besides this section.
            var document = new XDocument(new XElement("Data"));

            var xElement = new XElement(LastUsedReportsString);
            foreach (var lastUsedReport in _lastUsedReports)
            {
                xElement.Add(new XElement(LastUsedReportString, new XAttribute("Id", lastUsedReport.Id),
                    lastUsedReport.ReportName));
            }

            document.Root.Add(xElement);
            document.Save(_fileName);
        }
    }
}
