/*
 * Renders instrument measurement holders as text by passing each holder's ModifiedHolderObject,
 * with the same export settings, to that object's own ToTextStructure. The collection overload
 * sorts holders by that object's Id and joins their text with no separator.
 */
using System.Linq;
using System.Text;
using InterLayer.Instruments;

namespace InterLayer.Overloaders
{
    public static class InstrumentMeasurementHolderToTextExtender
    {
        public static string ToTextStructure(this System.Collections.Generic.IEnumerable<InstrumentMeasurementHolder> measurementHolders, ExportSettings exportSettings)
        {
            var strBuilder = new StringBuilder();
            // Sorting by Id makes the output order independent of the input order.
            foreach (var measurementHolder in measurementHolders.OrderBy(x => x.ModifiedHolderObject.Id))
            {
                strBuilder.Append(measurementHolder.ToTextStructure(exportSettings));
            }

            return strBuilder.ToString();
        }

        public static string ToTextStructure(this InstrumentMeasurementHolder measurementHolder, ExportSettings exportSettings)
        {
            var strBuilder = new StringBuilder();
            strBuilder.Append(measurementHolder.ModifiedHolderObject.ToTextStructure(exportSettings));
            return strBuilder.ToString();
        }
    }
}
