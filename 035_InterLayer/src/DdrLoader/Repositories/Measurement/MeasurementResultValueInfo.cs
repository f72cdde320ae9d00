/*
 * Builds SDK value models for the child values of the results in IntLayer.MeasurementResults,
 * mirroring the limit and parameter value repositories. LoadList walks every result and each of
 * its values, and GetList restricts to the result whose Id is parentId. ConvertToModel needs the
 * owning MeasurementResult, passed in as parameter, to set ParentId and to tell whether the value
 * is one of the result's defaults.
 */
using Ion.Sdk.Ddr.Models.Base;
using Ion.Sdk.Ddr.Models.MeasurementModels;
using InterLayer.DdrLoader.Extensions;
using InterLayer.DdrLoader.Interfaces;
using InterLayer.Measurements.DataSets.Result;
using System.Collections.Generic;
using System.Linq;

namespace InterLayer.DdrLoader.Repositories.Measurement
{
    public class MeasurementResultValueInfo : IBaseInterLaylerChildRepository<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementResultValueInfo>
    {
        /// <summary>
        /// Loads the list.
        /// </summary>
        /// <param name="items">The items.</param>
        public void LoadList(List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementResultValueInfo> items)
        {
            foreach (var result in IntLayer.MeasurementResults)
            {
                // Values are appended grouped by result, preserving each result's Values order.
                foreach (var resultValue in result.Values)
                {
                    items.Add(ConvertToModel(resultValue, result));
                }
            }
        }
		/// <summary>
        /// Gets the list.
        /// </summary>
        /// <param name="parentId">The parent identifier.</param>
        /// <returns>List&lt;Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementResultValueInfo&gt;</returns>
        public List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementResultValueInfo> GetList(int? parentId)
        {
            List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementResultValueInfo> list = new List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementResultValueInfo>();
            foreach (var result in IntLayer.MeasurementResults)
            {
                // parentId is nullable, and null matches nothing, so GetList(null) returns an
                // empty list.
                if (result.Id == parentId)
                {
                    foreach (var resultValue in result.Values)
                    {
                        list.Add(ConvertToModel(resultValue, result));
                    }
                    // Returning here means only the first result with that Id contributes values.
                    return list;
                }
            }
            // Reached when no result matches; the caller gets an empty list, never null.
            return list;
        }
        private Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementResultValueInfo ConvertToModel(global::InterLayer.Common.CommonSimpleNodes.SimpleNode parameterValue, MeasurementResult parameter)
        {
            // IsDefaultValue compares ids against DefaultValues rather than object identity, so a
            // default entry that is a different instance with the same Id still counts. The
            // DataParameterChildType enum is stored as its int value.
            var info = new Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementResultValueInfo()
            {
                Id = parameterValue.Id,
                Name = parameterValue.Name,
                IsObsolete = parameterValue.IsObsolete,
                IsDefaultValue = parameter.DefaultValues.Any(x => x.Id == parameterValue.Id),
                ChildId = parameterValue.DataParameterChildsId,
                ChildTypeId = (int)parameterValue.DataParameterChildType,
                ParentId = parameter.Id,
                KeyStringName = parameterValue.KeyStringName,
                Caption = parameterValue.Caption,
            };
            info.RegionInfos.AddRange(parameterValue.InRegions.ConvertToSimpleRegions());
            return info;
        }
    }
}
