/*
 * Flattens the internal database region tree into SDK RegionInfo models. LoadList emits each
 * top-level region from IntLayer.DbRegions followed by its direct ChildRegions.
 * CreateRegionInfoModel links each child back to its parent through MasterRegionInfoId.
 */
using System.Collections.Generic;
using InterLayer.DdrLoader.Interfaces;
using Ion.Sdk.Ddr.Models.CommonModels;
using InterLayer.BaseClasses.Regions;
using System;

namespace InterLayer.DdrLoader.Repositories.Common
{
    public class RegionInfo : IBaseInterLaylerRepository<Ion.Sdk.Ddr.Models.CommonModels.RegionInfo>
    {
        public void LoadList(List<Ion.Sdk.Ddr.Models.CommonModels.RegionInfo> items)
        {
            foreach (var dbRegion in IntLayer.DbRegions)
            {
                items.Add(CreateRegionInfoModel(dbRegion));

                // Only one level of children is visited here; for a region A with children B and
                // C, the list receives A, B, C in that order.
                foreach (var childRegion in dbRegion.ChildRegions)
                {
                    items.Add(CreateRegionInfoModel(childRegion));
                }
            }
        }

        private static Ion.Sdk.Ddr.Models.CommonModels.RegionInfo CreateRegionInfoModel(DataBaseRegion intLayerDbRegion)
        {
            // MasterRegionInfoId stays null for master regions and otherwise takes Parrent.Id, and
            // MaskValue is cast to uint for the model.
            var regionInfo = new Ion.Sdk.Ddr.Models.CommonModels.RegionInfo
            {
                Id = intLayerDbRegion.Id,
                Name = intLayerDbRegion.Name,
                MaskValue = (uint)intLayerDbRegion.MaskValue,
                MasterRegionInfoId = intLayerDbRegion.IsMasterRegion ? (int?)null : intLayerDbRegion.Parrent.Id,
                IsObsolete = intLayerDbRegion.IsObsolete
            };

            return regionInfo;
        }

        public Ion.Sdk.Ddr.Models.CommonModels.RegionInfo GetModel(int id)
        {
            throw new NotImplementedException();
        }

        public List<Ion.Sdk.Ddr.Models.CommonModels.RegionInfo> GetListFromIds(List<int> ids)
        {
            throw new NotImplementedException();
        }
    }
}
