using System;

namespace Manager.AppUtility {
    public class LastUsedReport {
        /// <summary>
        /// Stores arguments as given; a null name or culture is not rejected.
        /// </summary>
        [Newtonsoft.Json.JsonConstructor]
        public LastUsedReport(int id, String name, System.Globalization.CultureInfo cultureInfo) {
            this.Id = id;
            this.ReportName = name;
            this.CultureInfo = cultureInfo;
        }

        public LastUsedReport(int id, System.Globalization.CultureInfo cultureInfo) : this(id, null, cultureInfo) {
        }

        /// <summary>
        /// An entry of the MlReportAccesories.xml store: the Id attribute and the report name as
        /// text. A missing or non-integer Id throws, so the whole entry fails to load.
        /// </summary>
        public LastUsedReport(System.Xml.Linq.XElement xelt) : this(int.Parse(xelt.Attribute("Id").Value), xelt.Value, null) {
        }

        public int Id { get; set; }
        public String ReportName { get; set; }
        public System.Globalization.CultureInfo CultureInfo { get; set; }
    }
}
