/*
 * Exposes the layer's units to the SDK as UnitInfo models. Every lookup scans IntLayer.Units in
 * its own order and converts matches through ConvertToModel, so each call builds new model
 * objects.
 */
using InterLayer.DdrLoader.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using Ion.Sdk.Ddr.Models.CommonModels;
using InterLayer.Common.UnitsAndPrefixes;

namespace InterLayer.DdrLoader.Repositories.Common
{
    public class UnitInfo : IBaseInterLaylerRepository<Ion.Sdk.Ddr.Models.CommonModels.UnitInfo>
    {
        public void LoadList(List<Ion.Sdk.Ddr.Models.CommonModels.UnitInfo> items)
        {
            // Appends without clearing, so repeated calls accumulate entries.
            foreach (var unit in IntLayer.Units)
            {
                items.Add(ConvertToModel(unit));
            }
        }

        public Ion.Sdk.Ddr.Models.CommonModels.UnitInfo GetModel(int id)
        {
            // The first unit with a matching Id wins, and no match gives null.
            foreach (var unit in IntLayer.Units)
            {
                if (unit.Id == id)
                {
                    return ConvertToModel(unit);
                }
            }

            return null;
        }

        public List<Ion.Sdk.Ddr.Models.CommonModels.UnitInfo> GetListFromIds(List<int> ids)
        {
            List<Ion.Sdk.Ddr.Models.CommonModels.UnitInfo> retList = new List<Ion.Sdk.Ddr.Models.CommonModels.UnitInfo>();
            // Output follows the order of IntLayer.Units, not of ids. With ids [2, 5] the loop
            // stops at the second match. Empty ids returns after the first unit, while ids [3, 3]
            // never reaches two matches and so scans everything.
            foreach (var unit in IntLayer.Units)
            {
                if (ids.Contains(unit.Id))
                {
                    retList.Add(ConvertToModel(unit));
                }

                if (retList.Count == ids.Count)
                {
                    return retList;
                }
            }

            return retList;
        }

        private Ion.Sdk.Ddr.Models.CommonModels.UnitInfo ConvertToModel(Unit unit)
        {
            Ion.Sdk.Ddr.Models.CommonModels.UnitInfo retModel = new Ion.Sdk.Ddr.Models.CommonModels.UnitInfo();
            retModel.Id = unit.Id;
            retModel.Name = unit.Name;
            // An empty CodedValue is passed on as null.
            retModel.CodedValue = string.IsNullOrEmpty(unit.CodedValue) ? null : unit.CodedValue;
            retModel.DisplayValue = unit.DisplayValue;

            return retModel;

        }
    }
}
