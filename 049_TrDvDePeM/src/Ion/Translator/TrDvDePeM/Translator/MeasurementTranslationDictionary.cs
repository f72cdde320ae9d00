/*
 * Builds, once, in a static constructor, a shared list of MeasurementTranslation entries. Each
 * entry pairs a name and numeric ids with a TranslatorRoutine delegate. That delegate parses one
 * semicolon-separated measurement line into a TrMeasurementStructureObject. Each routine maps
 * fixed column positions to parameter, result and limit ids through the Write*ToMeasurement
 * helpers, then sets the status from column 3. The helpers skip blank or placeholder values, add a
 * unit from ValuesTranslationDefinitions when it is missing, and attach new results and limits to
 * the measurement. A routine returns null on success, or a TranslateErrorWithInternalException
 * when it cannot recognise the line's distance unit or clamp type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureCommon;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureMeasurements;
using IxvoTro.StructureTranslator.Helpers;
using Ion.Translator.TrDvDePeM.Model;
using InterLayer.Common.Statuses;

namespace Ion.Translator.TrDvDePeM.Translator
{
    public class MeasurementTranslationDictionary
    {
        /// <summary>
        /// Filled only by the static constructor below; readonly stops the field being reassigned,
        /// but the list itself can still be changed by any caller.
        /// </summary>
        public static readonly List<MeasurementTranslation> IdTranslator = new List<MeasurementTranslation>();
        static MeasurementTranslationDictionary()
        {
            #region HV Elec. Ball
            {
                MeasurementTranslation translation = new MeasurementTranslation("Step_voltage_HVET", 192, new int[] { 12 }, new int[] { 0 });
                IdTranslator.Add(translation);

                translation.TranslatorRoutine = (measLineString, measurement) =>
                {
                    // Columns are indexed from 0; a line with fewer than 12 fields throws
                    // IndexOutOfRangeException when column 11 is read.
                    string[] values = measLineString.Split(';');

                    WriteParameterToMeasurement(measurement, 281, values[5]);
                    WriteParameterToMeasurement(measurement, 280, values[6]);
                    WriteParameterToMeasurement(measurement, 282, values[8]);

                    // The limit from column 9 is linked only to result 418 from column 10; result
                    // 419 from column 11 gets no limit. No link is made if either write was
                    // skipped and returned null.
                    var limit = WriteLimitToMeasurement(measurement, 127, values[9]);
                    var result = WriteResultToMeasurement(measurement, 418, values[10]);
                    WriteResultToMeasurement(measurement, 419, values[11]);
                    if (limit != null)
                    {
                        result?.LinkedLimits.Add(limit);
                    }
                    // Column 3 holds the numeric status code; a non-numeric value throws
                    // FormatException from Convert.ToInt32.
                    measurement.Status = new GeneralStatusWraper(TranslateMeasurementStatus(values[3]));

                    // Null tells the caller the line was translated without error.
                    return null;
                };

            }

            #endregion

            #region Compliance
            {
                MeasurementTranslation translation = new MeasurementTranslation("U_CONTACT_TOUCH", 193, new int[] { 13 }, new int[] { 0 });
                IdTranslator.Add(translation);

                // Uses the same column layout and ids as the step voltage routine above; only the
                // entry it is registered under differs.
                translation.TranslatorRoutine = (measLineString, measurement) =>
                {
                    string[] values = measLineString.Split(';');

                    WriteParameterToMeasurement(measurement, 281, values[5]);
                    WriteParameterToMeasurement(measurement, 280, values[6]);
                    WriteParameterToMeasurement(measurement, 282, values[8]);

                    var limit = WriteLimitToMeasurement(measurement, 127, values[9]);
                    var result = WriteResultToMeasurement(measurement, 418, values[10]);
                    WriteResultToMeasurement(measurement, 419, values[11]);
                    if (limit != null)
                    {
                        result?.LinkedLimits.Add(limit);
                    }
                    measurement.Status = new GeneralStatusWraper(TranslateMeasurementStatus(values[3]));
                    return null;
                };

            }

            #endregion

            #region POTENTIAL
            {
                MeasurementTranslation translation = new MeasurementTranslation("POTENTIAL", 137, new int[] { 137 }, new int[] { 0 });
                IdTranslator.Add(translation);

                translation.TranslatorRoutine = (measLineString, measurement) =>
                {
                    string[] values = measLineString.Split(';');

                    WriteParameterToMeasurement(measurement, 280, values[6]);
                    WriteParameterToMeasurement(measurement, 281, values[5]);

                    // Column 10 gives the number of distance values, and the distances start at
                    // column 11. The unit is therefore taken from the suffix of the first
                    // distance, uppercased so that "m" and "M" or "ft" and "FT" match alike.
                    var countDists = Convert.ToInt32(values[10]);
                    var distUnits = values[11].ToUpper();
                    var measDists = new List<string>();

                    int voltIndex = 0;

                    // Example: columns 10..16 = "3","5m","10m","15m","2","1.2V","1.5V". The loop
                    // reads columns 11..13, strips "m" and gets "5m", "10m", "15m"; it leaves
                    // voltIndex at 14.
                    if (distUnits.EndsWith("M"))
                    {
                        voltIndex = 11;
                        for (; voltIndex < 11 + countDists; voltIndex++)
                        {
                            // The last character is cut off and the unit added back through
                            // AddUnitIfMissing, so "5m" becomes "5" and then "5m" again in a
                            // consistent form.
                            TrDataValue value = ToDataValue(values[voltIndex].Substring(0, values[voltIndex].Length - 1), "m");
                            measDists.Add(value.GetValueWithUnit());
                        }

                    }
                    else if (distUnits.EndsWith("FT"))
                    {
                        voltIndex = 11;
                        for (; voltIndex < 11 + countDists; voltIndex++)
                        {
                            // Two characters are cut off for the "ft" suffix before the unit is
                            // re-added.
                            TrDataValue value = ToDataValue(values[voltIndex].Substring(0, values[voltIndex].Length - 2), "ft");
                            measDists.Add(value.GetValueWithUnit());
                        }
                    }


                    // After the distance loop, voltIndex points at the column holding the voltage
                    // count; in the example this is column 14, value 2.
                    countDists = Convert.ToInt32(values[voltIndex]);


                    var measVolts = new List<string>();

                    // Reads the count of columns right after the count column, inclusive; in the
                    // example this is columns 15 and 16, giving "1.2V" and "1.5V".
                    for (int i = voltIndex+1; i <= voltIndex + countDists; i++)
                    {
                        measVolts.Add(AddUnitIfMissing(values[i],"V"));
                    }


                    // Metric lines go to parameter 261, graph 17, stream 102 and result 396; feet
                    // lines use 262, 19, 109 and 397. Both share voltage result 298.
                    if (distUnits.EndsWith("M")){

                        WriteParameterToMeasurement(measurement, 261, values[8]);

                        int streamId = 102;
                        int graphId = 17;

                        // Reuses the graph if the measurement already has one with this id,
                        // otherwise creates and adds it; SingleOrDefault throws if two graphs
                        // share the id.
                        var stream = measurement.MeasurementGraphs.SingleOrDefault(x => x.BaseObject.Id == graphId);
                        if (stream == null)
                        {
                            stream = new MeasurementGraphsStructureObject(graphId);
                            measurement.MeasurementGraphs.Add(stream);
                        }

                        // Single throws unless the graph holds exactly one stream with this id.
                        var axeStream = stream.Streams.Single(x => x.BaseObject.Id == streamId);

                        if (measDists.Any())
                        {
                            // All distances are joined with '|' into one undecoded value on axis
                            // 0; only the first distance is also written as a separate result.
                            axeStream.Axis.Single(x => x.Axe.Id == 0).AddValue(new TrDataValue(String.Join("|", measDists),false));
                            WriteResultToMeasurement(measurement, 396, measDists.First());
                        }


                        if (measVolts.Any())
                        {
                            // Voltages go onto axis 1 in the same '|'-joined form, with the first
                            // voltage as result 298.
                            axeStream.Axis.Single(x => x.Axe.Id == 1).AddValue(new TrDataValue(String.Join("|", measVolts),false));
                            WriteResultToMeasurement(measurement, 298, measVolts.First());
                        }

                    }
                    else if (distUnits.EndsWith("FT"))
                    {
                        WriteParameterToMeasurement(measurement, 262, values[8]);

                        int streamId = 109;
                        int graphId = 19;

                        var stream = measurement.MeasurementGraphs.SingleOrDefault(x => x.BaseObject.Id == graphId);
                        if (stream == null)
                        {
                            stream = new MeasurementGraphsStructureObject(graphId);
                            measurement.MeasurementGraphs.Add(stream);
                        }

                        var axeStream = stream.Streams.Single(x => x.BaseObject.Id == streamId);

                        if (measDists.Any())
                        {
                            axeStream.Axis.Single(x => x.Axe.Id == 0).AddValue(new TrDataValue(String.Join("|", measDists), false));
                            WriteResultToMeasurement(measurement, 397, measDists.First());
                        }

                        if (measVolts.Any())
                        {
                            axeStream.Axis.Single(x => x.Axe.Id == 1).AddValue(new TrDataValue(String.Join("|", measVolts), false));
                            WriteResultToMeasurement(measurement, 298, measVolts.First());
                        }

                    }
                    else
                    {
                        // Parameters 280 and 281 were already written above, so the measurement is
                        // left partly filled when this error is returned.
                        return new TranslateErrorWithInternalException(TranslateErrors.Unknown, "m/ft can not determined in POTENTIAL");
                    }

                    // Column 9 with "st" removed, e.g. "3st" becomes "3"; it is written only for
                    // lines whose unit was recognised.
                    WriteParameterToMeasurement(measurement, 226, values[9].Replace("st", String.Empty));


                    measurement.Status = new GeneralStatusWraper(TranslateMeasurementStatus(values[3]));
                    return null;

                };
                

            }

            #endregion

            #region CURRENT
            {
                MeasurementTranslation translation = new MeasurementTranslation("CURRENT", 198, new int[] { 8 }, new int[] { 0 });
                IdTranslator.Add(translation);


                translation.TranslatorRoutine = (measLineString, measurement) =>
                {
                    string[] values = measLineString.Split(';');

                    // Column 5 holds the clamp type and column 6 the frequency. The clamp type is
                    // uppercased so the comparisons below ignore case.
                    var clamp = values[5].Trim();
                    var freq = values[6].Trim();


                    clamp = clamp.ToUpper();
                    if (clamp.ToUpper().Trim() == "A1018")
                    {
                        // The clamp name is stored raw (decodeValueWithUnit false), so no unit is
                        // appended.
                        WriteParameterToMeasurement(measurement, 292, clamp,false);

                        // For this clamp the result is in column 8 and its limit in column 7. The
                        // other clamp shifts both one column right and uses different ids.
                        var result = WriteResultToMeasurement(measurement, 280, values[8]);
                        var limit = WriteLimitToMeasurement(measurement, 77, values[7]);

                        // The limit is linked only when both values were written; either may be
                        // skipped as blank or as a placeholder.
                        if (limit != null && result!=null)
                        {
                            result.LinkedLimits.Add(limit);
                        }

                    }
                    else if (clamp.ToUpper().Trim() == "A1587")
                    {

                        WriteParameterToMeasurement(measurement, 292, clamp, false);


                        var result = WriteResultToMeasurement(measurement, 282, values[9]);
                        var limit = WriteLimitToMeasurement(measurement, 82, values[8]);

                        if (limit != null && result != null)
                        {
                            result.LinkedLimits.Add(limit);
                        }
                    }
                    else
                    {
                        return new TranslateErrorWithInternalException(TranslateErrors.Unknown, "Clamp type can not determined in CURRENT");
                    }

                    // A frequency with an "Hz" suffix is decoded with its unit. Anything else is
                    // stored raw, without the unit lookup.
                    if (freq.EndsWith("Hz"))
                    {
                        WriteParameterToMeasurement(measurement, 291, freq);
                    }
                    else
                    {
                        WriteParameterToMeasurement(measurement, 291, freq, false);
                    }
                    measurement.Status = new GeneralStatusWraper(TranslateMeasurementStatus(values[3]));

              
                    return null;

                };

            }
      

            #endregion

            #region I2 - POLE HVET
            {
                MeasurementTranslation translation = new MeasurementTranslation("4_pole_HVET", 124, new int[] { 7 },new int[] {4});
                IdTranslator.Add(translation);


                translation.TranslatorRoutine = (measLineString, measurement) =>
                {
                    string[] values = measLineString.Split(';');

                    // Columns 6, 7 and 8 go to results 275, 277 and 276; this line type has no
                    // parameters or limits.
                    WriteResultToMeasurement(measurement, 275, values[6]);
                    WriteResultToMeasurement(measurement, 277, values[7]);
                    WriteResultToMeasurement(measurement, 276, values[8]);
                    measurement.Status = new GeneralStatusWraper(TranslateMeasurementStatus(values[3]));
                    return null;

                };

            }

            #endregion

            #region WENNER-METHOD-RO HVET
            {
                MeasurementTranslation translation = new MeasurementTranslation("Wenner_method_ro_HVET", 130, new int[] { 7 }, new int[] { 3 });
                IdTranslator.Add(translation);

                translation.TranslatorRoutine = (measLineString, measurement) =>
                {
                    string[] values = measLineString.Split(';');

                    var dist = values[5];
                    // The checks are case-sensitive here, unlike POTENTIAL. "5m" selects parameter
                    // 172 and result 290, "5ft" selects 244 and 376, and "5M" is rejected.
                    if (dist.EndsWith("m"))
                    {
                        WriteParameterToMeasurement(measurement, 172, dist);
                        // Any "#S258" marker in the column 6 result is replaced with "Ohm" before
                        // the unit lookup runs.
                        WriteResultToMeasurement(measurement, 290, values[6].Replace("#S258","Ohm"));
                    }
                    else if (dist.EndsWith("ft"))
                    {
                        WriteParameterToMeasurement(measurement, 244, dist);
                        WriteResultToMeasurement(measurement, 376, values[6].Replace("#S258", "Ohm"));
                    }
                    else
                    {
                        return new TranslateErrorWithInternalException(TranslateErrors.Unknown, "m/ft can not determined in Wenner_method_ro_HVET");
                    }



                    // Columns 7 and 8 are written for both units, but only after the distance unit
                    // has been recognised.
                    WriteResultToMeasurement(measurement, 277, values[7]);
                    WriteResultToMeasurement(measurement, 276, values[8]);
                    measurement.Status = new GeneralStatusWraper(TranslateMeasurementStatus(values[3]));
                    return null;

                };

            }

            #endregion

        }

        private static GeneralStatus TranslateMeasurementStatus(string oldStatusIn) {
            
            // Convert.ToInt32 returns 0 for a null string, which maps to Invalid; non-numeric text
            // throws FormatException.
            int oldStatus = Convert.ToInt32(oldStatusIn);
            return TranslateMeasurementStatus(oldStatus);

        }


        /// <summary>
        /// Codes 0 to 3 map to Invalid, Valid, Unknown and NotConcluded; any other code, e.g. 7,
        /// also gives Unknown.
        /// </summary>
        private static GeneralStatus TranslateMeasurementStatus(int oldStatusIn)
        {

            if (oldStatusIn == 0)
            {
                return GeneralStatus.Invalid;
            }
            else if (oldStatusIn == 1)
            {
                return GeneralStatus.Valid;
            }
            else if (oldStatusIn == 2)
            {
                return GeneralStatus.Unknown;
            }
            else if (oldStatusIn == 3)
            {
                return GeneralStatus.NotConcluded;
            }
        
            return GeneralStatus.Unknown;

        }

        /// <summary>
        /// Unlike results and limits, parameters are not created here: the measurement must already
        /// hold exactly one parameter with this BaseId, or Single throws.
        /// </summary>
        private static void WriteParameterToMeasurement(TrMeasurementStructureObject meas, int paramId, string val, bool decodeValueWithUnit=true)
        {
            if (String.IsNullOrEmpty(val) || String.IsNullOrWhiteSpace(val))
            {
                return;
            }

            // empty test values
            if (CanBeSkipedOnEmpty(val))
            {
                return;
            }

            TrMeasurementParameterStructureObject param = meas
                .MeasurementParameters
                .Single(x => x.BaseId == paramId);

            // A unit is added only when decoding is requested and the id has an entry in the unit
            // table. Otherwise the text is stored as given.
            if (decodeValueWithUnit && ValuesTranslationDefinitions.UnitsForParametersIds.ContainsKey(paramId))
            {
                var currentUnit = ValuesTranslationDefinitions.UnitsForParametersIds[paramId];

                val = AddUnitIfMissing(val, currentUnit);
            }
            param.AddValue(new TrDataValue(val, decodeValueWithUnit));
        }

        /// <summary>
        /// Creates a new result object on each call and passes it to AddResult. Returns null when
        /// the value is skipped, so callers must check before linking limits.
        /// </summary>
        private static TrMeasurementResultStructureObject WriteResultToMeasurement(TrMeasurementStructureObject meas, int resId, string val, bool decodeValueWithUnit=true)
        {
            if (String.IsNullOrEmpty(val) || String.IsNullOrWhiteSpace(val))
            {
                return null;
            }

            // empty test values
            if (CanBeSkipedOnEmpty(val))
            {
                return null;
            }

            // Same unit handling as for parameters, but looked up in the results table.
            if (decodeValueWithUnit && ValuesTranslationDefinitions.UnitsForResultsIds.ContainsKey(resId))
            {
                var currentUnit = ValuesTranslationDefinitions.UnitsForResultsIds[resId];

                val = AddUnitIfMissing(val, currentUnit);
            }


            var result = new TrMeasurementResultStructureObject(resId);
            result.AddValue(new TrDataValue(val, decodeValueWithUnit));
            meas.AddResult(result);

            return result;
        }

        /// <summary>
        /// Mirrors WriteResultToMeasurement for limits: null for skipped values, otherwise a new
        /// limit added to the measurement and returned for linking.
        /// </summary>
        private static TrMeasurementLimitStructureObject WriteLimitToMeasurement(TrMeasurementStructureObject meas, int limitId, string val, bool decodeValueWithUnit = true)
        {
            if (String.IsNullOrEmpty(val) || String.IsNullOrWhiteSpace(val))
            {
                return null;
            }

            // empty test values
            if (CanBeSkipedOnEmpty(val))
            {
                return null;
            }

            if (decodeValueWithUnit && ValuesTranslationDefinitions.UnitsForLimitsIds.ContainsKey(limitId))
            {
                var currentUnit = ValuesTranslationDefinitions.UnitsForLimitsIds[limitId];

              

                val = AddUnitIfMissing(val, currentUnit);
            }



            var limit = new TrMeasurementLimitStructureObject(limitId);
            limit.addValue(new TrDataValue(val, decodeValueWithUnit));
            meas.AddLimit(limit);

            return limit;
        }
        /// <summary>
        /// Normalises a value so that any metric prefix is separated by a space and the unit is
        /// attached. Example with unit "V": "1.2" becomes "1.2V", "1.2V" stays "1.2V", and "5kV"
        /// becomes "5 kV".
        /// </summary>
        private static string AddUnitIfMissing(string dataIn,string unit)
        {

            dataIn = dataIn.Trim();
            // A value with the unit already separated by a space, e.g. "5 V", is returned
            // unchanged.
            if (dataIn.EndsWith(" " + unit))
            {
                return dataIn;
            }
            
            // The length check makes a bare unit such as "V" fall through. MovePrefixIfExists
            // turns it into "V ", which trims back to "V" and is returned at the check below.
            if (dataIn.Length > unit.Length && dataIn.EndsWith(unit))
            {
                return MovePrefixIfExists(dataIn.Substring(0, dataIn.Length - unit.Length)).TrimEnd() + unit;
            }

            // No unit is present, so the prefix is split off first. Example with unit "Ohm": "2k"
            // becomes "2 k" and then "2 kOhm".
            dataIn = MovePrefixIfExists(dataIn);
        

            // Removes the trailing space that MovePrefixIfExists adds when there is no prefix.
            dataIn = dataIn.TrimEnd();

            if (dataIn.EndsWith(unit))
            {
                return dataIn;
            }

            if(dataIn.EndsWith(" " + unit))
            {
                return dataIn;
            }

            return dataIn + unit;
        }

        private static TrDataValue ToDataValue(string val, string unit)
        {
            // The result is always created with decoding enabled.
            return new TrDataValue(AddUnitIfMissing(val,unit),true);
        }

        private static bool CanBeSkipedOnEmpty(string value)
        {
            
            // Null or empty input is not treated as a placeholder here; the Write* helpers already
            // return early for blank values.
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }


            // Values starting with this repeated marker are treated as no data and skipped.
            if (value.StartsWith("#S272#S272#S272"))
            {
                return true;
            }

            // 0-result values from PATLink56
            if (value.Equals("-A") || value.Equals("-V") || value.Equals("-mm2") || value.Equals("-Ω") || value.Equals("-")
                || value.Equals("-lux") || value.Equals("nullV") || value.Equals("nullA") || value.Equals("nullmm2") ||
                value.Equals("nullΩ") || value.Equals("nulllux") || value.Equals("---Ω"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Requires a non-empty string after trimming; an empty one throws IndexOutOfRangeException
        /// when the last character is read.
        /// </summary>
        private static string MovePrefixIfExists(string value)
        {
            value = value.Trim();
            var lastChar = value[value.Length-1];
          
            
            // Only the last character decides whether a prefix exists. For 'k', 'm' or 'M',
            // Replace puts a space before every occurrence of that letter, not just the last one.
            switch (lastChar)
            {
                case 'k':
                    return value.Replace("k", " k");
                case 'm':
                    return value.Replace("m", " m");
                case 'M':
                    return value.Replace("M", " M");
                default:
                    // The appended space is later removed by TrimEnd in AddUnitIfMissing.
                    return value+" ";

              
            }

        }
    }
}
