/*
 * Walks a tree of structure objects depth first and writes each object as lines of debug text into
 * a caller-supplied StringBuilder. For every object it fills a TxtExpBaseObject with its valued
 * parameters, its predefined inspections and one measurement per single test, then appends that
 * object's formatted text before descending into its children. Each measurement's results are
 * sorted into main and sub-results using the display info registered for the measurement id. Each
 * measurement result is also paired with the limits that the measurement's limit-comparer infos
 * link to it.
 */
namespace IxvoTro.StructureTranslator.DebugTxtExporter {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Threading.Tasks;

    using Ion.Sdk.Ddr;
    using Ion.Sdk.Ici.Data.Common;
    using Ion.Sdk.Ici.Data.Measurements;
    using Ion.Sdk.Ici.Data.StructureObjects;
    using Ion.Sdk.Ici.Data.Tests;

    internal interface IDebugTxtExporter {
        Task ExportToTxtAsync(IEnumerable<IciStructureObject> objects, StringBuilder builder, bool includeGuid = true);        
    }

    internal class DebugTxtExporter : IDebugTxtExporter {


        /// <summary>
        /// Starts at the root level with no parent. Text is only appended, so anything already in
        /// the builder is kept ahead of the export.
        /// </summary>
        public Task ExportToTxtAsync(IEnumerable<IciStructureObject> objects, StringBuilder builder, bool includeGuid = true) {
            return this.ExportToTxtAsync(objects, null, builder, includeGuid);
        }

        private async Task ExportToTxtAsync(IEnumerable<IciStructureObject> objects, IciStructureObject parent, StringBuilder builder, bool guid) {
            foreach (var structureObject in objects) {
                // With guid false the object carries an empty string instead of its Guid. The flag
                // is passed unchanged to every child level.
                var export = new TxtExpBaseObject(structureObject.StructureObjectId, guid ? structureObject.Guid : string.Empty);

                if (parent != null) {
                    // The parent's GuId slot holds the parent's id as text, so it is never empty
                    // and TxtExpBaseObject prints a .Parent line for every non-root object.
                    export.Parent = new TxtExpBaseObject(parent.StructureObjectId, parent.StructureObjectId.ToString());
                }

                // Only parameters that have a value are exported, ordered by id so repeated
                // exports line up.
                var parameterList = structureObject.Parameters.Where(x => x.HasValue).OrderBy(x => x.ParameterId);
                var pred = new List<IciSingleTest>();
                var pred2 = new List<IciPredefinedInspection>();
                foreach (var param in parameterList) {
                    var p = new TxtExpIdValues(param.ParameterId);

                    // A parameter can add one general value, several generic values, or none. If
                    // it is of neither type it is still listed, and its line shows V=[].
                    var infoObject = param as IciBaseParameterWithGeneralValue;
                    if (infoObject != null) {
                        p.Values.Add(infoObject.Value);
                    }

                    var genObject = param as IciBaseParameterWithGenericValue;
                    if (genObject != null) {
                        foreach (var gvar in genObject.Values) {
                            p.Values.Add(gvar.Value);
                        }
                    }
                    export.Parameters.Add(p);
                }

                // Tests are split by runtime type. A test that is neither a single test nor a
                // predefined inspection is not exported.
                foreach (var test in structureObject.Tests) {
                    var tt = test as IciSingleTest;
                    if (tt != null) {
                        pred.Add(tt);
                    }

                    var tuu = test as IciPredefinedInspection;
                    if (tuu != null) {
                        pred2.Add(tuu);
                    }
                }

                // Only the top-level inspections are sorted by id. Nested children keep their
                // source order in AddInspections.
                AddInspections(export.Inspections, pred2.OrderBy(i => i.InspectionId).ToList());

                foreach (var p in pred.OrderBy(t => t.Measurement.MeasurementId)) {
                    IciSingleTest singleTest;
                    if (p != null) {
                        singleTest = p;
                        var meas = new TxtExpMeasurement(singleTest.Measurement.MeasurementId, singleTest.Guid) { MeasurementStatus = (int)singleTest.Measurement.Status };
                        // Each measurement parameter contributes exactly one value, read through
                        // the general-value parameter type.
                        foreach (var param in singleTest.Measurement.Parameters.OrderBy(x => x.ParameterId)) {
                            var paramv = new TxtExpIdValues(param.ParameterId);

                            paramv.Values.Add((param as IciBaseParameterWithGeneralValue).Value);
                            meas.MeasurementParameters.Add(paramv);
                        }


                        var measId = singleTest.Measurement.MeasurementId;
                        // Single needs exactly one display info for the measurement id. If there
                        // is none, or more than one, it throws InvalidOperationException and the
                        // export stops.
                        var measurementInfo = DataDisplayInfos.MeasurementInfoList.Single(m => m.Id == measId);
                        foreach (var r in singleTest.Measurement.Results.OrderBy(x => x.ResultId)) {
                            IciMeasurementResult tmpResult = r;
                            var resWithLimits = new TxtExpResultWithLimits();
                            resWithLimits.Result = new TxtExpIdValues(tmpResult.ResultId);
                            resWithLimits.Result.Values.Add(tmpResult.Value);

                            var resList =await measurementInfo.GetResultInfoListAsync();
                            // A result whose id appears in the measurement's result info list
                            // becomes a main result (.MR). Any other result is written as a
                            // sub-result (.SMR).
                            if (resList.Any(r1 => r1.Id == tmpResult.ResultId)) {
                                meas.ResultsWithLimits.Add(resWithLimits);
                            } else {
                                meas.SubResultsWithLimits.Add(resWithLimits);
                            }

                            // Limit-comparer infos from both the main and sub lists are kept when
                            // they point at this result. For example, for result 5 with infos
                            // pointing at results 5 and 6, only the first is kept.
                            List<IMeasurementResultLimitWithComparerInfo> info = new List<IMeasurementResultLimitWithComparerInfo>();
                            foreach (var limitWithComparer in measurementInfo.ResultLimitWithComparerInfoList) {
                                if ((await limitWithComparer.GetResultInfoAsync()).Id == tmpResult.ResultId) {
                                    info.Add(limitWithComparer);
                                }
                            }

                            foreach (var limitWithComparer in measurementInfo.SubResultLimitWithComparerInfoList) {
                                if ((await limitWithComparer.GetResultInfoAsync()).Id == tmpResult.ResultId) {
                                    info.Add(limitWithComparer);
                                }
                            }

                            foreach (var tmp in info) {
                                var rlimitInfo = await tmp.GetLimitInfoAsync();
                                // A limit id that the measurement does not carry is skipped. Two
                                // limits with the same id make SingleOrDefault throw.
                                IciMeasurementLimit limit = singleTest.Measurement.Limits.SingleOrDefault(measurementLimit => measurementLimit.LimitId == rlimitInfo.Id);
                                if (limit != null) {
                                    var limitz = new TxtExpIdValues(limit.LimitId);
                                    limitz.Values.Add(limit.Value);
                                    resWithLimits.Limits.Add(limitz);
                                }
                            }
                        }

                        export.Measurements.Add(meas);
                    }
                }
                // The object's text is appended before its children are visited, so the output is
                // in pre-order: each object's lines precede all of its descendants' lines.
                builder.Append(export.ToFormattedText());

                if (structureObject.Children.Any()) {
                    await this.ExportToTxtAsync(structureObject.Children, structureObject, builder, guid);
                }
            }
        }

        /// <summary>
        /// Mirrors the inspection tree into TxtExpInspection nodes, recursing through the children.
        /// Each status is stored as its int so the formatter can later look up its name.
        /// </summary>
        internal static void AddInspections(List<TxtExpInspection> inspectionList, List<IciPredefinedInspection> lst) {
            foreach (var t in lst) {
                var insp = new TxtExpInspection(t.InspectionId, t.Guid) { Status = (int)t.Status };
                if (t.Children.Any()) {
                    AddInspections(insp.Children, t.Children);
                }

                inspectionList.Add(insp);
            }
        }
    }
}
