using System;
using System.Collections.Generic;
using Ion.Sdk.Ddr.Models.Base;
using InterLayer.DdrLoader.Extensions;
using InterLayer.DdrLoader.Interfaces;
using InterLayer.Fuses;

namespace InterLayer.DdrLoader.Repositories.Fuse
{
    /// <summary>
    /// Repository for access to internal layer TFuseTypeData
    /// </summary>
    public class FuseTypeInfo : IBaseInterLaylerRepository<Ion.Sdk.Ddr.Models.FuseModels.FuseTypeInfo>
    {
        /// <summary>
        /// Converts internal layer data to a list of fuse types
        /// </summary>
        /// <param name="items">A list of fuse types</param>
        public void LoadList(List<Ion.Sdk.Ddr.Models.FuseModels.FuseTypeInfo> items)
        {
            //Loads fuse type data from the internal layer
            foreach (var itl_FuseType in IntLayer.FuseTypes)

                //Adds data to the list
                items.Add(ConvertToModel(itl_FuseType));
        }

        /// <summary>
        /// Converts internal layer data to TFuseTypeData
        /// </summary>
        /// <param name="id">Id TFuseTypeData</param>
        /// <returns>TFuseTypeData</returns>
        public Ion.Sdk.Ddr.Models.FuseModels.FuseTypeInfo GetModel(int id)
        {
            // Stops at the first type with a matching id. Returns null if none matches.
            foreach (var itl_FuseType in IntLayer.FuseTypes)
                if (itl_FuseType.Id == id)
                    return ConvertToModel(itl_FuseType); // Loads the fuse type by its ID
            return null; // No fuse type record was found
        }

        /// <summary>
        /// Converts internal layer data to List TFuseTypeData
        /// </summary>
        /// <param name="ids">List of IDs of TFuseTypeData</param>
        /// <returns>List TFuseTypeData</returns>
        public List<Ion.Sdk.Ddr.Models.FuseModels.FuseTypeInfo> GetListFromIds(List<int> ids)
        {
            // The result follows the order of IntLayer.FuseTypes. Unknown ids are left out without
            // error.
            var FuseTypeInfo = new List<Ion.Sdk.Ddr.Models.FuseModels.FuseTypeInfo>();
            foreach (var itl_FuseType in IntLayer.FuseTypes)
            {
                if (ids.Contains(itl_FuseType.Id))
                    // Convert the internal layer data and add it to list
                    FuseTypeInfo.Add(ConvertToModel(itl_FuseType));
                // This only stops early when every id matched. Duplicate ids in the list stop it
                // from ever stopping early.
                if (FuseTypeInfo.Count == ids.Count) // Have we loaded all of them? Break the loop and return what we have
                    return FuseTypeInfo;
            }
            return FuseTypeInfo;
        }

        /// <summary>
        /// Converts internal layer data to TFuseTypeData
        /// </summary>
        /// <param name="fuseType">Internal layer data to convert</param>
        /// <returns>Transformed data</returns>
        private Ion.Sdk.Ddr.Models.FuseModels.FuseTypeInfo ConvertToModel(FuseType fuseType)
        {
            //Created an instance of the TFuseTypeData class
            var FuseTypeInterLayer = new Ion.Sdk.Ddr.Models.FuseModels.FuseTypeInfo
            {
                Id = fuseType.Id,
                Name = fuseType.Name,
                ValueTypeId = (int)(ConvertFuseValueType(fuseType.FuseValueType)),
                Unit = fuseType.Unit,
                IsObsolete = fuseType.IsObsolete
            };

            return FuseTypeInterLayer;
        }

        /// <summary>
        /// Maps the internal value type to the SDK enum. Any value not listed throws, which aborts
        /// the whole list load.
        /// </summary>
        private static Model.FuseValueTypeEnum ConvertFuseValueType(FuseValueType type)
        {
            switch (type)
            {
                case FuseValueType.ShortCircuitCurrent:
                    return Model.FuseValueTypeEnum.ShortCircuitCurrent;
                case FuseValueType.LoopImpedance:
                    return Model.FuseValueTypeEnum.LoopImpedance;
                default:
                    throw new ArgumentException("Unknow fuse value type!");
            }
        }
    }
}
