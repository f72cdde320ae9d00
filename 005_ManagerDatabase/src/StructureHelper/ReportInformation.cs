/*
 * Holds the identifying details of one report and picks the culture it should be rendered in. The
 * culture is chosen from a certificate name suffix when none is supplied. ReportInfoCollection is
 * a plain list of these headers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Manager.Database.Interfaces;

namespace Manager.Database.StructureHelper
{
    public class ReportHeaderInformation
    {
        ITreeViewData tvData;
        public ReportHeaderInformation()
        {
        }

        /// <summary>
        /// An explicit culture wins; a null cInfo falls back to the culture derived from the
        /// certificate name.
        /// </summary>
        public ReportHeaderInformation(string _name, DateTime? _creationDate, string _structureObjectId, string _certificateName, int _certificateId, CultureInfo cInfo)
        {
            Name = _name;
            CreationDate = _creationDate;
            StructureObjectId = _structureObjectId;
            CertificateName=_certificateName ;
            CertificateId=_certificateId;
            if (cInfo != null)
                CertificateCulture = cInfo;
            else
                CertificateCulture = ReportNameTranslator.GetReportCultureInfo(_certificateName);
        }

        public string CertificateName { get; set; }
        public int CertificateId { get; set; }
        public CultureInfo CertificateCulture { get; set; }
        public string StructurePath { get; set; }
        public string Name { get; set; }
        public string StructureObjectId { get; set; }
        public DateTime? CreationDate { get; set; }
        public string FilePath { get; set; }

        /// <summary>
        /// Backed by the tvData field rather than an auto-property.
        /// </summary>
        public ITreeViewData TvData { get {return tvData;} set{tvData=value;} }
    }

    public class ReportNameTranslator
    {
        /// <summary>
        /// The name is upper-cased and tested against suffixes in the order written, and the first
        /// match wins. For example, "report_deu" becomes "REPORT_DEU", ends with "DEU" and gives
        /// de-DE. A null name, or one with no listed suffix, keeps en-GB.
        /// </summary>
        public static CultureInfo GetReportCultureInfo(string name)
        {
            CultureInfo cInfo = CultureInfo.GetCultureInfo("en-GB");
            if (name != null)
            {
                // Each branch calls ToUpper again, so casing of the input never matters.
                if (name.ToUpper().EndsWith("CZE"))
                    cInfo = System.Globalization.CultureInfo.GetCultureInfo("cs-CZ");
                else if (name.ToUpper().EndsWith("DEU"))
                    cInfo = System.Globalization.CultureInfo.GetCultureInfo("de-DE");
                else if (name.ToUpper().EndsWith("POL"))
                    cInfo = System.Globalization.CultureInfo.GetCultureInfo("pl-PL");
                else if (name.ToUpper().EndsWith("SVK"))
                    cInfo = System.Globalization.CultureInfo.GetCultureInfo("sk-SK");
                else if (name.ToUpper().EndsWith("CH"))
                    cInfo = System.Globalization.CultureInfo.GetCultureInfo("de-CH");
                else if (name.ToUpper().EndsWith("NLD"))
                    cInfo = System.Globalization.CultureInfo.GetCultureInfo("nl-NL");
                else if (name.ToUpper().EndsWith("SLO"))
                    cInfo = System.Globalization.CultureInfo.GetCultureInfo("sl-SI");
                else if (name.ToUpper().EndsWith("HUN"))
                    cInfo = System.Globalization.CultureInfo.GetCultureInfo("hu-HU");
                else if (name.ToUpper().EndsWith("PRT"))
                    cInfo = System.Globalization.CultureInfo.GetCultureInfo("pt-PT");
                else if (name.ToUpper().EndsWith("GOST_R_50571"))
                    cInfo = System.Globalization.CultureInfo.GetCultureInfo("ru-RU");
                else if (name.ToUpper().EndsWith("SINA"))
                    cInfo = System.Globalization.CultureInfo.GetCultureInfo("de-CH");
            }
            // GetCultureInfo returns a cached read-only culture.
            return cInfo;
        }
    }

    /// <summary>
    /// Adds no members to List&lt;ReportHeaderInformation&gt;.
    /// </summary>
    public class ReportInfoCollection : List<ReportHeaderInformation>
    {
        public ReportInfoCollection()
        {
        }
    }
}
