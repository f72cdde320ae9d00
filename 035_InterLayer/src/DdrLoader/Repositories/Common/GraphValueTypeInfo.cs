/*
 * Exposes the parameter data types flagged IsStreamDataType as SDK GraphValueTypeInfo models. It
 * reads the same IntLayer.ParameterDataTypes collection as the axes and general value-type
 * repositories and differs only in which flag it tests. Each match is converted by copying Id and
 * Name.
 */
using System.Collections.Generic;
using GlobalParameterDataType = global::InterLayer.Common.GlobalParameterDataType;
using InterLayer.DdrLoader.Interfaces;
using Ion.Sdk.Ddr.Models.CommonModels;

namespace InterLayer.DdrLoader.Repositories.Common
{
    public class GraphValueTypeInfo : IBaseInterLaylerRepository<Ion.Sdk.Ddr.Models.CommonModels.GraphValueTypeInfo>
    {
        public void LoadList(List<Ion.Sdk.Ddr.Models.CommonModels.GraphValueTypeInfo> items)
        {
            foreach (var gPDataType in IntLayer.ParameterDataTypes)
                if (gPDataType.BoolProperties.IsStreamDataType)
                    items.Add(ConvertToModel(gPDataType));
        }

        public Ion.Sdk.Ddr.Models.CommonModels.GraphValueTypeInfo GetModel(int id)
        {
            foreach (var gPDataType in IntLayer.ParameterDataTypes)
                if (gPDataType.Id == id && gPDataType.BoolProperties.IsStreamDataType)
                    return ConvertToModel(gPDataType);
            return null;
        }

        public List<Ion.Sdk.Ddr.Models.CommonModels.GraphValueTypeInfo> GetListFromIds(List<int> ids)
        {
            var GraphValueTypeInfo = new List<Ion.Sdk.Ddr.Models.CommonModels.GraphValueTypeInfo>();
            foreach (var gPDataType in IntLayer.ParameterDataTypes)
            {
                if (ids.Contains(gPDataType.Id) && gPDataType.BoolProperties.IsStreamDataType)
                    GraphValueTypeInfo.Add(ConvertToModel(gPDataType));
                // Reached with fewer results than ids whenever an id is unknown, not
                // stream-flagged or repeated, in which case the full collection is scanned and the
                // partial list is returned at the end.
                if (GraphValueTypeInfo.Count == ids.Count) // Have we loaded all of them? Break the loop and return what we have
                    return GraphValueTypeInfo;
            }
            return GraphValueTypeInfo;
        }

        private Ion.Sdk.Ddr.Models.CommonModels.GraphValueTypeInfo ConvertToModel(GlobalParameterDataType graphValueType)
        {

            var graphValueTypeINTL = new Ion.Sdk.Ddr.Models.CommonModels.GraphValueTypeInfo
            {

                Id = graphValueType.Id,

                Name = graphValueType.Name

            };

            return graphValueTypeINTL;
        }
    }
}
