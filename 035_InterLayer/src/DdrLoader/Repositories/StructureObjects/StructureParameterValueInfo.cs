/*
 * Flattens the values of the shared IntLayer.StructureParameters into SDK
 * StructureParameterValueInfo models, each carrying its owning parameter's Id. LoadList covers
 * every value of every parameter, and GetList covers one parent's values. Both rely on
 * ConvertToModel, which takes the owner to set ParentId and to decide the default flag.
 */
namespace InterLayer.DdrLoader.Repositories.StructureObjects
{
    using System.Linq;
    using System.Collections.Generic;
    using Ion.Sdk.Ddr.Models.StructureObjectsModels;
    using global::InterLayer.DdrLoader.Interfaces;
    using global::InterLayer.DBParameters.DataSets.StructureParameters;
    using global::InterLayer.DBParameters.DataSets.StructureObjects;
    using global::InterLayer.Common.CommonSimpleNodes;
    using global::InterLayer.DdrLoader.Extensions;

    public class StructureParameterValueInfo : IBaseInterLaylerChildRepository<Ion.Sdk.Ddr.Models.StructureObjectsModels.StructureParameterValueInfo>
    {
        /// <summary>
        /// Appends values grouped by parameter in collection order, after whatever the list already
        /// holds.
        /// </summary>
        public void LoadList(List<Ion.Sdk.Ddr.Models.StructureObjectsModels.StructureParameterValueInfo> items)
        {
            foreach (global::InterLayer.DBParameters.DataSets.StructureParameters.StructureParameter parameter in IntLayer.StructureParameters)
            {
                foreach (SimpleNode parameterValue in parameter.Values)
                {
                    items.Add(ConvertToModel(parameterValue, parameter));
                }
            }
        }

        /// <summary>
        /// Uses only the first parameter whose Id matches. A null parentId compares unequal to
        /// every int Id, so it returns an empty list, as an unknown Id does.
        /// </summary>
        public List<Ion.Sdk.Ddr.Models.StructureObjectsModels.StructureParameterValueInfo> GetList(int? parentId)
        {
            List<Ion.Sdk.Ddr.Models.StructureObjectsModels.StructureParameterValueInfo> paramValue = new List<Ion.Sdk.Ddr.Models.StructureObjectsModels.StructureParameterValueInfo>();

            foreach (global::InterLayer.DBParameters.DataSets.StructureParameters.StructureParameter para in IntLayer.StructureParameters)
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
        /// IsDefaultValue is true when any of the owner's DefaultValues shares this value's Id.
        /// ChildTypeId is the child-type enum cast to its integer value.
        /// </summary>
        private Ion.Sdk.Ddr.Models.StructureObjectsModels.StructureParameterValueInfo ConvertToModel(SimpleNode parameterValue, global::InterLayer.DBParameters.DataSets.StructureParameters.StructureParameter parameter)
        {
            Ion.Sdk.Ddr.Models.StructureObjectsModels.StructureParameterValueInfo paramValue = new Ion.Sdk.Ddr.Models.StructureObjectsModels.StructureParameterValueInfo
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
            // Regions are appended after construction to the model's RegionInfos list.
            paramValue.RegionInfos.AddRange(SimpleRegionExtensions.ConvertToSimpleRegions(parameterValue.InRegions));
            return paramValue;
        }
    }
}
