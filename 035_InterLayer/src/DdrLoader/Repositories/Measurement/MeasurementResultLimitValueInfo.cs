/*
 * Builds SDK value models for the child values of every result limit in
 * IntLayer.MeasurementResultLimits. LoadList emits all values of all limits, and GetList only
 * those of the limit with the given parentId. ConvertToModel names its arguments parameterValue
 * and parameter, but it receives a limit value and its owning MeasurementResultLimit. The parent
 * supplies ParentId and the default flag.
 */
using Ion.Sdk.Ddr.Models.Base;
using Ion.Sdk.Ddr.Models.MeasurementModels;
using InterLayer.DdrLoader.Extensions;
using InterLayer.DdrLoader.Interfaces;
using InterLayer.Measurements.DataSets.Limits;
using System.Collections.Generic;
using System.Linq;

namespace InterLayer.DdrLoader.Repositories.Measurement
{
    public class MeasurementResultLimitValueInfo : IBaseInterLaylerChildRepository<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementResultLimitValueInfo>
    {
        /// <summary>
        /// Loads the list.
        /// </summary>
        /// <param name="items">The items.</param>
        public void LoadList(List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementResultLimitValueInfo> items)
        {
            foreach (var limit in IntLayer.MeasurementResultLimits)
            {
                // Output is ordered limit by limit, then by each limit's values in order.
                foreach (var limitValue in limit.Values)
                {
                    items.Add(ConvertToModel(limitValue, limit));
                }
            }
        }
		/// <summary>
        /// Gets the list.
        /// </summary>
        /// <param name="parentId">The parent identifier.</param>
        /// <returns>List&lt;Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementResultLimitValueInfo&gt;</returns>
        public List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementResultLimitValueInfo> GetList(int? parentId)
        {
            List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementResultLimitValueInfo> list = new List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementResultLimitValueInfo>();
            foreach (var limit in IntLayer.MeasurementResultLimits)
            {
                // A null parentId never equals an int Id under lifted comparison, so it yields an
                // empty list, as does an id no limit has.
                if (limit.Id == parentId)
                {
                    foreach (var limitValue in limit.Values)
                    {
                        list.Add(ConvertToModel(limitValue, limit));
                    }
                    // Stops at the first limit with that Id, even if another limit shares it.
                    return list;
                }
            }
            return list;
        }
        private Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementResultLimitValueInfo ConvertToModel(global::InterLayer.Common.CommonSimpleNodes.SimpleNode parameterValue, MeasurementResultLimit parameter)
        {
            // A value is marked default if its Id appears among the limit's DefaultValues.
            // ChildTypeId stores DataParameterChildType as its underlying int.
            var info = new Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementResultLimitValueInfo()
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
            // Regions are appended once the model exists, via ConvertToSimpleRegions.
            info.RegionInfos.AddRange(parameterValue.InRegions.ConvertToSimpleRegions());
            return info;
        }
    }
}
