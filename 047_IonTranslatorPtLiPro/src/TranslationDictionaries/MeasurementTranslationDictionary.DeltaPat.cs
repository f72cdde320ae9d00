/*
 * Registers the Delta_PAT translations, thirteen measurement kinds and two inspection kinds, in
 * the shared IdTranslator table. Each entry is built with a name, a numeric id and the instrument
 * family, and is registered before its TranslatorRoutine delegate is assigned. A measurement
 * routine receives the target measurement id, the source PatLinkObject and the output list. It
 * usually creates one measurement through CreateMeasurementWithState, appends it to the list and
 * attaches result objects keyed by numeric result ids, filled from the positional entries of
 * linkObject.Functions. Problems are collected in a PatLinkProBrokenRules instance that is
 * returned to the caller instead of thrown. Most routines first check how many functions the
 * source record holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ion.Translator.PtLiPro.Model;
using Ion.Translator.PtLiPro.Utility.EnumExtensions;
using IxvoTro.BaseStructures.InstrumentsDefinitions;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.BrokenRules;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.RawData;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureCommon;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureInspections;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureMeasurements;


namespace Ion.Translator.PtLiPro.TranslationDictionaries
{
    public partial class MeasurementTranslationDictionary
    {
        #region Ppmco

        /// <summary>
        /// Builds every Delta_PAT translation in sequence, reusing the measurement variable for
        /// each new entry. Each entry is registered in IdTranslator before its routine is attached,
        /// so the registration order here is the order entries are added to that table.
        /// </summary>
        private static void DeltaPatTranslator()
        {
            // Insulation entry with measurement id 118, preset with parameter 161 set to the
            // literal "Riso"; the "-S" variant below shares the id but uses a different preset
            // value.
            var measurement = new MeasurementTranslation("Insulation", 118, InstrumentFamily.Delta_PAT)

            {
                PresetParameters =
                {
                    new ParameterWithValue(161, "Riso")
                }
            };

            IdTranslator.Add(measurement);

            // Needs exactly two functions: index 0 feeds result 139 and index 1 feeds result 10,
            // so the order of linkObject.Functions decides which value lands where.
            measurement.TranslatorRoutine =
                delegate( int ddMeasId, PatLinkObject linkObject, List<TrMeasurementStructureObject> measurements)
                {
                    // Starts empty and only gains entries on a count mismatch; it is returned in
                    // both branches so the caller always gets a collection.
                    var stateOfTranslation = new PatLinkProBrokenRules();

                    // The measurement is created only inside this branch, so a record with any
                    // other function count adds nothing to the output list.
                    if (linkObject.Functions.Count == 2)
                    {
                        var ddMeas = CreateMeasurementWithState(linkObject.FunctionId.ToString(), ddMeasId, linkObject.Functions);
                        measurements.Add(ddMeas);

                        var resultIr = new TrMeasurementResultStructureObject(139);
                        // Units are normalised before storing: "Ω" is replaced first, then a
                        // literal "??" is also turned into "Ohm". For example, "2.5 MΩ" becomes
                        // "2.5 MOhm". Neither replacement touches a value that holds no such text.
                        resultIr.AddValue(new TrDataValue(linkObject.Functions[0].Result.Replace("Ω", "Ohm").Replace("??", "Ohm"),
                            true));
                        ddMeas.AddResult(resultIr);

                        var resultUr = new TrMeasurementResultStructureObject(10);
                        resultUr.AddValue(new TrDataValue(linkObject.Functions[1].Result, true));
                        ddMeas.AddResult(resultUr);
                    }
                    else
                    {
                        // The message joins the source function name and the actual count, e.g. a
                        // record named X with three functions yields "X, Count:3".
                        stateOfTranslation.Add(new BrokenRule<PatLinkProImportState>(
                            PatLinkProImportState.FunctionObject,
                            string.Format("{0}, Count:{1}", linkObject.FunctionName, linkObject.Functions.Count)));
                    }

                    return stateOfTranslation;
                };


            // Same shape and same result ids (139 and 10) as Insulation; only the name and the
            // preset value "Riso-S" differ, so edits to one routine usually need mirroring in the
            // other.
            measurement = new MeasurementTranslation("Insulation-S", 118, InstrumentFamily.Delta_PAT)
            {
                PresetParameters =
                {
                    new ParameterWithValue(161, "Riso-S")
                }
            };

            IdTranslator.Add(measurement);

            measurement.TranslatorRoutine =
                delegate(int ddMeasId, PatLinkObject linkObject, List<TrMeasurementStructureObject> measurements)
                {
                    var stateOfTranslation = new PatLinkProBrokenRules();

                    if (linkObject.Functions.Count == 2)
                    {
                        var ddMeas = CreateMeasurementWithState(linkObject.FunctionId.ToString(), ddMeasId, linkObject.Functions);
                        measurements.Add(ddMeas);

                        var resultIr = new TrMeasurementResultStructureObject(139);
                        resultIr.AddValue(new TrDataValue(linkObject.Functions[0].Result.Replace("Ω", "Ohm").Replace("??", "Ohm"),
                                true));
                        ddMeas.AddResult(resultIr);

                        var resultUr = new TrMeasurementResultStructureObject(10);
                        resultUr.AddValue(new TrDataValue(linkObject.Functions[1].Result, true));
                        ddMeas.AddResult(resultUr);

                    }
                    else
                    {
                        stateOfTranslation.Add(new BrokenRule<PatLinkProImportState>(
                            PatLinkProImportState.FunctionObject,
                            string.Format("{0}, Count:{1}", linkObject.FunctionName, linkObject.Functions.Count)));
                    }


                    return stateOfTranslation;
                };


            // SubLeakage entry with measurement id 119 and preset parameter 162 set to "Isub".
            measurement = new MeasurementTranslation("SubLeakage", 119, InstrumentFamily.Delta_PAT)
            {
                PresetParameters =
                {
                    new ParameterWithValue(162, "Isub")
                }
            };

            IdTranslator.Add(measurement);
            measurement.TranslatorRoutine =
                 delegate( int ddMeasId, PatLinkObject linkObject, List<TrMeasurementStructureObject> measurements)
                 {
                     var stateOfTranslation = new PatLinkProBrokenRules();

                     // The measurement is created and added before the count check, so on a
                     // mismatch the output still gains a measurement with no results alongside the
                     // broken rule.
                     var ddMeas = CreateMeasurementWithState(linkObject.FunctionId.ToString(), ddMeasId, linkObject.Functions);
                     measurements.Add(ddMeas);

                     if (linkObject.Functions.Count == 1)
                     {
                         // A single function supplies result id 148.
                         var iSub = new TrMeasurementResultStructureObject(148);
                         iSub.AddValue(new TrDataValue(linkObject.Functions[0].Result, true));
                         ddMeas.AddResult(iSub);

                     }
                     else
                     {
                         stateOfTranslation.Add(
                             new BrokenRule<PatLinkProImportState>(PatLinkProImportState.FunctionObject,
                                 $"{linkObject.FunctionName}, Count:{linkObject.Functions.Count}"));
                     }

                     return stateOfTranslation;
                 };


            // Differs from SubLeakage only by its preset value and by writing result id 237
            // instead of 148; it too adds the measurement before checking the count.
            measurement = new MeasurementTranslation("SubLeakage-S", 119, InstrumentFamily.Delta_PAT)
            {
                PresetParameters =
                {
                    new ParameterWithValue(162, "Isub-S")
                }
            };

            IdTranslator.Add(measurement);
            measurement.TranslatorRoutine =
                 delegate( int ddMeasId, PatLinkObject linkObject, List<TrMeasurementStructureObject> measurements)
                 {
                     var stateOfTranslation = new PatLinkProBrokenRules();

                     var ddMeas = CreateMeasurementWithState(linkObject.FunctionId.ToString(), ddMeasId, linkObject.Functions);
                     measurements.Add(ddMeas);

                     if (linkObject.Functions.Count == 1)
                     {

                         var iSub = new TrMeasurementResultStructureObject(237);
                         iSub.AddValue(new TrDataValue(linkObject.Functions[0].Result, true));
                         ddMeas.AddResult(iSub);

                     }
                     else
                     {
                         stateOfTranslation.Add(
                             new BrokenRule<PatLinkProImportState>(PatLinkProImportState.FunctionObject,
                                 $"{linkObject.FunctionName}, Count:{linkObject.Functions.Count}"));
                     }

                     return stateOfTranslation;
                 };


            // EarthBond has no preset parameters and expects exactly one function.
            measurement = new MeasurementTranslation("EarthBond", 80, InstrumentFamily.Delta_PAT);

            IdTranslator.Add(measurement);
            measurement.TranslatorRoutine =
                 delegate(int ddMeasId, PatLinkObject linkObject, List<TrMeasurementStructureObject> measurements)
                 {
                     var stateOfTranslation = new PatLinkProBrokenRules();
                     if (linkObject.Functions.Count == 1)
                     {
                         var ddMeas = CreateMeasurementWithState(linkObject.FunctionId.ToString(), ddMeasId, linkObject.Functions);
                         measurements.Add(ddMeas);

                         var singlMeasuremenResult = new TrMeasurementResultStructureObject(135);
                         // Unlike the insulation routines, only "Ω" is rewritten to "Ohm" here; a
                         // literal "??" is passed through unchanged.
                         singlMeasuremenResult.AddValue(new TrDataValue(linkObject.Functions[0].Result
                                 .Replace("Ω","Ohm") , true));
                         ddMeas.AddResult(singlMeasuremenResult);
                     }
                     else
                     {
                         stateOfTranslation.Add(
                             new BrokenRule<PatLinkProImportState>(PatLinkProImportState.FunctionObject,
                                 $"{linkObject.FunctionName}, Count:{linkObject.Functions.Count}"));
                     }


                     return stateOfTranslation;
                 };



            // PolarityTest entry with measurement id 147 and preset parameter 155 set to "NORMAL".
            measurement = new MeasurementTranslation("PolarityTest", 147, InstrumentFamily.Delta_PAT)
            {
                PresetParameters =
                {
                    new ParameterWithValue(155, "NORMAL")
                }
            };

            IdTranslator.Add(measurement);
            measurement.TranslatorRoutine =
                 delegate(int ddMeasId, PatLinkObject linkObject, List<TrMeasurementStructureObject> measurements)
                 {
                     var stateOfTranslation = new PatLinkProBrokenRules();

                     // As with SubLeakage, the measurement is added before the count check, so a
                     // mismatch leaves an empty measurement in the output.
                     var ddMeas = CreateMeasurementWithState(linkObject.FunctionId.ToString(), ddMeasId, linkObject.Functions);
                     measurements.Add(ddMeas);

                     if (linkObject.Functions.Count == 1)
                     {

                         // The stored value comes from the function's status, not from its Result
                         // text.
                         var ddRes = new TrMeasurementResultStructureObject(151);
                         // Two independent checks map the status to "Fail" or "Pass". A status
                         // matching neither adds no value, yet the result object 151 is still
                         // attached to the measurement with no value in it.
                         if (linkObject.Functions[0].FunctionStatus == (int)PatLinkProFunctionStatus.Fail)
                         {
                             ddRes.AddValue(new TrDataValue("Fail", true));
                         }
                         if (linkObject.Functions[0].FunctionStatus == (int)PatLinkProFunctionStatus.Pass)
                         {
                             ddRes.AddValue(new TrDataValue("Pass", true));
                         }


                         ddMeas.AddResult(ddRes);
                     }
                     else
                     {
                         stateOfTranslation.Add(
                             new BrokenRule<PatLinkProImportState>(PatLinkProImportState.FunctionObject,
                                 $"{linkObject.FunctionName}, Count:{linkObject.Functions.Count}"));
                     }

                     return stateOfTranslation;
                 };



            // DifLeakage needs exactly two functions: index 0 feeds result 149 and index 1 feeds
            // result 79.
            measurement = new MeasurementTranslation("DifLeakage", 85, InstrumentFamily.Delta_PAT);

            IdTranslator.Add(measurement);
            measurement.TranslatorRoutine =
                 delegate(int ddMeasId, PatLinkObject linkObject, List<TrMeasurementStructureObject> measurements)
                    {
                        var stateOfTranslation = new PatLinkProBrokenRules();

                        if (linkObject.Functions.Count == 2)
                        {
                            var ddMeas = CreateMeasurementWithState(linkObject.FunctionId.ToString(), ddMeasId, linkObject.Functions);
                            measurements.Add(ddMeas);

                            var iDiff = new TrMeasurementResultStructureObject(149);
                            iDiff.AddValue(new TrDataValue(linkObject.Functions[0].Result, true));
                            ddMeas.AddResult(iDiff);


                            // Result id 79 is also written by TouchLeakage and by LoadPower from
                            // their Functions entries.
                            var iLoad = new TrMeasurementResultStructureObject(79);
                            iLoad.AddValue(new TrDataValue(linkObject.Functions[1].Result, true));
                            ddMeas.AddResult(iLoad);
                        }
                        else
                        {
                            stateOfTranslation.Add(
                                new BrokenRule<PatLinkProImportState>(PatLinkProImportState.FunctionObject,
                                    $"{linkObject.FunctionName}, Count:{linkObject.Functions.Count}"));
                        }

                        return stateOfTranslation;
                    };


            // TouchLeakage mirrors DifLeakage except that the first function goes to result 150
            // instead of 149.
            measurement = new MeasurementTranslation("TouchLeakage", 87, InstrumentFamily.Delta_PAT);

            IdTranslator.Add(measurement);
            measurement.TranslatorRoutine =
                 delegate(int ddMeasId, PatLinkObject linkObject, List<TrMeasurementStructureObject> measurements)
                    {
                        var stateOfTranslation = new PatLinkProBrokenRules();
                        if (linkObject.Functions.Count == 2)
                        {
                            var ddMeas = CreateMeasurementWithState(linkObject.FunctionId.ToString(), ddMeasId, linkObject.Functions);
                            measurements.Add(ddMeas);

                            var iDiff = new TrMeasurementResultStructureObject(150);
                            iDiff.AddValue(new TrDataValue(linkObject.Functions[0].Result, true));
                            ddMeas.AddResult(iDiff);

                            var iLoad = new TrMeasurementResultStructureObject(79);
                            iLoad.AddValue(new TrDataValue(linkObject.Functions[1].Result, true));
                            ddMeas.AddResult(iLoad);
                        }
                        else
                        {
                            stateOfTranslation.Add(
                                new BrokenRule<PatLinkProImportState>(PatLinkProImportState.FunctionObject,
                                    $"{linkObject.FunctionName}, Count:{linkObject.Functions.Count}"));
                        }

                        return stateOfTranslation;
                    };


            // RCD registers under id 159, but the routine picks the actual measurement id from the
            // RCD type and ignores the ddMeasId argument.
            measurement = new MeasurementTranslation("RCD", 159, InstrumentFamily.Delta_PAT);

            IdTranslator.Add(measurement);

            measurement.TranslatorRoutine =
                 delegate(int ddMeasId, PatLinkObject linkObject, List<TrMeasurementStructureObject> measurements)
                 {
                     var stateOfTranslation = new PatLinkProBrokenRules();

                     #region get info about mode

                     // FirstOrDefault yields null for an empty function list, which the next check
                     // turns into a broken rule instead of an exception.
                     var firstLink = linkObject.Functions.FirstOrDefault();

                     // The first function must carry exactly four parameters. The indexed and
                     // PossId lookups below depend on this; any other count returns early with
                     // nothing added.
                     if (firstLink == null || firstLink.ParameterList.Count != 4)
                     {
                         stateOfTranslation.Add(
                             new BrokenRule<PatLinkProImportState>(
                                 PatLinkProImportState.MeasurementObject,
                                 linkObject.FunctionName + " :: Hooked on :: firstParameter == null || firstParameter.ParameterList.Count != 5"));

                         return stateOfTranslation;
                     }

                     TrMeasurementStructureObject ddMeasurement = null;

                     // The RCD type is read positionally from the first parameter of the first
                     // function.
                     var rcdType = firstLink.ParameterList[0].Value;

                     // "PRCD" creates measurement 159 and "RCD" creates measurement 160; any other
                     // text returns a broken rule before anything is added to the output list.
                     switch (rcdType)
                     {
                         case "PRCD":
                             ddMeasurement = CreateMeasurementWithState(linkObject.FunctionId.ToString(), 159, linkObject.Functions);
                             break;
                         case "RCD":
                             ddMeasurement = CreateMeasurementWithState(linkObject.FunctionId.ToString(), 160, linkObject.Functions);
                             break;
                         default:
                             stateOfTranslation.Add(
                                 new BrokenRule<PatLinkProImportState>(PatLinkProImportState.MeasurementObject,
                                     linkObject.FunctionName + " :: Hooked on :: RCD type not parsed!"));

                             return stateOfTranslation;
                     }

                     measurements.Add(ddMeasurement);

                     // The first function's Result is always stored under result 28 once the type
                     // is known, before the per-function results are attempted.
                     var resultPasFail = new TrMeasurementResultStructureObject(28);
                     resultPasFail.AddValue(new TrDataValue(firstLink.Result, true));
                     ddMeasurement.AddResult(resultPasFail);

                     #endregion

                     #region add pulsing measurement result or for pat want +-

                     // A single function is read with PossId 5 for the first argument of
                     // SelectRcdResultId. When there are several functions, the loop below uses
                     // PossId 4 for the same argument. Single throws if no parameter or more than
                     // one parameter has the requested PossId.
                     if (linkObject.Functions.Count == 1)
                     {
                         var presParam = linkObject.Functions[0].ParameterList.Single(s => s.PossId == 5);
                         var priParam = linkObject.Functions[0].ParameterList.Single(s => s.PossId == 3);
                         // A return value of -1 is treated as "no matching result id" and ends the
                         // routine with a broken rule.
                         int resId = SelectRcdResultId(presParam.Value, priParam.Value);

                         if (resId == -1)
                         {
                             stateOfTranslation.Add(
                                 new BrokenRule<PatLinkProImportState>(
                                     PatLinkProImportState.MeasurementObject,
                                     linkObject.FunctionName + "::Hooked on::resId == -1!"));

                             // Returning here leaves the measurement, with its result 28, already
                             // in the output list.
                             return stateOfTranslation;
                         }


                         // With one function, its Result is stored twice: under 28 above and under
                         // the selected id here.
                         var result = new TrMeasurementResultStructureObject(resId);
                         result.AddValue(new TrDataValue(linkObject.Functions[0].Result, true));
                         ddMeasurement.AddResult(result);
                         return stateOfTranslation;
                     }

                     // With several functions, every one is mapped through SelectRcdResultId. Only
                     // the first function had its parameter count checked, so a missing PossId 4
                     // or 3 in a later function makes Single throw.
                     foreach (var function in linkObject.Functions)
                     {
                         var presParam = function.ParameterList.Single(s => s.PossId == 4);
                         var priParam = function.ParameterList.Single(s => s.PossId == 3);

                         int resId = SelectRcdResultId(presParam.Value, priParam.Value);

                         // The first unmapped function stops the loop; results already added for
                         // earlier functions stay on the measurement.
                         if (resId == -1)
                         {
                             stateOfTranslation.Add(
                                 new BrokenRule<PatLinkProImportState>(
                                     PatLinkProImportState.MeasurementObject,
                                     linkObject.FunctionName + "::Hooked on::resId == -1!"));

                             return stateOfTranslation;
                         }

                         var result = new TrMeasurementResultStructureObject(resId);

                         result.AddValue(new TrDataValue(function.Result, true));
                         ddMeasurement.AddResult(result);
                     }

                     #endregion

                     return stateOfTranslation;
                 };

            // LoadPower accepts one or two functions: index 0 always feeds result 79, and index 1
            // feeds result 159 only when present. Any other count, including zero, adds a broken
            // rule and no measurement.
            measurement = new MeasurementTranslation("LoadPower", 88, InstrumentFamily.Delta_PAT);

            IdTranslator.Add(measurement);
            measurement.TranslatorRoutine =
                 delegate(int ddMeasId, PatLinkObject linkObject, List<TrMeasurementStructureObject> measurements)
                    {
                        var stateOfTranslation = new PatLinkProBrokenRules();
                        if (linkObject.Functions.Count == 1 || linkObject.Functions.Count == 2)
                        {
                            var ddMeas = CreateMeasurementWithState(linkObject.FunctionId.ToString(), ddMeasId, linkObject.Functions);
                            measurements.Add(ddMeas);

                            var iDiff = new TrMeasurementResultStructureObject(79);
                            iDiff.AddValue(new TrDataValue(linkObject.Functions[0].Result, true));
                            ddMeas.AddResult(iDiff);

                            if (linkObject.Functions.Count == 2)
                            {
                                var powerFator = new TrMeasurementResultStructureObject(159);
                                powerFator.AddValue(new TrDataValue(linkObject.Functions[1].Result, true));
                                ddMeas.AddResult(powerFator);

                            }
                        }
                        else
                        {
                            stateOfTranslation.Add(
                                new BrokenRule
                                    <PatLinkProImportState>(PatLinkProImportState.FunctionObject,
                                        $"{linkObject.FunctionName}, Count:{linkObject.Functions.Count}"));
                        }

                        return stateOfTranslation;
                    };


            // Inspection entries use a different delegate shape: they fill the supplied inspection
            // object instead of appending to a list.
            var inspectionTranslation = new InspectionTranslation("VisualInspection", 218, InstrumentFamily.Delta_PAT);

            IdTranslator.Add(inspectionTranslation);
            inspectionTranslation.TranslatorRoutine =
                 delegate(PatLinkObject linkObject, TrInspectionStructureObject inspection)
                    {
                        // Nothing in this routine adds broken rules, so the returned collection is
                        // always empty.
                        var stateOfTranslation = new PatLinkProBrokenRules();

                        // Comment and test date are copied straight from the source record, each
                        // wrapped in its own custom-value object.
                        inspection.Comment = new TrInspectionCustomValue<string>(linkObject.Comment);
                        inspection.TestDateTime = new TrInspectionCustomValue<DateTime>(linkObject.TestDate);
                        // The status is passed on as the text form of ApplianceStatus and
                        // interpreted by SetStautsToInspection.
                        SetStautsToInspection(linkObject.ApplianceStatus.ToString(), inspection);

                        return stateOfTranslation;
                    };


            // FunctionalTest uses a body identical to VisualInspection; only its name and id 219
            // differ.
            inspectionTranslation = new InspectionTranslation("FunctionalTest", 219, InstrumentFamily.Delta_PAT);

            IdTranslator.Add(inspectionTranslation);
            inspectionTranslation.TranslatorRoutine =
                 delegate(PatLinkObject linkObject, TrInspectionStructureObject inspection)
                    {
                        var stateOfTranslation = new PatLinkProBrokenRules();

                        inspection.Comment = new TrInspectionCustomValue<string>(linkObject.Comment);
                        inspection.TestDateTime = new TrInspectionCustomValue<DateTime>(linkObject.TestDate);
                        SetStautsToInspection(linkObject.ApplianceStatus.ToString(), inspection);

                        return stateOfTranslation;
                    };


            // CurrentTest expects exactly one function and picks the result id from that
            // function's type parameter.
            measurement = new MeasurementTranslation("CurrentTest", 150, InstrumentFamily.Delta_PAT);

            IdTranslator.Add(measurement);
            measurement.TranslatorRoutine =
                 delegate(int ddMeasId, PatLinkObject linkObject, List<TrMeasurementStructureObject> measurements)
                    {
                        var stateOfTranslation = new PatLinkProBrokenRules();
                        if (linkObject.Functions.Count == 1)
                        {
                            int resultId;
                            // SingleOrDefault returns null when no parameter has PossId 2, which
                            // falls back to 149; it throws if two or more parameters have that
                            // PossId.
                            var typeParam = linkObject.Functions[0].ParameterList.SingleOrDefault(s => s.PossId == 2);

                            if (typeParam == null)
                            {
                                resultId = 149;
                            }
                            else
                            {
                                switch (typeParam.Value)
                                {
                                    case "Idiff":
                                        resultId = 149;
                                        break;
                                    case "Iload":
                                        resultId = 153;
                                        break;
                                    // Both spellings, lowercase "lpe" and "Ipe", map to result
                                    // 154.
                                    case "lpe":
                                    case "Ipe":
                                        resultId = 154;
                                        break;
                                    default:
                                        // An unknown type returns before the measurement is
                                        // created, so nothing is added to the output. The message
                                        // embeds the parameter object itself through its string
                                        // form.
                                        stateOfTranslation.Add(
                                            new BrokenRule<PatLinkProImportState>(PatLinkProImportState.MeasurementObject,
                                                $"{linkObject.FunctionName} :: Hooked on :: Type:{typeParam} unknown!"));

                                        return stateOfTranslation;
                                }
                            }

                            // The measurement is created only after the result id is known, which
                            // keeps unknown types out of the output.
                            var ddMeas = CreateMeasurementWithState(linkObject.FunctionId.ToString(), ddMeasId, linkObject.Functions);
                            measurements.Add(ddMeas);

                            var current = new TrMeasurementResultStructureObject(resultId);
                            current.AddValue(new TrDataValue(linkObject.Functions[0].Result, true));
                            ddMeas.AddResult(current);
                        }
                        else
                        {
                            stateOfTranslation.Add(
                                new BrokenRule<PatLinkProImportState>(PatLinkProImportState.FunctionObject,
                                    $"{linkObject.FunctionName}, Count:{linkObject.Functions.Count}"));
                        }

                        return stateOfTranslation;
                    };


            // Voltagetest does no count check. A record with no functions still yields a
            // measurement with no results, and the routine never adds a broken rule.
            measurement = new MeasurementTranslation("Voltagetest", 200, InstrumentFamily.Delta_PAT);

            IdTranslator.Add(measurement);
            measurement.TranslatorRoutine =
                 delegate(int ddMeasId, PatLinkObject linkObject, List<TrMeasurementStructureObject> measurements)
                    {
                        var stateOfTranslation = new PatLinkProBrokenRules();

                        var ddMeas = CreateMeasurementWithState(linkObject.FunctionId.ToString(), ddMeasId, linkObject.Functions);
                        measurements.Add(ddMeas);

                        foreach (var function in linkObject.Functions)
                        {
                            int resultId;

                            // Each function is mapped by its Quantity text: "Uln" to 1, "Ulpe" to
                            // 2, "Unpe" to 3 and "Freq" to 4. For example, quantities "Uln",
                            // "Freq" and "X" produce results 1 and 4, and "X" is dropped.
                            switch (function.Quantity)
                            {
                                case "Uln":
                                    resultId = 1;
                                    break;
                                case "Ulpe":
                                    resultId = 2;
                                    break;
                                case "Unpe":
                                    resultId = 3;
                                    break;
                                case "Freq":
                                    resultId = 4;
                                    break;
                                default:
                                    // Inside the switch, continue moves to the next function in
                                    // the foreach loop, so unrecognised quantities are skipped
                                    // without a broken rule.
                                    continue;
                            }

                            var voltage = new TrMeasurementResultStructureObject(resultId);
                            voltage.AddValue(new TrDataValue(function.Result, true));
                            ddMeas.AddResult(voltage);
                        }

                        return stateOfTranslation;
                    };


            // Socket reads only the first function and stores a text state under result 385.
            measurement = new MeasurementTranslation("Socket", 184, InstrumentFamily.Delta_PAT);

            IdTranslator.Add(measurement);
            measurement.TranslatorRoutine =
                 delegate(int ddMeasId, PatLinkObject linkObject, List<TrMeasurementStructureObject> measurements)
                    {
                        var stateOfTranslation = new PatLinkProBrokenRules();

                        var ddMeas = CreateMeasurementWithState(linkObject.FunctionId.ToString(), ddMeasId, linkObject.Functions);
                        measurements.Add(ddMeas);

                        // The List indexer throws for an empty function list; no count check
                        // guards it, and the measurement has already been added by then.
                        var firstLink = linkObject.Functions[0];
                        var socketState = "";

                        // The match is exact and case-sensitive: "PE Fault" is stored as "PE
                        // fault" and "OK" is kept as is.
                        switch (firstLink.Result)
                        {
                            case "PE Fault":
                                socketState = "PE fault";
                                break;
                            case "OK":
                                socketState = "OK";
                                break;
                            default:
                                // This rule is built through CreateBrokenRule with the name
                                // "Socket" and the measurement id, unlike the other routines'
                                // direct constructors.
                                stateOfTranslation.Add(
                                    BrokenRule<PatLinkProImportState>.CreateBrokenRule("Socket", ddMeasId,
                                        "firstLink.Result not defined in switch"));
                                // After an unmatched Result the switch falls through to the code
                                // below, so result 385 is still added, holding the initial value
                                // of socketState.
                                break;
                        }

                        var socketResult = new TrMeasurementResultStructureObject(385);
                        socketResult.AddValue(new TrDataValue(socketState, true));
                        ddMeas.AddResult(socketResult);

                        return stateOfTranslation;
                    };


            #endregion

        }
    }
}
