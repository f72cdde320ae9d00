/*
 * Exposes the instruments in IntLayer.Instruments as read-only SDK InstrumentInfo models. All
 * three public methods walk that collection and pass each selected instrument through
 * ConvertToModel. A fresh model is built on every call, and no state is kept between calls.
 */
using Ion.Sdk.Ddr.Models.Base;
using Ion.Sdk.Ddr.Models.CommonModels;
using Ion.Sdk.Ddr.Models.InstrumentModels;
using InterLayer.DdrLoader.Extensions;
using InterLayer.DdrLoader.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Windows.Forms;
using InterLayer.Instruments;
using InterLayer.Measurements.DataSets;
using InterLayer.Measurements.DataSets.Limits;
using Ion.Sdk.Ddr.Models.PropertiesModels;
using InterLayer.Measurements.DataSets.Parameter;
using InterLayer.Measurements.DataSets.Result;

namespace InterLayer.DdrLoader.Repositories.Instrument
{
    public class InstrumentInfo : IBaseInterLaylerRepository<Ion.Sdk.Ddr.Models.InstrumentModels.InstrumentInfo>
    {
        /// <summary>
        /// Loads the list.
        /// </summary>
        /// <param name="items">The items.</param>
        public void LoadList(List<Ion.Sdk.Ddr.Models.InstrumentModels.InstrumentInfo> items)
        {
            // Appends rather than replaces: entries already in items stay, so calling this twice
            // on the same list doubles the instruments.
            foreach (var item in IntLayer.Instruments)
            {
                items.Add(ConvertToModel(item));
            }
        }

        /// <summary>
        /// Gets the one model.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>Ion.Sdk.Ddr.Models.InstrumentModels.InstrumentInfo</returns>
        public Ion.Sdk.Ddr.Models.InstrumentModels.InstrumentInfo GetModel(int id)
        {
            foreach (var item in IntLayer.Instruments)
            {
                // The first instrument whose Id matches wins; later ones with the same Id are
                // never reached.
                if (item.Id == id)
                    return ConvertToModel(item);
            }
            // An unknown id gives null, not an exception.
            return null;
        }

        /// <summary>
        /// Gets the list from ids.
        /// </summary>
        /// <param name="ids">The ids.</param>
        /// <returns>List&lt;Ion.Sdk.Ddr.Models.InstrumentModels.InstrumentInfo&gt;</returns>
        public List<Ion.Sdk.Ddr.Models.InstrumentModels.InstrumentInfo> GetListFromIds(List<int> ids)
        {
            List<Ion.Sdk.Ddr.Models.InstrumentModels.InstrumentInfo> list = new List<Ion.Sdk.Ddr.Models.InstrumentModels.InstrumentInfo>();
            foreach (var item in IntLayer.Instruments)
            {
                if (ids.Contains(item.Id))
                {
                    list.Add(this.ConvertToModel(item));
                }
                // Stops scanning once as many models as requested ids have been collected. For ids
                // [3, 7] it returns right after both are found. With an empty ids list the check
                // passes at the first instrument and an empty list comes back. With a repeated id
                // such as [3, 3] the count stays at 1, so the whole collection is scanned.
                if (list.Count == ids.Count)
                    return list;
            }
            return list;
        }

        private Ion.Sdk.Ddr.Models.InstrumentModels.InstrumentInfo ConvertToModel(global::InterLayer.Instruments.Instrument inst)
        {
            Ion.Sdk.Ddr.Models.InstrumentModels.InstrumentInfo info = new Ion.Sdk.Ddr.Models.InstrumentModels.InstrumentInfo()
            {
                Id = inst.Id,
                Name = inst.Name,
                IsObsolete = inst.IsObsolete,
            };
            // Null profile slots are skipped before Id is read, so VariantIds holds only the ids
            // of real profiles, in profile order.
            info.VariantIds.AddRange(inst.Profiles.Where(e => e != null).Select(a=> a.Id));
            // Regions are appended after the initializer, converted by ConvertToSimpleRegions.
            info.InRegions.AddRange(inst.InRegions.ConvertToSimpleRegions());
            return info;
        }
    }
}
