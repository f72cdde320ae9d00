/*
 * Exposes the instrument profiles in IntLayer.InstrumentProfiles as SDK InstrumentVariantInfo
 * models, so a profile here becomes what the SDK model calls a variant. All three public methods
 * iterate the same collection and funnel each chosen profile through ConvertToModel. A new model
 * is built on every call, and nothing is cached.
 */
using Ion.Sdk.Ddr.Models.CommonModels;
using Ion.Sdk.Ddr.Models.InstrumentModels;
using InterLayer.DdrLoader.Extensions;
using InterLayer.DdrLoader.Interfaces;
using InterLayer.Instruments;
using System;
using System.Collections.Generic;
using System.Linq;
using InterLayer.Measurements.DataSets;
using InterLayer.Measurements.DataSets.Parameter;
using InterLayer.Measurements.DataSets.Limits;
using Ion.Sdk.Ddr.Models.PropertiesModels;
using InterLayer.Measurements.DataSets.Result;
using Ion.Sdk.Ddr.Models.Base;

namespace InterLayer.DdrLoader.Repositories.Instrument
{
    public class InstrumentVariantInfo : IBaseInterLaylerRepository<Ion.Sdk.Ddr.Models.InstrumentModels.InstrumentVariantInfo>
    {
        /// <summary>
        /// Loads the list.
        /// </summary>
        /// <param name="items">The items.</param>
        public void LoadList(List<Ion.Sdk.Ddr.Models.InstrumentModels.InstrumentVariantInfo> items)
        {
            // Appends to the caller's list. Existing entries are kept, and one model is added per
            // profile in collection order.
            foreach (var variant in IntLayer.InstrumentProfiles)
            {
                items.Add(this.ConvertToModel(variant));
            }
        }

        /// <summary>
        /// Gets the one model.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>Ion.Sdk.Ddr.Models.InstrumentModels.InstrumentVariantInfo</returns>
        public Ion.Sdk.Ddr.Models.InstrumentModels.InstrumentVariantInfo GetModel(int id)
        {
            foreach (var variant in IntLayer.InstrumentProfiles)
            {
                // Linear search that returns the first profile with a matching Id. It falls
                // through to null below if none matches.
                if (variant.Id == id)
                    return this.ConvertToModel(variant);
            }
            return null;
        }

        /// <summary>
        /// Gets the list from ids.
        /// </summary>
        /// <param name="ids">The ids.</param>
        /// <returns>List&lt;Ion.Sdk.Ddr.Models.InstrumentModels.InstrumentVariantInfo&gt;</returns>
        public List<Ion.Sdk.Ddr.Models.InstrumentModels.InstrumentVariantInfo> GetListFromIds(List<int> ids)
        {
            List<Ion.Sdk.Ddr.Models.InstrumentModels.InstrumentVariantInfo> list = new List<Ion.Sdk.Ddr.Models.InstrumentModels.InstrumentVariantInfo>();
            foreach (var variant in IntLayer.InstrumentProfiles)
            {
                if (ids.Contains(variant.Id))
                {
                    list.Add(this.ConvertToModel(variant));
                }
                // Exits early once the result holds as many models as ids were asked for; ids [10,
                // 12] return as soon as both are converted. An empty ids list returns an empty
                // list at the first profile. Repeated ids such as [10, 10] can never reach the
                // count, so the full collection is walked.
                if (list.Count == ids.Count)
                    return list;
            }
            return list;
        }

        /// <summary>
        /// Copies the scalar fields one to one, with ProfileCode landing in Code. It then appends
        /// the profile's regions, converted by ConvertToSimpleRegions, to SimpleRegionInfoList.
        /// </summary>
        private Ion.Sdk.Ddr.Models.InstrumentModels.InstrumentVariantInfo ConvertToModel(InstrumentProfile intLayerInstrumentProfile)
        {
            Ion.Sdk.Ddr.Models.InstrumentModels.InstrumentVariantInfo info = new Ion.Sdk.Ddr.Models.InstrumentModels.InstrumentVariantInfo()
            {
                Id = intLayerInstrumentProfile.Id,
                Name = intLayerInstrumentProfile.Name,
                Code = intLayerInstrumentProfile.ProfileCode,
                IsObsolete = intLayerInstrumentProfile.IsObsolete,
            };
            info.SimpleRegionInfoList.AddRange(intLayerInstrumentProfile.InRegions.ConvertToSimpleRegions());
            return info;
        }
    }
}
