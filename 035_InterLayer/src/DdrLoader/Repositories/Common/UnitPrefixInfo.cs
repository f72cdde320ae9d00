/*
 * Exposes the layer's unit prefixes to the SDK as UnitPrefixInfo models. Every lookup walks
 * IntLayer.UnitPrefixes in order and builds a new model for each match through ConvertToModel.
 */
using InterLayer.DdrLoader.Interfaces;
using Ion.Sdk.Ddr.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Ion.Sdk.Ddr.Models.CommonModels;
using InterLayer.Common.UnitsAndPrefixes;

namespace InterLayer.DdrLoader.Repositories.Common
{
    public class UnitPrefixInfo : IBaseInterLaylerRepository<Ion.Sdk.Ddr.Models.CommonModels.UnitPrefixInfo>
    {
        public void LoadList(List<Ion.Sdk.Ddr.Models.CommonModels.UnitPrefixInfo> items)
        {
            // Items are appended, so entries already in the list are kept.
            foreach (var unitPrefix in IntLayer.UnitPrefixes)
            {
                items.Add(ConvertToModel(unitPrefix));
            }
        }

        public Ion.Sdk.Ddr.Models.CommonModels.UnitPrefixInfo GetModel(int id)
        {
            // The first prefix with the given Id wins, and no match gives null.
            foreach (var unitPrefix in IntLayer.UnitPrefixes)
            {
                if (unitPrefix.Id == id)
                {
                    return ConvertToModel(unitPrefix);
                }
            }

            return null;
        }

        public List<Ion.Sdk.Ddr.Models.CommonModels.UnitPrefixInfo> GetListFromIds(List<int> ids)
        {
            List<Ion.Sdk.Ddr.Models.CommonModels.UnitPrefixInfo> retList = new List<Ion.Sdk.Ddr.Models.CommonModels.UnitPrefixInfo>();
            // Stops once the result holds as many prefixes as ids were requested. With ids [1, 4]
            // both present, the loop ends right after the later of the two. Duplicated ids keep
            // the count short, so the whole list is scanned. Output order follows
            // IntLayer.UnitPrefixes.
            foreach (var unitPrefix in IntLayer.UnitPrefixes)
            {
                if (ids.Contains(unitPrefix.Id))
                {
                    retList.Add(ConvertToModel(unitPrefix));
                }

                if (retList.Count == ids.Count)
                {
                    return retList;
                }
            }

            return retList;
        }

        private Ion.Sdk.Ddr.Models.CommonModels.UnitPrefixInfo ConvertToModel(UnitPrefix unitPrefix)
        {
            Ion.Sdk.Ddr.Models.CommonModels.UnitPrefixInfo retModel = new Ion.Sdk.Ddr.Models.CommonModels.UnitPrefixInfo();
            retModel.Id = unitPrefix.Id;
            retModel.Name = unitPrefix.Name;
            // Empty coded values become null, while Factor is copied as is.
            retModel.CodedValue = string.IsNullOrEmpty(unitPrefix.CodedValue) ? null : unitPrefix.CodedValue;
            retModel.Factor = unitPrefix.Factor;

            return retModel;

        }
    }
}
