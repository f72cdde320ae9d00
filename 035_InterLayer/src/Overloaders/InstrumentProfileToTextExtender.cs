/*
 * Renders an instrument profile as text lines under a header built from the caller's lead string
 * and the zero-padded profile Id. Profile parameters, global parameters and active measurements
 * are written beneath that header, and each receives it as its lead string. Active inspections
 * instead get the caller's original caption flag and lead string. The collection overload orders
 * profiles by Id and joins their text.
 */
using System.Linq;
using System.Text;
using InterLayer.Instruments;
using InterLayer.BaseClasses;
using InterLayer.Measurements.DataSets.Parameter;

namespace InterLayer.Overloaders
{
    public static class InstrumentProfileToTextExtender
    {
        public static string ToTextStructure(this System.Collections.Generic.IEnumerable<InstrumentProfile> structureObjects, ExportSettings settings)
        {
            var strBuilder = new StringBuilder();
            foreach (var structureObject in structureObjects.OrderBy(x => x.Id))
            {
                strBuilder.Append(structureObject.ToTextStructure(settings));
            }

            return strBuilder.ToString();
        }

        public static string ToTextStructure(this InstrumentProfile instrumentProfile, ExportSettings settings)
        {
            StringBuilder strBuilder = new StringBuilder();
            
            // Example: LeadStr "X" and Id 7 give "X.IP[Id=007]"; D3 pads to three digits but keeps
            // longer Ids whole, so Id 1234 gives "X.IP[Id=1234]".
            string head = settings.LeadStr + string.Format(".IP[Id={0:D3}]", instrumentProfile.Id);
            strBuilder.AppendLine(head);

            // A new settings object carries the header as LeadStr so children nest under it, while
            // the caller's settings object keeps its own LeadStr.
            ExportSettings newSettings = new ExportSettings(settings) { LeadStr = head };

            string txt = instrumentProfile.ProfileParameters.ToTextStructure(true, head);
            strBuilder.Append(txt);

            foreach (var holder in instrumentProfile.GlobalParameters)
            {
                string guide = "";

                // With no region filter every global parameter is exported; otherwise only those
                // whose regions contain the filter region are exported.
                if (newSettings.InRegion is null)
                {
                    guide = holder.ModifiedHolderObject.ToTextStructure("GP", newSettings);
                }
                else
                {
                    if (!holder.ModifiedHolderObject.InRegions.ContainsRegions(newSettings.InRegion))
                        continue;
                    strBuilder.Append(holder.ModifiedHolderObject.ToTextStructure("GP", newSettings));
                    
                }

                strBuilder.Append(guide);

            }

            foreach (var holder in instrumentProfile.ActiveMeasurements)
            {
                var guide = holder.ModifiedHolderObject.ToTextStructure(newSettings);
                strBuilder.Append(guide);
            }

            strBuilder.Append(instrumentProfile.ActiveInspections.ToTextStructure(settings.IncludeCaption, settings.LeadStr));
            return strBuilder.ToString();
        }
    }
}
