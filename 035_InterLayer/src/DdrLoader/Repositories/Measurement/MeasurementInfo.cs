/*
 * Builds SDK MeasurementInfo models from InterLayer.IntLayer.Measurements. The three public
 * methods only choose which measurements to convert; ConvertToModel does the work. It copies a few
 * scalars and regions and reduces every related collection (results, area groups, sub-results,
 * parameters, graphs, formulas) to lists of ids. Result-limit pairs are resolved through the SDK's
 * default DataProvider. Since those calls fetch other models, what ends up in the limit lists
 * depends on what the provider can supply when the conversion runs.
 */
using System.Collections.Generic;
using Ion.Sdk.Ddr.Models.MeasurementModels;
using InterLayer.DdrLoader.Extensions;
using InterLayer.DdrLoader.Interfaces;
using InterLayer.Measurements.DataSets.Result;

namespace InterLayer.DdrLoader.Repositories.Measurement
{
    public class MeasurementInfo : IBaseInterLaylerRepository<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementInfo>
    {
        public void LoadList(List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementInfo> items)
        {
            // Appends to the caller's list; existing entries stay.
            foreach (global::InterLayer.Measurements.DataSets.Measurement.Measurement mms in InterLayer.IntLayer.Measurements)
            {
                items.Add(ConvertToModel(mms));
            }
        }

        public Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementInfo GetModel(int id)
        {
            foreach (global::InterLayer.Measurements.DataSets.Measurement.Measurement mms in InterLayer.IntLayer.Measurements)
            {
                if (mms.Id == id)
                {
                    return ConvertToModel(mms);
                }
            }

            return null;
        }

        /// <summary>
        /// Stops early once a model has been gathered for each requested id; with duplicate ids the
        /// count is never reached and every measurement is scanned.
        /// </summary>
        public List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementInfo> GetListFromIds(List<int> ids)
        {
            List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementInfo> markets =
                new List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementInfo>();
            foreach (global::InterLayer.Measurements.DataSets.Measurement.Measurement mms in InterLayer.IntLayer.Measurements)
            {
                if (ids.Contains(mms.Id))
                {
                    markets.Add(ConvertToModel(mms));
                }

                if (markets.Count == ids.Count)
                {
                    return markets;
                }
            }

            return markets;
        }

        private Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementInfo ConvertToModel(global::InterLayer.Measurements.DataSets.Measurement.Measurement measurement)
        {
            Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementInfo measurementInfo =
                new Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementInfo();

            measurementInfo.Id = measurement.Id;
            measurementInfo.Name = measurement.Name;
            measurementInfo.IsObsolete = measurement.IsObsolete;

            // Regions go through the ConvertToSimpleRegions extension and are appended, not
            // assigned.
            measurementInfo.RegionInfoList.AddRange(measurement.InRegions.ConvertToSimpleRegions());

            foreach (MeasurementResult measurementResult in measurement.Results)
            {
                measurementInfo.ResultInfoIds.Add(measurementResult.Id);
            }

            foreach (global::InterLayer.AreaGroups.AreaGroup areaGroup in measurement.AreaGroups)
            {
                measurementInfo.AreaGroupsIds.Add(areaGroup.Id);
            }

            // Each limit/result pair is looked up as SDK models by id, and the pair is stored only
            // when both lookups return non-null. If either model is missing, the whole pair is
            // dropped without notice, while the comparer is copied from the InterLayer object as
            // is.
            foreach (var resultLimit in measurement.ResultLimits)
            {
                Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementResultLimitInfo limitInfo =
                    Ion.Sdk.Ddr.DataProvider.Default.GetModel<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementResultLimitInfo>(resultLimit.ResultLimit.Id, false);

                Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementResultInfo resultInfo =
                    Ion.Sdk.Ddr.DataProvider.Default.GetModel<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementResultInfo>(resultLimit.Result.Id, false);

                // The stored ids are read from the returned models, which are the ones the lookups
                // asked for.
                if (limitInfo != null && resultInfo != null)
                {
                    Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementResultLimitWithComparerInfo resultLimitWithComparerInfo =
                        new Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementResultLimitWithComparerInfo()
                        {
                            LimitInfoId = limitInfo.Id,
                            ResultInfoId = resultInfo.Id,
                            Comparer = resultLimit.Comparer
                        };

                    measurementInfo.ResultLimitWithComparerInfoList.Add(resultLimitWithComparerInfo);
                }
            }

            // Sub-result limits follow the same rule as the result limits above but fill the
            // separate SubResultLimitWithComparerInfoList.
            foreach (var resultLimit in measurement.SubResultLimits)
            {
                Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementResultLimitInfo limitInfo =
                    Ion.Sdk.Ddr.DataProvider.Default.GetModel<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementResultLimitInfo>(resultLimit.ResultLimit.Id, false);

                Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementResultInfo resultInfo =
                    Ion.Sdk.Ddr.DataProvider.Default.GetModel<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementResultInfo>(resultLimit.Result.Id, false);

                if (limitInfo != null && resultInfo != null)
                {
                    Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementResultLimitWithComparerInfo resultLimitWithComparerInfo =
                        new Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementResultLimitWithComparerInfo()
                        {
                            LimitInfoId = limitInfo.Id,
                            ResultInfoId = resultInfo.Id,
                            Comparer = resultLimit.Comparer
                        };

                    measurementInfo.SubResultLimitWithComparerInfoList.Add(resultLimitWithComparerInfo);
                }
            }

            // Sub-result ids are added without a duplicate check, in SubResults order.
            foreach (MeasurementResult measurementResult in measurement.SubResults)
            {
                measurementInfo.SubResultInfoIds.Add(measurementResult.Id);
            }

            // ParameterInfoIds is filled without a duplicate check, unlike the sub-parameter and
            // graph id lists below.
            foreach (global::InterLayer.Measurements.DataSets.Parameter.MeasurementParameter measurementParameter in measurement.Parameters)
            {
                measurementInfo.ParameterInfoIds.Add(measurementParameter.Id);

                // A value counts as a sub-parameter when its child type says MeasurementParameter.
                // The as-cast with a null check skips a child whose runtime type differs, and
                // Contains keeps each child id once even when several parameters share it.
                foreach (var value in measurementParameter.Values)
                {
                    if (value.DataParameterChildType == global::InterLayer.Common.CommonSimpleNodes.ParameterChildType.MeasurementParameter)
                    {
                        var childParameter = value.DataParameterChild as global::InterLayer.Measurements.DataSets.Parameter.MeasurementParameter;

                        if (childParameter != null && !measurementInfo.SubParameterInfoIds.Contains(childParameter.Id))
                        {
                            measurementInfo.SubParameterInfoIds.Add(childParameter.Id);
                        }
                    }
                }
            }

            foreach (global::InterLayer.Measurements.DataSets.Graphs.MeasurementGraph graph in measurement.MeasurementGraphs)
            {
                // Contains keeps each graph id once, even if the measurement lists the same graph
                // twice.
                if (!measurementInfo.GraphInfoIds.Contains(graph.Id))
                {
                    measurementInfo.GraphInfoIds.Add(graph.Id);
                }
            }

            foreach (global::InterLayer.BaseClasses.Formulas.DataDisplayFormula dataDisplayFormula in measurement.Formulas)
            {
                // Only formulas with RunInProduction set are listed; the others are left out of
                // the model.
                if (dataDisplayFormula.RunInProduction)
                {
                    measurementInfo.FormulaInfoIds.Add(dataDisplayFormula.Id);
                }
            }

            return measurementInfo;
        }
    }
}
