/*
 * Turns parsed tester functions into measurement structure objects, each of which is appended to a
 * caller-supplied list. Each writer first calls CreateMeasurementWithState, which builds the
 * "Meas-" identifier and rolls every function's status into one overall status. It then adds the
 * measurement to the list before filling in its result entries, so a measurement stays in the list
 * even when a writer stops early or adds no results. Each result is a numeric result id paired
 * with the function's result text, with "Ω" replaced by "Ohm" for the resistance and impedance
 * values. Problems are reported as broken rules in the return value rather than thrown, and the
 * remaining helpers set inspection status and parameter values through the same status dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.BrokenRules;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.RawData;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureCommon;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureInspections;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureMeasurements;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureObjects;
using InterLayer.Common.Statuses;

namespace Ion.Translator.PtLiPro.TranslationDictionaries
{
    /// <summary>
    /// Translation dictionary for the measurement import
    /// </summary>
    public partial class MeasurementTranslationDictionary
    {
        /// <summary>
        /// Writes the multiserviser f XaRcdAUTO into the measurement structure object list
        /// </summary>
        /// <param name="linkObject">The link object to write</param>
        /// <param name="measurements">The measurements list to write into</param>
        /// <returns>Broken rules if any</returns>
        private static PatLinkProBrokenRules MultiserviserXaRcdAuto(PatLinkObject linkObject, List<TrMeasurementStructureObject> measurements)
        {
            // A Warning is added here only when a Multiplicator/Phase pair maps to no result id.
            var retVal = new PatLinkProBrokenRules();

            // The measurement is added to the list before the loop, so an early return still
            // leaves it there, holding whatever results were added before the failing function.
            var measurement = CreateMeasurementWithState(linkObject.FunctionId.ToString(), 14, linkObject.Functions);

            measurements.Add(measurement);

            // Functions lacking either parameter are skipped silently. SingleOrDefault throws if a
            // function carries two parameters with the same name.
            foreach (var singleFunction in linkObject.Functions)
            {
                var multiplicator = singleFunction.ParameterList.SingleOrDefault(s => s.Name == "Multiplicator");
                var phase = singleFunction.ParameterList.SingleOrDefault(s => s.Name == "Phase");

                if (multiplicator != null && phase != null)
                {
                    var resId = SelectRcdResultId(multiplicator.Value, phase.Value);

                    // An unmapped pair stops the whole method, so later functions and the trailing
                    // UC result are not written.
                    if (resId == -1)
                    {
                        retVal.Add(new BrokenRule<PatLinkProImportState>(PatLinkProImportState.Warning, linkObject.FunctionName + "::Hooked on::resId == -1!"));
                        return retVal;
                    }

                    var meas = new TrMeasurementResultStructureObject(resId);
                    meas.AddValue(new TrDataValue(singleFunction.Result));

                    measurement.AddResult(meas);
                }
            }

            // Last is called on the list, so this expects at least one function. The quantity
            // check is case-insensitive because of ToUpper, so "uc" matches as well.
            var lastFunction = linkObject.Functions.Last();

            if (lastFunction.Quantity.ToUpper() == "UC")
            {
                var meas = new TrMeasurementResultStructureObject(114);
                meas.AddValue(new TrDataValue(lastFunction.Result));

                measurement.AddResult(meas);
            }

            return retVal;
        }

        /// <summary>
        /// Writes the multiserviser f XaRcdT into the measurement structure object list
        /// </summary>
        /// <param name="linkObject">The link object to write</param>
        /// <param name="measurements">The measurements list to write into</param>
        /// <returns>Broken rules if any</returns>
        private static PatLinkProBrokenRules MultiserviserXaRcdT(PatLinkObject linkObject, List<TrMeasurementStructureObject> measurements)
        {
            var retVal = new PatLinkProBrokenRules();

            var measurement = CreateMeasurementWithState(linkObject.FunctionId.ToString(), 12, linkObject.Functions);

            measurements.Add(measurement);

            // Only one or two functions are accepted. With two, the first goes to result 28 and
            // the second to result 114. Any other count adds an Advice rule, and the measurement
            // stays in the list with no results.
            if (linkObject.Functions.Count == 1 || linkObject.Functions.Count == 2)
            {
                var meas = new TrMeasurementResultStructureObject(28);
                meas.AddValue(new TrDataValue(linkObject.Functions[0].Result));

                measurement.AddResult(meas);

                if (linkObject.Functions.Count > 1)
                {
                    var meas1 = new TrMeasurementResultStructureObject(114);
                    meas1.AddValue(new TrDataValue(linkObject.Functions[1].Result));

                    measurement.AddResult(meas1);
                }
            }
            else
                retVal.Add(new BrokenRule<PatLinkProImportState>(PatLinkProImportState.Advice,
                    ($"{linkObject.FunctionName}, Count:{linkObject.Functions.Count}")));

            return retVal;
        }

        /// <summary>
        /// Writes the multiserviser f XaRcdI into the measurement structure object list
        /// </summary>
        /// <param name="linkObject">The link object to write</param>
        /// <param name="measurements">The measurements list to write into</param>
        /// <returns>Broken rules if any</returns>
        private static PatLinkProBrokenRules MultiserviserXaRcdI(PatLinkObject linkObject, List<TrMeasurementStructureObject> measurements)
        {
            var retVal = new PatLinkProBrokenRules();

            var measurement = CreateMeasurementWithState(linkObject.FunctionId.ToString(), 13, linkObject.Functions);

            measurements.Add(measurement);

            // Results are filled by position. One function gives result 31, two add 29, and three
            // add 32. Zero or more than three functions give an Advice rule and an empty
            // measurement.
            if (linkObject.Functions.Count >= 1 && linkObject.Functions.Count <= 3)
            {
                var meas = new TrMeasurementResultStructureObject(31);
                meas.AddValue(new TrDataValue(linkObject.Functions[0].Result));

                measurement.AddResult(meas);

                if (linkObject.Functions.Count > 1)
                {
                    var meas1 = new TrMeasurementResultStructureObject(29);
                    meas1.AddValue(new TrDataValue(linkObject.Functions[1].Result));

                    measurement.AddResult(meas1);
                }

                if (linkObject.Functions.Count > 2)
                {
                    var meas2 = new TrMeasurementResultStructureObject(32);
                    meas2.AddValue(new TrDataValue(linkObject.Functions[2].Result));

                    measurement.AddResult(meas2);
                }
            }
            else
                retVal.Add(new BrokenRule<PatLinkProImportState>(PatLinkProImportState.Advice,
                    ($"{linkObject.FunctionName}, Count:{linkObject.Functions.Count}")));

            return retVal;
        }

        /// <summary>
        /// Writes the multiserviser f XaRcdUc into the measurement structure object list
        /// </summary>
        /// <param name="linkObject">The link object to write</param>
        /// <param name="measurements">The measurements list to write into</param>
        /// <returns>Broken rules if any</returns>
        private static PatLinkProBrokenRules MultiserviserXaRcdUc(PatLinkObject linkObject, List<TrMeasurementStructureObject> measurements)
        {
            var retVal = new PatLinkProBrokenRules();

            var measurement = CreateMeasurementWithState(linkObject.FunctionId.ToString(), 11, linkObject.Functions);

            measurements.Add(measurement);
            
            // The first function's value goes to result 114 unchanged. Only the second value has
            // "Ω" swapped, so "0.45 Ω" is stored as "0.45 Ohm".
            if (linkObject.Functions.Count == 1 || linkObject.Functions.Count == 2)
            {
                var meas = new TrMeasurementResultStructureObject(114);
                meas.AddValue(new TrDataValue(linkObject.Functions[0].Result));

                measurement.AddResult(meas);

                if (linkObject.Functions.Count > 1)
                {
                    var meas1 = new TrMeasurementResultStructureObject(115);
                    meas1.AddValue(new TrDataValue(linkObject.Functions[1].Result.Replace("Ω", "Ohm")));

                    measurement.AddResult(meas1);
                }
            }
            else
                retVal.Add(new BrokenRule<PatLinkProImportState>(PatLinkProImportState.Advice,
                    ($"{linkObject.FunctionName}, Count:{linkObject.Functions.Count}")));

            return retVal;
        }

        /// <summary>
        /// Creates measurement structure object with state.
        /// </summary>
        /// <param name="guid">The guid to use.</param>
        /// <param name="measId">The measurement type id.</param>
        /// <param name="singleFunctions">The functions to calculate status from</param>
        /// <returns>Measurement structure object</returns>
        private static TrMeasurementStructureObject CreateMeasurementWithState(string guid, int measId,
            List<PatLinkSingleFunction> singleFunctions)
        {
            // The identifier is the function id's text with a prefix, so FunctionId 42 becomes
            // "Meas-42".
            var retVal = new TrMeasurementStructureObject($"Meas-{guid}", measId);
            var status = CalculateStatusFromFunctions(singleFunctions);
            retVal.Status = new GeneralStatusWraper((int)status);

            return retVal;
        }

        /// <summary>
        /// Reduces the statuses of all functions to one. Failed returns at once, Unknown outranks
        /// Passed, Passed outranks Interrupted, and Interrupted only replaces Manual. Statuses
        /// outside these four leave the running value unchanged. Trace: Interrupted, Passed,
        /// Unknown goes Manual→Interrupted→Passed→Unknown. An empty list yields Manual.
        /// </summary>
        private static GeneralStatus CalculateStatusFromFunctions(List<PatLinkSingleFunction> singleFunctions)
        {
            // Single throws unless exactly one GeneralStatus translator with ObjectId -1 is
            // registered.
            var generalStatusDict =
                StaticValueDictionaries.EnumTranslators.Single(
                    x => x.EnumType == BaseEnumTranslatorObjectType.GeneralStatus && x.ObjectId == -1);

            var retVal = GeneralStatus.Manual;

            foreach (var singleFunction in singleFunctions)
            {
                // Each function's status is looked up by its ToString text, and the mapped value
                // is converted to an int and then to GeneralStatus.
                var funcStatus = (GeneralStatus)Convert.ToInt32(generalStatusDict.EnumDictionary[singleFunction.FunctionStatus.ToString()]);

                if (funcStatus == GeneralStatus.Failed)
                    return GeneralStatus.Failed;

                if (funcStatus == GeneralStatus.Unknown)
                    retVal = GeneralStatus.Unknown;
                else if (funcStatus == GeneralStatus.Passed && retVal != GeneralStatus.Unknown)
                    retVal = GeneralStatus.Passed;
                else if (funcStatus == GeneralStatus.Interrupted && retVal != GeneralStatus.Unknown && retVal != GeneralStatus.Passed)
                    retVal = GeneralStatus.Interrupted;
            }

            return retVal;
        }

        /// <summary>
        /// Selects the RCD result identifier according to phase and multiplicator
        /// settings from Hooked-on counting function.
        /// </summary>
        /// <param name="multiplicator">The multiplicator.</param>
        /// <param name="phase">The input phase.</param>
        /// <returns>Int identifier of the measurement result</returns>
        private static int SelectRcdResultId(string multiplicator, string phase)
        {
            // Phase is compared exactly, as either the sign form or the degree form. Multiplicator
            // is compared case-insensitively. Trace: "x1/2" with "180" skips the first block and
            // returns 123 from the second.
            if (phase == "(+)" || phase == "0")
            {
                switch (multiplicator.ToUpper())
                {
                    case "X1":
                        return 116;
                    case "X5":
                        return 120;
                    case "X0.5":
                    case "X1/2":
                        return 122;
                    // An unknown multiplicator falls out of the switch. Because the phase blocks
                    // exclude each other, it ends at -1.
                    default:
                        break;
                }
            }

            if (phase == "(-)" || phase == "180")
            {
                switch (multiplicator.ToUpper())
                {
                    case "X1":
                        return 117;
                    case "X5":
                        return 121;
                    case "X0.5":
                    case "X1/2":
                        return 123;
                    default:
                        break;
                }
            }

            // -1 marks "no mapping". MultiserviserXaRcdAuto checks for it before creating a
            // result.
            return -1;
        }

        /// <summary>
        /// Writes the paramter list to the measurement object.
        /// </summary>
        /// <param name="meas">The meas structure object to write to</param>
        /// <param name="paramId">The param identifier to add.</param>
        /// <param name="param">The param type object.</param>
        /// <param name="decodeValueWithUnit">if set to <c>true</c> [decode value with unit] - Default value = true.</param>
        private static void WriteParameterToMeasurement(TrMeasurementStructureObject meas, int paramId,
            PatLinkParameter param, bool decodeValueWithUnit = true)
        {
            // Blank or whitespace-only values are skipped before AckParameter, so those parameters
            // are not acknowledged and no value is written.
            if (String.IsNullOrEmpty(param.Value) || String.IsNullOrWhiteSpace(param.Value))
                return;

            param.AckParameter();

            // The measurement must already hold exactly one parameter with this BaseId, or Single
            // throws. decodeValueWithUnit is passed straight to TrDataValue.
            meas.MeasurementParameters.Single(x => x.BaseId == paramId).AddValue(new TrDataValue(param.Value, decodeValueWithUnit));
        }

        /// <summary>
        /// Overwrites the state of the pat inspection structure object.
        /// </summary>
        /// <param name="appStatus">The application status to use.</param>
        /// <param name="inspection">The inspection type object.</param>
        private static void SetStautsToInspection(string appStatus, TrInspectionStructureObject inspection)
        {
            var generalStatusDict =
                StaticValueDictionaries.EnumTranslators.Single(
                    x => x.EnumType == BaseEnumTranslatorObjectType.GeneralStatus && x.ObjectId == -1).EnumDictionary;

            // The application status text is looked up in the same GeneralStatus dictionary used
            // for function statuses.
            var status = (GeneralStatus)Convert.ToInt32(generalStatusDict[appStatus]);

            // Only Passed, Failed and Manual are carried over to the inspection. Unknown,
            // Interrupted and any other value are stored as Manual.
            if (status == GeneralStatus.Passed || status == GeneralStatus.Failed || status == GeneralStatus.Manual)
                inspection.Status = new GeneralStatusWraper(Convert.ToInt32(generalStatusDict[appStatus]));
            else
                inspection.Status = new GeneralStatusWraper(GeneralStatus.Manual);
        }

        /// <summary>
        /// Reads and appends through the linkObject and measurements members of s. This needs at
        /// least one function, because Functions[0] is read unconditionally.
        /// </summary>
        private static void WriteTypeTestRisoMem(ref RiIso s)
        {
            var impor = CreateMeasurementWithState(s.linkObject.FunctionId.ToString(), 17, s.linkObject.Functions);
            s.measurements.Add(impor);
            var res = new TrMeasurementResultStructureObject(205);
            res.AddValue(new TrDataValue(s.linkObject.Functions[0].Result.Replace("Ω", "Ohm")));
            impor.AddResult(res);
            // The second result is written only when there are exactly two functions. With three
            // or more, only result 205 is added.
            if (s.linkObject.Functions.Count == 2)
            {
                var resv = new TrMeasurementResultStructureObject(34);
                resv.AddValue(new TrDataValue(s.linkObject.Functions[1].Result));
                impor.AddResult(resv);

            }
        }

        /// <summary>
        /// Results are chosen by each function's Quantity, not by position, so the order of
        /// functions does not matter.
        /// </summary>
        private static void WriteTypeTestIsc(ref RiIso s)
        {
            var meas = CreateMeasurementWithState(s.linkObject.FunctionId.ToString(), 37, s.linkObject.Functions);
            s.measurements.Add(meas);
            foreach (var VARIABLE in s.linkObject.Functions)
            {
                // The match is case-sensitive, and unlisted quantities are ignored. If a quantity
                // repeats, it adds another result with the same id.
                switch (VARIABLE.Quantity)
                {
                    case "Z":
                        // For Z, R and XL, "Ω" is replaced with "Ohm". The current quantities
                        // IscStd, IscMax and IscMin are stored unchanged.
                        var Zs = new TrMeasurementResultStructureObject(205);
                        Zs.AddValue(new TrDataValue(VARIABLE.Result.Replace("Ω", "Ohm")));
                        meas.AddResult(Zs);
                        break; 
                    case "IscStd":
                        var IscStd = new TrMeasurementResultStructureObject(34);
                        IscStd.AddValue(new TrDataValue(VARIABLE.Result));
                        meas.AddResult(IscStd);
                        break;
                    case "R":
                        var R = new TrMeasurementResultStructureObject(38);
                        R.AddValue(new TrDataValue(VARIABLE.Result.Replace("Ω", "Ohm")));
                        meas.AddResult(R);
                        break;
                    case "XL":
                        var XL = new TrMeasurementResultStructureObject(37);
                        XL.AddValue(new TrDataValue(VARIABLE.Result.Replace("Ω", "Ohm")));
                        meas.AddResult(XL);
                        break;
                    case "IscMax":
                        var tmpIscMax = new TrMeasurementResultStructureObject(142);

                        tmpIscMax.AddValue(new TrDataValue(VARIABLE.Result));
                        meas.AddResult(tmpIscMax);
                        break;
                    case "IscMin":
                        var tmpIscMin = new TrMeasurementResultStructureObject(143);

                        tmpIscMin.AddValue(new TrDataValue(VARIABLE.Result));
                        meas.AddResult(tmpIscMin);
                        break;
                        
                }
            }
        }

        private static void WriteTypeTestIec(ref IecAppliance s)
        {
            // Like WriteTypeTestRisoMem, this requires a first function. Here, though, the second
            // result is added whenever more than one function exists, and any further functions
            // are ignored.
            var meas = CreateMeasurementWithState(s.linkObject.FunctionId.ToString(), 16, s.linkObject.Functions);
            s.measurements.Add(meas);
            var res = new TrMeasurementResultStructureObject(205);
            res.AddValue(new TrDataValue(s.linkObject.Functions[0].Result.Replace("Ω", "Ohm")));
            meas.AddResult(res);
            if (s.linkObject.Functions.Count > 1)
            {
                var res1 = new TrMeasurementResultStructureObject(34);
                res1.AddValue(new TrDataValue(s.linkObject.Functions[1].Result));
                meas.AddResult(res1);
            }
        }
    }
}
