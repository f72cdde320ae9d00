/*
 * Flattens the values of the shared IntLayer.ProfileParameters into SDK ProfileParameterValueInfo
 * models, each tagged with the Id of its owning parameter. LoadList emits every value of every
 * parameter, and GetList emits the values of one parent. Both go through ConvertToModel, which
 * needs the owning parameter to set the default flag and ParentId.
 */
namespace InterLayer.DdrLoader.Repositories.Profile
{
    using System.Collections.Generic;
    using System.Linq;
    using Ion.Sdk.Ddr.Models.ProfileModels;
    using global::InterLayer.DdrLoader.Extensions;
    using global::InterLayer.DdrLoader.Interfaces;
    using global::InterLayer.DBParameters.DataSets.ProfileParameters;
    using global::InterLayer.Common.CommonSimpleNodes;

    public class ProfileParameterValueInfo : IBaseInterLaylerChildRepository<Ion.Sdk.Ddr.Models.ProfileModels.ProfileParameterValueInfo>
    {
        /// <summary>
        /// Values are appended grouped by parameter, in collection order, after the list's existing
        /// entries.
        /// </summary>
        public void LoadList(List<Ion.Sdk.Ddr.Models.ProfileModels.ProfileParameterValueInfo> items)
        {
            foreach (global::InterLayer.DBParameters.DataSets.ProfileParameters.ProfileParameter parameter in IntLayer.ProfileParameters)
            {
                foreach (SimpleNode parameterValue in parameter.Values)
                {
                    items.Add(ConvertToModel(parameterValue, parameter));
                }
            }
        }

        /// <summary>
        /// Only the first parameter with a matching Id is used. A null parentId never equals an int
        /// Id under lifted comparison, so it gives an empty list, as does an unknown Id.
        /// </summary>
        public List<Ion.Sdk.Ddr.Models.ProfileModels.ProfileParameterValueInfo> GetList(int? parentId)
        {
            List<Ion.Sdk.Ddr.Models.ProfileModels.ProfileParameterValueInfo> paramValue = new List<Ion.Sdk.Ddr.Models.ProfileModels.ProfileParameterValueInfo>();
            foreach (global::InterLayer.DBParameters.DataSets.ProfileParameters.ProfileParameter para in IntLayer.ProfileParameters)
            {
                if (para.Id == parentId)
                {
                    foreach (SimpleNode paraValue in para.Values)
                    {
                        paramValue.Add(ConvertToModel(paraValue, para));
                    }

                    return paramValue;
                }
            }

            return paramValue;
        }

        /// <summary>
        /// IsDefaultValue is true when any entry in the owner's DefaultValues has this value's Id.
        /// ChildTypeId holds the child-type enum's underlying integer.
        /// </summary>
        private Ion.Sdk.Ddr.Models.ProfileModels.ProfileParameterValueInfo ConvertToModel(SimpleNode parameterValue, global::InterLayer.DBParameters.DataSets.ProfileParameters.ProfileParameter parameter)
        {
            Ion.Sdk.Ddr.Models.ProfileModels.ProfileParameterValueInfo paramValue = new Ion.Sdk.Ddr.Models.ProfileModels.ProfileParameterValueInfo
            {
                Id = parameterValue.Id,
                Name = parameterValue.Name,
                IsObsolete = parameterValue.IsObsolete,
                IsDefaultValue = parameter.DefaultValues.Any(x => x.Id == parameterValue.Id),
                ChildId = parameterValue.DataParameterChildsId,
                ChildTypeId = (int)parameterValue.DataParameterChildType,
                ParentId = parameter.Id,
                KeyStringName = parameterValue.KeyStringName,
                Caption = parameterValue.Caption
            };
            // Regions are appended to the model's own RegionInfos list after construction.
            paramValue.RegionInfos.AddRange(SimpleRegionExtensions.ConvertToSimpleRegions(parameterValue.InRegions));
            return paramValue;
        }
    }
}
