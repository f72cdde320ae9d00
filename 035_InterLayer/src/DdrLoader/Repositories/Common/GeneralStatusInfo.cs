/*
 * Builds GeneralStatusInfo models from the members of Model.GeneralStatusEnum rather than from
 * stored data, so the set of statuses is fixed by the enum definition. Each method enumerates
 * Enum.GetValues and compares the requested ids with each member's integer value.
 */
using System;
using System.Collections.Generic;
using Ion.Sdk.Ddr.Models.Base;
using InterLayer.DdrLoader.Interfaces;
using Ion.Sdk.Ddr.Models.CommonModels;

namespace InterLayer.DdrLoader.Repositories.Common
{
    public class GeneralStatusInfo : IBaseInterLaylerRepository<Ion.Sdk.Ddr.Models.CommonModels.GeneralStatusInfo>
    {
        public void LoadList(List<Ion.Sdk.Ddr.Models.CommonModels.GeneralStatusInfo> items)
        {
            // Enum.GetValues returns the members sorted by their binary value, which sets the
            // order in which statuses are appended.
            foreach (Model.GeneralStatusEnum genStatus in Enum.GetValues(typeof(Model.GeneralStatusEnum)))
                items.Add(ConvertToModel(genStatus));
        }

        public Ion.Sdk.Ddr.Models.CommonModels.GeneralStatusInfo GetModel(int id)
        {
            foreach (Model.GeneralStatusEnum genStatus in Enum.GetValues(typeof(Model.GeneralStatusEnum)))
                if ((int)genStatus == id)
                    return ConvertToModel(genStatus);
            return null;
        }

        public List<Ion.Sdk.Ddr.Models.CommonModels.GeneralStatusInfo> GetListFromIds(List<int> ids)
        {
            var GeneralStatusInfo = new List<Ion.Sdk.Ddr.Models.CommonModels.GeneralStatusInfo>();
            foreach (Model.GeneralStatusEnum genStatus in Enum.GetValues(typeof(Model.GeneralStatusEnum)))
            {
                if (ids.Contains((int)genStatus))
                    GeneralStatusInfo.Add(ConvertToModel(genStatus));
                if (GeneralStatusInfo.Count == ids.Count) // Have we loaded all of them? Break the loop and return what we have
                    return GeneralStatusInfo;
            }
            return GeneralStatusInfo;
            
        }

        private Ion.Sdk.Ddr.Models.CommonModels.GeneralStatusInfo ConvertToModel(Model.GeneralStatusEnum genStatus)
        {

            // Id and GenStatus both hold the integer value and Name holds the member name from
            // ToString; a member with value 2 gives Id 2 and GenStatus 2.
            var genStatusINTL = new Ion.Sdk.Ddr.Models.CommonModels.GeneralStatusInfo
            {
                Id = (int)genStatus,

                Name = genStatus.ToString(),

                GenStatus = (int)genStatus

            };

            return genStatusINTL;
        }
    }
}
