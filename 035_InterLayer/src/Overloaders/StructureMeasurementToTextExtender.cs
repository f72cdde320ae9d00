/*
 * Exports measurements, in Id order, as text lines under an "SM[Id=nnn]" prefix. Each measurement
 * writes, in order: an optional lock line, a line with its regions, its parameters, its results
 * each followed by their limits, its sub-results each followed by their limits, its graphs, and
 * one line listing its area groups. An InRegion filter in the settings drops parameters, results,
 * sub-results and limits whose regions do not contain it. Graphs and area groups are always
 * written. The extended prefix reaches child items through a new ExportSettings object.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using InterLayer.Common;
using InterLayer.Common.CommonSimpleNodes;
using InterLayer.Measurements.DataSets.Measurement;

namespace InterLayer.Overloaders
{
    public static class StructureMeasurementToTextExtender
    {
        public static string ToTextStructure(this IEnumerable<Measurement> measurements, ExportSettings expSettings)
        {
            StringBuilder sBuilder = new StringBuilder();
            foreach (var measurement in measurements.OrderBy(x => x.Id))
            {
                sBuilder.Append(measurement.ToTextStructure(expSettings));
            }
            return sBuilder.ToString();
        }
        public static string ToTextStructure(this Measurement measurement, ExportSettings expSettings)
        {
            StringBuilder sBuilder = new StringBuilder();
            string leadStr = string.Format("SM[Id={0:D3}]", measurement.Id);
            if (!string.IsNullOrEmpty(expSettings.LeadStr))
            {
                // A non-empty incoming prefix is joined with a dot. For example, "X" and Id 4 give
                // "X.SM[Id=004]".
                leadStr = expSettings.LeadStr + "." + leadStr;
            }
            ExportSettings expSettingsSubs = new ExportSettings(expSettings) { LeadStr = leadStr };
            // The lock line depends on the incoming settings flag, so it is set per call and not
            // per measurement.
            if(expSettings.IsLockedForEditing)
            {
                string str = leadStr + ".IsLockedForEditing=[True]";
                sBuilder.AppendLine(str);
            }

            // This line is always written, and it carries the measurement prefix directly followed
            // by its ".R[...]" region text.
            string infoStr = leadStr + measurement.InRegions.ToTextStructure();
            sBuilder.AppendLine(infoStr);
            foreach (var parameter in measurement.Parameters.OrderBy(x => x.Id))
            {
                if (expSettings.InRegion == null)
                {
                    sBuilder.Append(parameter.ToTextStructure("MP", expSettingsSubs));
                }
                else if (parameter.InRegions.ContainsRegions(expSettings.InRegion))
                {
                    sBuilder.Append(parameter.ToTextStructure("MP", expSettingsSubs));
                }
            }
            foreach (var result in measurement.Results.OrderBy(x => x.Id))
            {
                if (expSettings.InRegion == null)
                {
                    sBuilder.Append(result.ToTextStructure("MR", expSettingsSubs));
                }
                else if (result.InRegions.ContainsRegions(expSettings.InRegion))
                {
                    sBuilder.Append(result.ToTextStructure("MR", expSettingsSubs));
                }
                else
                {
                    // A result that is filtered out also drops all of its limits, even limits
                    // whose own regions would match.
                    continue;
                }

                // Only limits tied to this result are taken. Sorting by the same result Id keeps
                // their existing order, because LINQ's OrderBy is stable.
                foreach (var resultLimit in measurement.ResultLimits.Where(x => x.Result.Id == result.Id).OrderBy(x => x.Result.Id))
                {
                    if (expSettings.InRegion == null)
                    {
                        // The limit prefix is built from the measurement prefix, not from the
                        // result's output. For result 5 with comparer C it reads
                        // "SM[Id=004].MR[005].CMP[C]".
                        ExportSettings expSettingsSubsSub = new ExportSettings(expSettingsSubs) { LeadStr = leadStr + string.Format(".MR[{0:D3}].CMP[{1}]", result.Id, resultLimit.Comparer) };
                        var  resOut = resultLimit.ResultLimit.ToTextStructure("ML", expSettingsSubsSub);
                        sBuilder.Append(resOut);
                    }
                    else if (resultLimit.ResultLimit.InRegions.ContainsRegions(expSettings.InRegion))
                    {
                        ExportSettings expSettingsSubsSub = new ExportSettings(expSettingsSubs) { LeadStr = leadStr + string.Format(".MR[{0:D3}].CMP[{1}]", result.Id, resultLimit.Comparer) };
                        var  resOut = resultLimit.ResultLimit.ToTextStructure("ML", expSettingsSubsSub);
                        sBuilder.Append(resOut);
                    }
                }
            }
            // Sub-results follow the same filter and limit rules as results, but they use the MSR
            // and SML tags.
            foreach (var result in measurement.SubResults.OrderBy(x => x.Id))
            {
                if (expSettings.InRegion == null)
                {
                    sBuilder.Append(result.ToTextStructure("MSR", expSettingsSubs));
                }
                else if (result.InRegions.ContainsRegions(expSettings.InRegion))
                {
                    sBuilder.Append(result.ToTextStructure("MSR", expSettingsSubs));
                }
                else
                {
                    continue;
                }

                // Sub-result limits come from SubResultLimits and are matched to the sub-result by
                // Id.
                foreach (var resultLimit in measurement.SubResultLimits.Where(x => x.Result.Id == result.Id).OrderBy(x => x.Result.Id))
                {
                    if (expSettings.InRegion == null)
                    {
                        ExportSettings expSettingsSubsSub = new ExportSettings(expSettingsSubs) { LeadStr = leadStr + string.Format(".MSR[{0:D3}].CMP[{1}]", result.Id, resultLimit.Comparer) };
                        var  resOut = resultLimit.ResultLimit.ToTextStructure("SML", expSettingsSubsSub);
                        sBuilder.Append(resOut);
                    }
                    else if (resultLimit.ResultLimit.InRegions.ContainsRegions(expSettings.InRegion))
                    {
                        ExportSettings expSettingsSubsSub = new ExportSettings(expSettingsSubs) { LeadStr = leadStr + string.Format(".MSR[{0:D3}].CMP[{1}]", result.Id, resultLimit.Comparer) };
                        var  resOut = resultLimit.ResultLimit.ToTextStructure("SML", expSettingsSubsSub);
                        sBuilder.Append(resOut);
                    }
                }
            }

            foreach (var graph in measurement.MeasurementGraphs.OrderBy(x => x.Id))
            {
                // Graphs get the measurement prefix and the "Grp" tag. They ignore the region
                // filter and the other settings, and they always include captions.
                var graphStr = graph.ToTextStructure("Grp", leadStr);
                sBuilder.Append(graphStr);
            }
            string intoAreaGroupsStr = "";
            foreach (var measurementAreaGroup in measurement.AreaGroups.OrderBy(x => x.Id))
            {
                // All area groups go on one line, and each repeats the full prefix. For example,
                // groups 1 and 2 give "SM[Id=004].AG[001]SM[Id=004].AG[002]".
                intoAreaGroupsStr += leadStr + string.Format(".AG[{0:D3}]", measurementAreaGroup.Id);
            }
            // When a measurement has no area groups, no line is written.
            if (!string.IsNullOrEmpty(intoAreaGroupsStr))
            {
                sBuilder.AppendLine(intoAreaGroupsStr);
            }
            return sBuilder.ToString();
        }
    }
}
