/*
 * Registers translation entries for the Multiservice instrument family in the shared IdTranslator
 * collection, each created, added and then given a TranslatorRoutine. Most measurement entries
 * delegate: they find the single Pat-family entry whose function names match the incoming link
 * object's FunctionName, ignoring case, and hand the link object and measurement list to that
 * entry's Translate. Entries such as PRCD, HVTest, Rsrcd, Voltagetest and Dischargetime instead
 * create one measurement through CreateMeasurementWithState, append it to the shared list and add
 * results only when the function count fits. RCD, Zline, ZLooptest and Continuity read a function
 * parameter to pick a helper translator, and the two inspection entries copy comment, date and
 * status onto the inspection. Every routine reports problems as broken rules rather than
 * exceptions, except where a LINQ Single call or an index read fails.
 */
using System;
using System.Linq;
using IxvoTro.BaseStructures.InstrumentsDefinitions;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.BrokenRules;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureCommon;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureInspections;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureMeasurements;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.RawData;
using Ion.Translator.PtLiPro.Model;

namespace Ion.Translator.PtLiPro.TranslationDictionaries
{
    public partial class MeasurementTranslationDictionary
    {

        /// <summary>
        /// Fills IdTranslator with every Multiservice entry; calling it twice adds a second copy of
        /// each, which would make the Single lookups below throw for any name present twice among
        /// the Pat-family entries they search.
        /// </summary>
        private static void MultiserviserTranslator()
        {
            // Each MeasurementTranslation takes a name, a number and the family; preset parameters
            // such as 161 "Riso" are attached to the entry before it is registered.
            var insulation = new MeasurementTranslation("Insulation", 118, InstrumentFamily.Multiservice);
            insulation.PresetParameters.Add(new ParameterWithValue(161, "Riso"));
            IdTranslator.Add(insulation);
            // The routine never builds measurements itself: it reuses the Pat-family translation
            // for the same function name, so Multiservice and Pat data go through one
            // implementation and this entry only contributes its name, number and preset
            // parameter.
            insulation.TranslatorRoutine = (ddMeasId, linkObject, measurements) =>
            {
                // Uppercasing both sides lets "insulation" in the data match "Insulation" in
                // FunctionNames; the comparison that follows is ordinal on the uppercased strings.
                var fName = linkObject.FunctionName.ToUpper();
                // Enumerable.Single throws if no Pat entry has a matching function name or if more
                // than one does, so each delegated name must exist exactly once among Pat-family
                // entries.
                return
                     (MeasurementTranslation)
                        IdTranslator.Single(
                            x =>
                                x.FunctionNames.Any(s => string.CompareOrdinal(s.ToUpper(), fName) == 0) &&
                                x.InstFamily == InstrumentFamily.Pat)
                                    .Translate(linkObject, measurements);
            };

            // Same name stem, number and delegation as Insulation; only the preset value differs
            // ("Riso-S" instead of "Riso").
            insulation = new MeasurementTranslation("Insulation-S", 118, InstrumentFamily.Multiservice);
            insulation.PresetParameters.Add(new ParameterWithValue(161, "Riso-S"));
            IdTranslator.Add(insulation);
            insulation.TranslatorRoutine = (ddMeasId, linkObject, measurements) =>
            {
                var fName = linkObject.FunctionName.ToUpper();
                return
                     (MeasurementTranslation)
                        IdTranslator.Single(
                            x =>
                                x.FunctionNames.Any(s => string.CompareOrdinal(s.ToUpper(), fName) == 0) &&
                                x.InstFamily == InstrumentFamily.Pat)
                                    .Translate(linkObject, measurements);
            };


            // Shares the "Riso-S" preset with Insulation-S but is a separate entry with its own
            // names.
            insulation = new MeasurementTranslation("InsulationProbe", 118, InstrumentFamily.Multiservice);
            // Adds "InsulationSonde" as a further function name on this entry alongside its
            // constructor name.
            insulation.AddFunctionName("InsulationSonde");
            insulation.PresetParameters.Add(new ParameterWithValue(161, "Riso-S"));
            IdTranslator.Add(insulation);
            insulation.TranslatorRoutine = (ddMeasId, linkObject, measurements) =>
            {
                var fName = linkObject.FunctionName.ToUpper();
                return
                     (MeasurementTranslation)
                        IdTranslator.Single(
                            x =>
                                x.FunctionNames.Any(s => string.CompareOrdinal(s.ToUpper(), fName) == 0) &&
                                x.InstFamily == InstrumentFamily.Pat)
                                    .Translate(linkObject, measurements);
            };

            // Leakage has no preset parameter and relies entirely on the Pat-family translation
            // found by function name.
            var leakage = new MeasurementTranslation("Leakage", 85, InstrumentFamily.Multiservice);
            IdTranslator.Add(leakage);
            leakage.TranslatorRoutine = (ddMeasId, linkObject, measurements) =>
            {
                var fName = linkObject.FunctionName.ToUpper();
                return
                     (MeasurementTranslation)
                        IdTranslator.Single(
                            x =>
                                x.FunctionNames.Any(s => string.CompareOrdinal(s.ToUpper(), fName) == 0) &&
                                x.InstFamily == InstrumentFamily.Pat)
                                    .Translate(linkObject, measurements);
            };


            // SubLeakage carries preset parameter 162 with value "Isub"; the routine delegates
            // like the insulation entries.
            var subLeakage = new MeasurementTranslation("SubLeakage", 119, InstrumentFamily.Multiservice);
            subLeakage.PresetParameters.Add(new ParameterWithValue(162, "Isub"));
            IdTranslator.Add(subLeakage);
            subLeakage.TranslatorRoutine = (ddMeasId, linkObject, measurements) =>
            {
                var fName = linkObject.FunctionName.ToUpper();
                return
                     (MeasurementTranslation)
                        IdTranslator.Single(
                            x =>
                                x.FunctionNames.Any(s => string.CompareOrdinal(s.ToUpper(), fName) == 0) &&
                                x.InstFamily == InstrumentFamily.Pat)
                                    .Translate(linkObject, measurements);
            };


            // Differs from SubLeakage only in the preset value "Isub-S".
            subLeakage = new MeasurementTranslation("SubLeakage-S", 119, InstrumentFamily.Multiservice);
            subLeakage.PresetParameters.Add(new ParameterWithValue(162, "Isub-S"));
            IdTranslator.Add(subLeakage);
            subLeakage.TranslatorRoutine = (ddMeasId, linkObject, measurements) =>
            {
                var fName = linkObject.FunctionName.ToUpper();
                return
                     (MeasurementTranslation)
                        IdTranslator.Single(
                            x =>
                                x.FunctionNames.Any(s => string.CompareOrdinal(s.ToUpper(), fName) == 0) &&
                                x.InstFamily == InstrumentFamily.Pat)
                                    .Translate(linkObject, measurements);
            };


            // Same preset as SubLeakage-S, with an extra function name registered on the next
            // line.
            subLeakage = new MeasurementTranslation("SubLeakageProbe", 119, InstrumentFamily.Multiservice);
            // Lets the entry also be identified as "SubLeakageSonde".
            subLeakage.AddFunctionName("SubLeakageSonde");
            subLeakage.PresetParameters.Add(new ParameterWithValue(162, "Isub-S"));
            IdTranslator.Add(subLeakage);
            subLeakage.TranslatorRoutine = (ddMeasId, linkObject, measurements) =>
            {
                var fName = linkObject.FunctionName.ToUpper();
                return
                     (MeasurementTranslation)
                        IdTranslator.Single(
                            x =>
                                x.FunctionNames.Any(s => string.CompareOrdinal(s.ToUpper(), fName) == 0) &&
                                x.InstFamily == InstrumentFamily.Pat)
                                    .Translate(linkObject, measurements);
            };


            // ClampCurrent and ICLAMP below share the number 150; both delegate by the incoming
            // function name, so the shared number has no effect on the lookup.
            var clampCurrent = new MeasurementTranslation("ClampCurrent", 150, InstrumentFamily.Multiservice);
            IdTranslator.Add(clampCurrent);
            clampCurrent.TranslatorRoutine = (ddMeasId, linkObject, measurements) =>
            {
                var fName = linkObject.FunctionName.ToUpper();
                return
                     (MeasurementTranslation)
                        IdTranslator.Single(
                            x =>
                                x.FunctionNames.Any(s => string.CompareOrdinal(s.ToUpper(), fName) == 0) &&
                                x.InstFamily == InstrumentFamily.Pat)
                                    .Translate(linkObject, measurements);
            };


            // The entry is named "RPE" and shares the number 80 with EarthBond and Continuity
            // further down.
            var earthLeakage = new MeasurementTranslation("RPE", 80, InstrumentFamily.Multiservice);
            IdTranslator.Add(earthLeakage);
            earthLeakage.TranslatorRoutine = (ddMeasId, linkObject, measurements) =>
            {
                var fName = linkObject.FunctionName.ToUpper();
                return
                     (MeasurementTranslation)
                        IdTranslator.Single(
                            x =>
                                x.FunctionNames.Any(s => string.CompareOrdinal(s.ToUpper(), fName) == 0) &&
                                x.InstFamily == InstrumentFamily.Pat)
                                    .Translate(linkObject, measurements);
            };


            // The four RISO entries share number 152 and preset parameter 213, differing only in
            // the preset value ("LN-PE" here).
            var riso = new MeasurementTranslation("RISOLNPE", 152, InstrumentFamily.Multiservice);
            riso.PresetParameters.Add(new ParameterWithValue(213, "LN-PE"));
            IdTranslator.Add(riso);
            riso.TranslatorRoutine = (ddMeasId, linkObject, measurements) =>
            {
                var fName = linkObject.FunctionName.ToUpper();
                return
                     (MeasurementTranslation)
                        IdTranslator.Single(
                            x =>
                                x.FunctionNames.Any(s => string.CompareOrdinal(s.ToUpper(), fName) == 0) &&
                                x.InstFamily == InstrumentFamily.Pat)
                                    .Translate(linkObject, measurements);
            };


            // RISO variant with preset value "W-PE".
            riso = new MeasurementTranslation("RISOWPE", 152, InstrumentFamily.Multiservice);
            riso.PresetParameters.Add(new ParameterWithValue(213, "W-PE"));
            IdTranslator.Add(riso);
            riso.TranslatorRoutine = (ddMeasId, linkObject, measurements) =>
            {
                var fName = linkObject.FunctionName.ToUpper();
                return
                     (MeasurementTranslation)
                        IdTranslator.Single(
                            x =>
                                x.FunctionNames.Any(s => string.CompareOrdinal(s.ToUpper(), fName) == 0) &&
                                x.InstFamily == InstrumentFamily.Pat)
                                    .Translate(linkObject, measurements);
            };



            // RISO variant with preset value "LN-W".
            riso = new MeasurementTranslation("RISOLNW", 152, InstrumentFamily.Multiservice);
            riso.PresetParameters.Add(new ParameterWithValue(213, "LN-W"));
            IdTranslator.Add(riso);
            riso.TranslatorRoutine = (ddMeasId, linkObject, measurements) =>
            {
                var fName = linkObject.FunctionName.ToUpper();
                return
                     (MeasurementTranslation)
                        IdTranslator.Single(
                            x =>
                                x.FunctionNames.Any(s => string.CompareOrdinal(s.ToUpper(), fName) == 0) &&
                                x.InstFamily == InstrumentFamily.Pat)
                                    .Translate(linkObject, measurements);
            };

            // RISO variant whose preset value contains spaces and parentheses, "LN (Class II) -
            // P", stored exactly as written.
            riso = new MeasurementTranslation("RISOLNP", 152, InstrumentFamily.Multiservice);
            riso.PresetParameters.Add(new ParameterWithValue(213, "LN (Class II) - P"));
            IdTranslator.Add(riso);
            riso.TranslatorRoutine = (ddMeasId, linkObject, measurements) =>
            {
                var fName = linkObject.FunctionName.ToUpper();
                return
                     (MeasurementTranslation)
                        IdTranslator.Single(
                            x =>
                                x.FunctionNames.Any(s => string.CompareOrdinal(s.ToUpper(), fName) == 0) &&
                                x.InstFamily == InstrumentFamily.Pat)
                                    .Translate(linkObject, measurements);
            };

            // EarthBond reuses number 80 and the same delegating routine as RPE.
            var earthBond = new MeasurementTranslation("EarthBond", 80 , InstrumentFamily.Multiservice);
            IdTranslator.Add(earthBond);
            earthBond.TranslatorRoutine = (ddMeasId, linkObject, measurements) =>
            {
                var fName = linkObject.FunctionName.ToUpper();
                return
                     (MeasurementTranslation)
                        IdTranslator.Single(
                            x =>
                                x.FunctionNames.Any(s => string.CompareOrdinal(s.ToUpper(), fName) == 0) &&
                                x.InstFamily == InstrumentFamily.Pat)
                                    .Translate(linkObject, measurements);
            };



            // Power delegates to the Pat-family translation with no preset parameters.
            var power = new MeasurementTranslation("Power", 88, InstrumentFamily.Multiservice);
            IdTranslator.Add(power);
            power.TranslatorRoutine = (ddMeasId, linkObject, measurements) =>
            {
                var fName = linkObject.FunctionName.ToUpper();
                return
                     (MeasurementTranslation)
                        IdTranslator.Single(
                            x =>
                                x.FunctionNames.Any(s => string.CompareOrdinal(s.ToUpper(), fName) == 0) &&
                                x.InstFamily == InstrumentFamily.Pat)
                                    .Translate(linkObject, measurements);
            };


            // IDIFF delegates with no preset parameters.
            var idiff = new MeasurementTranslation("IDIFF", 162, InstrumentFamily.Multiservice);
            IdTranslator.Add(idiff);
            idiff.TranslatorRoutine = (ddMeasId, linkObject, measurements) =>
            {
                var fName = linkObject.FunctionName.ToUpper();
                return
                     (MeasurementTranslation)
                        IdTranslator.Single(
                            x =>
                                x.FunctionNames.Any(s => string.CompareOrdinal(s.ToUpper(), fName) == 0) &&
                                x.InstFamily == InstrumentFamily.Pat)
                                    .Translate(linkObject, measurements);
            };


            // ITOUCH shares number 87 with TouchLeakage further down; both delegate.
            var itouch = new MeasurementTranslation("ITOUCH", 87, InstrumentFamily.Multiservice);
            IdTranslator.Add(itouch);
            itouch.TranslatorRoutine = (ddMeasId, linkObject, measurements) =>
            {
                var fName = linkObject.FunctionName.ToUpper();
                return
                     (MeasurementTranslation)
                        IdTranslator.Single(
                            x =>
                                x.FunctionNames.Any(s => string.CompareOrdinal(s.ToUpper(), fName) == 0) &&
                                x.InstFamily == InstrumentFamily.Pat)
                                    .Translate(linkObject, measurements);
            };


            // ICLAMP shares number 150 with ClampCurrent.
            var iclamp = new MeasurementTranslation("ICLAMP", 150, InstrumentFamily.Multiservice);
            IdTranslator.Add(iclamp);
            iclamp.TranslatorRoutine = (ddMeasId, linkObject, measurements) =>
            {
                var fName = linkObject.FunctionName.ToUpper();
                return
                     (MeasurementTranslation)
                        IdTranslator.Single(
                            x =>
                                x.FunctionNames.Any(s => string.CompareOrdinal(s.ToUpper(), fName) == 0) &&
                                x.InstFamily == InstrumentFamily.Pat)
                                    .Translate(linkObject, measurements);
            };


            // ILEAKW delegates with no preset parameters.
            var ileakw = new MeasurementTranslation("ILEAKW", 151, InstrumentFamily.Multiservice);
            IdTranslator.Add(ileakw);
            ileakw.TranslatorRoutine = (ddMeasId, linkObject, measurements) =>
            {
                var fName = linkObject.FunctionName.ToUpper();
                return
                     (MeasurementTranslation)
                        IdTranslator.Single(
                            x =>
                                x.FunctionNames.Any(s => string.CompareOrdinal(s.ToUpper(), fName) == 0) &&
                                x.InstFamily == InstrumentFamily.Pat)
                                    .Translate(linkObject, measurements);
            };


            // PRCD builds its own measurement instead of delegating and expects exactly one
            // function in the link object.
            var prcd = new MeasurementTranslation("PRCD", 159, InstrumentFamily.Multiservice);
            IdTranslator.Add(prcd);
            prcd.TranslatorRoutine = (ddMeasId, linkObject, measurements) =>
            {
                // Starts empty; it gets one rule only when the function count is not 1.
                var brokenRules = new PatLinkProBrokenRules();
                // The measurement is created and appended to the shared list before the count
                // check, so it stays in the list without results when the check below fails.
                var measurement = CreateMeasurementWithState(
                    linkObject.FunctionId.ToString(), ddMeasId, linkObject.Functions);
                measurements.Add(measurement);

                // Exactly one function is accepted; zero or two or more functions produce the
                // count rule instead of a result.
                if (linkObject.Functions.Count == 1)
                {
                    // Result number 28 receives the single function's Result string; the second
                    // TrDataValue argument is true here, as in most direct translations in this
                    // method.
                    var res = new TrMeasurementResultStructureObject(28);
                    res.AddValue(new TrDataValue(linkObject.Functions[0].Result, true));

                    measurement.AddResult(res);
                }
                else
                {
                    // The message names the function and its count, for example "PRCD, Count:3"
                    // for three functions.
                    brokenRules.Add(new BrokenRule<PatLinkProImportState>(
                        PatLinkProImportState.ErrorWrongResultCountForFunctionName,
                        string.Format("{0}, Count:{1}", linkObject.FunctionName, linkObject.Functions.Count)));
                }

                // The caller gets an empty rule set on success; the measurement itself has already
                // been added to the list.
                return brokenRules;
            };



            // RCD creates no measurement here; it checks the first function's PossId 1 parameter
            // and hands off to one of four helper translators.
            var rcd = new MeasurementTranslation("RCD", 159, InstrumentFamily.Multiservice);
            IdTranslator.Add(rcd);
            rcd.TranslatorRoutine = (ddMeasId, linkObject, measurements) =>
            {
                // Every early exit below returns this object with exactly one rule; a successful
                // dispatch returns the helper's own result instead.
                var brokenRules = new PatLinkProBrokenRules();

                // An empty function list is reported as a count error before Functions[0] is read.
                // SingleOrDefault also throws if more than one parameter has PossId 1.
                if (linkObject.Functions.Count == 0)
                {
                    brokenRules.Add(new BrokenRule<PatLinkProImportState>(
                        PatLinkProImportState.ErrorWrongResultCountForFunctionName,
                        string.Format("{0}, Count:{1}", linkObject.FunctionName, linkObject.Functions.Count)));
                    return brokenRules;
                }

                // SingleOrDefault yields null when no parameter has PossId 1, which the next check
                // turns into a rule.
                var parameterFunctionType = linkObject.Functions[0].ParameterList.SingleOrDefault(s => s.PossId == 1);

                // A missing PossId 1 parameter ends translation with an
                // ErrorUndefinedOnImplementationCode rule.
                if (parameterFunctionType == null)
                {
                    var rule = new BrokenRule<PatLinkProImportState>(PatLinkProImportState.ErrorUndefinedOnImplementationCode,
                        linkObject.FunctionName + " Hooked on :: ParameterList.SingleOrDefault(_ => _.Name == \"Function name\")");
                    brokenRules.Add(rule);
                    return brokenRules;
                }

                // The parameter at PossId 1 must be named either "Function name" or "FuncName";
                // any other name produces a rule quoting the actual name and both expected ones.
                if (parameterFunctionType.Name != "Function name" && parameterFunctionType.Name != "FuncName")
                {
                    var rule = new BrokenRule<PatLinkProImportState>(PatLinkProImportState.ErrorUndefinedOnImplementationCode,
                        linkObject.FunctionName + " Hooked on :: Poss-1 FunctName: "
                        + parameterFunctionType.Name + "; Expected: \"Function name\" || \"FuncName\"");
                    brokenRules.Add(rule);
                    return brokenRules;
                }

                // The parameter value selects the helper: for example "RCDt" goes to
                // MultiserviserXaRcdT, and each case returns that helper's broken rules directly.
                switch (parameterFunctionType.Value)
                {
                    case "RCDAuto": return MultiserviserXaRcdAuto(linkObject, measurements);
                    case "RCDt": return MultiserviserXaRcdT(linkObject, measurements);
                    case "RCDI": return MultiserviserXaRcdI(linkObject, measurements);
                    case "Uc": return MultiserviserXaRcdUc(linkObject, measurements);
                }
                {
                    // Reached only when the value matches none of the four cases, such as an empty
                    // or unexpected string; the match is exact and case-sensitive.
                    var rule = new BrokenRule<PatLinkProImportState>(PatLinkProImportState.ErrorUndefinedOnImplementationCode,
                        linkObject.FunctionName + " Hooked on :: functionName.Value doesn not define RCD type!)");
                    brokenRules.Add(rule);
                }


                // On this path the rule set holds the single undefined-RCD-type rule.
                return brokenRules;
            };

            // PolarityTest carries preset parameter 155 "NORMAL" and delegates to the Pat-family
            // translation.
            var polarity = new MeasurementTranslation("PolarityTest", 147, InstrumentFamily.Multiservice);
            polarity.PresetParameters.Add(new ParameterWithValue(155, "NORMAL"));
            IdTranslator.Add(polarity);
            polarity.TranslatorRoutine = (ddMeasId, linkObject, measurements) =>
            {
                var fName = linkObject.FunctionName.ToUpper();
                return
                     (MeasurementTranslation)
                        IdTranslator.Single(
                            x =>
                                x.FunctionNames.Any(s => string.CompareOrdinal(s.ToUpper(), fName) == 0) &&
                                x.InstFamily == InstrumentFamily.Pat)
                                    .Translate(linkObject, measurements);
            };


            // DifLeakage is registered so the name is recognised, but its routine produces no
            // measurement.
            var difLeakage = new MeasurementTranslation("DifLeakage", 85, InstrumentFamily.Multiservice);
            IdTranslator.Add(difLeakage);
            difLeakage.TranslatorRoutine = (ddMeasId, linkObject, measurements) =>
            {
                var brokenRules = new PatLinkProBrokenRules();
                // Every call returns exactly one rule naming the function, and the measurement
                // list is left unchanged.
                brokenRules.Add(new BrokenRule<PatLinkProImportState>(PatLinkProImportState.ErrorUndefinedOnImplementationCode,
                    linkObject.FunctionName + " not yet implemented!"));
                return brokenRules;
            };


            // TouchLeakage delegates like ITOUCH, with which it shares number 87.
            var touchLeakage = new MeasurementTranslation("TouchLeakage", 87, InstrumentFamily.Multiservice);
            IdTranslator.Add(touchLeakage);
            touchLeakage.TranslatorRoutine = (ddMeasId, linkObject, measurements) =>
            {
                var fName = linkObject.FunctionName.ToUpper();
                return
                     (MeasurementTranslation)
                        IdTranslator.Single(
                            x =>
                                x.FunctionNames.Any(s => string.CompareOrdinal(s.ToUpper(), fName) == 0) &&
                                x.InstFamily == InstrumentFamily.Pat)
                                    .Translate(linkObject, measurements);
            };

            // Continuity chooses between a helper and the Pat-family delegation depending on the
            // first function's PossId 3 parameter.
            var continuity = new MeasurementTranslation("Continuity", 80 , InstrumentFamily.Multiservice);
            IdTranslator.Add(continuity);
            continuity.TranslatorRoutine = (ddMeasId, linkObject, measurements) =>
            {
                {
                    // ReSharper disable once PossiblyImpureMethodCallOnReadonlyVariable
                    var m = linkObject.Functions[0].ParameterList.SingleOrDefault(s => s.PossId == 3);
                    // Only a PossId 3 value equal to "AUTO" after uppercasing, such as "Auto",
                    // routes to MultiserviserContinuityZxMohm; a missing parameter or any other
                    // value falls through to the delegation below.
                    if (m != null && m.Value.ToUpper() == "AUTO")
                        return MultiserviserContinuityZxMohm(linkObject, measurements);
                }


                // Non-AUTO continuity data is translated by the Pat-family entry with the same
                // function name, as in the other delegating entries.
                var fName = linkObject.FunctionName.ToUpper();
                return
                     (MeasurementTranslation)
                        IdTranslator.Single(
                            x =>
                                x.FunctionNames.Any(s => string.CompareOrdinal(s.ToUpper(), fName) == 0) &&
                                x.InstFamily == InstrumentFamily.Pat)
                                    .Translate(linkObject, measurements);
            };

            // NOLOAD delegates with no preset parameters.
            var noLoad = new MeasurementTranslation("NOLOAD", 153, InstrumentFamily.Multiservice);
            IdTranslator.Add(noLoad);
            noLoad.TranslatorRoutine = (ddMeasId, linkObject, measurements) =>
            {
                var fName = linkObject.FunctionName.ToUpper();
                return
                     (MeasurementTranslation)
                        IdTranslator.Single(
                            x =>
                                x.FunctionNames.Any(s => string.CompareOrdinal(s.ToUpper(), fName) == 0) &&
                                x.InstFamily == InstrumentFamily.Pat)
                                    .Translate(linkObject, measurements);
            };


            //
            //Inspection Tests
            //

            var visualInspection = new InspectionTranslation("VisualInspection", 218, InstrumentFamily.Multiservice);
            // Inspection entries go into the same IdTranslator collection as measurements but use
            // a two-argument routine that fills an existing inspection object.
            IdTranslator.Add(visualInspection);
            // The routine writes onto the inspection it is given rather than returning new data;
            // the returned rule set stays empty.
            visualInspection.TranslatorRoutine = (linkObject, inspection) =>
            {
                var brokenRules = new PatLinkProBrokenRules();

                // The link object's comment and test date are each wrapped in a
                // TrInspectionCustomValue before assignment.
                inspection.Comment = new TrInspectionCustomValue<string>(linkObject.Comment);
                inspection.TestDateTime = new TrInspectionCustomValue<DateTime>(linkObject.TestDate);

                // ApplianceStatus is passed as its string form, and SetStautsToInspection sets the
                // inspection's status from that text.
                SetStautsToInspection(linkObject.ApplianceStatus.ToString(), inspection);

                // No rule is ever added here, so callers always receive an empty set for this
                // inspection.
                return brokenRules;
            };


            // FunctionalTest fills the inspection exactly as VisualInspection does, differing only
            // in name and number.
            var functionalTest = new InspectionTranslation("FunctionalTest", 219, InstrumentFamily.Multiservice);
            IdTranslator.Add(functionalTest);
            functionalTest.TranslatorRoutine = (linkObject, inspection) =>
            {
                var brokenRules = new PatLinkProBrokenRules();

                inspection.Comment = new TrInspectionCustomValue<string>(linkObject.Comment);
                inspection.TestDateTime = new TrInspectionCustomValue<DateTime>(linkObject.TestDate);
                SetStautsToInspection(linkObject.ApplianceStatus.ToString(), inspection);

                return brokenRules;
            };

            // HVTest follows the same single-function pattern as PRCD but stores its value under
            // result number 190.
            var hvTest = new MeasurementTranslation("HVTest", 96, InstrumentFamily.Multiservice);
            IdTranslator.Add(hvTest);
            hvTest.TranslatorRoutine = (ddMeasId, linkObject, measurements) =>
            {
                var brokenRules = new PatLinkProBrokenRules();


                // Added to the shared list before validation, so a wrong count still leaves an
                // empty measurement behind.
                var measurement = CreateMeasurementWithState(
                    linkObject.FunctionId.ToString(), ddMeasId, linkObject.Functions);
                measurements.Add(measurement);

                // Only a one-function link object produces a result; any other count yields the
                // count rule.
                if (linkObject.Functions.Count == 1)
                {
                    // Result 190 carries the unmodified Result text of the single function.
                    var res = new TrMeasurementResultStructureObject(190);
                    res.AddValue(new TrDataValue(linkObject.Functions[0].Result, true));

                    measurement.AddResult(res);
                }
                else
                {
                    brokenRules.Add(new BrokenRule<PatLinkProImportState>(
                        PatLinkProImportState.ErrorWrongResultCountForFunctionName,
                        string.Format("{0}, Count:{1}", linkObject.FunctionName, linkObject.Functions.Count)));
                }

                return brokenRules;
            };



            // Zline creates no measurement here; it hands the link object to a helper chosen by
            // the first function's PossId 1 value.
            var z =  new MeasurementTranslation("Zline", 17, InstrumentFamily.Multiservice);
            IdTranslator.Add(z);
            z.TranslatorRoutine= (ddMeasId, linkObject, measurements) =>
            {
                var brokenRules = new PatLinkProBrokenRules();

                // Single on the next line throws if the first function has no PossId 1 parameter
                // or has several, so only the count of zero is turned into a rule.
                if(linkObject.Functions.Count >= 1)
                    switch (linkObject.Functions[0].ParameterList.Single(s => s.PossId == 1).Value)
                    {
                    // "Z L-N" is handled by MultiserviserRzLineZLn, which receives the link object
                    // and measurement list by reference.
                    case "Z L-N":
                        MultiserviserRzLineZLn(ref linkObject, ref measurements);
                        break;
                    // Both milliohm variants, L-N and L-L, share one helper.
                    case "Z mOhm(L-N)":
                    case "Z mOhm(L-L)":
                        MultiserviserRzLineZmLn(ref linkObject, ref measurements);
                        break;
                    // Any other PossId 1 value records a rule with a fixed message; the helpers'
                    // own outcomes are not merged into this rule set.
                    default:
                        brokenRules.Add(new BrokenRule<PatLinkProImportState>(
                            PatLinkProImportState.ErrorWrongResultCountForFunctionName, @"HookedOn :: Zline not defined in if statement!"));
                        break;
                }

                else
                {
                    // Reached for an empty function list; the message shows "Count:0" after the
                    // function name.
                    brokenRules.Add(new BrokenRule<PatLinkProImportState>(
                        PatLinkProImportState.ErrorWrongResultCountForFunctionName,
                        string.Format("{0}, Count:{1}", linkObject.FunctionName, linkObject.Functions.Count)));
                }

                return brokenRules;
            };



            // Rsrcd builds one measurement from a single function and stores it under result
            // number 38.
            var rsrcd = new MeasurementTranslation("Rsrcd", 16 , InstrumentFamily.Multiservice);
            IdTranslator.Add(rsrcd);
            rsrcd.TranslatorRoutine = (ddMeasId, linkObject, measurements) =>
            {
                var brokenRules = new PatLinkProBrokenRules();

                var measurement = CreateMeasurementWithState(
                    linkObject.FunctionId.ToString(), ddMeasId, linkObject.Functions);
                measurements.Add(measurement);

                if (linkObject.Functions.Count == 1)
                {
                    var res = new TrMeasurementResultStructureObject(38);
                    // The Ω sign in the result text is replaced with "Ohm", so "0.35Ω" is stored
                    // as "0.35Ohm"; other text is kept as is.
                    res.AddValue(new TrDataValue(linkObject.Functions[0].Result.Replace("Ω", "Ohm"), true));

                    measurement.AddResult(res);
                }
                else
                {
                    brokenRules.Add(new BrokenRule<PatLinkProImportState>(
                        PatLinkProImportState.ErrorWrongResultCountForFunctionName,
                        string.Format("{0}, Count:{1}", linkObject.FunctionName, linkObject.Functions.Count)));
                }

                return brokenRules;
            };



            // ZLooptest dispatches on the first function's PossId 1 value, like Zline, but accepts
            // between one and seven functions.
            var zLooptest = new MeasurementTranslation("ZLooptest", 65, InstrumentFamily.Multiservice);
            IdTranslator.Add(zLooptest);
            zLooptest.TranslatorRoutine = (ddMeasId, linkObject, measurements) =>
            {
                var brokenRules = new PatLinkProBrokenRules();

                // The accepted range is inclusive: counts 1 through 7 proceed, while 0 or 8 and
                // more produce the count rule.
                if (linkObject.Functions.Count >= 1 && linkObject.Functions.Count <= 7)
                {
                    // Single throws if no parameter or more than one has PossId 1, so the value
                    // check below assumes exactly one exists.
                    var quantity = linkObject.Functions[0].ParameterList.Single(s => s.PossId == 1);

                    // Values are compared exactly: "Zs(rcd)", "Z mOhm(L-PE)" and "Z Loop" each
                    // select one helper, and anything else adds the undefined rule.
                    if (quantity.Value == "Zs(rcd)")
                        MzTranslatorZsRcd(ref linkObject, ref measurements);
                    else
                        if (quantity.Value == "Z mOhm(L-PE)")
                            MzTranslatorZmLPe(ref linkObject, ref measurements);
                        else
                            if (quantity.Value == "Z Loop")
                                MzTranslatorZLoop(ref linkObject, ref measurements);
                            else
                                brokenRules.Add(new BrokenRule<PatLinkProImportState>(
                                    PatLinkProImportState.ErrorWrongResultCountForFunctionName, @"HookedOn :: ZloopTest not defined in if statement!"));
                    }
                else
                {
                    brokenRules.Add(new BrokenRule<PatLinkProImportState>(
                        PatLinkProImportState.ErrorWrongResultCountForFunctionName,
                        string.Format("{0}, Count:{1}", linkObject.FunctionName, linkObject.Functions.Count)));
                }

                return brokenRules;
            };


            // Voltagetest turns each function into its own result on one measurement, choosing the
            // result number from the function's Quantity.
            var voltagetest = new MeasurementTranslation("Voltagetest", 2, InstrumentFamily.Multiservice);
            IdTranslator.Add(voltagetest);
            voltagetest.TranslatorRoutine = (ddMeasId, linkObject, measurements) =>
            {
                var brokenRules = new PatLinkProBrokenRules();

                var measurement = CreateMeasurementWithState(
                    linkObject.FunctionId.ToString(), ddMeasId, linkObject.Functions);
                measurements.Add(measurement);

                // Between one and four functions are accepted; five or more, or none, give the
                // count rule and leave the measurement without results.
                if (linkObject.Functions.Count > 0 && linkObject.Functions.Count < 5)
                {
                    foreach (var func in linkObject.Functions)
                    {
                        // Receives the result number for this function's Quantity; 4 is never
                        // chosen, and 8 stands for "Phase rotation".
                        int whichType = 0;
                        // Quantity strings match exactly, so "Ul-n" gives 1 and "UL1-L2" gives 5;
                        // for example functions "Ul-n" and "Phase rotation" yield results 1 and 8.
                        switch (func.Quantity)
                        {
                            case "Ul-n": whichType = 1; break;
                            case "Ul-pe": whichType = 2; break;
                            case "Un-pe": whichType = 3; break;
                            case "UL1-L2": whichType = 5; break;
                            case "UL1-L3": whichType = 6; break;
                            case "UL2-L3": whichType = 7; break;
                            case "Phase rotation": whichType = 8; break;
                            default:
                                // An unknown Quantity adds a rule naming it and stops the loop at
                                // once.
                                brokenRules.Add(new BrokenRule<PatLinkProImportState>(
                                    PatLinkProImportState.ErrorUndefinedOnImplementationCode,
                                    linkObject.FunctionName + ", Hooked on :: Quantity: " + func.Quantity + " not deined!" ));
                                // Returning here keeps the results already added for earlier
                                // functions, and the measurement stays in the list.
                                return brokenRules;
                        }

                        var res = new TrMeasurementResultStructureObject(whichType);
                        // Numbers 1 to 7 store the result with the flag true, as in the other
                        // direct translations.
                        if (whichType < 8)
                                res.AddValue(new TrDataValue(func.Result, true));
                        // Phase rotation alone stores its result with the flag false.
                        if (whichType == 8)
                            res.AddValue(new TrDataValue(func.Result, false));

                        measurement.AddResult(res);
                    }

                }
                else
                {
                    brokenRules.Add(new BrokenRule<PatLinkProImportState>(
                        PatLinkProImportState.ErrorWrongResultCountForFunctionName,
                        string.Format("{0}, Count:{1}", linkObject.FunctionName, linkObject.Functions.Count)));
                }

                return brokenRules;
            };


            // Dischargetime stores the first function under result 146 and, when present, the
            // second under result 147.
            var dischargetime = new MeasurementTranslation("Dischargetime", 165, InstrumentFamily.Multiservice);
            IdTranslator.Add(dischargetime);
            dischargetime.TranslatorRoutine = (ddMeasId, linkObject, measurements) =>
            {
                var brokenRules = new PatLinkProBrokenRules();

                var measurement = CreateMeasurementWithState(
                    linkObject.FunctionId.ToString(), ddMeasId, linkObject.Functions);
                measurements.Add(measurement);

                // One or two functions are accepted; any other count gives the count rule and no
                // results.
                if (linkObject.Functions.Count == 1 || linkObject.Functions.Count == 2)
                {
                    var res = new TrMeasurementResultStructureObject(146);
                    res.AddValue(new TrDataValue(linkObject.Functions[0].Result, true));
                    measurement.AddResult(res);

                    // With exactly two functions, Functions[1] supplies the second result.
                    if (linkObject.Functions.Count == 2)
                    {
                        var res2 = new TrMeasurementResultStructureObject(147);
                        // "Vp" in the second result becomes "V", so "12Vp" is stored as "12V"; the
                        // first result is not changed.
                        res2.AddValue(new TrDataValue(linkObject.Functions[1].Result.Replace("Vp", "V"), true));
                        measurement.AddResult(res2);
                    }


                }
                else
                {
                    brokenRules.Add(new BrokenRule<PatLinkProImportState>(
                        PatLinkProImportState.ErrorWrongResultCountForFunctionName,
                        string.Format("{0}, Count:{1}", linkObject.FunctionName, linkObject.Functions.Count)));
                }

                return brokenRules;
            };


        }

    }
}
