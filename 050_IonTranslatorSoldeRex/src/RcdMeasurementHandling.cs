/*
 * Converts one semicolon-separated RCD record into a TrMeasurementStructureObject: the entry
 * method picks one of four parsers by the record's function name and returns null for any other
 * name. Each parser runs the same sequence: build the measurement object with date and status,
 * split the raw line, write the phase, RCD type, selectivity and field-4 parameters, turn fixed
 * field positions into limit, result and sub-result objects, and finally set a measurement id when
 * an instrument is given. AssignParameter, AssignLimit and AssignResult share one value pipeline:
 * replace encoded text, skip values starting with "---", optionally translate through the schema's
 * enum tables, append the unit code, and wrap the text in a TrDataValue. DecodeRcd splits the RCD
 * field into type, phase and selectivity, and WriteRCDParams_131_17_238 writes those as parameters
 * and returns the decoded parts for the callers' later checks.
 */
using System;
using InterLayer.BaseClasses.Regions;
using IxvoTro.BaseStructures;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureCommon;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureMeasurements;
using BaseStructureObjects = IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureObjects;

using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.BaseObjects.TranslatorObjects;

namespace Ion.Translator.SoldeRex
{
    using System.Linq;
    using Base;
    using IxvoTro.StructureTranslator.Helpers;
    using IxvoTro.TraceAndConsoleHelper;

    /// <summary>
    /// Stateless holder of static parsing methods; every call builds its own translator repository,
    /// so nothing is shared between calls.
    /// </summary>
    public class RcdMeasurementHandling
    {
        /// <summary>
        /// Dispatches on the exact, case-sensitive FunctionName; the same six arguments are passed
        /// through unchanged to the chosen parser.
        /// </summary>
        public static TrMeasurementStructureObject ParseRcdsToMeasurementObject(MeasurementData measData, string dateTimeOfMeas,
            string measGuId, StructureInstrument instrument, string schemaFile, System.Reflection.Assembly assembly)
        {
            switch (measData.FunctionName)
            {
                case "RCD_Uc":
                    return Rcd_Uc_ParseToMeasurementObject(measData, dateTimeOfMeas, measGuId, instrument, schemaFile, assembly);
                case "RCD_Auto":
                    return Rcd_Auto_ParseToMeasurementObject(measData, dateTimeOfMeas, measGuId, instrument, schemaFile, assembly);
                case "RCD_I":
                    return Rcd_I_ParseToMeasurementObject(measData, dateTimeOfMeas, measGuId, instrument, schemaFile, assembly);
                case "RCD_t":
                    return Rcd_t_ParseToMeasurementObject(measData, dateTimeOfMeas, measGuId, instrument, schemaFile, assembly);
                // Unknown function names are not an error here; the caller receives null and must
                // check for it.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Parses an "RCD_Uc" line; unlike the other three parsers it reads no phase field and
        /// always records "L1/PE".
        /// </summary>
        private static TrMeasurementStructureObject Rcd_Uc_ParseToMeasurementObject(MeasurementData dataIn, string dateTimeOfMeas, string measGuId, StructureInstrument instrument, string schemaFile, System.Reflection.Assembly assembly)
        {
            // Field positions below are written as startIndex plus an offset, so startIndex + 3
            // reads split field 5 and startIndex + 6 reads field 8.
            const int startIndex = 2;

            // One repository is created per parse and passed to every helper so that enum lookups
            // in this call use the same instance.
            var enumTranslator = new BaseObjectTranslatorRepository();

            // First() throws when the record has no base type links, so every record reaching
            // these parsers needs at least one.
            var measObjId = dataIn.BaseTypeLinks.First().Id;
            var measurementObject = CreateMeasureObjectWithMeasDateTimeAndStatus(dataIn, dateTimeOfMeas, instrument, schemaFile,
                assembly, measObjId, enumTranslator);

            // RAW DATA
            // Id;faza;Vod;Un;rcd;Ia;Ib;Ua;Ub;Ic;t;
            // RCD_Auto;20;---;---;#A(+)2;40;---;232;232;---;201;

            var dataInArr = dataIn.OriginalStringLine.Split(';');

            //func params
            if (SimpleRegionRepository.GetRegion(instrument.InstrumentRegion).ChildRegions.Any(x => x.Id == 11))
            {
                // The parameter id depends on the instrument's region: 166 when the region has a
                // child region with Id 11, otherwise 233. The same split recurs in every parser.
                AssignParameter(measurementObject, "L1/PE", 166, enumTranslator, schemaFile, assembly);
            }
            else
            {
                AssignParameter(measurementObject, "L1/PE", 233, enumTranslator, schemaFile, assembly);
            }
            // mains faza acording set (2 or 3)

            //rcd
            var rcdParamResults = dataInArr[startIndex + 3].TrimEnd().TrimStart();
            // Must run before the check below, because that check reads Tip and Selektivnost from
            // the returned decoded RCD field.
            var rcdParams = WriteRCDParams_131_17_238(schemaFile, assembly, rcdParamResults, measurementObject,
                enumTranslator);
            // MULTICODE!!!!
            var rcdVoMaValue = dataInArr[startIndex + 2];
            // Field 4 goes to parameter 15 as a value with unit only when it has no "/" and
            // neither the type nor the selectivity is EV; otherwise it goes to parameter 239 and
            // is translated through the parameter enum table. Tip and Selektivnost default to
            // empty strings, so these calls do not meet null.
            if (!rcdVoMaValue.Contains("/") && !rcdParams.Tip.Equals("EV") && !rcdParams.Selektivnost.Contains("EV"))
            {
                AssignParameter(measurementObject, rcdVoMaValue, 15, enumTranslator, schemaFile, assembly, false, true);
            }
            else
            {
                AssignParameter(measurementObject, rcdVoMaValue, 239, enumTranslator, schemaFile, assembly, true);
            }

            // results
            // Rctrip - Limit
            var resLimit = dataInArr[startIndex + 4].TrimEnd().TrimStart();
            // AssignLimit returns null for a value starting with "---"; that null is still added
            // to the list.
            var resLimitObj = AssignLimit(resLimit, 6, enumTranslator, schemaFile, assembly, false, true);
            // This parser puts the limit in ResultLimitStructureObjects, while the other three put
            // it in SubResultLimitStructureObjects.
            measurementObject.ResultLimitStructureObjects.Add(resLimitObj);

            //Faz1 - Result
            var resultRal1 = dataInArr[startIndex + 5].TrimEnd().TrimStart();
            var resultRal1Obj = AssignResult(resultRal1, 114, enumTranslator, schemaFile, assembly, false, true);
            // The null-conditional only guards a missing result; the limit itself may be null when
            // its field was "---".
            resultRal1Obj?.LinkedLimits.Add(resLimitObj);
            measurementObject.ResultStructureObjects.Add(resultRal1Obj);

            //Faz2 - SubResult
            var resultRal2 = dataInArr[startIndex + 6].TrimEnd().TrimStart();
            // Field 8 becomes result 115 and is stored as a sub-result with no linked limit.
            var resultRal2Obj = AssignResult(resultRal2, 115, enumTranslator, schemaFile, assembly, false, true);
            measurementObject.SubResultStructureObjects.Add(resultRal2Obj);

            // GuId
            SetMeasurementGuId(dateTimeOfMeas, measGuId, instrument, measurementObject);

            // The id is set last, after every parameter and result is attached.
            return measurementObject;
        }

        /// <summary>
        /// Parses an "RCD_Auto" line, including ten consecutive results and two optional trailing
        /// results.
        /// </summary>
        private static TrMeasurementStructureObject Rcd_Auto_ParseToMeasurementObject(MeasurementData dataIn, string dateTimeOfMeas, string measGuId, StructureInstrument instrument, string schemaFile, System.Reflection.Assembly assembly)
        {
            const int startIndex = 2;

            var enumTranslator = new BaseObjectTranslatorRepository();

            var measObjId = dataIn.BaseTypeLinks.First().Id;
            var measurementObject = CreateMeasureObjectWithMeasDateTimeAndStatus(dataIn, dateTimeOfMeas, instrument, schemaFile,
                assembly, measObjId, enumTranslator);

            // RAW DATA
            // Id;Faza;Vod;Un;rcd;Falling Time;It-;It+;Ut-;Ut+;If-;If+;Uf-;Uf+;Ua;Ub;Uc;Vol1;Vol2;Vol3;Vol4;
//            RCD_Uc;3;---;232;#A(+)2;---;46.9;47.9;0;232.2;47.8;0;232.1;232;231.7;232.1;230;96;---;---;

            var dataInArr = dataIn.OriginalStringLine.Split(';');

            //func params
            var faza = System.Convert.ToInt32(dataInArr[1]);
            // "-" marks a phase code that is not recognised; in that case no phase parameter is
            // written at all.
            var phazeRawData = "-";
            // Field 1 codes 19, 20 and 21 map to L1/PE, L2/PE and L3/PE. Convert.ToInt32 above
            // throws on non-numeric text, so field 1 must be an integer.
            switch (faza)
            {
                case 19:
                    phazeRawData = "L1/PE";
                    break;
                case 20:
                    phazeRawData = "L2/PE";
                    break;
                case 21:
                    phazeRawData = "L3/PE";
                    break;
            }
            // Same region rule as in the other parsers: 166 when child region 11 exists, otherwise
            // 233, and skipped entirely for an unknown phase.
            if (SimpleRegionRepository.GetRegion(instrument.InstrumentRegion).ChildRegions.Any(x => x.Id == 11))
            {
                if (phazeRawData != "-")
                {
                    AssignParameter(measurementObject, phazeRawData, 166, enumTranslator, schemaFile, assembly);
                }
            }
            else
            {
                if (phazeRawData != "-")
                {
                    AssignParameter(measurementObject, phazeRawData, 233, enumTranslator, schemaFile, assembly);
                }
            }

            //rcd
            var rcdParamResults = dataInArr[startIndex + 3].TrimEnd().TrimStart();
            var rcdParams = WriteRCDParams_131_17_238(schemaFile, assembly, rcdParamResults, measurementObject,
                enumTranslator);
            // MULTICODE!!!!
            var rcdVoMaValue = dataInArr[startIndex + 2];
            if (!rcdVoMaValue.Contains("/") && !rcdParams.Tip.Equals("EV") && !rcdParams.Selektivnost.Contains("EV"))
            {
                AssignParameter(measurementObject, rcdVoMaValue, 15, enumTranslator, schemaFile, assembly, false, true);
            }
            else
            {
                AssignParameter(measurementObject, rcdVoMaValue, 239, enumTranslator, schemaFile, assembly, true);
            }

            // result limit
            //It- / It+ / Ut- / Ut+ / If - / If +Uf - / Uf +Main L1 PE / Main L2 PE / Main L3 PE / V1 / V2 / V3 / V4
            // results
            // Rctrip - Limit
            var resLimit = dataInArr[startIndex + 4].TrimEnd().TrimStart();
            // The limit read from field 6 is linked later only to the step result, not to the ten
            // results from the loop.
            var resLimitObj = AssignLimit(resLimit, 6, enumTranslator, schemaFile, assembly, false, true);
            measurementObject.SubResultLimitStructureObjects.Add(resLimitObj);

            // Result ids 116 to 125 are read from consecutive fields: inxIter = inx - 111 runs 5
            // to 14, so field = 2 + inxIter runs 7 to 16. For example, id 116 reads field 7 and id
            // 125 reads field 16.
            for (int inx = 116; inx <= 125; inx++)
            {
                var inxIter = inx - 111;
                // The line must split into at least 17 fields or this indexer throws.
                var resIt = dataInArr[startIndex + inxIter].TrimEnd().TrimStart();
                var resItObj = AssignResult(resIt, inx, enumTranslator, schemaFile, assembly, false, true);
                measurementObject.ResultStructureObjects.Add(resItObj);
            }

            // Field 17 (startIndex + 15) becomes result 114, stored as a sub-result and linked to
            // the limit.
            var resTstep = dataInArr[startIndex + 15].TrimEnd().TrimStart();
            var resTstepObj = AssignResult(resTstep, 114, enumTranslator, schemaFile, assembly, false, true);
            measurementObject.SubResultStructureObjects.Add(resTstepObj);
            resTstepObj?.LinkedLimits.Add(resLimitObj);

            // Length > 19 means field 19 exists, which the second read below needs (startIndex +
            // 17 = 19). Shorter lines just omit results 373 and 374.
            if (dataInArr.Length > 19)
            {
                var resTestO = dataInArr[startIndex + 16].TrimEnd().TrimStart();
                var resTestOObj = AssignResult(resTestO, 373, enumTranslator, schemaFile, assembly, false, true);
                measurementObject.ResultStructureObjects.Add(resTestOObj);

                var resTestC = dataInArr[startIndex + 17].TrimEnd().TrimStart();
                var resTestCObj = AssignResult(resTestC, 374, enumTranslator, schemaFile, assembly, false, true);
                measurementObject.ResultStructureObjects.Add(resTestCObj);                
            }

            // GuId
            SetMeasurementGuId(dateTimeOfMeas, measGuId, instrument, measurementObject);

            return measurementObject;
        }

        /// <summary>
        /// Parses an "RCD_I" line; besides the common parameters it also writes a polarity
        /// parameter and four current and time results.
        /// </summary>
        private static TrMeasurementStructureObject Rcd_I_ParseToMeasurementObject(MeasurementData dataIn, string dateTimeOfMeas, string measGuId, StructureInstrument instrument, string schemaFile, System.Reflection.Assembly assembly)
        {
            const int startIndex = 2;

            var enumTranslator = new BaseObjectTranslatorRepository();

            var measObjId = dataIn.BaseTypeLinks.First().Id;
            var measurementObject = CreateMeasureObjectWithMeasDateTimeAndStatus(dataIn, dateTimeOfMeas, instrument, schemaFile,
                assembly, measObjId, enumTranslator);

            // RAW DATA
            // Id;Faza;Vod;Un;rcd;I/2;Ia;Ib;IL-;IL+;
            //RCD_I;3;---;232.3;#A(+);15;14.8;15.5;0;0;

            var dataInArr = dataIn.OriginalStringLine.Split(';');

            //func params
            var faza = System.Convert.ToInt32(dataInArr[1]);
            // Field 1 codes 16, 17 and 18 map to L1/PE, L2/PE and L3/PE; any other code leaves "-"
            // and writes no phase.
            var phazeRawData = "-";
            switch (faza)
            {
                case 16:
                    phazeRawData = "L1/PE";
                    break;
                case 17:
                    phazeRawData = "L2/PE";
                    break;
                case 18:
                    phazeRawData = "L3/PE";
                    break;
            }
            if (SimpleRegionRepository.GetRegion(instrument.InstrumentRegion).ChildRegions.Any(x => x.Id == 11))
            {
                if (phazeRawData != "-")
                {
                    AssignParameter(measurementObject, phazeRawData, 166, enumTranslator, schemaFile, assembly);
                }
            }
            else
            {
                if (phazeRawData != "-")
                {
                    AssignParameter(measurementObject, phazeRawData, 233, enumTranslator, schemaFile, assembly);
                }
            }
            
            //rcd
            var rcdParamResults = dataInArr[startIndex + 3].TrimEnd().TrimStart();
            var rcdParams = WriteRCDParams_131_17_238(schemaFile, assembly, rcdParamResults, measurementObject,
                enumTranslator);

            // The RCD field is decoded a second time here because WriteRCDParams_131_17_238
            // already returned it; both calls give equal results for the same text.
            var rcdTemp = DecodeRcd(rcdParamResults);

            // polarity
            if (rcdTemp.Faza == "0°")
            {
                // Parameter 21 gets "(+)" for a "0°" phase and "(-)" for "180°". Any other phase,
                // including the empty one an EV or MI type leaves, writes no polarity.
                AssignParameter(measurementObject, "(+)", 21, enumTranslator, schemaFile, assembly);
            }
            else if (rcdTemp.Faza == "180°")
            {
                AssignParameter(measurementObject, "(-)", 21, enumTranslator, schemaFile, assembly);
            }

            // MULTICODE!!!!
            var rcdVoMaValue = dataInArr[startIndex + 2];
            if (!rcdVoMaValue.Contains("/") && !rcdParams.Tip.Equals("EV") && !rcdParams.Selektivnost.Contains("EV"))
            {
                AssignParameter(measurementObject, rcdVoMaValue, 15, enumTranslator, schemaFile, assembly, false, true);
            }
            else
            {
                AssignParameter(measurementObject, rcdVoMaValue, 239, enumTranslator, schemaFile, assembly, true);
            }

            // results
            // Rctrip - Limit
            var resLimit = dataInArr[startIndex + 4].TrimEnd().TrimStart();
            var resLimitObj = AssignLimit(resLimit, 6, enumTranslator, schemaFile, assembly, false, true);
            // Field 6 holds the limit. Only result 114 is linked to it below; results 31, 32 and
            // 29 are not.
            measurementObject.SubResultLimitStructureObjects.Add(resLimitObj);


            // 31 32 29 114
            // Itest  Ia  ?  Tstep
            var resIt = dataInArr[startIndex + 5].TrimEnd().TrimStart();
            // Field 7 gives result 31, the only value stored as a main result; fields 8, 9 and 10
            // become sub-results 32, 29 and 114.
            var resItObj = AssignResult(resIt, 31, enumTranslator, schemaFile, assembly, false, true);
            measurementObject.ResultStructureObjects.Add(resItObj);

            var resIa = dataInArr[startIndex + 6].TrimEnd().TrimStart();
            var resIaObj = AssignResult(resIa, 32, enumTranslator, schemaFile, assembly, false, true);
            measurementObject.SubResultStructureObjects.Add(resIaObj);

            // TrimEnd('s') strips every trailing 's' character, so "0.3s" becomes "0.3" before the
            // unit code is appended.
            var resSecon = dataInArr[startIndex + 7].TrimEnd().TrimStart().TrimEnd('s');
            var resSecondsObj = AssignResult(resSecon, 29, enumTranslator, schemaFile, assembly, false, true);
            measurementObject.SubResultStructureObjects.Add(resSecondsObj);

            var resTstep = dataInArr[startIndex + 8].TrimEnd().TrimStart();
            var resTstepObj = AssignResult(resTstep, 114, enumTranslator, schemaFile, assembly, false, true);
            measurementObject.SubResultStructureObjects.Add(resTstepObj);
            // Linked after the result is added to the list; the order does not matter here because
            // the same object is referenced.
            resTstepObj?.LinkedLimits.Add(resLimitObj);

            // GuId
            SetMeasurementGuId(dateTimeOfMeas, measGuId, instrument, measurementObject);

            return measurementObject;
        }

        /// <summary>
        /// Parses an "RCD_t" line. Compared with RCD_I it adds test parameter 19, and every later
        /// field moves up one position.
        /// </summary>
        private static TrMeasurementStructureObject Rcd_t_ParseToMeasurementObject(MeasurementData dataIn, string dateTimeOfMeas, string measGuId, StructureInstrument instrument, string schemaFile, System.Reflection.Assembly assembly)
        {
            const int startIndex = 2;

            var enumTranslator = new BaseObjectTranslatorRepository();

            var measObjId = dataIn.BaseTypeLinks.First().Id;
            var measurementObject = CreateMeasureObjectWithMeasDateTimeAndStatus(dataIn, dateTimeOfMeas, instrument, schemaFile,
                assembly, measObjId, enumTranslator);

            // RAW DATA
            // Id;Faza;Vod;Un;rcd;Test;t;Itest;Ia;Pa;Pb;VOL1;VOL2;VOL3;VOL4;
            //RCD_t;13;---;231.2;#A(+);0;201.2;5.25;---;---;---;232;232.1;232.1;231.8;

            var dataInArr = dataIn.OriginalStringLine.Split(';');

            //func params
            var faza = System.Convert.ToInt32(dataInArr[1]);
            // Field 1 codes 13, 14 and 15 map to L1/PE, L2/PE and L3/PE; any other code writes no
            // phase parameter.
            var phazeRawData = "-";
            switch (faza)
            {
                case 13:
                    phazeRawData = "L1/PE";
                    break;
                case 14:
                    phazeRawData = "L2/PE";
                    break;
                case 15:
                    phazeRawData = "L3/PE";
                    break;
            }
            if (SimpleRegionRepository.GetRegion(instrument.InstrumentRegion).ChildRegions.Any(x => x.Id == 11))
            {
                if (phazeRawData != "-")
                {
                    AssignParameter(measurementObject, phazeRawData, 166, enumTranslator, schemaFile, assembly);
                }
            }
            else
            {
                if (phazeRawData != "-")
                {
                    AssignParameter(measurementObject, phazeRawData, 233, enumTranslator, schemaFile, assembly);
                }
            }

            //rcd
            var rcdParamResults = dataInArr[startIndex + 3].TrimEnd().TrimStart();
            var rcdParams = WriteRCDParams_131_17_238(schemaFile, assembly, rcdParamResults, measurementObject,
                enumTranslator);

            // Decoded again only to read the phase for the polarity parameter below.
            var rcdTemp = DecodeRcd(rcdParamResults);

            // polarity
            if (rcdTemp.Faza == "0°")
            {
                AssignParameter(measurementObject, "(+)", 21, enumTranslator, schemaFile, assembly);
            }
            else if (rcdTemp.Faza == "180°")
            {
                AssignParameter(measurementObject, "(-)", 21, enumTranslator, schemaFile, assembly);
            }

            // MULTICODE!!!!
            var rcdVoMaValue = dataInArr[startIndex + 2];
            if (!rcdVoMaValue.Contains("/") && !rcdParams.Tip.Equals("EV") && !rcdParams.Selektivnost.Contains("EV"))
            {
                AssignParameter(measurementObject, rcdVoMaValue, 15, enumTranslator, schemaFile, assembly, false, true);
            }
            else
            {
                AssignParameter(measurementObject, rcdVoMaValue, 239, enumTranslator, schemaFile, assembly, true);
            }

            // Field 6 is passed untrimmed; AssignParameter does not trim before adding the unit
            // code, so any surrounding spaces stay in the value.
            var testParamValue = dataInArr[startIndex + 4];
            AssignParameter(measurementObject, testParamValue, 19, enumTranslator, schemaFile, assembly);


            // results
            // Rctrip - Limit
            var resLimit = dataInArr[startIndex + 5].TrimEnd().TrimStart();
            // Because of the extra test field, the limit here comes from field 7 and not field 6.
            var resLimitObj = AssignLimit(resLimit, 6, enumTranslator, schemaFile, assembly, false, true);
            measurementObject.SubResultLimitStructureObjects.Add(resLimitObj);

            // 28 ... // 114
            // Itest  ... Tstep
            var resIt = dataInArr[startIndex + 6].TrimEnd().TrimStart();
            // Field 8 becomes main result 28; field 9 becomes sub-result 114, which is the only
            // one linked to the limit.
            var resItObj = AssignResult(resIt, 28, enumTranslator, schemaFile, assembly, false, true);
            measurementObject.ResultStructureObjects.Add(resItObj);

            var resTstep = dataInArr[startIndex + 7].TrimEnd().TrimStart();
            var resTstepObj = AssignResult(resTstep, 114, enumTranslator, schemaFile, assembly, false, true);
            measurementObject.SubResultStructureObjects.Add(resTstepObj);
            resTstepObj?.LinkedLimits.Add(resLimitObj);

            // GuId
            SetMeasurementGuId(dateTimeOfMeas, measGuId, instrument, measurementObject);

            return measurementObject;
        }

        /// <summary>
        /// Writes the parameters that come from the RCD field: 20 for an ordinary type, 131 and 238
        /// for EV and MI or PRCD selectivities, 17 for other selectivities. Returns the decoded
        /// parts so callers can test Tip and Selektivnost.
        /// </summary>
        private static RcdTemp WriteRCDParams_131_17_238(string schemaFile, System.Reflection.Assembly assembly, string paramFromIndex3, TrMeasurementStructureObject measurementObject, BaseObjectTranslatorRepository enumTranslator)
        {
            // Precondition from DecodeRcd: unless the field is EV or MI, it must contain '#'
            // followed by at least four characters, or decoding throws.
            var resTemp = DecodeRcd(paramFromIndex3);

            // Parameter 20 holds the plain type, so EV and MI are kept out of it and described
            // through 131 and 238 instead.
            if (resTemp.Tip != "EV" && resTemp.Tip != "MI")
            {
                AssignParameter(measurementObject, resTemp.Tip, 20, enumTranslator, schemaFile, assembly);
            }

            // For "EV" and "MI" types DecodeRcd returns early with an empty selectivity, so the
            // selectivity block below adds nothing more for them.
            if (resTemp.Tip == "EV")
            {
                AssignParameter(measurementObject, "other", 131, enumTranslator, schemaFile, assembly);
                AssignParameter(measurementObject, "EV RCD", 238, enumTranslator, schemaFile, assembly);
            }
            else if (resTemp.Tip == "MI")
            {
                AssignParameter(measurementObject, "other", 131, enumTranslator, schemaFile, assembly);
                AssignParameter(measurementObject, "MI RCD", 238, enumTranslator, schemaFile, assembly);
            }


            // Empty or whitespace-only selectivity writes nothing. IsNullOrWhiteSpace already
            // covers the IsNullOrEmpty case.
            if (!string.IsNullOrEmpty(resTemp.Selektivnost) && !string.IsNullOrWhiteSpace(resTemp.Selektivnost))
            {
                // The three PRCD forms are written to 131 as they stand; the comparisons are
                // exact, so a different case or spacing falls through to the last branch.
                if (resTemp.Selektivnost == "PRCD" || resTemp.Selektivnost == "PRCD-S" || resTemp.Selektivnost == "PRCD-K")
                {
                    AssignParameter(measurementObject, resTemp.Selektivnost, 131, enumTranslator, schemaFile, assembly);
                }
                else if (resTemp.Selektivnost == "EV RCD")
                {
                    AssignParameter(measurementObject, "other", 131, enumTranslator, schemaFile, assembly);
                    AssignParameter(measurementObject, "EV RCD", 238, enumTranslator, schemaFile, assembly);
                }
                else if (resTemp.Selektivnost == "MI RCD")
                {
                    AssignParameter(measurementObject, "other", 131, enumTranslator, schemaFile, assembly);
                    AssignParameter(measurementObject, "MI RCD", 238, enumTranslator, schemaFile, assembly);
                }
                else
                {
                    // Any other selectivity, such as "2" from "#A(+)2", marks 131 as "fixed" and
                    // stores the selectivity text in parameter 17.
                    AssignParameter(measurementObject, "fixed", 131, enumTranslator, schemaFile, assembly);
                    AssignParameter(measurementObject, resTemp.Selektivnost, 17, enumTranslator, schemaFile, assembly);
                }
            }

            // The returned object is the same one used for the parameters above, so the callers'
            // checks match what was written.
            return resTemp;
        }

        /// <summary>
        /// Builds the measurement object, fills parameter 1 with the measurement date and time,
        /// attaches the instrument when present, and replaces the default Informative status with
        /// the record's status when the record has exactly one status link.
        /// </summary>
        private static TrMeasurementStructureObject CreateMeasureObjectWithMeasDateTimeAndStatus(MeasurementData dataIn, string dateTimeOfMeas, StructureInstrument instrument, string schemaFile, System.Reflection.Assembly assembly, int measObjId, BaseObjectTranslatorRepository enumTranslator)
        {
            // The first argument is a 16-length value from RandomGenerator; the stable id is set
            // later by SetMeasurementGuId.
            var measurementObject = new TrMeasurementStructureObject(RandomGenerator.Generate(16), measObjId)
            {
                Name = dataIn.FunctionName,
                Status = new InterLayer.Common.Statuses.GeneralStatusWraper(InterLayer.Common.Statuses.GeneralStatus.Informative)
            };

            TraceAndConsoleHelper.TraceWriteLine($"Creating function [[- {dataIn.FunctionName} -]] with Id: {measObjId}");

            // General
            measurementObject.MeasurementParameters.Single(x => x.BaseObject.Id == 1)
                .AddValue(new TrDataValue(dateTimeOfMeas, decodeValueWithUnit: true));

            // A null instrument is allowed here. It only means no instrument is attached, and
            // SetMeasurementGuId then skips the id as well.
            if (instrument != null)
            {
                measurementObject.SetInstrument(instrument);
            }

            //Functions status
            if (dataIn.MeasurementStatus != null && dataIn.MeasurementStatus.Links.Count == 1)
            {
                // Looks up the common enum tables with ObjectId -1. Index [0] below throws when
                // none exists, so the schema must define at least one whenever a status link is
                // present.
                var statusesDictionary = enumTranslator.GetEnumTranslatedData(assembly, schemaFile).Where(x =>
                        x.EnumType == BaseStructureObjects.BaseEnumTranslatorObjectType.EnumCommon &&
                        x.ObjectId == -1)
                    .ToList();

                // Throws when the link value cannot be converted to an integer.
                var statusValueAsInt = Convert.ToInt32(dataIn.MeasurementStatus.Links[0].Value);
                // The dictionary is keyed by the status number as a string. A hit swaps in the
                // mapped number, and a miss keeps the raw number.
                if (statusesDictionary[0].EnumDictionary.ContainsKey(statusValueAsInt.ToString()))
                {
                    statusValueAsInt = Convert.ToInt32(statusesDictionary[0].EnumDictionary[statusValueAsInt.ToString()]);
                }

                // Status stays Informative whenever the status is null or has zero or several
                // links.
                measurementObject.Status =
                    new InterLayer.Common.Statuses.GeneralStatusWraper(statusValueAsInt);
            }

            return measurementObject;
        }

        /// <summary>
        /// Builds the measurement id from the parsed date, the instrument serial number and the
        /// caller's id, then stores it both on the object and as the value of parameter 0.
        /// </summary>
        private static void SetMeasurementGuId(string dateTimeOfMeas, string measGuId, StructureInstrument instrument,
            TrMeasurementStructureObject measurementObject)
        {
            DateTime measurementDtm = new DateTime(1800, 1, 1);
            DateTime.TryParse(dateTimeOfMeas, out measurementDtm);

            // Without an instrument, no id is set and parameter 0 stays empty.
            if (instrument != null)
            {
                TraceAndConsoleHelper.TraceWriteLine("Entering measurementDtm != null && instrument != null");

                // The serial number is taken from the instrument, so two instruments with the same
                // date and measGuId still give different inputs.
                var measGuIdRcd = ParsingToMeasurementObjects.CreateMeasurementGuId(measurementDtm,
                    instrument.SerialNumber, measGuId);
                measurementObject.SetMeasurementId(measGuIdRcd);

                TraceAndConsoleHelper.TraceWriteLine($"Count Params Id=0: {measurementObject.MeasurementParameters.Count(x => x.BaseObject.Id == 0)}");
                // SingleOrDefault throws if parameter 0 appears more than once; the check below
                // handles the missing case.
                var singleOrDefault = measurementObject.MeasurementParameters
                    .SingleOrDefault(x => x.BaseObject.Id == 0);
                if (singleOrDefault == null)
                {
                    throw new Exception($"Parameter Id:{0} not defined in Measurement Id:{measurementObject.BaseObject.Id}!");
                }

                singleOrDefault.AddValue(new TrDataValue(measGuIdRcd));
            }
        }

        /// <summary>
        /// Adds one value to an existing parameter of the measurement. It throws when the parameter
        /// id is not defined on the measurement object, which makes the measurement's base type the
        /// authority on which ids each parser may use.
        /// </summary>
        private static void AssignParameter(TrMeasurementStructureObject measurementObject, string rawValue, int linkedObjId, BaseObjectTranslatorRepository enumTranslator, string schemaFile, System.Reflection.Assembly assembly, bool translateVal = false, bool decodeWaluewithUnit = false)
        {
            // The encoded values are replaced first, so the "---" test and the enum keys below see
            // the replaced text.
            rawValue = EurotestXeMeasurementTranslatorRepository.ReplaceEncodedValues(rawValue);

            // A value starting with "---" means no value: the parameter is left untouched and no
            // error is raised.
            if (rawValue.StartsWith("---"))
            {
                return;
            }

            // Throws InvalidOperationException when the id appears twice, and the exception below
            // when it is absent.
            var resParam = measurementObject.MeasurementParameters.SingleOrDefault(x => x.BaseObject.Id == linkedObjId);
            if (resParam == null)
            {
                throw new Exception($"Parameter Id:{linkedObjId} not defined in Measurement Id:{measurementObject.BaseObject.Id}!");
            }

            // Translation uses the parameter-value tables and only applies when exactly one table
            // matches this parameter id. Keys are compared after trimming, and the value is left
            // as it is when no key matches.
            if (translateVal)
            {
                var range = enumTranslator.GetEnumTranslatedData(assembly, schemaFile).Where(x => x.EnumType == BaseStructureObjects.BaseEnumTranslatorObjectType.EnumParameterValue && x.ObjectId == resParam.BaseObject.Id).ToList();
                if (range.Count == 1)
                {
                    if (range[0].EnumDictionary.ContainsKey(rawValue.Trim()))
                    {
                        rawValue = range[0].EnumDictionary[rawValue.Trim()];
                    }
                }
            }
            // A unit with Id > -1 appends its coded value to the text, for example "232" plus the
            // volt code, before TrDataValue splits it when decoding with unit.
            if (resParam.BaseObject.UnitAndPrefix?.Unit != null && resParam.BaseObject.UnitAndPrefix.Unit.Id > -1)
            {
                rawValue += resParam.BaseObject.UnitAndPrefix.Unit.CodedValue;
            }
            // decodeWaluewithUnit is true only for the field-4 value written to parameter 15 in
            // the parsers.
            var trData = new TrDataValue(rawValue, decodeWaluewithUnit);

            resParam.AddValue(trData);
        }

        /// <summary>
        /// Builds a new limit object for the given id with one value, or returns null for "---"
        /// input; unlike AssignParameter it never throws for an unknown id here.
        /// </summary>
        private static TrMeasurementLimitStructureObject AssignLimit(string rawValue, int linkedObjId, BaseObjectTranslatorRepository enumTranslator, string schemaFile, System.Reflection.Assembly assembly, bool translateVal = false, bool decodeWaluewithUnit = false)
        {
            rawValue = EurotestXeMeasurementTranslatorRepository.ReplaceEncodedValues(rawValue);
            // The null returned here is what callers may add to their limit lists and link to
            // results.
            if (rawValue.StartsWith("---"))
            {
                return null;
            }

            // The base object, including its unit, comes from the limit's constructor for this id,
            // not from the measurement object.
            var limObject = new TrMeasurementLimitStructureObject(linkedObjId);
            if (translateVal)
            {
                // Limits are translated through the EnumResult tables, the same kind AssignResult
                // uses; every caller in this class passes false, so this branch is not reached
                // from here.
                var range = enumTranslator.GetEnumTranslatedData(assembly, schemaFile).Where(x => x.EnumType == BaseStructureObjects.BaseEnumTranslatorObjectType.EnumResult && x.ObjectId == limObject.BaseObject.Id).ToList();
                if (range.Count == 1)
                {
                    if (range[0].EnumDictionary.ContainsKey(rawValue.Trim()))
                    {
                        rawValue = range[0].EnumDictionary[rawValue.Trim()];
                    }
                }
            }
            // Same unit rule as for parameters: the coded unit is appended only when its Id is
            // above -1.
            if (limObject.BaseObject.UnitAndPrefix?.Unit != null && limObject.BaseObject.UnitAndPrefix.Unit.Id > -1)
            {
                rawValue += limObject.BaseObject.UnitAndPrefix.Unit.CodedValue;
            }
            var trData = new TrDataValue(rawValue, decodeWaluewithUnit);

            limObject.addValue(trData);

            return limObject;
        }

        /// <summary>
        /// Builds a new result object for the given id with one value, or returns null for "---"
        /// input; callers add it to a result or sub-result list themselves.
        /// </summary>
        private static TrMeasurementResultStructureObject AssignResult(string rawValue, int linkedObjId, BaseObjectTranslatorRepository enumTranslator, string schemaFile, System.Reflection.Assembly assembly, bool translateVal = false, bool decodeWaluewithUnit = false)
        {
            rawValue = EurotestXeMeasurementTranslatorRepository.ReplaceEncodedValues(rawValue);

            // Callers use ?. when linking limits because of this null return.
            if (rawValue.StartsWith("---"))
            {
                return null;
            }

            // A new object is created for each call, so results with the same id stay separate
            // objects, as with 114 in each parser.
            var resObject = new TrMeasurementResultStructureObject(linkedObjId);
            if (translateVal)
            {
                // Every caller in this class passes translateVal false, so these results keep
                // their decoded text.
                var range = enumTranslator.GetEnumTranslatedData(assembly, schemaFile).Where(x => x.EnumType == BaseStructureObjects.BaseEnumTranslatorObjectType.EnumResult && x.ObjectId == resObject.BaseObject.Id).ToList();
                if (range.Count == 1)
                {
                    if (range[0].EnumDictionary.ContainsKey(rawValue.Trim()))
                    {
                        rawValue = range[0].EnumDictionary[rawValue.Trim()];
                    }
                }
            }
            if (resObject.BaseObject.UnitAndPrefix?.Unit != null && resObject.BaseObject.UnitAndPrefix.Unit.Id > -1)
            {
                rawValue += resObject.BaseObject.UnitAndPrefix.Unit.CodedValue;
            }
            var trData = new TrDataValue(rawValue, decodeWaluewithUnit);

            resObject.AddValue(trData);

            return resObject;
        }

        /// <summary>
        /// Splits the RCD field into type, phase and selectivity. For "#A(+)2": splitting on '#'
        /// gives "" and "A(+)2", so Tip is "", the first four characters "A(+)" become the phase,
        /// and "2" is the selectivity.
        /// </summary>
        private static RcdTemp DecodeRcd(string dataIn)
        {
            var resTemp = new RcdTemp();
            // The input is trimmed at both ends before it is compared, so " EV " is treated as
            // "EV".
            var paramFromIndex3 = dataIn.TrimEnd().TrimStart();

            // EV and MI forms stop here with only Tip set; Faza and Selektivnost stay empty, so
            // callers write no polarity and no selectivity.
            if (paramFromIndex3 == "EV" || paramFromIndex3 == "EV RCD")
            {
                resTemp.Tip = "EV";
                return resTemp;
            }
            else if (paramFromIndex3 == "MI" || paramFromIndex3 == "MI RCD" )
            {
                resTemp.Tip = "MI";
                return resTemp;
            }

            // Without a '#' the split has one element and functemp[1] below throws; any text after
            // a second '#' is ignored.
            var functemp = paramFromIndex3.Split(new [] {'#'});

            //Tip
            resTemp.Tip = functemp[0].TrimEnd();

            //Faza
            var fazatemp = functemp[1].Substring(0, 4);
            // The four characters are passed back with their '#' so the phase goes through the
            // same encoded-value replacement as other fields, and the result is compared to "0°"
            // and "180°" by the callers.
            resTemp.Faza = EurotestXeMeasurementTranslatorRepository.ReplaceEncodedValues("#" + fazatemp);

            //Selektivity if is not null
            if (functemp[1].Length == 4)
            {
                // A part of exactly four characters has no selectivity; a part shorter than four
                // has already thrown in Substring.
                return resTemp;
            }

            // Everything after the first four characters of the second part becomes the
            // selectivity, untrimmed.
            resTemp.Selektivnost = functemp[1].Substring(4, functemp[1].Length - 4);
            return resTemp;
        }

        /// <summary>
        /// Decoded RCD field parts, passed between DecodeRcd, WriteRCDParams_131_17_238 and the
        /// parsers.
        /// </summary>
        private class RcdTemp
        {
            /// <summary>
            /// Every property defaults to an empty string, so callers can use Equals and Contains
            /// on them without checking for null.
            /// </summary>
            public string Tip { get; set; } = string.Empty;
            public string Faza { get; set; } = string.Empty;
            public string Selektivnost { get; set; } = string.Empty;
        }
    }
}
