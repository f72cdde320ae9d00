/*
 * Exposes the internal layer's area groups as SDK AreaGroupInfo models through the repository
 * interface, scanning IntLayer.AreaGroups on every call with nothing cached between calls.
 * LoadList, GetModel and GetListFromIds differ only in which groups they pick, and each passes its
 * matches through ConvertToModel, which copies the scalar fields and fills the model's region list
 * from the group's regions.
 */
using System.Collections.Generic;
using InterLayer.DdrLoader.Extensions;
using InterLayer.DdrLoader.Interfaces;
using Ion.Sdk.Ddr.Models.CommonModels;
using InterLayer.AreaGroups;

namespace InterLayer.DdrLoader.Repositories.Common
{
    public class AreaGroupInfo : IBaseInterLaylerRepository<Ion.Sdk.Ddr.Models.CommonModels.AreaGroupInfo>
    {
        public void LoadList(List<Ion.Sdk.Ddr.Models.CommonModels.AreaGroupInfo> items)
        {
            foreach (var areaGroup in IntLayer.AreaGroups)
                items.Add(ConvertToModel(areaGroup));
        }

        /// <summary>
        /// Linear search in which the first group with a matching Id wins; null means no group has
        /// that Id.
        /// </summary>
        public Ion.Sdk.Ddr.Models.CommonModels.AreaGroupInfo GetModel(int id)
        {
            foreach (var itl_AreaGroup in IntLayer.AreaGroups)
                if (itl_AreaGroup.Id == id)
                    return ConvertToModel(itl_AreaGroup);
            return null;
        }

        public List<Ion.Sdk.Ddr.Models.CommonModels.AreaGroupInfo> GetListFromIds(List<int> ids)
        {
            var AreaGroupInfo = new List<Ion.Sdk.Ddr.Models.CommonModels.AreaGroupInfo>();
            foreach (var itl_AreaGroup in IntLayer.AreaGroups)
            {
                if (ids.Contains(itl_AreaGroup.Id))
                    AreaGroupInfo.Add(ConvertToModel(itl_AreaGroup));
                // With an empty ids list this returns an empty list after the first group, while a
                // duplicate or unknown id keeps the count below ids.Count so the whole collection
                // is scanned.
                if (AreaGroupInfo.Count == ids.Count) // Have we loaded all of them? Break the loop and return what we have
                    return AreaGroupInfo;
            }
            return AreaGroupInfo;
        }

        private Ion.Sdk.Ddr.Models.CommonModels.AreaGroupInfo ConvertToModel(AreaGroup group)
        {
            var groupINTL = new Ion.Sdk.Ddr.Models.CommonModels.AreaGroupInfo
            {

                Id = group.Id,

                Name = group.Name,

                Caption = group.Caption,

                KeyStringName = group.KeyStringName,

                Description = group.Description,

                IsObsolete = group.IsObsolete

            };
            groupINTL.RegionInfoList.AddRange(group.InRegions.ConvertToSimpleRegions());

            return groupINTL;
        }

    }
}
