/*
 * Presents the parameter data types flagged IsAxesDataType as SDK AxesValueTypeInfo models. Each
 * method walks IntLayer.ParameterDataTypes afresh, skips types without that flag, and converts
 * matches through ConvertToModel, which carries over only Id and Name.
 */
using System.Collections.Generic;
using Ion.Sdk.Ddr.Models.Base;
using InterLayer.DdrLoader.Interfaces;
using Ion.Sdk.Ddr.Models.CommonModels;
using GlobalParameterDataType = global::InterLayer.Common.GlobalParameterDataType;

namespace InterLayer.DdrLoader.Repositories.Common
{
    public class AxesValueTypeInfo : IBaseInterLaylerRepository<Ion.Sdk.Ddr.Models.CommonModels.AxesValueTypeInfo>
    {
        public void LoadList(List<Ion.Sdk.Ddr.Models.CommonModels.AxesValueTypeInfo> items)
        {
            foreach (var gPDataType in IntLayer.ParameterDataTypes)
                if (gPDataType.BoolProperties.IsAxesDataType)
                    items.Add(ConvertToModel(gPDataType));
        }

        public Ion.Sdk.Ddr.Models.CommonModels.AxesValueTypeInfo GetModel(int id)
        {
            foreach (var gPDataType in IntLayer.ParameterDataTypes)
                if (gPDataType.Id == id && gPDataType.BoolProperties.IsAxesDataType)
                    return ConvertToModel(gPDataType);
            return null;
        }

        public List<Ion.Sdk.Ddr.Models.CommonModels.AxesValueTypeInfo> GetListFromIds(List<int> ids)
        {
            var AxesValueTypeInfo = new List<Ion.Sdk.Ddr.Models.CommonModels.AxesValueTypeInfo>();
            foreach (var gPDataType in IntLayer.ParameterDataTypes)
            {
                // Ids of non-axes types never match here, so the count below stays short and the
                // method scans to the end; for example, ids {3, 9} with only type 3 flagged
                // returns one model.
                if (ids.Contains(gPDataType.Id) && gPDataType.BoolProperties.IsAxesDataType)
                    AxesValueTypeInfo.Add(ConvertToModel(gPDataType));
                if (AxesValueTypeInfo.Count == ids.Count) // Have we loaded all of them? Break the loop and return what we have
                    return AxesValueTypeInfo;
            }
            return AxesValueTypeInfo;
        }

        private Ion.Sdk.Ddr.Models.CommonModels.AxesValueTypeInfo ConvertToModel(GlobalParameterDataType axsesValueType)
        {

            var axsesValueTypeINTL = new Ion.Sdk.Ddr.Models.CommonModels.AxesValueTypeInfo
            {

                Id = axsesValueType.Id,

                Name = axsesValueType.Name

            };

            return axsesValueTypeINTL;
        }

    }
}
