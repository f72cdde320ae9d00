/*
 * Registers the SigmaPAT translation entries. Each MeasurementTranslation or InspectionTranslation
 * is added to IdTranslator and given a routine that turns one imported link object into result
 * objects. Measurement routines receive the target measurement id, the link object and an output
 * list. They create measurements with CreateMeasurementWithState, append them to that list and
 * attach one result per value. Problems are reported as broken rules in the returned
 * PatLinkProBrokenRules instead of thrown. Most routines take one of two shapes: a single-function
 * check that creates one measurement even on failure, or a per-function split for one function or
 * a continuous series.
 */
using System;
using Ion.Translator.PtLiPro.Model;
using Ion.Translator.PtLiPro.TestTypes;
using IxvoTro.BaseStructures.InstrumentsDefinitions;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.BrokenRules;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.RawData;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureCommon;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureInspections;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureMeasurements;
using System.Collections.Generic;
using System.Linq;

namespace Ion.Translator.PtLiPro.TranslationDictionaries
{
    public partial class MeasurementTranslationDictionary
    {
#pragma warning disable 618
        private static void SigmaPatTranslator()
        {
            // Insulation entry: the preset pairs the Riso parameter with the text "Riso". The same
            // measurement id is shared with the Insulation-S and InsulationProbe entries below,
            // which differ in preset text, result id or routine shape.
            var transInsulationSigmaPat = new MeasurementTranslation("Insulation", (int)SigmaPatMeasurementSteute.Measurement_Insulation, InstrumentFamily.SigmaPAT);
            transInsulationSigmaPat.PresetParameters.Add(new ParameterWithValue((int)SigmaPatParameterState.Parameter_Riso, "Riso"));
            IdTranslator.Add(transInsulationSigmaPat);
            transInsulationSigmaPat.TranslatorRoutine += (ddMeasId, linkObject, measurements) =>
            {
                // Starts empty and stays empty when every function was translated.
                var foultResult = new PatLinkProBrokenRules();
                // Accepts either exactly one function or a series in which at least one function's
                // last parameter equals "continuous"; with one function Any is never evaluated.
                // Each function must have at least one parameter for Last() to succeed. An empty
                // Functions list fails both tests and ends in the Foult rule with Count:0.
                if (linkObject.Functions.Count == 1
                    || linkObject.Functions.Any(s => s.ParameterList.Last().Value == "continuous"))
                {
                    // Suffix counter for the per-function ids: with FunctionId 7 and three
                    // continuous readings the measurements become "7-0", "7-1" and "7-2"; a single
                    // reading still gets "7-0".
                    var fctNo = 0;
                    foreach (var measFunction in linkObject.Functions)
                    {
                        // Each reading gets its own measurement built from a one-element list, so
                        // CreateMeasurementWithState sees only that function.
                        TrMeasurementStructureObject dMea = CreateMeasurementWithState(linkObject.FunctionId + "-" + fctNo++, ddMeasId, new List<PatLinkSingleFunction>() { measFunction });
                        measurements.Add(dMea);

                        TrMeasurementResultStructureObject dRes = new TrMeasurementResultStructureObject((int)SigmaPatMeasurementResultState.MeasurementResult_Riso);
                        // Replaces every Ω with the text Ohm, e.g. "25.3 MΩ" becomes "25.3 MOhm";
                        // a value without Ω passes through unchanged.
                        dRes.AddValue(new TrDataValue(measFunction.Result.Replace("Ω", "Ohm") ));
                        dMea.AddResult(dRes);
                    }
                }
                else
                {
                    // Reached for several functions with no continuous marker. No measurement is
                    // created, and the message carries name and count, e.g. a link object named
                    // "Insulation" with 3 functions gives "Insulation, Count:3".
                    foultResult.Add(new BrokenRule<PatLinkProImportState>(PatLinkProImportState.Foult, string.Format("{0}, Count:{1}", linkObject.FunctionName, linkObject.Functions.Count)));
                }
                // In this shape either measurements were added or a Foult rule was, never both.
                return foultResult;
            };

            // Insulation-S uses the single-function shape: one measurement keyed by the bare
            // FunctionId, with the Riso_S result id.
            transInsulationSigmaPat = new MeasurementTranslation("Insulation-S", (int)SigmaPatMeasurementSteute.Measurement_Insulation, InstrumentFamily.SigmaPAT);
            transInsulationSigmaPat.PresetParameters.Add(new ParameterWithValue((int)SigmaPatParameterState.Parameter_Riso, "Riso-S"));
            IdTranslator.Add(transInsulationSigmaPat);
            transInsulationSigmaPat.TranslatorRoutine += (ddMeasId, linkObject, measurements) =>
            {
                var foultResult = new PatLinkProBrokenRules();

                // The measurement is created and added before the count is checked, so with zero
                // or several functions it still ends up in the list, built from all functions but
                // carrying no result.
                TrMeasurementStructureObject dMea = CreateMeasurementWithState(linkObject.FunctionId.ToString(), ddMeasId, linkObject.Functions);
                measurements.Add(dMea);

                // Only one function is accepted here; there is no continuous exception as in the
                // Insulation entry.
                if (linkObject.Functions.Count == 1)
                {
                    TrMeasurementResultStructureObject dRes = new TrMeasurementResultStructureObject((int)SigmaPatMeasurementResultState.MeasurementResult_Riso_S);
                    // Functions[0] is the only entry at this point, so the index is always valid.
                    dRes.AddValue(new TrDataValue(linkObject.Functions[0].Result.Replace("Ω", "Ohm") ));
                    dMea.AddResult(dRes);
                }
                else
                {
                    // The rule records the failure; the result-less measurement already added
                    // stays in the output list.
                    foultResult.Add(new BrokenRule<PatLinkProImportState>(PatLinkProImportState.Foult, string.Format("{0}, Count:{1}", linkObject.FunctionName, linkObject.Functions.Count)));
                }

                return foultResult;
            };

            // Same flow as Insulation, but with the Riso-S preset and the Riso_S result id;
            // AddFunctionName registers one more function name for this entry.
            transInsulationSigmaPat = new MeasurementTranslation("InsulationProbe", (int)SigmaPatMeasurementSteute.Measurement_Insulation, InstrumentFamily.SigmaPAT);
            transInsulationSigmaPat.AddFunctionName("InsulationSonde");
            transInsulationSigmaPat.PresetParameters.Add(new ParameterWithValue((int)SigmaPatParameterState.Parameter_Riso, "Riso-S"));
            IdTranslator.Add(transInsulationSigmaPat);
            transInsulationSigmaPat.TranslatorRoutine += (ddMeasId, linkObject, measurements) =>
            {
                var foultResult = new PatLinkProBrokenRules();
                // Same acceptance test as the Insulation entry: one function or a continuous
                // series.
                if (linkObject.Functions.Count == 1
                    || linkObject.Functions.Any(s => s.ParameterList.Last().Value == "continuous"))
                {
                    var fctNo = 0;
                    foreach (var measFunction in linkObject.Functions)
                    {
                        TrMeasurementStructureObject dMea = CreateMeasurementWithState(linkObject.FunctionId + "-" + fctNo++, ddMeasId, new List<PatLinkSingleFunction>() { measFunction });
                        measurements.Add(dMea);

                        // Riso_S result id, unlike the plain Riso id used by the Insulation entry.
                        TrMeasurementResultStructureObject dRes = new TrMeasurementResultStructureObject((int)SigmaPatMeasurementResultState.MeasurementResult_Riso_S);
                        dRes.AddValue(new TrDataValue(measFunction.Result.Replace("Ω", "Ohm") ));
                        dMea.AddResult(dRes);
                    }
                }
                else
                {
                    foultResult.Add(new BrokenRule<PatLinkProImportState>(PatLinkProImportState.Foult, string.Format("{0}, Count:{1}", linkObject.FunctionName, linkObject.Functions.Count)));
                }
                return foultResult;
            };

            // Leakage entry: no preset parameter, per-function split with the Leakage result id.
            transInsulationSigmaPat = new MeasurementTranslation("Leakage", (int)SigmaPatMeasurementSteute.Measurement_Leakage, InstrumentFamily.SigmaPAT);
            IdTranslator.Add(transInsulationSigmaPat);
            transInsulationSigmaPat.TranslatorRoutine += (ddMeasId, linkObject, measurements) =>
            {
                var foultResult = new PatLinkProBrokenRules();
                // One function or a continuous series passes; anything else yields a Foult rule
                // and no measurements.
                if (linkObject.Functions.Count == 1
                    || linkObject.Functions.Any(s => s.ParameterList.Last().Value == "continuous"))
                {
                    var fctNo = 0;
                    foreach (var measFunction in linkObject.Functions)
                    {
                        TrMeasurementStructureObject dMea = CreateMeasurementWithState(linkObject.FunctionId + "-" + fctNo++, ddMeasId, new List<PatLinkSingleFunction>() { measFunction });
                        measurements.Add(dMea);

                        TrMeasurementResultStructureObject dRes = new TrMeasurementResultStructureObject((int)SigmaPatMeasurementResultState.MeasurementResult_Leakage);
                        // Leakage values are passed on as read, without unit rewriting.
                        dRes.AddValue(new TrDataValue(measFunction.Result));
                        dMea.AddResult(dRes);
                    }
                }
                else
                {
                    foultResult.Add(new BrokenRule<PatLinkProImportState>(PatLinkProImportState.Foult, string.Format("{0}, Count:{1}", linkObject.FunctionName, linkObject.Functions.Count)));
                }
                return foultResult;
            };

            // SubLeakage, SubLeakage-S and SubLeakageProbe share the LeakageII_Subst measurement
            // id and the Ileak preset parameter; they differ in preset text (Isub or Isub-S) and
            // result id.
            transInsulationSigmaPat = new MeasurementTranslation("SubLeakage", (int)SigmaPatMeasurementSteute.Measurement_LeakageII_Subst, InstrumentFamily.SigmaPAT);
            transInsulationSigmaPat.PresetParameters.Add(new ParameterWithValue((int)SigmaPatParameterState.Parameter_Ileak, "Isub"));
            IdTranslator.Add(transInsulationSigmaPat);
            transInsulationSigmaPat.TranslatorRoutine += (ddMeasId, linkObject, measurements) =>
            {
                var foultResult = new PatLinkProBrokenRules();

                // One measurement per link object, added even when the count check below fails.
                TrMeasurementStructureObject dMea = CreateMeasurementWithState(linkObject.FunctionId.ToString(), ddMeasId, linkObject.Functions);
                measurements.Add(dMea);

                if (linkObject.Functions.Count == 1)
                {
                    TrMeasurementResultStructureObject dRes = new TrMeasurementResultStructureObject((int)SigmaPatMeasurementResultState.MeasurementResult_Leakage_II_Subst);
                    // Value copied verbatim; no unit replacement is done here.
                    dRes.AddValue(new TrDataValue(linkObject.Functions[0].Result));
                    dMea.AddResult(dRes);
                }
                else
                {
                    foultResult.Add(new BrokenRule<PatLinkProImportState>(PatLinkProImportState.Foult, string.Format("{0}, Count:{1}", linkObject.FunctionName, linkObject.Functions.Count)));
                }

                return foultResult;
            };

            // Same as SubLeakage but with the Isub-S preset and the Leakage_II_Subst_S result id.
            transInsulationSigmaPat = new MeasurementTranslation("SubLeakage-S", (int)SigmaPatMeasurementSteute.Measurement_LeakageII_Subst, InstrumentFamily.SigmaPAT);
            transInsulationSigmaPat.PresetParameters.Add(new ParameterWithValue((int)SigmaPatParameterState.Parameter_Ileak, "Isub-S"));
            IdTranslator.Add(transInsulationSigmaPat);
            transInsulationSigmaPat.TranslatorRoutine += (ddMeasId, linkObject, measurements) =>
            {
                var foultResult = new PatLinkProBrokenRules();

                TrMeasurementStructureObject dMea = CreateMeasurementWithState(linkObject.FunctionId.ToString(), ddMeasId, linkObject.Functions);
                measurements.Add(dMea);

                if (linkObject.Functions.Count == 1)
                {
                    // The _S result id keeps this value apart from the SubLeakage one.
                    TrMeasurementResultStructureObject dRes = new TrMeasurementResultStructureObject((int)SigmaPatMeasurementResultState.MeasurementResult_Leakage_II_Subst_S);
                    dRes.AddValue(new TrDataValue(linkObject.Functions[0].Result) );
                    dMea.AddResult(dRes);
                }
                else
                {
                    foultResult.Add(new BrokenRule<PatLinkProImportState>(PatLinkProImportState.Foult, string.Format("{0}, Count:{1}", linkObject.FunctionName, linkObject.Functions.Count)));
                }

                return foultResult;
            };

            // Routine identical to SubLeakage-S, with one extra function name registered.
            transInsulationSigmaPat = new MeasurementTranslation("SubLeakageProbe", (int)SigmaPatMeasurementSteute.Measurement_LeakageII_Subst, InstrumentFamily.SigmaPAT);
            transInsulationSigmaPat.AddFunctionName("SubLeakageSonde");
            transInsulationSigmaPat.PresetParameters.Add(new ParameterWithValue((int)SigmaPatParameterState.Parameter_Ileak, "Isub-S"));
            IdTranslator.Add(transInsulationSigmaPat);
            transInsulationSigmaPat.TranslatorRoutine += (ddMeasId, linkObject, measurements) =>
            {
                var foultResult = new PatLinkProBrokenRules();

                TrMeasurementStructureObject dMea = CreateMeasurementWithState(linkObject.FunctionId.ToString(), ddMeasId, linkObject.Functions);
                measurements.Add(dMea);

                if (linkObject.Functions.Count == 1)
                {
                    TrMeasurementResultStructureObject dRes = new TrMeasurementResultStructureObject((int)SigmaPatMeasurementResultState.MeasurementResult_Leakage_II_Subst_S);
                    dRes.AddValue(new TrDataValue(linkObject.Functions[0].Result) );
                    dMea.AddResult(dRes);
                }
                else
                {
                    foultResult.Add(new BrokenRule<PatLinkProImportState>(PatLinkProImportState.Foult, string.Format("{0}, Count:{1}", linkObject.FunctionName, linkObject.Functions.Count)));
                }

                return foultResult;
            };
            
            // ClampCurrent uses the per-function split, so a continuous clamp series yields one
            // measurement per reading.
            transInsulationSigmaPat = new MeasurementTranslation("ClampCurrent", (int)SigmaPatMeasurementSteute.Measurement_ClampCurrent, InstrumentFamily.SigmaPAT);
            IdTranslator.Add(transInsulationSigmaPat);
            transInsulationSigmaPat.TranslatorRoutine += (ddMeasId, linkObject, measurements) =>
            {
                var foultResult = new PatLinkProBrokenRules();
                if (linkObject.Functions.Count == 1
                    || linkObject.Functions.Any(s => s.ParameterList.Last().Value == "continuous"))
                {
                    var fctNo = 0;
                    foreach (var measFunction in linkObject.Functions)
                    {
                        TrMeasurementStructureObject dMea = CreateMeasurementWithState(linkObject.FunctionId + "-" + fctNo++, ddMeasId, new List<PatLinkSingleFunction>() { measFunction });
                        measurements.Add(dMea);

                        TrMeasurementResultStructureObject dRes = new TrMeasurementResultStructureObject((int)SigmaPatMeasurementResultState.MeasurementResult_Clampcurrent);
                        // Clamp current values are stored as read.
                        dRes.AddValue(new TrDataValue(measFunction.Result) );
                        dMea.AddResult(dRes);
                    }
                }
                else
                {
                    foultResult.Add(new BrokenRule<PatLinkProImportState>(PatLinkProImportState.Foult, string.Format("{0}, Count:{1}", linkObject.FunctionName, linkObject.Functions.Count)));
                }
                return foultResult;
            };
            
            // RPE entry: single-function shape with a unit rule that also covers values arriving
            // without a unit.
            transInsulationSigmaPat = new MeasurementTranslation("RPE", (int)SigmaPatMeasurementSteute.Measurement_RPE, InstrumentFamily.SigmaPAT);
            IdTranslator.Add(transInsulationSigmaPat);
            transInsulationSigmaPat.TranslatorRoutine += (ddMeasId, linkObject, measurements) =>
            {
                var foultResult = new PatLinkProBrokenRules();

                TrMeasurementStructureObject dMea = CreateMeasurementWithState(linkObject.FunctionId.ToString(), ddMeasId, linkObject.Functions);
                measurements.Add(dMea);

                if (linkObject.Functions.Count == 1)
                {
                    TrMeasurementResultStructureObject dRes = new TrMeasurementResultStructureObject((int)SigmaPatMeasurementResultState.MeasurementResult_RPE);
                    var value = linkObject.Functions[0].Result;
                    // A trailing Ω is replaced by Ohm ("0.15 Ω" becomes "0.15 Ohm"); otherwise "
                    // Ohm" is appended ("0.15" becomes "0.15 Ohm"). A value with Ω anywhere but
                    // the end gets " Ohm" appended and keeps its Ω.
                    if (value.EndsWith("Ω")) value = value.Replace("Ω", "Ohm");
                    else value += " Ohm";
                    dRes.AddValue(new TrDataValue(value) );
                    dMea.AddResult(dRes);
                }
                else
                {
                    foultResult.Add(new BrokenRule<PatLinkProImportState>(PatLinkProImportState.Foult, string.Format("{0}, Count:{1}", linkObject.FunctionName, linkObject.Functions.Count)));
                }

                return foultResult;
            };
            
            // The RISOLNPE, RISOWPE and RISOLNW entries share the Riso measurement id and
            // identical routines; they differ only in the ContactStressConfig preset text (LN-PE,
            // W-PE, LN-W).
            transInsulationSigmaPat = new MeasurementTranslation("RISOLNPE", (int)SigmaPatMeasurementSteute.Measurement_Riso, InstrumentFamily.SigmaPAT);
            transInsulationSigmaPat.PresetParameters.Add(new ParameterWithValue((int)SigmaPatParameterState.Parameter_ContactStressConfig, "LN-PE"));
            IdTranslator.Add(transInsulationSigmaPat);
            transInsulationSigmaPat.TranslatorRoutine += (ddMeasId, linkObject, measurements) =>
            {
                var foultResult = new PatLinkProBrokenRules();
                // Measurement added before the count check, as in the other single-function
                // entries.
                TrMeasurementStructureObject dMea = CreateMeasurementWithState(linkObject.FunctionId.ToString(), ddMeasId, linkObject.Functions);
                measurements.Add(dMea);

                if (linkObject.Functions.Count == 1)
                {
                    TrMeasurementResultStructureObject dRes = new TrMeasurementResultStructureObject((int)SigmaPatMeasurementResultState.MeasurementResult_Riso);
                    // Ω is rewritten to Ohm in the one accepted result.
                    dRes.AddValue(new TrDataValue(linkObject.Functions[0].Result.Replace("Ω", "Ohm") ));
                    dMea.AddResult(dRes);
                }
                else
                {
                    foultResult.Add(new BrokenRule<PatLinkProImportState>(PatLinkProImportState.Foult, string.Format("{0}, Count:{1}", linkObject.FunctionName, linkObject.Functions.Count)));
                }

                return foultResult;
            };

            // W-PE variant; routine identical to RISOLNPE.
            transInsulationSigmaPat = new MeasurementTranslation("RISOWPE", (int)SigmaPatMeasurementSteute.Measurement_Riso, InstrumentFamily.SigmaPAT);
            transInsulationSigmaPat.PresetParameters.Add(new ParameterWithValue((int)SigmaPatParameterState.Parameter_ContactStressConfig, "W-PE"));
            IdTranslator.Add(transInsulationSigmaPat);
            transInsulationSigmaPat.TranslatorRoutine += (ddMeasId, linkObject, measurements) =>
            {
                var foultResult = new PatLinkProBrokenRules();
                TrMeasurementStructureObject dMea = CreateMeasurementWithState(linkObject.FunctionId.ToString(), ddMeasId, linkObject.Functions);
                measurements.Add(dMea);

                if (linkObject.Functions.Count == 1)
                {
                    TrMeasurementResultStructureObject dRes = new TrMeasurementResultStructureObject((int)SigmaPatMeasurementResultState.MeasurementResult_Riso);
                    dRes.AddValue(new TrDataValue(linkObject.Functions[0].Result.Replace("Ω", "Ohm") ));
                    dMea.AddResult(dRes);
                }
                else
                {
                    foultResult.Add(new BrokenRule<PatLinkProImportState>(PatLinkProImportState.Foult, string.Format("{0}, Count:{1}", linkObject.FunctionName, linkObject.Functions.Count)));
                }

                return foultResult;
            };

            // LN-W variant; routine identical to RISOLNPE.
            transInsulationSigmaPat = new MeasurementTranslation("RISOLNW", (int)SigmaPatMeasurementSteute.Measurement_Riso, InstrumentFamily.SigmaPAT);
            transInsulationSigmaPat.PresetParameters.Add(new ParameterWithValue((int)SigmaPatParameterState.Parameter_ContactStressConfig, "LN-W"));
            IdTranslator.Add(transInsulationSigmaPat);
            transInsulationSigmaPat.TranslatorRoutine += (ddMeasId, linkObject, measurements) =>
            {
                var foultResult = new PatLinkProBrokenRules();
                TrMeasurementStructureObject dMea = CreateMeasurementWithState(linkObject.FunctionId.ToString(), ddMeasId, linkObject.Functions);
                measurements.Add(dMea);

                if (linkObject.Functions.Count == 1)
                {
                    TrMeasurementResultStructureObject dRes = new TrMeasurementResultStructureObject((int)SigmaPatMeasurementResultState.MeasurementResult_Riso);
                    dRes.AddValue(new TrDataValue(linkObject.Functions[0].Result.Replace("Ω", "Ohm") ));
                    dMea.AddResult(dRes);
                }
                else
                {
                    foultResult.Add(new BrokenRule<PatLinkProImportState>(PatLinkProImportState.Foult, string.Format("{0}, Count:{1}", linkObject.FunctionName, linkObject.Functions.Count)));
                }

                return foultResult;
            };

            // RISOLNP shares the Riso ids but uses the per-function split, so a continuous series
            // becomes numbered measurements instead of a Foult rule.
            transInsulationSigmaPat = new MeasurementTranslation("RISOLNP", (int)SigmaPatMeasurementSteute.Measurement_Riso, InstrumentFamily.SigmaPAT);
            transInsulationSigmaPat.PresetParameters.Add(new ParameterWithValue((int)SigmaPatParameterState.Parameter_ContactStressConfig, "LN (Class II) - P"));
            IdTranslator.Add(transInsulationSigmaPat);
            transInsulationSigmaPat.TranslatorRoutine += (ddMeasId, linkObject, measurements) =>
            {
                var foultResult = new PatLinkProBrokenRules();
                if (linkObject.Functions.Count == 1
                    || linkObject.Functions.Any(s => s.ParameterList.Last().Value == "continuous"))
                {
                    var fctNo = 0;
                    foreach (var measFunction in linkObject.Functions)
                    {
                        TrMeasurementStructureObject dMea = CreateMeasurementWithState(linkObject.FunctionId + "-" + fctNo++, ddMeasId, new List<PatLinkSingleFunction>() { measFunction });
                        measurements.Add(dMea);

                        TrMeasurementResultStructureObject dRes = new TrMeasurementResultStructureObject((int)SigmaPatMeasurementResultState.MeasurementResult_Riso);
                        dRes.AddValue(new TrDataValue(measFunction.Result.Replace("Ω", "Ohm") ));
                        dMea.AddResult(dRes);
                    }
                }
                else
                {
                    foultResult.Add(new BrokenRule<PatLinkProImportState>(PatLinkProImportState.Foult, string.Format("{0}, Count:{1}", linkObject.FunctionName, linkObject.Functions.Count)));
                }
                return foultResult;
            };
            
            // EarthBond maps to the RPE measurement id but, unlike the RPE entry, splits
            // continuous series and only replaces Ω, without appending a unit to bare numbers.
            transInsulationSigmaPat = new MeasurementTranslation("EarthBond", (int)SigmaPatMeasurementSteute.Measurement_RPE, InstrumentFamily.SigmaPAT);
            IdTranslator.Add(transInsulationSigmaPat);
            transInsulationSigmaPat.TranslatorRoutine += (ddMeasId, linkObject, measurements) =>
            {
                var foultResult = new PatLinkProBrokenRules();
                if (linkObject.Functions.Count == 1
                    || linkObject.Functions.Any(s => s.ParameterList.Last().Value == "continuous"))
                {
                    var fctNo = 0;
                    foreach (var measFunction in linkObject.Functions)
                    {
                        TrMeasurementStructureObject dMea = CreateMeasurementWithState(linkObject.FunctionId + "-" + fctNo++, ddMeasId, new List<PatLinkSingleFunction>() { measFunction });
                        measurements.Add(dMea);

                        TrMeasurementResultStructureObject dRes = new TrMeasurementResultStructureObject((int)SigmaPatMeasurementResultState.MeasurementResult_RPE);
                        // A value without Ω is stored without a unit here.
                        dRes.AddValue(new TrDataValue(measFunction.Result.Replace("Ω", "Ohm") ));
                        dMea.AddResult(dRes);
                    }
                }
                else
                {
                    foultResult.Add(new BrokenRule<PatLinkProImportState>(PatLinkProImportState.Foult, string.Format("{0}, Count:{1}", linkObject.FunctionName, linkObject.Functions.Count)));
                }
                return foultResult;
            };
            
            // Power: single-function shape, PowerValue result id, value copied as read.
            transInsulationSigmaPat = new MeasurementTranslation("Power", (int)SigmaPatMeasurementSteute.Measurement_PowerP, InstrumentFamily.SigmaPAT);
            IdTranslator.Add(transInsulationSigmaPat);
            transInsulationSigmaPat.TranslatorRoutine += (ddMeasId, linkObject, measurements) =>
            {
                var foultResult = new PatLinkProBrokenRules();

                TrMeasurementStructureObject dMea = CreateMeasurementWithState(linkObject.FunctionId.ToString(), ddMeasId, linkObject.Functions);
                measurements.Add(dMea);

                if (linkObject.Functions.Count == 1)
                {
                    TrMeasurementResultStructureObject dRes = new TrMeasurementResultStructureObject((int)SigmaPatMeasurementResultState.PowerValue);
                    dRes.AddValue(new TrDataValue(linkObject.Functions[0].Result) );
                    dMea.AddResult(dRes);
                }
                else
                {
                    foultResult.Add(new BrokenRule<PatLinkProImportState>(PatLinkProImportState.Foult, string.Format("{0}, Count:{1}", linkObject.FunctionName, linkObject.Functions.Count)));
                }

                return foultResult;
            };

            // IDIFF stores its reading under the general Leakage result id inside the IDiff
            // measurement.
            transInsulationSigmaPat = new MeasurementTranslation("IDIFF", (int)SigmaPatMeasurementSteute.Measurement_IDiff, InstrumentFamily.SigmaPAT);
            IdTranslator.Add(transInsulationSigmaPat);
            transInsulationSigmaPat.TranslatorRoutine += (ddMeasId, linkObject, measurements) =>
            {
                var foultResult = new PatLinkProBrokenRules();

                TrMeasurementStructureObject dMea = CreateMeasurementWithState(linkObject.FunctionId.ToString(), ddMeasId, linkObject.Functions);
                measurements.Add(dMea);
                
                if (linkObject.Functions.Count == 1)
                {
                    TrMeasurementResultStructureObject dRes = new TrMeasurementResultStructureObject((int)SigmaPatMeasurementResultState.MeasurementResult_Leakage);
                    dRes.AddValue(new TrDataValue(linkObject.Functions[0].Result) );
                    dMea.AddResult(dRes);
                }
                else
                {
                    foultResult.Add(new BrokenRule<PatLinkProImportState>(PatLinkProImportState.Foult, string.Format("{0}, Count:{1}", linkObject.FunctionName, linkObject.Functions.Count)));
                }
                
                return foultResult;
            };
            
            // ITOUCH maps to the Ileak measurement and the LeakageIIShort result, the same pair
            // the TouchLeakage entry uses.
            transInsulationSigmaPat = new MeasurementTranslation("ITOUCH", (int)SigmaPatMeasurementSteute.Measurement_Ileak, InstrumentFamily.SigmaPAT);
            IdTranslator.Add(transInsulationSigmaPat);
            transInsulationSigmaPat.TranslatorRoutine += (ddMeasId, linkObject, measurements) =>
            {
                var foultResult = new PatLinkProBrokenRules();

                TrMeasurementStructureObject dMea = CreateMeasurementWithState(linkObject.FunctionId.ToString(), ddMeasId, linkObject.Functions);
                measurements.Add(dMea);

                if (linkObject.Functions.Count == 1)
                {
                    TrMeasurementResultStructureObject dRes = new TrMeasurementResultStructureObject((int)SigmaPatMeasurementResultState.MeasurementResult_LeakageIIShort);
                    dRes.AddValue(new TrDataValue(linkObject.Functions[0].Result) );
                    dMea.AddResult(dRes);
                }
                else
                {
                    foultResult.Add(new BrokenRule<PatLinkProImportState>(PatLinkProImportState.Foult, string.Format("{0}, Count:{1}", linkObject.FunctionName, linkObject.Functions.Count)));
                }

                return foultResult;
            };
            
            // ICLAMP has no count check: each function gives one measurement and one clamp-current
            // result, and an empty list gives no measurements and no rules.
            transInsulationSigmaPat = new MeasurementTranslation("ICLAMP", (int)SigmaPatMeasurementSteute.Measurement_ClampCurrent, InstrumentFamily.SigmaPAT);
            IdTranslator.Add(transInsulationSigmaPat);
            transInsulationSigmaPat.TranslatorRoutine += (ddMeasId, linkObject, measurements) =>
            {
                var foultResult = new PatLinkProBrokenRules();
                var fctNo = 0;
                foreach (var measFunction in linkObject.Functions)
                {
                    // Each numbered measurement is created with the full Functions list, while its
                    // result takes only the current function's value; with two readings both "n-0"
                    // and "n-1" are built from both functions.
                    TrMeasurementStructureObject dMea = CreateMeasurementWithState(linkObject.FunctionId + "-" + fctNo++, ddMeasId, linkObject.Functions);
                    measurements.Add(dMea);

                    TrMeasurementResultStructureObject dRes = new TrMeasurementResultStructureObject((int)SigmaPatMeasurementResultState.MeasurementResult_Clampcurrent);
                    dRes.AddValue(new TrDataValue(measFunction.Result) );
                    dMea.AddResult(dRes);
                }
                return foultResult;
            };
            
            // ILEAKW: single-function shape with the LeakageDetectionWIndow result id.
            transInsulationSigmaPat = new MeasurementTranslation("ILEAKW", (int)SigmaPatMeasurementSteute.Measurement_LeakageDetection, InstrumentFamily.SigmaPAT);
            IdTranslator.Add(transInsulationSigmaPat);
            transInsulationSigmaPat.TranslatorRoutine += (ddMeasId, linkObject, measurements) =>
            {
                var foultResult = new PatLinkProBrokenRules();

                TrMeasurementStructureObject dMea = CreateMeasurementWithState(linkObject.FunctionId.ToString(), ddMeasId, linkObject.Functions);
                measurements.Add(dMea);

                if (linkObject.Functions.Count == 1)
                {
                    TrMeasurementResultStructureObject dRes = new TrMeasurementResultStructureObject((int)SigmaPatMeasurementResultState.MeasurementResult_LeakageDetectionWIndow);
                    dRes.AddValue(new TrDataValue(linkObject.Functions[0].Result) );
                    dMea.AddResult(dRes);
                }
                else
                {
                    foultResult.Add(new BrokenRule<PatLinkProImportState>(PatLinkProImportState.Foult, string.Format("{0}, Count:{1}", linkObject.FunctionName, linkObject.Functions.Count)));
                }

                return foultResult;
            };

            // RCD entry: the first function decides the measurement id and supplies the trip-time
            // result; further results come from each function's parameters.
            transInsulationSigmaPat = new MeasurementTranslation("RCD", (int)SigmaPatMeasurementSteute.Measurement_RCD, InstrumentFamily.SigmaPAT);
            IdTranslator.Add(transInsulationSigmaPat);
            transInsulationSigmaPat.TranslatorRoutine += (ddMeasId, linkObject, measurements) =>
            {
                var foultResult = new PatLinkProBrokenRules();

                // FirstOrDefault yields null for an empty list, which the next check catches.
                var firstParameter = linkObject.Functions.FirstOrDefault();

                // Later steps index ParameterList[3] and [4], so exactly five parameters are
                // required; anything else returns a NotParsedEnum rule with no measurement added.
                if (firstParameter == null || firstParameter.ParameterList.Count != 5)
                {
                    foultResult.Add(new BrokenRule<PatLinkProImportState>(PatLinkProImportState.NotParsedEnum, linkObject.FunctionName + " :: Hooked on :: firstParameter == null || firstParameter.ParameterList.Count != 5"));
                    return foultResult;
                }

                TrMeasurementStructureObject dMea = null;

                // Parameter 4 holds space-separated text whose second word selects the device
                // type, e.g. "x PRCD" splits into "x" and "PRCD"; the text needs at least one
                // space for type[1] to exist.
                String[] type = firstParameter.ParameterList[4].Value.Split(' ');

                // The measurement id is picked here from the type word rather than taken from
                // ddMeasId: PRCD maps to Measurement_RCD and RCD to Measurement_RCD2. The
                // comparison is exact and case-sensitive.
                if (type[1] == "PRCD")
                {
                    dMea = CreateMeasurementWithState(linkObject.FunctionId.ToString(), (int)SigmaPatMeasurementSteute.Measurement_RCD, linkObject.Functions);
                }
                else if (type[1] == "RCD")
                {
                    dMea = CreateMeasurementWithState(linkObject.FunctionId.ToString(), (int)SigmaPatMeasurementSteute.Measurement_RCD2, linkObject.Functions);
                }
                else
                {
                    // Unknown type word: a NotParsedEnum rule is returned before any measurement
                    // is added.
                    foultResult.Add(new BrokenRule<PatLinkProImportState>(PatLinkProImportState.NotParsedEnum, linkObject.FunctionName + " :: Hooked on :: RCD type not parsed!"));
                    return foultResult;
                }

                measurements.Add(dMea);

                // The first function's Result becomes the RCD_tr result.
                TrMeasurementResultStructureObject dRes = new TrMeasurementResultStructureObject((int)SigmaPatMeasurementResultState.MeasurementResult_RCD_tr);
                dRes.AddValue(new TrDataValue(firstParameter.Result));
                dMea.AddResult(dRes);

                // When parameter 3 is "single", the routine stops after the RCD_tr result;
                // otherwise every function, the first one included again, adds one more result.
                if (firstParameter.ParameterList[3].Value == "single")
                    return foultResult;

                foreach (var measFunction in linkObject.Functions)
                {
                    // Single throws unless exactly one parameter has PossId 2, and likewise for
                    // PossId 3 on the next line.
                    var pIsrm = measFunction.ParameterList.Single(s => s.PossId == 2);
                    var pTrip = measFunction.ParameterList.Single(s => s.PossId == 3);

                    // SelectRcdResultId maps the two parameter values to a result id, with -1
                    // meaning no match.
                    var resId = SelectRcdResultId(pIsrm.Value, pTrip.Value);

                    if (resId == -1)
                    {
                        // Stops at the first unmatched function; the measurement and the results
                        // added for earlier functions stay in place.
                        foultResult.Add(new BrokenRule<PatLinkProImportState>(PatLinkProImportState.NotParsedEnum, linkObject.FunctionName + "::Hooked on::resId == -1!"));
                        return foultResult;
                    }

                    TrMeasurementResultStructureObject dRes2 = new TrMeasurementResultStructureObject(resId);
                    dRes2.AddValue(new TrDataValue(measFunction.Result));
                    dMea.AddResult(dRes2);
                }

                return foultResult;
            };

            // PolarityTest turns the function status into a Pass or Fail text instead of using the
            // measured result.
            transInsulationSigmaPat = new MeasurementTranslation("PolarityTest", (int)SigmaPatMeasurementSteute.Measurement_PolarityL, InstrumentFamily.SigmaPAT);
            IdTranslator.Add(transInsulationSigmaPat);
            transInsulationSigmaPat.TranslatorRoutine += (ddMeasId, linkObject, measurements) =>
            {
                var foultResult = new PatLinkProBrokenRules();

                TrMeasurementStructureObject dMea = CreateMeasurementWithState(linkObject.FunctionId.ToString(), ddMeasId, linkObject.Functions);
                measurements.Add(dMea);

                if (linkObject.Functions.Count == 1)
                {
                    TrMeasurementResultStructureObject dRes = new TrMeasurementResultStructureObject((int)SigmaPatMeasurementResultState.MeasurementResult_Status);
                    // Status 2 gives Fail and 1 gives Pass; any other status leaves the result
                    // with no value, yet it is still added to the measurement.
                    if(linkObject.Functions[0].FunctionStatus == 2)
                        dRes.AddValue(new TrDataValue("Fail"));
                    if (linkObject.Functions[0].FunctionStatus == 1)
                        dRes.AddValue(new TrDataValue("Pass"));
                    dMea.AddResult(dRes);

                }
                else
                {
                    foultResult.Add(new BrokenRule<PatLinkProImportState>(PatLinkProImportState.Foult, string.Format("{0}, Count:{1}", linkObject.FunctionName, linkObject.Functions.Count)));
                }

                return foultResult;
            };

            transInsulationSigmaPat = new MeasurementTranslation("DifLeakage", (int)SigmaPatMeasurementSteute.Measurement_Leakage, InstrumentFamily.SigmaPAT);
            IdTranslator.Add(transInsulationSigmaPat);
            transInsulationSigmaPat.TranslatorRoutine += (ddMeasId, linkObject, measurements) =>
            {
                var foultResult = new PatLinkProBrokenRules();
                foultResult.Add(new BrokenRule<PatLinkProImportState>(PatLinkProImportState.NotParsedEnum));
                foultResult.Add(new BrokenRule<PatLinkProImportState>(PatLinkProImportState.NotParsedEnum, string.Format("{0} not yet implemented!", linkObject.FunctionName)));
                return foultResult;
            };

            // TouchLeakage: per-function split with the LeakageIIShort result id.
            transInsulationSigmaPat = new MeasurementTranslation("TouchLeakage", (int)SigmaPatMeasurementSteute.Measurement_Ileak, InstrumentFamily.SigmaPAT);
            IdTranslator.Add(transInsulationSigmaPat);
            transInsulationSigmaPat.TranslatorRoutine += (ddMeasId, linkObject, measurements) =>
            {
                var foultResult = new PatLinkProBrokenRules();
                if (linkObject.Functions.Count == 1
                    || linkObject.Functions.Any(s => s.ParameterList.Last().Value == "continuous"))
                {
                    var fctNo = 0;
                    foreach (var measFunction in linkObject.Functions)
                    {
                        TrMeasurementStructureObject dMea = CreateMeasurementWithState(linkObject.FunctionId + "-" + fctNo++, ddMeasId, new List<PatLinkSingleFunction>() { measFunction });
                        measurements.Add(dMea);

                        TrMeasurementResultStructureObject dRes = new TrMeasurementResultStructureObject((int)SigmaPatMeasurementResultState.MeasurementResult_LeakageIIShort);
                        dRes.AddValue(new TrDataValue(measFunction.Result) );
                        dMea.AddResult(dRes);
                    }
                }
                else
                {
                    foultResult.Add(new BrokenRule<PatLinkProImportState>(PatLinkProImportState.Foult, string.Format("{0}, Count:{1}", linkObject.FunctionName, linkObject.Functions.Count)));
                }
                return foultResult;
            };

            // Continuity always splits, with no count check: every function becomes its own
            // numbered measurement with an RPE result, and an empty list returns no measurements
            // and no rules.
            transInsulationSigmaPat = new MeasurementTranslation("Continuity", (int)SigmaPatMeasurementSteute.Measurement_RPE, InstrumentFamily.SigmaPAT);
            IdTranslator.Add(transInsulationSigmaPat);
            transInsulationSigmaPat.TranslatorRoutine += (ddMeasId, linkObject, measurements) =>
            {
                var foultResult = new PatLinkProBrokenRules();
                var fctNo = 0;
                foreach (var measFunction in linkObject.Functions)
                {
                    TrMeasurementStructureObject dMea = CreateMeasurementWithState(linkObject.FunctionId + "-" + fctNo++, ddMeasId, new List<PatLinkSingleFunction>() { measFunction });
                    measurements.Add(dMea);

                    TrMeasurementResultStructureObject dRes = new TrMeasurementResultStructureObject((int)SigmaPatMeasurementResultState.MeasurementResult_RPE);
                    var measResult = measFunction.Result;

                    // Same unit rule as the RPE entry: a trailing Ω is rewritten to Ohm, otherwise
                    // " Ohm" is appended.
                    if (measResult.EndsWith("Ω")) measResult = measResult.Replace("Ω", "Ohm");
                    else measResult += " Ohm";
                    
                    dRes.AddValue(new TrDataValue(measResult));
                    dMea.AddResult(dRes);
                }
                return foultResult;
            };

            // NOLOAD splits into one measurement per function and chooses the result id from the
            // unit text in each reading.
            transInsulationSigmaPat = new MeasurementTranslation("NOLOAD", (int)SigmaPatMeasurementSteute.Measurement_NOLOAD, InstrumentFamily.SigmaPAT);
            IdTranslator.Add(transInsulationSigmaPat);
            transInsulationSigmaPat.TranslatorRoutine += (ddMeasId, linkObject, measurements) =>
            {
                var foultResult = new PatLinkProBrokenRules();

                Int32 fctNo = 0;
                foreach (var measFunction in linkObject.Functions)
                {
                    // After the post-increment fctNo is one past the current index, so
                    // Functions[fctNo - 1] is the current measFunction: on the first pass the id
                    // ends in "-0" and index 0 is used.
                    TrMeasurementStructureObject dMea = CreateMeasurementWithState(linkObject.FunctionId + "-" + fctNo++, ddMeasId, new List<PatLinkSingleFunction>() { linkObject.Functions[fctNo - 1] });
                    measurements.Add(dMea);

                    // The unit markers are tested in this order: Vrms, then Vp~, then Vp=; the
                    // first match wins. For example "230 Vrms" is stored as "230 V".
                    if (measFunction.Result.Contains("Vrms") == true)
                    {
                        TrMeasurementResultStructureObject dRes = new TrMeasurementResultStructureObject((int)SigmaPatMeasurementResultState.MeasurementResult_Voltage_RMS);
                        dRes.AddValue(new TrDataValue(measFunction.Result.Replace("Vrms", "V") ));
                        dMea.AddResult(dRes);
                    }
                    else if (measFunction.Result.Contains("Vp~") == true)
                    {
                        TrMeasurementResultStructureObject dRes = new TrMeasurementResultStructureObject((int)SigmaPatMeasurementResultState.MeasurementResult_Voltage_VPeak_AC);
                        dRes.AddValue(new TrDataValue(measFunction.Result.Replace("Vp~", "V") ));
                        dMea.AddResult(dRes);

                        // Records a.c. on the voltage mode parameter; Single requires exactly one
                        // parameter with that base id on the measurement, otherwise it throws.
                        dMea.MeasurementParameters.Single(x => x.BaseId == (int)SigmaPatParameterState.Parameter_Voltagemodus).AddValue(new TrDataValue("a.c.", false));
                    }
                    else if (measFunction.Result.Contains("Vp=") == true)
                    {
                        TrMeasurementResultStructureObject dRes = new TrMeasurementResultStructureObject((int)SigmaPatMeasurementResultState.MeasurementResult_Voltage_VPeak_AC);
                        dRes.AddValue(new TrDataValue(measFunction.Result.Replace("Vp=", "V") ));
                        // The Vp= case writes "d.c." to the same voltage mode parameter.
                        dMea.MeasurementParameters.Single(x => x.BaseId == (int)SigmaPatParameterState.Parameter_Voltagemodus).AddValue(new TrDataValue("d.c.", false));
                        dMea.AddResult(dRes);
                    }
                    else
                    {
                        // An unrecognised unit adds a rule but keeps the result-less measurement
                        // and moves on to the next function, so one bad reading does not stop the
                        // rest.
                        foultResult.Add(new BrokenRule<PatLinkProImportState>(PatLinkProImportState.NotParsedEnum, linkObject.FunctionName + ", Hooked on :: General Foult!"));
                    }
                }
                return foultResult;
            };

            // Inspection routines take the link object and the target inspection; they copy
            // comment and test date, pass the status text to SetStautsToInspection, and add no
            // rules.
            var insTranNotLoadProtectClass = new InspectionTranslation("VisualInspection", (int)SigmaPatInspectionState.Inspection_Visualinspection, InstrumentFamily.SigmaPAT);
            IdTranslator.Add(insTranNotLoadProtectClass);
            insTranNotLoadProtectClass.TranslatorRoutine += (linkObject, inspection) =>
            {
                var foultResult = new PatLinkProBrokenRules();
                inspection.Comment = new TrInspectionCustomValue<string>(linkObject.Comment);
                inspection.TestDateTime = new TrInspectionCustomValue<DateTime>(linkObject.TestDate);
                // ApplianceStatus is passed in its string form.
                SetStautsToInspection(linkObject.ApplianceStatus.ToString(), inspection);
                return foultResult;
            };

            // FunctionalTest repeats the VisualInspection routine body under the FunctionalTest2
            // inspection id.
            insTranNotLoadProtectClass = new InspectionTranslation("FunctionalTest", (int)SigmaPatInspectionState.Inspection_FunctionalTest2, InstrumentFamily.SigmaPAT);
            IdTranslator.Add(insTranNotLoadProtectClass);
            insTranNotLoadProtectClass.TranslatorRoutine += (linkObject, inspection) =>
            {
                var foultResult = new PatLinkProBrokenRules();
                inspection.Comment = new TrInspectionCustomValue<string>(linkObject.Comment);
                inspection.TestDateTime = new TrInspectionCustomValue<DateTime>(linkObject.TestDate);
                SetStautsToInspection(linkObject.ApplianceStatus.ToString(), inspection);
                return foultResult;
            };
        }
#pragma warning restore 618
    }
}
