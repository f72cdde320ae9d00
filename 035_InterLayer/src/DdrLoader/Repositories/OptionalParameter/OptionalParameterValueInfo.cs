/*
 * Exposes the values of each extended parameter in InterLayer.IntLayer.ExtendedParameters as SDK
 * OptionalParameterValueInfo models. Values have no lookup of their own and are reached through
 * their parameter. LoadList gives all values of all parameters, and GetList gives those of one
 * parameter id. ConvertToModel takes both the value and its parameter, so it can record the parent
 * id and tell whether the value is among the parameter's defaults.
 */
using System.Collections.Generic;
using System.Linq;
using Ion.Sdk.Ddr.Models.OptionalParameterModels;
using InterLayer.Common.CommonSimpleNodes;
using InterLayer.DdrLoader.Extensions;
using InterLayer.DdrLoader.Interfaces;
using InterLayer.OptionalItems.Parameters;


namespace InterLayer.DdrLoader.Repositories.OptionalParameter
{
    public class OptionalParameterValueInfo : IBaseInterLaylerChildRepository<Ion.Sdk.Ddr.Models.OptionalParameterModels.OptionalParameterValueInfo>
    {
        /// <summary>
        /// Values are added grouped by parameter, in collection order, and appended to whatever the
        /// list already holds.
        /// </summary>
        public void LoadList(List<Ion.Sdk.Ddr.Models.OptionalParameterModels.OptionalParameterValueInfo> items)
        {
            foreach (global::InterLayer.OptionalItems.Parameters.ExtendedParameter optionalParameter in InterLayer.IntLayer.ExtendedParameters)
            {
                foreach (SimpleNode pValue in optionalParameter.Values)
                {
                    items.Add(ConvertToModel(pValue, optionalParameter));
                }
            }
        }

        /// <summary>
        /// Only the first parameter whose Id equals parentId is used. A null parentId never equals
        /// an int Id, so it returns an empty list, as does an unknown id.
        /// </summary>
        public List<Ion.Sdk.Ddr.Models.OptionalParameterModels.OptionalParameterValueInfo> GetList(int? parentId)
        {
            List<Ion.Sdk.Ddr.Models.OptionalParameterModels.OptionalParameterValueInfo> values =
                new List<Ion.Sdk.Ddr.Models.OptionalParameterModels.OptionalParameterValueInfo>();

            foreach (global::InterLayer.OptionalItems.Parameters.ExtendedParameter optionalParameter in InterLayer.IntLayer.ExtendedParameters)
            {
                if (optionalParameter.Id == parentId)
                {
                    foreach (SimpleNode pValue in optionalParameter.Values)
                    {
                        values.Add(ConvertToModel(pValue, optionalParameter));
                    }
                    return values;
                }
            }

            return values;
        }

        private Ion.Sdk.Ddr.Models.OptionalParameterModels.OptionalParameterValueInfo ConvertToModel(SimpleNode parameterValue,
            ExtendedParameter parameter)
        {
            Ion.Sdk.Ddr.Models.OptionalParameterModels.OptionalParameterValueInfo value =
                new Ion.Sdk.Ddr.Models.OptionalParameterModels.OptionalParameterValueInfo();

            value.Id = parameterValue.Id;
            value.Name = parameterValue.Name;
            value.IsObsolete = parameterValue.IsObsolete;
            // A value is a default when any of the parameter's DefaultValues has the same Id. With
            // defaults {3, 5}, value 5 gets true and value 4 gets false; an empty DefaultValues
            // gives false.
            value.IsDefaultValue = parameter.DefaultValues.Any(x => x.Id == parameterValue.Id);
            value.ChildId = parameterValue.DataParameterChildsId;
            // ChildTypeId stores the numeric value of the DataParameterChildType enum next to the
            // child id.
            value.ChildTypeId = (int)parameterValue.DataParameterChildType;
            value.ParentId = parameter.Id;
            value.KeyStringName = parameterValue.KeyStringName;
            value.Caption = parameterValue.Caption;
            // Regions are appended through the ConvertToSimpleRegions extension.
            value.RegionInfos.AddRange(parameterValue.InRegions.ConvertToSimpleRegions());

            return value;
        }
    }
}
