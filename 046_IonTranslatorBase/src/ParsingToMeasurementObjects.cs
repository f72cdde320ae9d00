/*
 * Translates one MeasurementData record into either a measurement structure object or an
 * inspection structure object, guided by the link definitions carried in the record. Both public
 * entry points pick a base object from the record's type links, start the status at Nok, attach
 * the instrument and a composite measurement id when an instrument is given, and translate the
 * status through enum tables loaded from the assembly and schema file. Each link value then runs
 * through one shared pipeline of condition checks, splitting, trimming, pattern extraction and
 * optional decoding. It is then routed by its linked type into results, parameters, limits, graphs
 * or inspection custom values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InterLayer.Common.Statuses;
using InterLayer.Measurements.DataSets.Measurement;
using IxvoTro.BaseStructures;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.BaseObjects.TranslatorObjects;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureMeasurements;
using IxvoTro.StructureTranslator.Helpers;
using System.Reflection;
using System.Text.RegularExpressions;
using InterLayer.Common;
using InterLayer.Core;
using InterLayer.BaseClasses.Regions;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureCommon;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureInspections;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureObjects;
using IxvoTro.TraceAndConsoleHelper;

namespace Ion.Translator.Base
{
    public class ParsingToMeasurementObjects
    {
        /// <summary>
        /// Assembly handed to every enum-table lookup, together with the schema file path, so
        /// translated status, result, limit, parameter and custom values all come from the same
        /// source.
        /// </summary>
        private readonly Assembly _assembly;

        /// <summary>
        /// Called on every link value before any processing, with no null check, so it must be
        /// assigned before either parse method runs; returning true drops that link entirely.
        /// </summary>
        public DelegateCanBeSkipedOnEmpty CanBeSkipedOnEmpty { get; set; }
        /// <summary>
        /// Optional hook applied near the end of the value pipeline, after trimming and pattern
        /// extraction and before enum translation and unit handling; when unset, the value passes
        /// through unchanged.
        /// </summary>
        public DelegateReplaceEncodedValues ReplaceEncodedValues { get; set; }

        public ParsingToMeasurementObjects(Assembly assembly)
        {
            _assembly = assembly;
        }

        /// <summary>
        /// Builds the measurement in a fixed order: base object, identifiers, date parameter,
        /// instrument, status, then every link of the sub-functions followed by every link of the
        /// functions. Limits are gathered in a local list and attached only after all links have
        /// been converted, while results and parameters are written into the object as each link is
        /// met.
        /// </summary>
        public TrMeasurementStructureObject ParseToMeasurementObject(MeasurementData dataIn, string dateTimeOfMeas, string measGuId, StructureInstrument instrument, string schemaFile)
        {
            var enumTranslator = new BaseObjectTranslatorRepository();

            // The same record is passed twice because the helper takes the candidate links and the
            // condition functions from separate arguments; here both come from this record.
            var baseObject = GetAppropriateBaseLinkedObject(dataIn, dataIn, LinkedBaseObjectType.Measurement);

            // The new object gets a freshly generated 16-character id and takes its definition
            // from the chosen base object's Id. A null from the selection step would fail here.
            var measurementObject = new TrMeasurementStructureObject(RandomGenerator.Generate(16, false), baseObject.Id)
            {
                Name = dataIn.FunctionName,
                Status = new GeneralStatusWraper(GeneralStatus.Nok)
            };

            DateTime measDt;
            if (!DateTime.TryParse(dateTimeOfMeas, out measDt))
            {
                // An unparsable date string does not abort parsing; the fixed fallback date is
                // used only to build the measurement id, while parameter 1 still receives the
                // original string.
                measDt = new DateTime(1800, 1, 1);
            }


            List<TrMeasurementLimitStructureObject> limits;



            if (instrument != null)
            {
                TraceAndConsoleHelper.TraceWriteLine("Entering measurementDtm != null && instrument != null");
                // Parameter 0 must exist exactly once in the measurement definition.
                // SingleOrDefault throws if it is defined more than once, and the explicit check
                // throws if it is missing.
                var measurementGuId = CreateMeasurementGuId(measDt, instrument.SerialNumber, measGuId);
                measurementObject.SetMeasurementId(measurementGuId);
                TraceAndConsoleHelper.TraceWriteLine("Count Params Id=0: {0}", measurementObject.MeasurementParameters.Count(x => x.BaseObject.Id == 0));
                var codeParameter = measurementObject.MeasurementParameters.SingleOrDefault(x => x.BaseObject.Id == 0);
                if (codeParameter == null)
                {
                    throw new Exception($"Parameter Id:{0} not defined in Measurement Id:{measurementObject.BaseObject.Id}!");
                }
                codeParameter.AddValue(new TrDataValue(measurementGuId, false));
            }

            TraceAndConsoleHelper.TraceWriteLine("Count Params Id=1: {0}", measurementObject.MeasurementParameters.Count(x => x.BaseObject.Id == 1));
            // Parameter 1 holds the raw date string as given, not the parsed value. Single throws
            // unless the definition contains exactly one such parameter, and this happens whether
            // or not an instrument was supplied.
            measurementObject.MeasurementParameters.Single(x => x.BaseObject.Id == 1).AddValue(new TrDataValue(dateTimeOfMeas, true));


            if (instrument != null)
            {
                measurementObject.SetInstrument(instrument);
            }

            TraceAndConsoleHelper.TraceWriteLine("Entering status");
            // Status is overridden only when the record carries exactly one status link. The raw
            // value must be an integer string, and it is remapped only if the first status table,
            // the one with ObjectId -1, has an entry for it. For example, a raw value of "3"
            // mapped to "1" gives status 1, and an unmapped "3" stays 3.
            if (dataIn.MeasurementStatus != null && dataIn.MeasurementStatus.Links.Count == 1)
            {
                var newStatusValue =
                    enumTranslator
                        .GetEnumTranslatedData(_assembly, schemaFile)
                        .Where(x => x.EnumType == BaseEnumTranslatorObjectType.BaseEnumTranslatorObjectTypeStatus && x.ObjectId == -1).ToList();
                var statusValue = Convert.ToInt32(dataIn.MeasurementStatus.Links[0].Value);
                if (newStatusValue[0].EnumDictionary.ContainsKey(statusValue.ToString()))
                {
                    statusValue = Convert.ToInt32(newStatusValue[0].EnumDictionary[statusValue.ToString()]);
                }
                measurementObject.Status = new GeneralStatusWraper(statusValue);
            }

            limits = new List<TrMeasurementLimitStructureObject>();

            TraceAndConsoleHelper.TraceWriteLine("Entering SubFunctions");
            // Sub-function links are processed before function links. Because parameter and result
            // values are appended, this order decides which values come first when both groups
            // target the same object.
            foreach (var subFunctionObject in dataIn.SubFunctionsLinkingObjects)
            {
                foreach (var linkWithTypeAndValue in subFunctionObject.Links)
                {
                    var rawValue = linkWithTypeAndValue.Value;
                    if (CanBeSkipedOnEmpty(rawValue))
                    {
                        continue;
                    }

                    ConvertLinksToObjectsForMeasurements(dataIn, instrument, schemaFile, subFunctionObject, rawValue, linkWithTypeAndValue, enumTranslator, measurementObject, limits);
                }
            }

            TraceAndConsoleHelper.TraceWriteLine("Entering Functions");
            foreach (var functionObject in dataIn.FunctionObjects)
            {
                foreach (var linkWithTypeAndValue in functionObject.Links)
                {
                    var rawValue = linkWithTypeAndValue.Value;

                    if (CanBeSkipedOnEmpty(rawValue))
                    {
                        continue;
                    }

                    ConvertLinksToObjectsForMeasurements(dataIn, instrument, schemaFile, functionObject, rawValue, linkWithTypeAndValue, enumTranslator, measurementObject, limits);
                }
            }

            foreach (var limit in limits)
            {
                measurementObject.AddLimit(limit);
            }

            return measurementObject;
        }

        /// <summary>
        /// Selects the base link of the requested type. A lone candidate is returned without
        /// checking its conditionals. When there are several, the first candidate whose
        /// conditionals all match wins, and null is returned when none match or none exist.
        /// </summary>
        private static LinkedBaseObject GetAppropriateBaseLinkedObject(MeasurementData dataIn, MeasurementData measDataIn, LinkedBaseObjectType type)
        {
            var potential = dataIn.BaseTypeLinks.Where(x => x.LinkType == type).ToList();
            if (potential.Count == 1)
            {
                return potential.First();
            }
            foreach (var linkedBaseObject in potential)
            {
                var conditionalStatisfied = true;
                foreach (var linkedBaseObjectConditional in linkedBaseObject.Conditionals)
                {
                    // Each conditional names a function by its parameter index. Single throws if
                    // no function, or more than one, has that index, and only the first link's
                    // value is compared, as an exact string match.
                    var conditionalFunction = measDataIn.FunctionObjects.Single(x => linkedBaseObjectConditional.IndexId == Convert.ToInt32(x.ParamIndex));
                    if (linkedBaseObjectConditional.Value != conditionalFunction.Links.First().Value)
                    {
                        conditionalStatisfied = false;
                    }
                }

                if (conditionalStatisfied)
                {
                    return linkedBaseObject;
                }
            }
            return null;
        }


        /// <summary>
        /// Shared value pipeline for measurement links. The order of steps matters, because each
        /// one works on the output of the previous one: condition gate, regex split, fixed-count
        /// trim, suffix trim, pattern extraction, then decoding, before dispatch by linked type.
        /// </summary>
        private void ConvertLinksToObjectsForMeasurements(
            MeasurementData dataIn,
            StructureInstrument instrument,
            string schemaFile,
            FunctObject functionObject,
            string rawValue,
            LinkWithTypeAndValue linkWithTypeAndValue,
            BaseObjectTranslatorRepository enumTranslator,
            TrMeasurementStructureObject measurementObject,
            List<TrMeasurementLimitStructureObject> limits
            )
        {
            // A true result means the link fails its conditions and is skipped without adding
            // anything.
            if (TestForSatisfieConditions(dataIn, instrument, functionObject))
            {
                return;
            }

            if (functionObject.SplittingConditions.Any())
            {
                rawValue = ParseStrigAsConditioned(functionObject, rawValue);
            }

            if (linkWithTypeAndValue.TrimOnEndNumberOfChars != null)
            {
                // Removes a fixed number of trailing characters, e.g. "12.5V" with a count of 1
                // becomes "12.5". A count larger than the value's length makes Substring throw.
                rawValue = rawValue.Substring(0, rawValue.Length - linkWithTypeAndValue.TrimOnEndNumberOfChars.Value);
            }

            if (!string.IsNullOrEmpty(linkWithTypeAndValue.TrimOnEndString))
            {
                rawValue = StringHelpers.RemoveFromEnd(rawValue, linkWithTypeAndValue.TrimOnEndString);
            }

            // Replaces the value with the configured patterns found inside it, joined by single
            // spaces in configuration order rather than in the order they appear in the value. For
            // example, "WARN_B ERR_A" with patterns ERR_A then WARN_B gives "ERR_A WARN_B". If no
            // pattern matches, the value becomes empty.
            if (functionObject.PatternExtractConditions.Any())
            {
                var returningValue = "";
                foreach (var patternExtractConditions in functionObject.PatternExtractConditions)
                {
                    foreach (var av in patternExtractConditions.ConnditionPaterns)
                    {
                        if (rawValue.Contains(av))
                        {
                            returningValue = returningValue + av + " ";
                        }
                    }
                }
                returningValue = returningValue.Trim();
                rawValue = returningValue;
            }

            if (ReplaceEncodedValues != null)
            {
                rawValue = ReplaceEncodedValues(rawValue);
            }

            switch (linkWithTypeAndValue.LinkedObjectType)
            {
                case FunctObjectParamType.MeasurementResult:
                case FunctObjectParamType.InspectionResult:
                    {
                        // Result and inspection-result links both create a new result object per
                        // link value and add it to the measurement immediately.
                        var resObject = new TrMeasurementResultStructureObject(linkWithTypeAndValue.LinkedObjectId);
                        if (linkWithTypeAndValue.RawValueNeedsToBeTranslated)
                        {
                            var newRes = enumTranslator
                                .GetEnumTranslatedData(_assembly, schemaFile)
                                .Where(x => x.EnumType == BaseEnumTranslatorObjectType.BaseEnumTranslatorObjectTypeResult && x.ObjectId == resObject.BaseObject.Id).ToList();
                            // Translation applies only when exactly one result table exists for
                            // this object id and it has an entry for the trimmed value; otherwise
                            // the value is kept as is, including its whitespace.
                            if (newRes.Count == 1 && newRes[0].EnumDictionary.ContainsKey(rawValue.Trim()))
                            {
                                rawValue = newRes[0].EnumDictionary[rawValue.Trim()];
                            }
                        }

                        if (resObject.BaseObject.UnitAndPrefix != null && resObject.BaseObject.UnitAndPrefix.Unit != null && resObject.BaseObject.UnitAndPrefix.Unit.Id > -1)
                        {
                            // The unit's coded value is appended to the raw text whenever the
                            // object defines a unit with a non-negative id, so the later value
                            // conversion sees the number together with its unit.
                            rawValue += resObject.BaseObject.UnitAndPrefix.Unit.CodedValue;
                        }
                        TrDataValue value;
                        // Dash placeholders, and values that are exactly the unit ending after the
                        // unit is appended, are stored as an empty, non-decoded value. For
                        // example, an empty reading with unit "V" becomes "V"; if the link's
                        // UnitEnding is "V", the stored value is empty.
                        if (rawValue.StartsWith("---") || String.CompareOrdinal(linkWithTypeAndValue.UnitEnding, rawValue) == 0)
                        {
                            value = new TrDataValue(String.Empty, false);
                        }
                        else
                        {
                            value = new TrDataValue(rawValue, linkWithTypeAndValue.RawValueDecodingValueWithUnit);
                        }
                        resObject.AddValue(value);
                        measurementObject.AddResult(resObject);
                        break;
                    }
                case FunctObjectParamType.MeasurementParameter:
                    {
                        AssignParameterConvertingLinksToObject(measurementObject, rawValue, linkWithTypeAndValue, enumTranslator, schemaFile);
                        break;
                    }
                case FunctObjectParamType.MeasurementLimit:
                    {
                        // Limits are built the same way as results, using the result enum tables
                        // keyed by the limit's id, but they go into the shared list rather than
                        // straight into the measurement.
                        var limObject = new TrMeasurementLimitStructureObject(linkWithTypeAndValue.LinkedObjectId);
                        if (linkWithTypeAndValue.RawValueNeedsToBeTranslated)
                        {
                            var newRes = enumTranslator
                                .GetEnumTranslatedData(_assembly, schemaFile)
                                .Where(x => x.EnumType == BaseEnumTranslatorObjectType.BaseEnumTranslatorObjectTypeResult && x.ObjectId == limObject.BaseObject.Id).ToList();
                            if (newRes.Count == 1 && newRes[0].EnumDictionary.ContainsKey(rawValue.Trim()))
                            {
                                rawValue = newRes[0].EnumDictionary[rawValue.Trim()];
                            }
                        }
                        if (limObject.BaseObject.UnitAndPrefix != null && limObject.BaseObject.UnitAndPrefix.Unit != null && limObject.BaseObject.UnitAndPrefix.Unit.Id > -1)
                        {
                            rawValue += limObject.BaseObject.UnitAndPrefix.Unit.CodedValue;
                        }
                        TrDataValue value;

                        if (rawValue.StartsWith("---") || String.CompareOrdinal(linkWithTypeAndValue.UnitEnding, rawValue) == 0)
                        {
                            value = new TrDataValue(String.Empty, false);
                        }
                        else
                        {
                            value = new TrDataValue(rawValue, linkWithTypeAndValue.RawValueDecodingValueWithUnit);
                        }
                        limObject.addValue(value);
                        limits.Add(limObject);
                        break;
                    }
                case FunctObjectParamType.MeasurementInternal:
                    // The do/while(false) wrapper lets the outer break leave early when no
                    // sub-type is set. Inside the inner switch, break only exits that switch.
                    // Sub-types other than parameter and graph are ignored.
                    do
                    {
                        if (linkWithTypeAndValue.SubLinkedObjectType == null)
                        {
                            break;
                        }
                        switch (linkWithTypeAndValue.SubLinkedObjectType.Value)
                        {
                            case FunctObjectParamType.MeasurementParameter:
                                AssignParameterConvertingLinksToObject(measurementObject, rawValue, linkWithTypeAndValue, enumTranslator, schemaFile);
                                break;
                            case FunctObjectParamType.Graph:
                                AssignGraphToConvertingLinksToObject(measurementObject, rawValue, linkWithTypeAndValue);
                                break;
                        }
                    } while (false);
                    break;
                case FunctObjectParamType.Graph:
                    {
                        AssignGraphToConvertingLinksToObject(measurementObject, rawValue, linkWithTypeAndValue);
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// Inspection counterpart of the measurement pipeline, with identical preprocessing. Only
        /// custom-value links produce output, and there is no unit appending or dash-placeholder
        /// handling, so the value is stored as text.
        /// </summary>
        private void ConvertLinksToObjectsForInspection(
           MeasurementData dataIn,
           StructureInstrument instrument,
           string schemaFile,
           FunctObject functionObject,
           string rawValue,
           LinkWithTypeAndValue linkWithTypeAndValue,
           BaseObjectTranslatorRepository enumTranslator,
           TrInspectionStructureObject inspectionObject
           )
        {
            if (TestForSatisfieConditions(dataIn, instrument, functionObject))
            {
                return;
            }

            if (functionObject.SplittingConditions.Any())
            {
                rawValue = ParseStrigAsConditioned(functionObject, rawValue);
            }

            if (linkWithTypeAndValue.TrimOnEndNumberOfChars != null)
            {
                rawValue = rawValue.Substring(0, rawValue.Length - linkWithTypeAndValue.TrimOnEndNumberOfChars.Value);
            }

            if (!string.IsNullOrEmpty(linkWithTypeAndValue.TrimOnEndString))
            {
                rawValue = StringHelpers.RemoveFromEnd(rawValue, linkWithTypeAndValue.TrimOnEndString);
            }

            if (functionObject.PatternExtractConditions.Any())
            {
                var returningValue = "";
                foreach (var patternExtractConditions in functionObject.PatternExtractConditions)
                {
                    foreach (var av in patternExtractConditions.ConnditionPaterns)
                    {
                        if (rawValue.Contains(av))
                        {
                            returningValue = returningValue + av + " ";
                        }
                    }
                }
                returningValue = returningValue.Trim();
                rawValue = returningValue;
            }

            if (ReplaceEncodedValues != null)
            {
                rawValue = ReplaceEncodedValues(rawValue);
            }

            switch (linkWithTypeAndValue.LinkedObjectType)
            {
                case FunctObjectParamType.InspectionCustomValue:
                    {
                        if (linkWithTypeAndValue.RawValueNeedsToBeTranslated)
                        {
                            // Custom-value tables are keyed by the link's own object id, since no
                            // structure object is created before lookup.
                            var newRes = enumTranslator
                                .GetEnumTranslatedData(_assembly, schemaFile)
                                .Where(x => x.EnumType == BaseEnumTranslatorObjectType.BaseEnumTranslatorObjectTypeCustomValue && x.ObjectId == linkWithTypeAndValue.LinkedObjectId).ToList();
                            if (newRes.Count == 1 && newRes[0].EnumDictionary.ContainsKey(rawValue.Trim()))
                            {
                                rawValue = newRes[0].EnumDictionary[rawValue.Trim()];
                            }
                        }

                        inspectionObject.CustomValues.Add(new TrInspectionValue() { Value = rawValue });
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns true when the link must be skipped: either the value conditions fail, or the
        /// region conditions fail. Region conditions read the instrument's region, so links that
        /// carry them need a non-null instrument.
        /// </summary>
        private bool TestForSatisfieConditions(MeasurementData dataIn, StructureInstrument instrument, FunctObject functionObject)
        {
            if (
                functionObject.Conditions != null
                && functionObject.Conditions.Any()
                && !SatisfieConditions(
                    functionObject
                    , dataIn.FunctionObjects
                    )
                )
            {
                return true;
            }

            if (
                functionObject.ConditionRegions != null
                && functionObject.ConditionRegions.Any()
                && !SatisftieRegionCondition(
                    functionObject,
                    instrument.InstrumentRegion
                    )
                )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// StructureShemaHolder is read as "graph:stream:axis" ids, e.g. "3:1:2" targets axis 2 of
        /// stream 1 in graph 3. Each part must be an integer.
        /// </summary>
        private void AssignGraphToConvertingLinksToObject(
            TrMeasurementStructureObject measurementObject,
            string rawValue,
            LinkWithTypeAndValue linkWithTypeAndValue
            )
        {
            var splitedGraphStructureInfo = linkWithTypeAndValue.StructureShemaHolder.Split(':');

            var inGraphHolder = measurementObject.MeasurementGraphs.SingleOrDefault(x => x.BaseObject.Id == Convert.ToInt32(splitedGraphStructureInfo[0]));
            // The graph holder is created on first use and reused afterwards, so later links that
            // point at the same graph add values to the same instance.
            if (inGraphHolder == null)
            {
                inGraphHolder = new MeasurementGraphsStructureObject(Convert.ToInt32(splitedGraphStructureInfo[0]));
                measurementObject.MeasurementGraphs.Add(inGraphHolder);
            }

            // The stream and the axis must each exist exactly once in the graph definition,
            // otherwise Single throws. The value is appended to that axis's series.
            inGraphHolder
                .Streams.Single(x => x.BaseObject.Id == Convert.ToInt32(splitedGraphStructureInfo[1]))//musi byc
                .Axis.Single(x => x.Axe.Id == Convert.ToInt32(splitedGraphStructureInfo[2]))//musi byc
                .AddValue(new TrDataValue(rawValue, linkWithTypeAndValue.RawValueDecodingValueWithUnit));
        }

        /// <summary>
        /// Writes one link value into an existing measurement parameter, translating it through the
        /// parameter tables, appending the unit and applying the same empty-value rule as results.
        /// Values are added, not replaced, so repeated links accumulate.
        /// </summary>
        private void AssignParameterConvertingLinksToObject(TrMeasurementStructureObject measurementObject, string rawValue, LinkWithTypeAndValue linkWithTypeAndValue, BaseObjectTranslatorRepository enumTranslator, string schemaFile)
        {
            var resParam = measurementObject.MeasurementParameters.SingleOrDefault(x => x.BaseObject.Id == linkWithTypeAndValue.LinkedObjectId);
            if (resParam == null)
            {
                // Unlike results, parameters are never created on demand; a link naming an
                // undefined parameter id aborts the whole parse.
                throw new Exception($"Parameter Id:{linkWithTypeAndValue.LinkedObjectId} not defined in Measurement Id:{measurementObject.BaseObject.Id}!");
            }

            if (linkWithTypeAndValue.RawValueNeedsToBeTranslated)
            {
                var newParamValue = enumTranslator
                   .GetEnumTranslatedData(_assembly, schemaFile)
                       .Where(
                           x =>
                               x.EnumType == BaseEnumTranslatorObjectType.BaseEnumTranslatorObjectTypeParameter && x.ObjectId == resParam.BaseObject.Id).ToList();
                if (newParamValue.Count == 1 && newParamValue[0].EnumDictionary.ContainsKey(rawValue.Trim()))
                {
                    rawValue = newParamValue[0].EnumDictionary[rawValue.Trim()];
                }
            }

            if (resParam.BaseObject.UnitAndPrefix != null && resParam.BaseObject.UnitAndPrefix.Unit != null && resParam.BaseObject.UnitAndPrefix.Unit.Id > -1)
            {
                rawValue += resParam.BaseObject.UnitAndPrefix.Unit.CodedValue;
            }
            TrDataValue convertedValue;
            if (rawValue.StartsWith("---") || String.CompareOrdinal(linkWithTypeAndValue.UnitEnding, rawValue) == 0)
            {
                convertedValue = new TrDataValue(String.Empty, false);
            }
            else
            {
                convertedValue = new TrDataValue(rawValue, linkWithTypeAndValue.RawValueDecodingValueWithUnit);
            }


            resParam.AddValue(convertedValue);
        }

        /// <summary>
        /// All conditions must pass, like a logical AND. Conditions whose value type is neither int
        /// nor string add no check and are treated as passed. Each check reads only the first link
        /// value of the target function.
        /// </summary>
        private bool SatisfieConditions(FunctObject functObject, IEnumerable<FunctObject> functObjects)
        {
            foreach (var condition in functObject.Conditions)
            {
                FunctObject secondParam = null;
                if (condition.SubTargetId != null)
                {
                    // With a sub-target, the n-th function sharing the target index is used,
                    // counted from zero in record order; an index past the end throws.
                    secondParam = functObjects.Where(x => x.ParamIndex == condition.TargetId.ToString()).ToList()[condition.SubTargetId.Value];
                }
                else
                {
                    var res =
                        functObjects.Where(x => x.ParamIndex == condition.TargetId.ToString()).ToList();

                    // Without a sub-target, a lone match is used directly. Among several matches,
                    // the one typed as status code is chosen, and more than one status code makes
                    // SingleOrDefault throw.
                    secondParam = res.Count == 1
                        ? res[0]
                        : res.SingleOrDefault(x => x.ParamType == FunctObjectParamType.MeasurementStatusCode);
                }
                if (secondParam == null)
                {
                    throw new Exception("secondParam NULL in SatisfieConditions(FunctObject functObject, IEnumerable<FunctObject> functObjects)");
                }

                if (condition.ConditionValueType == typeof(int))
                {
                    if (!CompareIntsWithSign(condition.ConditionValue, secondParam.Links[0].Value, condition.ConditionSign))
                    {
                        return false;
                    }
                }
                if (condition.ConditionValueType == typeof(string))
                {
                    // A failed string condition returns false straight away; a satisfied one
                    // lets the loop continue to the later conditions in the list.
                    switch (condition.ConditionSign)
                    {
                        case "==":
                            if (condition.ConditionValue == secondParam.Links[0].Value)
                            { break; }
                            else
                            { return false; }
                        case "CONTAINS":
                            if (secondParam.Links[0].Value.Contains(condition.ConditionValue))
                            { break; }
                            else
                            { return false; }
                        default:
                            return false;
                    }
                }
            }
            return true;
        }

        private bool SatisftieRegionCondition(FunctObject functObject, SimpleRegion region)
        {
            // Looks up the region rule whose master matches the instrument's region. The check
            // passes when masking the region's child bits with the rule's mask keeps all of them.
            // For example, a mask of 6 and a child value of 2 gives 2, which passes, while a child
            // value of 1 gives 0 and fails.
            var masterInfo = functObject.ConditionRegions.SingleOrDefault(s => s.MasterRegion == region.Id);
            var result = masterInfo?.ChildRegionMask & region.ChildMaskValue;

            return result == region.ChildMaskValue ? true : false;
        }

        /// <summary>
        /// Only the first splitting condition is used. SplittingString is passed to Regex.Split as
        /// a regular expression, so characters such as "." or "|" act as regex operators, not as
        /// literal text.
        /// </summary>
        private string
            ParseStrigAsConditioned(FunctObject functObject, string dataIn)
        {
            string dataToBeReturned = dataIn;
            var condition = functObject.SplittingConditions[0];
            // Takes the part at the configured index, e.g. "A;B;C" split on ";" at position 1
            // gives "B". An index beyond the number of parts throws.
            var work = Regex.Split(dataToBeReturned, condition.SplittingString)[condition.ArrayPossitionValue];
            if (!string.IsNullOrEmpty(work))
            {
                // Steps run in this order: trim, prefix the splitting text, keep the left part,
                // keep the right part, drop from the left, drop from the right. Each length step
                // is skipped when its count exceeds the current length. For example, " 12345 "
                // trimmed, with left 4 and then drop-left 1, gives "234".
                if (condition.TrimData)
                {
                    work = work.Trim();
                }
                if (condition.KeepSplittingString)
                {
                    // The literal pattern text is prepended, not the separator text actually
                    // matched, which differs when the pattern is a regex.
                    work = condition.SplittingString + work;
                }
                if (condition.UseOnlyLeftChars != null)
                {
                    if (condition.UseOnlyLeftChars.Value <= work.Length)
                    {
                        work = work.Substring(0, condition.UseOnlyLeftChars.Value);
                    }
                }
                if (condition.UseOnlyRightChars != null)
                {
                    if (condition.UseOnlyRightChars.Value <= work.Length)
                    {
                        work = work.Substring(work.Length - condition.UseOnlyRightChars.Value,
                                                           condition.UseOnlyRightChars.Value);

                    }
                }
                if (condition.RemoveLeftChars != null)
                {
                    if (condition.RemoveLeftChars.Value <= work.Length)
                    {
                        work = work.Substring(condition.RemoveLeftChars.Value, work.Length - condition.RemoveLeftChars.Value);

                    }
                }
                if (condition.RemoveRightChars != null)
                {
                    if (condition.RemoveRightChars.Value <= work.Length)
                    {
                        // RemoveRightChars characters are removed from the end, e.g. "ABCDEF"
                        // with 2 gives "ABCD".
                        work = work.Substring(0, work.Length - condition.RemoveRightChars.Value);
                    }
                }
                return work;
            }
            // A null or empty part is returned untouched, with none of the trimming or cutting
            // applied.
            return work;
        }

        private bool CompareIntsWithSign(string first, string second, string sign)
        {
            // The first operand is the condition's value and the second is the function's link
            // value; both must be integer text or Convert throws. For example, a condition "5"
            // with "<" passes for a link value of "7", since 5 is not greater than 7.
            var firstInt = Convert.ToInt32(first);
            var secondInt = Convert.ToInt32(second);
            switch (sign)
            {
                // Each case returns false on failure and true otherwise. The "<" and ">" cases
                // also pass when the values are equal, e.g. first 5, second 5 passes "<"; "<="
                // and ">=" also pass on equality.
                case "==" : if (firstInt != secondInt)
                    {
                        return false;
                    }
                    break;
                case "<": if (firstInt > secondInt)
                  {
                      return false;
                  };
                    break;
                case ">": if (firstInt < secondInt)
                    {
                        return false;
                    };
                    break;
                case "<=": if (firstInt > secondInt)
                    {
                        return false;
                    };
                    break;
                case ">=": if (firstInt < secondInt)
                    {
                        return false;
                    };
                    break;
                default:
                    throw new Exception("Sign not supported!");
            }
            return true;
        }

        /// <summary>
        /// Signature for the skip test that runs on each raw link value.
        /// </summary>
        public delegate bool DelegateCanBeSkipedOnEmpty(string value);
        /// <summary>
        /// Signature for the optional decoding step that runs on each processed link value.
        /// </summary>
        public delegate string DelegateReplaceEncodedValues(string dataIn);

        #region Public Methods


        /// <summary>
        /// Concatenates a 14-digit timestamp (year, month, day, hour, minute, second), then the
        /// supplied id, then the serial. For example, with id "AB" and serial "S1", the timestamp
        /// digits are followed by "ABS1".
        /// </summary>
        public static string CreateMeasurementGuId(DateTime measurementDtm, string serial, string measGuId)
        {
            return measurementDtm.ToString("yyyyMMddHHmmss") + measGuId + serial;
        }

        /// <summary>
        /// Builds an inspection object. Only function objects typed as status code are processed,
        /// sub-functions are ignored, and the measurement id is set after the links rather than
        /// before. Parameters 0 and 1 are not filled here.
        /// </summary>
        public TrInspectionStructureObject ParseToInspectionObject(MeasurementData dataIn, string dateTimeOfMeas, string measGuId, StructureInstrument instrument, string schemaFile)
        {
            var enumTranslator = new BaseObjectTranslatorRepository();

            var baseObject = GetAppropriateBaseLinkedObject(dataIn, dataIn, LinkedBaseObjectType.Inspection);

            var inspectionObject = new TrInspectionStructureObject(RandomGenerator.Generate(16, false), baseObject.Id)
            {
                Name = dataIn.FunctionName,
                Status = new GeneralStatusWraper(GeneralStatus.Nok)
            };

            DateTime measDt;
            // The TryParse result is ignored, so an unparsable date leaves the DateTime default
            // value in TestDateTime and in the generated id.
            DateTime.TryParse(dateTimeOfMeas, out measDt);
            inspectionObject.TestDateTime.Value=measDt;

            if (instrument != null)
            {
                inspectionObject.SetInstrument(instrument);
            }

            TraceAndConsoleHelper.TraceWriteLine("Entering status");
            if (dataIn.MeasurementStatus != null && dataIn.MeasurementStatus.Links.Count == 1)
            {
                var newStatusValue =
                    enumTranslator
                        .GetEnumTranslatedData(_assembly, schemaFile)
                        .Where(x => x.EnumType == BaseEnumTranslatorObjectType.BaseEnumTranslatorObjectTypeStatus && x.ObjectId == -1).ToList();
                var statusValue = Convert.ToInt32(dataIn.MeasurementStatus.Links[0].Value);
                if (newStatusValue[0].EnumDictionary.ContainsKey(statusValue.ToString()))
                {
                    statusValue = Convert.ToInt32(newStatusValue[0].EnumDictionary[statusValue.ToString()]);
                }
                inspectionObject.Status = new GeneralStatusWraper(statusValue);
            }


            // Filtering to status-code functions means every other function object in the record
            // is left out of the inspection.
            foreach (var functionObject in dataIn.FunctionObjects.Where(x => x.ParamType == FunctObjectParamType.MeasurementStatusCode))
            {
                foreach (var linkWithTypeAndValue in functionObject.Links)
                {
                    var rawValue = linkWithTypeAndValue.Value;

                    if (CanBeSkipedOnEmpty(rawValue))
                    {
                        continue;
                    }

                    ConvertLinksToObjectsForInspection(dataIn, instrument, schemaFile, functionObject, rawValue, linkWithTypeAndValue, enumTranslator, inspectionObject);
                }
            }

            #region instrument

            // The id uses the same composition as the measurement path but is not copied into any
            // parameter.
            if (instrument != null)
            {
                TraceAndConsoleHelper.TraceWriteLine("Entering measurementDtm != null && instrument != null");
                var measurementGuId = CreateMeasurementGuId(measDt, instrument.SerialNumber, measGuId);
                inspectionObject.SetMeasurementId(measurementGuId);
            }
            #endregion

            return inspectionObject;
        }
        #endregion
    }


}
