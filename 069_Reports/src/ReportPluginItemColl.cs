/*
 * A bindable list of report plugin items that chooses an item or culture by matching each item's
 * report culture. GetReportName tries an exact culture match, then report names ending in one of
 * the culture's codes, and finally the first item. GetCurrentCultureOrDefault prefers the current
 * UI culture, then English, then the first item's culture. Both fallbacks read this[0], so on an
 * empty list they throw instead of returning null.
 */
using Manager.AppUtility;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace Reports
{
    public class ReportPluginItemColl : BindingList<ReportPluginItem>
    {
        public ReportPluginItem FindByLastUsedReport(LastUsedReport lastUsedReport)
        {
			// Only an exact culture match counts here, so the result is null when nothing matches.
			return this.FirstOrDefault(x => x.MlReport.CultureInfo.Equals(lastUsedReport.CultureInfo));
		}

		public void AddRange(System.Collections.Generic.IEnumerable<ReportPluginItem> coll)
		{
			foreach (ReportPluginItem item in coll)
			{
				Add(item);
			}
		}

		public ReportPluginItem GetReportName(CultureInfo luReportCulture)
        {
            if (luReportCulture == null)
            {
				return this[0];
			}

			var item = this.FirstOrDefault(x => x.MlReport.CultureInfo.Equals(luReportCulture));
			// The suffix checks run from short to long codes; for de-DE they test "de", then
			// "deu", then "DEU", then "de-DE", case-sensitively.
			item ??= this.FirstOrDefault(x => x.Name.EndsWith(luReportCulture.TwoLetterISOLanguageName));
			item ??= this.FirstOrDefault(x => x.Name.EndsWith(luReportCulture.ThreeLetterISOLanguageName));
			item ??= this.FirstOrDefault(x => x.Name.EndsWith(luReportCulture.ThreeLetterWindowsLanguageName));
			item ??= this.FirstOrDefault(x => x.Name.EndsWith(luReportCulture.Name));
			item ??= this[0];
			return item;
		}

		public CultureInfo GetCurrentCultureOrDefault()
		{
			CultureInfo result;
			if ((result = this.FirstOrDefault(x => x.MlReport.CultureInfo.Name == CultureInfo.CurrentCulture.Name)?.MlReport?.CultureInfo) is null)
			{
				// Cultures are compared by name, so "en-US" matches an item whose culture is
				// "en-US" but not one whose culture is "en-GB".
				result = this.FirstOrDefault(x => x.MlReport.CultureInfo.TwoLetterISOLanguageName == "en")?.MlReport?.CultureInfo;
			}
			
			return result ?? this[0].MlReport?.CultureInfo;
		}
	}
}
