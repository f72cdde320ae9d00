using System;
using System.Globalization;
using System.Xml.Linq;
using Manager.Util;

namespace Manager.Database.GUIDataHelper
{
    /// <summary>
    /// Reads the header of a report stored in a project (the WizardData document that
    /// WizardDataStorer writes under reports/).
    /// </summary>
    public static class ReportXDocumentHelper
    {
        private static XElement GetHeader(XDocument reportXDocument)
        {
            return reportXDocument.Element(MStructure.Wizard_ROOTElement.StringValue)?.Element(MStructure.Wizard_Header.StringValue);
        }

        private static string GetHeaderValue(XDocument reportXDocument, MStructure element)
        {
            return (string)GetHeader(reportXDocument)?.Element(element.StringValue);
        }

        /// <summary>
        /// The creation date, or null when it is missing or not a date.
        /// </summary>
        public static DateTime? getCreationDate(XDocument reportXDocument)
        {
            return MDateTime.TryParseSOLRERELDateTime(GetHeaderValue(reportXDocument, MStructure.Wizard_ReportCreationDate), out DateTime creationDate)
                ? creationDate
                : (DateTime?)null;
        }

        /// <summary>
        /// Ids of the structure objects the report was made for, joined with commas.
        /// </summary>
        public static string GetReportCreatorStructureObjectId(XDocument reportXDocument)
        {
            return GetHeaderValue(reportXDocument, MStructure.Wizard_CertificateCreatorId);
        }

        public static string GetReportName(XDocument reportXDocument)
        {
            return GetHeaderValue(reportXDocument, MStructure.Wizard_CertificateName);
        }

        /// <summary>
        /// The certificate id; a missing or broken id throws.
        /// </summary>
        public static int GetReportId(XDocument reportXDocument)
        {
            return int.Parse(GetHeaderValue(reportXDocument, MStructure.Wizard_CertificateId));
        }

        /// <summary>
        /// The report culture, or null when none is stored (the caller then takes it from the
        /// report name).
        /// </summary>
        public static CultureInfo GetCulture(XDocument reportXDocument)
        {
            var culture = GetHeaderValue(reportXDocument, MStructure.Wizard_CertificateCulture);
            return string.IsNullOrEmpty(culture) ? null : new CultureInfo(culture);
        }
    }
}
