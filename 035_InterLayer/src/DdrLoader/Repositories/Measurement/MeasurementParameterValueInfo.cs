/*
 * Produces SDK value models for the child values of each measurement parameter in
 * IntLayer.MeasurementParameters. LoadList flattens every parameter's Values into one list, while
 * GetList returns only the values of the parameter whose Id equals parentId. Both hand
 * ConvertToModel the value together with its owning parameter, because ParentId and the default
 * flag are read from the parent, not from the value.
 */
using Ion.Sdk.Ddr.Models.Base;
using Ion.Sdk.Ddr.Models.MeasurementModels;
using InterLayer.DdrLoader.Extensions;
using InterLayer.DdrLoader.Interfaces;
using InterLayer.Measurements.DataSets.Parameter;
using System.Collections.Generic;
using System.Linq;

namespace InterLayer.DdrLoader.Repositories.Measurement
{
    public class MeasurementParameterValueInfo : IBaseInterLaylerChildRepository<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementParameterValueInfo>
    {
        /// <summary>
        /// Loads the list.
        /// </summary>
        /// <param name="items">The items.</param>
        public void LoadList(List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementParameterValueInfo> items)
        {
            foreach (var parameter in IntLayer.MeasurementParameters)
            {
                // Values are emitted grouped by parent in parameter order, then in value order
                // within each parent.
                foreach (var parameterValue in parameter.Values)
                {
                    items.Add(ConvertToModel(parameterValue, parameter));
                }
            }
        }
		/// <summary>
        /// Gets the list.
        /// </summary>
        /// <param name="parentId">The parent identifier.</param>
        /// <returns>List&lt;Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementParameterValueInfo&gt;</returns>
        public List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementParameterValueInfo> GetList(int? parentId)
        {
            List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementParameterValueInfo> list = new List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementParameterValueInfo>();
            foreach (var parameter in IntLayer.MeasurementParameters)
            {
                // Comparing an int with an int? lifts the comparison, so a null parentId matches
                // no parameter and the method returns an empty list.
                if (parameter.Id == parentId)
                {
                    foreach (var parameterValue in parameter.Values)
                    {
                        list.Add(ConvertToModel(parameterValue, parameter));
                    }
                    // Returns after the first parent with a matching Id; a later parameter sharing
                    // that Id is ignored.
                    return list;
                }
            }
            return list;
        }
        private Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementParameterValueInfo ConvertToModel(global::InterLayer.Common.CommonSimpleNodes.SimpleNode parameterValue, MeasurementParameter parameter)
        {
            // IsDefaultValue is true when any entry of the parent's DefaultValues has this value's
            // Id, so every value listed there is flagged, not just one. ChildTypeId is the numeric
            // value of the DataParameterChildType enum member.
            var info = new Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementParameterValueInfo()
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
            // Regions are appended after construction, through ConvertToSimpleRegions.
            info.RegionInfos.AddRange(parameterValue.InRegions.ConvertToSimpleRegions());
            return info;
        }
    }
}
