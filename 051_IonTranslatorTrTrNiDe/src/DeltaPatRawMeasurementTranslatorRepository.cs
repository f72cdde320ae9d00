/*
 * Turns one raw instrument data block of carriage-return separated, semicolon delimited records
 * into a TrStructureObject holding the appliance's parameters, measurements and inspections.
 * ParseSimpleMeasurement trims leading line breaks, creates the parser for this instance and loads
 * the schema measurement templates once, then calls TranslateRawData and ParseToStructureObject in
 * that order. TranslateRawData merges every record into a single ApplianceObject, checks the CRC
 * on lines carrying ";!" and turns each F record into a filled clone of a matching schema
 * template. ParseToStructureObject maps appliance fields onto fixed parameter ids and converts the
 * filled templates into measurement and inspection objects, each keyed by CreateDeltaPatMeasId.
 * Failures come back as a TranslateErrors code paired with a null structure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Ion.Tools.Common.Checksum;
using IxvoTro.BaseStructures;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.BaseObjects.TranslatorObjects;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureCommon;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureMeasurements;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureObjects;
using IxvoTro.StructureTranslator.Helpers;
using InterLayer.DBParameters.DataSets.StructureParameters;
using InterLayer.Measurements.DataSets.Measurement;
using InterLayer.Measurements.DataSets.Parameter;
using Ion.Translator.Base;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureInspections;
using IxvoTro.TraceAndConsoleHelper;

namespace Ion.Translator.TrTrNiDe
{
    public class DeltaPatRawMeasurementTranslatorRepository
    {
        /// <summary>
        /// Holds one appliance's data gathered from all records of a block; a field stays null when
        /// its record letter never appears, and a later record with the same letter overwrites an
        /// earlier one.
        /// </summary>
        private class ApplianceObject
        {
            /// <summary>
            /// Set from every line whose ";!" checksum matched and copied onto each F measurement
            /// parsed after it, so it ends up in that measurement's id.
            /// </summary>
            public string CrcValue { get; set; }
            public string ApplianceGuid { get; set; }
            public string ApplianceCodeType { get; set; }
            public string ApplianceCodeNumber { get; set; }
            public string AppliancePassFail { get; set; }
            public string ApplianceId { get; set; }
            public string ApplianceName { get; set; }
            public string ApplianceLocation { get; set; }
            public string OriginalStringLine { get; set; }

            public string ApplianceUsername { get; set; }
            public string ApplianceSerial { get; set; }
            /// <summary>
            /// Left at DateTime.MinValue when the block has no D record.
            /// </summary>
            public DateTime MeasurementDateTime { get; set; }
            /// <summary>
            /// Stays null when there is no R record or its date fields cannot be converted.
            /// </summary>
            public DateTime? ReTestDateTime { get; set; }

            /// <summary>
            /// Filled schema templates in the order their F records appear.
            /// </summary>
            public List<MeasurementData> Measurements { get; set; }

            public ApplianceObject()
            {
                Measurements = new List<MeasurementData>();
            }
        }

        /// <summary>
        /// Handed to ParsingToMeasurementObjects when the parser is first created.
        /// </summary>
        private readonly Assembly _assembly = Assembly.GetExecutingAssembly();
        private string _addedPath;
        private string _addedPathSettings;

        /// <summary>
        /// Static, so the schema is read from the first successful call's schema file only and then shared by
        /// every instance and later call, whatever schema file they pass.
        /// </summary>
        private static List<MeasurementData> _parsedData;

        /// <summary>
        /// Created on the first call of this instance and reused by later calls, including by
        /// ParseToStructureObject.
        /// </summary>
        private ParsingToMeasurementObjects parsingMeasurementObjects;
        /// <summary>
        /// The schema must be loaded before TranslateRawData runs, because F records look their
        /// templates up in _parsedData; the instrument supplies both the text encoding for the CRC
        /// check and the owner of the new structure.
        /// </summary>
        public (TranslateErrorWithInternalException, TrStructureObject) ParseSimpleMeasurement(string data, string schemafileName, StructureInstrument instrument)
        {
            TrStructureObject  instFileMeasStructObject = null;
            // The first strip removes one break character and the second removes a pair left after
            // it, so "\n\r\nA" ends as "A" while "\r\nA" ends as "\nA".
            if (data.StartsWith("\r") || data.StartsWith("\n"))
            {
                data = data.Substring(1, data.Length - 1);
            }
            if (data.StartsWith("\r\n") || data.StartsWith("\n\r"))
            {
                data = data.Substring(2, data.Length - 2);
            }

            // A block that is empty after trimming is reported as OfflineDataBlockEmpty with no
            // structure.
            if (data.IsObjNullOrEmpty())
            {
                return (new TranslateErrorWithInternalException(null, TranslateErrors.OfflineDataBlockEmpty, ""), instFileMeasStructObject);
            }
            if (parsingMeasurementObjects == null)
            {
                // CanBeSkipedOnEmpty is passed as a method group, so the parser calls back into
                // this class for each value it tests.
                parsingMeasurementObjects = new ParsingToMeasurementObjects(_assembly)
                {
                    CanBeSkipedOnEmpty = CanBeSkipedOnEmpty,
                    ReplaceEncodedValues = null
                };

            }

            if (_parsedData == null)
            {
                // The schema is filled into a local list first, so a failed load leaves
                // _parsedData null and the next call tries again.
                var loadedData = new List<MeasurementData>();
                var mlResult = DeltaPatAndroidTanslatorRepository.ParseXmlData(schemafileName, loadedData, null);
                if (mlResult != TranslateErrors.Ok)
                {
                    return (new TranslateErrorWithInternalException(null, mlResult, ""), instFileMeasStructObject);
                }
                _parsedData = loadedData;
            }


            // Exceptions thrown while translating or building, such as a short record or a missing
            // parameter, become ParsingDataError with the exception attached.
            try
            {
                ApplianceObject appliance;
                // An error code from translation discards the partly filled appliance and returns
                // no structure.
                var trResult = TranslateRawData(data, instrument.GetInstrumentEncoding(), out appliance);
                if (trResult != TranslateErrors.Ok)
                    return (new TranslateErrorWithInternalException(null, trResult, ""), null);

                instFileMeasStructObject = ParseToStructureObject(appliance, instrument, schemafileName);
            }
            catch (Exception ex)
            {

                return (new TranslateErrorWithInternalException(ex, TranslateErrors.ParsingDataError, ""), null);
            }

          
            return (new TranslateErrorWithInternalException(null, TranslateErrors.Ok, ""), instFileMeasStructObject);


        }

        /// <summary>
        /// Builds one ApplianceObject for the whole block and stops at the first error it finds;
        /// unknown record letters are skipped. On success the appliance is non-null, since
        /// splitting yields at least one piece and the appliance is created on the first one.
        /// </summary>
        private TranslateErrors TranslateRawData(string data, Encoding encoding, out ApplianceObject appliance)
        {
            appliance = null;

            // Only '\r' splits records, so a following '\n' stays at the start of the next piece
            // and is stripped below.
            string[] splited = data.Split('\r'); 

           
            foreach (var split in splited)
            {
                string encodedValue = null;
                string onlyCompareString = split;
                if (onlyCompareString.StartsWith("\r") || onlyCompareString.StartsWith("\n"))
                {
                    onlyCompareString = onlyCompareString.Substring(1, onlyCompareString.Length - 1);
                }
                if (onlyCompareString.StartsWith("\r\n") || onlyCompareString.StartsWith("\n\r"))
                {
                    onlyCompareString = onlyCompareString.Substring(2, onlyCompareString.Length - 2);
                }
                // Field 0 is the record letter; a trailing ";!" checksum stays in the last field
                // as "!" plus hex digits.
                string[] innerSplit = onlyCompareString.Split(';');

                if (appliance == null)
                {
                    appliance = new ApplianceObject();
                }
                // The text before ";!" is hashed with ElsalixCrc16 in the instrument encoding and
                // written as four uppercase hex digits, so a CRC of 0x1A2B gives "1A2B"; it must
                // match the text after ";!" exactly or the whole block fails.
                if (onlyCompareString.Contains(";!"))
                {
                    string[] splitI = Regex.Split(onlyCompareString, ";!");
                    encodedValue = ElsalixCrc16.CalculateCrc(splitI[0], encoding).ToString("X4");
                    if (string.CompareOrdinal(splitI[1], encodedValue) == 0)
                    {
                        appliance.CrcValue = splitI[1];
                    }
                    else
                    {
                        return TranslateErrors.ParsingDataError;
                    }
                   
                }

                switch (innerSplit[0])
                {
                    // Needs at least eight fields; a shorter A record throws and surfaces as
                    // ParsingDataError.
                    case "A":
                        appliance.ApplianceGuid = innerSplit[1];
                        appliance.ApplianceCodeType = innerSplit[2];
                        appliance.ApplianceCodeNumber = innerSplit[3];
                        appliance.AppliancePassFail = innerSplit[4];
                        appliance.ApplianceId = innerSplit[5];
                        appliance.ApplianceName = innerSplit[6];
                        appliance.ApplianceLocation = innerSplit[7];
                        appliance.OriginalStringLine = onlyCompareString;
                        break;
                    case "U":
                        appliance.ApplianceUsername = innerSplit[1];
                        break;
                    case "S":
                        appliance.ApplianceSerial = innerSplit[1];
                        break;
                    case "D":
                        // Fields 1 to 6 are day, month, year, hour, minute and second; any bad
                        // field keeps the fallback value set on this line.
                        DateTime dateTime = new DateTime(1800, 1, 1);
                        try
                        {
                            // When the seconds field starts with "!", it holds the line checksum
                            // rather than seconds, so zero seconds are used.
                            int isi = innerSplit[6].StartsWith("!") ? 0 : Convert.ToInt32(innerSplit[6]);
                            dateTime = new DateTime(Convert.ToInt32(innerSplit[3]), Convert.ToInt32(innerSplit[2]),
                                  Convert.ToInt32(innerSplit[1]),
                                  Convert.ToInt32(innerSplit[4]), Convert.ToInt32(innerSplit[5]), Convert.ToInt32(isi));
                        }
                        catch (Exception)
                        {
                           dateTime = new DateTime(1800, 1, 1);
                        }
                        
                        appliance.MeasurementDateTime = dateTime;
                        break;
                    case "R":
                        if (appliance == null)
                        {
                            appliance = new ApplianceObject();
                        }
                        try
                        {
                            // Fields 1 to 3 are day, month and year; the time part is midnight.
                            appliance.ReTestDateTime = new DateTime(Convert.ToInt32(innerSplit[3]), Convert.ToInt32(innerSplit[2]),
                               Convert.ToInt32(innerSplit[1]));
                        }
                        catch (Exception)
                        {
                            appliance.ReTestDateTime = null;
                        }
                       
                        break;
                    case "F":
                        if (appliance == null)
                        {
                            appliance = new ApplianceObject();
                        }

                    
                        // Non-numeric ids throw FormatException, reported as ParsingDataError.
                        int functionId = int.Parse(innerSplit[1]);
                        int subFunctionId = int.Parse(innerSplit[2]);

                        // The template must match the function id and list the sub-function id; no
                        // match gives InternalStructureError, while two matches make
                        // SingleOrDefault throw, which ends as ParsingDataError.
                        var baseFunctionEnt = _parsedData.SingleOrDefault(x => x.MeasurementId == functionId && x.SubMeasurementId.Contains(subFunctionId));
                        if (baseFunctionEnt == null)
                        {
                            TraceAndConsoleHelper.TraceWriteLine("F-Id: {0}, SF-Id: {1} baseFunctionEnt == null in TranslateRawData()", functionId, subFunctionId);
                            return TranslateErrors.InternalStructureError;
                        }
                        // A clone is filled so the shared static template stays blank for later
                        // records and calls.
                        var baseFunction = baseFunctionEnt.CloneObject() as MeasurementData;

                        if (baseFunction.MeasurementStatus != null && baseFunction.MeasurementStatus.Links.Count == 1)
                        {
                            // Field index is 2 plus ParamIndex, so ParamIndex 3 reads
                            // innerSplit[5], counting after the function and sub-function ids.
                            baseFunction.MeasurementStatus.Links[0].Value =
                                innerSplit[2 + Convert.ToInt32(baseFunction.MeasurementStatus.ParamIndex)];
                        }

                        foreach (FunctObject functObject in baseFunction.SubFunctionsLinkingObjects)
                        {
                            if (functObject.Links.Count == 1)
                            {
                                // Every single-link sub-function linking object receives the
                                // sub-function id as text.
                                functObject.Links[0].Value = subFunctionId.ToString();
                            }
                        }

                        foreach (FunctObject functionObject in baseFunction.FunctionObjects)
                        {
                            if (functionObject.Links.Count == 0)
                            {
                                continue;
                            }

                            // Security links are left out of the count; a single other link takes
                            // the whole field, while several links take a comma-separated list in
                            // order.
                            if (functionObject.Links.Count(x => x.LinkedObjectType != FunctObjectParamType.Security) == 1)
                            {
                                functionObject.Links[0].Value = innerSplit[2 + Convert.ToInt32(functionObject.ParamIndex)];
                            }
                            else if (functionObject.Links.Count(x => x.LinkedObjectType != FunctObjectParamType.Security) > 1)
                            {
                                string[] paramSplit = innerSplit[2 + Convert.ToInt32(functionObject.ParamIndex)].Split(',');
                                // More values than links is a schema error; fewer values leave the
                                // remaining links unchanged.
                                if (paramSplit.Length > functionObject.Links.Count)
                                {
                                    return TranslateErrors.InternalSchemaError;
                                }
                                else
                                {
                                    //Polaritet (param 7) prenos za MID = 4 (RCD prenos) !!!
                                    if (baseFunction.MeasurementId == 4 && Convert.ToInt32(functionObject.ParamIndex) == 7)
                                    {
                                        // The handler reads the values at FunctionObjects list
                                        // positions 4 and 6 as they stand at this moment, so it
                                        // depends on those entries having been filled earlier in
                                        // this loop.
                                        HanleRcdParam7(baseFunction, paramSplit, functionObject);
                                    }
                                    else
                                    {
                                        for (int i = 0; i < paramSplit.Length; i++)
                                        {
                                            functionObject.Links[i].Value = paramSplit[i];
                                        }
                                    }

                                }
                            }
                        }
                        // The original line feeds error messages in ParseToStructureObject, and
                        // the CRC value becomes part of the measurement id.
                        baseFunction.OriginalStringLine = onlyCompareString;
                        baseFunction.OriginalInstLineCrcValue = appliance.CrcValue;
                        appliance.Measurements.Add(baseFunction);
                        break;
                }
            }
            return TranslateErrors.Ok;
        }

        /// <summary>
        /// Places RCD polarity results into link slots chosen by the polarity setting at
        /// FunctionObjects[4] and the factor setting at FunctionObjects[6]. For setting "180" with
        /// factor "x5", the key "180_x5" gives slot 3, which receives the first value.
        /// </summary>
        private void HanleRcdParam7(MeasurementData baseFunction, string[] innerSplit,  FunctObject functionObject)
        {
            string param4Value = baseFunction.FunctionObjects[4].Links[0].Value;
            string param6Value = baseFunction.FunctionObjects[6].Links[0].Value;

            Dictionary<string, string> helpDic = new Dictionary<string, string>()
            {
                {"0_x1", "0"},
                {"180_x1", "1"},
                {"0_x5", "2"},
                {"180_x5", "3"},
                {"0_x1/2", "4"},
                {"180_x1/2", "5"}

            };


            // A single polarity fills one slot with the first value; a factor missing from the
            // table throws KeyNotFoundException, which ends as ParsingDataError.
            if (param4Value.Equals("180") || param4Value.Equals("0"))
            {
                functionObject.Links[int.Parse(helpDic[param4Value + "_" + param6Value])].Value = innerSplit[0];
            }

            // For both polarities, with factor "x1/2", slot 4 takes the first value and slot 5 the
            // second.
            if (param4Value.Equals("0,180"))
            {
                functionObject.Links[int.Parse(helpDic["0_" + param6Value])].Value = innerSplit[0];
                functionObject.Links[int.Parse(helpDic["180_" + param6Value])].Value = innerSplit[1];
            }
            // AUTO copies values into slots in order; any other setting leaves every link
            // unchanged.
            if (param4Value.Equals("AUTO"))
            {
                for (int i = 0; i < innerSplit.Length; i++)
                {
                    functionObject.Links[i].Value = innerSplit[i];
                }
            }



        }

        /// <summary>
        /// Returns null for a null appliance; each Single lookup throws when the structure lacks
        /// that parameter id, and the caller turns that into ParsingDataError.
        /// </summary>
        private TrStructureObject ParseToStructureObject(ApplianceObject appliance, StructureInstrument instrument, string schemafile)
        {
            if (appliance == null)
            {
                return null;
            }

            // Gets a random 16-character id, the appliance id as name and the appliance GUID as
            // original GUID.
            TrStructureObject structure = new TrStructureObject(instrument, RandomGenerator.Generate(16)) { Name = appliance.ApplianceId, GuIds = { OriginalGuId = appliance.ApplianceGuid } };

            structure.SetBaseObjectId(42, false);

            structure.ParameterStructureObjects.Single(x => x.BaseObject.Id == 64).AddValue(new TrDataValue(appliance.ApplianceGuid));  
            structure.ParameterStructureObjects.Single(x => x.BaseObject.Id == 195).AddValue(new TrDataValue(appliance.ApplianceName));  
            structure.ParameterStructureObjects.Single(x => x.BaseObject.Id == 212).AddValue(new TrDataValue(appliance.ApplianceLocation));  
            structure.ParameterStructureObjects.Single(x => x.BaseObject.Id == 259).AddValue(new TrDataValue(appliance.ApplianceUsername));  
            structure.ParameterStructureObjects.Single(x => x.BaseObject.Id == 261).AddValue(new TrDataValue(appliance.MeasurementDateTime.ToElsalixDateTime()));

            if (appliance.ReTestDateTime != null)
            {
                structure.ParameterStructureObjects.Single(x => x.BaseObject.Id == 257).
                    AddValue(new TrDataValue(appliance.ReTestDateTime.Value.ToElsalixDateTime(), true));
                
                // The MonthDifference result between the measurement and retest dates is stored
                // under parameter 215.
                int days = DateTimeHelpers.MonthDifference(appliance.MeasurementDateTime, (DateTime)appliance.ReTestDateTime);

                structure.ParameterStructureObjects.Single(x => x.BaseObject.Id == 215).
                   AddValue(new TrDataValue(days.ToString(), true));

            }


            structure.ParameterStructureObjects.Single(x => x.BaseObject.Id == 255).AddValue(new TrDataValue(appliance.ApplianceCodeNumber, true)); 

            //parsiranje measurements

            var validMeasurements = appliance.Measurements.Where(x => x.BaseTypeLinks.Any(y => y.LinkType == LinkedBaseObjectType.Measurement)).ToList();

           foreach (var measurement in validMeasurements)
           {
               // A failing measurement is logged in ErrorLines with its function name and source
               // line and skipped, so the rest of the appliance still loads.
               try
               {
                   var ur = parsingMeasurementObjects.ParseToMeasurementObject(measurement, appliance.MeasurementDateTime.ToElsalixDateTime(), appliance.ApplianceGuid, instrument, schemafile);


                   var measurementUniqueid = CreateDeltaPatMeasId(appliance, instrument, measurement);
                   ur.SetMeasurementId(measurementUniqueid);

                   // Parameter 0 is cleared and refilled so it holds only the generated id.
                   var oldVal = ur.MeasurementParameters.Single(x => x.BaseObject.Id == 0
                       );
                    oldVal.DataValues.Clear();
                   oldVal.AddValue(new TrDataValue(measurementUniqueid));

                    structure.MeasurementObjects.Add(ur);
               }
               catch (Exception)
               {
                   structure.ErrorLines.Add(measurement.FunctionName + " :: [Parsing line: " + measurement.OriginalStringLine + "]");
               }


           }

            var inspectionMeasurements = appliance.Measurements.Where(x => x.BaseTypeLinks.Any(y => y.LinkType == LinkedBaseObjectType.Inspection)).ToList();

            foreach (var measurement in inspectionMeasurements)
            {

                // Unlike measurements, an inspection failure is not caught here and aborts the
                // whole structure.
                var ur = parsingMeasurementObjects.ParseToInspectionObject(measurement, appliance.MeasurementDateTime.ToElsalixDateTime(), appliance.ApplianceGuid, instrument, schemafile);


                var measurementUniqueid = CreateDeltaPatMeasId(appliance, instrument, measurement);
                ur.SetMeasurementId(measurementUniqueid);

                structure.InspectionObjects.Add(ur);

            }


            return structure;
        }

        /// <summary>
        /// Concatenates serial, GUID, "F", measurement id, "S", first sub id and CRC; serial "123",
        /// GUID "G", ids 4 and 2 and CRC "1A2B" give "123GF4S21A2B". A null CRC adds nothing, and
        /// an empty sub id list throws.
        /// </summary>
        private static string CreateDeltaPatMeasId(ApplianceObject appliance, StructureInstrument instrument, MeasurementData measurementData)
        {
            return instrument.SerialNumber + appliance.ApplianceGuid + string.Format("F{0}S{1}{2}",
                                                measurementData.MeasurementId, measurementData.SubMeasurementId.First(), measurementData.OriginalInstLineCrcValue);
        }

        /// <summary>
        /// Tells the parser whether a value counts as an empty placeholder: a unit with a leading
        /// "-" or "null", "---Ω", a bare "-" or text starting with the repeated "#S272" marker.
        /// Null or empty input returns false.
        /// </summary>
        public bool CanBeSkipedOnEmpty(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }

            if (value.StartsWith("#S272#S272#S272"))
            {
                return true;
            }

            if (value.Equals("-A") || value.Equals("-V") || value.Equals("-mm2") || value.Equals("-Ω") || value.Equals("-") || value.Equals("-lux") ||
                value.Equals("nullV") || value.Equals("nullA") || value.Equals("nullmm2") || value.Equals("nullΩ") || value.Equals("nulllux") || value.Equals("---Ω")
                )
            {
                return true;
            }

            return false;
        }
    }
}
