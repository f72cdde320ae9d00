/*
 * Exposes the parameter data types flagged IsGeneralDataType as SDK ParameterValueTypeInfo models.
 * Each call iterates IntLayer.ParameterDataTypes from the start, keeps only flagged types, and
 * maps them with ConvertToModel, which copies just Id and Name; no state is kept between calls.
 */
using System.Collections.Generic;
using Ion.Sdk.Ddr.Models.Base;
using InterLayer.DdrLoader.Interfaces;
using Ion.Sdk.Ddr.Models.CommonModels;
using GlobalParameterDataType = global::InterLayer.Common.GlobalParameterDataType;

namespace InterLayer.DdrLoader.Repositories.Common
{
    public class ParameterValueTypeInfo : IBaseInterLaylerRepository<Ion.Sdk.Ddr.Models.CommonModels.ParameterValueTypeInfo>
    {
        public void LoadList(List<Ion.Sdk.Ddr.Models.CommonModels.ParameterValueTypeInfo> items)
        {
            foreach (var gPDataType in IntLayer.ParameterDataTypes)
                if (gPDataType.BoolProperties.IsGeneralDataType)
                    items.Add(ConvertToModel(gPDataType));
        }

        public Ion.Sdk.Ddr.Models.CommonModels.ParameterValueTypeInfo GetModel(int id)
        {
            foreach (var gPDataType in IntLayer.ParameterDataTypes)
                if (gPDataType.Id == id && gPDataType.BoolProperties.IsGeneralDataType)
                    return ConvertToModel(gPDataType);
            return null;
        }

        public List<Ion.Sdk.Ddr.Models.CommonModels.ParameterValueTypeInfo> GetListFromIds(List<int> ids)
        {
            var ParameterValueTypeInfo = new List<Ion.Sdk.Ddr.Models.CommonModels.ParameterValueTypeInfo>();
            foreach (var gPDataType in IntLayer.ParameterDataTypes)
            {
                // ids.Contains is a linear search of the id list, so the cost grows with the size
                // of both lists.
                if (ids.Contains(gPDataType.Id) && gPDataType.BoolProperties.IsGeneralDataType)
                    ParameterValueTypeInfo.Add(ConvertToModel(gPDataType));
                // Returns early only once every requested id has produced a model; with ids {2, 6}
                // where type 6 is not general, the loop runs to the end and returns one model.
                if (ParameterValueTypeInfo.Count == ids.Count) // Have we loaded all of them? Break the loop and return what we have
                    return ParameterValueTypeInfo;
            }
            return ParameterValueTypeInfo;
        }

        private Ion.Sdk.Ddr.Models.CommonModels.ParameterValueTypeInfo ConvertToModel(GlobalParameterDataType parameterValueType)
        {

            var parameterValueTypeINTL = new Ion.Sdk.Ddr.Models.CommonModels.ParameterValueTypeInfo
            {
                Id = parameterValueType.Id,

                Name = parameterValueType.Name

            };

            return parameterValueTypeINTL;
        }

    }
}
