/*
 * Turns the result limits in IntLayer.MeasurementResultLimits into SDK MeasurementResultLimitInfo
 * models. The bulk, single and id-list lookups all share one private ConvertToModel. The limit
 * model exposes the instrument visibility and editability flags twice: once as top-level fields
 * and once inside InstrumentProperties, both filled from the same source properties. Child values
 * are reduced to ids, and MeasurementResultLimitValueInfo builds their full models.
 */
using Ion.Sdk.Ddr.Models.Base;
using Ion.Sdk.Ddr.Models.CommonModels;
using Ion.Sdk.Ddr.Models.MeasurementModels;
using InterLayer.DdrLoader.Extensions;
using InterLayer.DdrLoader.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using InterLayer.Measurements.DataSets.Limits;
using Ion.Sdk.Ddr.Models.PropertiesModels;
using InterLayer.Measurements.DataSets.Parameter;

namespace InterLayer.DdrLoader.Repositories.Measurement
{
    public class MeasurementResultLimitInfo : IBaseInterLaylerRepository<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementResultLimitInfo>
    {
        /// <summary>
        /// Loads the list.
        /// </summary>
        /// <param name="items">The items.</param>
        public void LoadList(List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementResultLimitInfo> items)
        {
            // Adds every limit's model to the end of items; nothing is removed or deduplicated.
            foreach (var item in IntLayer.MeasurementResultLimits)
            {
                items.Add(this.ConvertToModel(item));
            }
        }

        /// <summary>
        /// Gets the one model.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementResultLimitInfo</returns>
        public Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementResultLimitInfo GetModel(int id)
        {
            foreach (var item in IntLayer.MeasurementResultLimits)
            {
                // Returns the first limit whose Id matches, or null once the collection is
                // exhausted.
                if (item.Id == id)
                    return ConvertToModel(item);
            }
            return null;
        }

        /// <summary>
        /// Gets the list from ids.
        /// </summary>
        /// <param name="ids">The ids.</param>
        /// <returns>List&lt;Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementResultLimitInfo&gt;</returns>
        public List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementResultLimitInfo> GetListFromIds(List<int> ids)
        {
            List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementResultLimitInfo> list = new List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementResultLimitInfo>();
            foreach (var item in IntLayer.MeasurementResultLimits)
            {
                if (ids.Contains(item.Id))
                {
                    list.Add(this.ConvertToModel(item));
                }
                // Size-based early exit: for ids [4, 8] the method returns right after the second
                // match. With an empty ids list it returns an empty list at the first limit. With
                // a repeat like [4, 4] the size stays at 1, so every limit is visited.
                if (list.Count == ids.Count)
                    return list;
            }
            return list;
        }

        private Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementResultLimitInfo ConvertToModel(MeasurementResultLimit limit)
        {
            // ValueDataType.Id goes into ParameterValueTypeId here, not ValueDataTypeId as in the
            // parameter and result models. InstrumentVisibleLocal and InstrumentEditableLocal map
            // to VisibleInMeasurements and EditableInMeasurements. Changing which source property
            // feeds one of the instrument flags must therefore be done both here and in
            // InstrumentProperties to keep the two equal. UnitAndPrefix and ValueDataType are
            // dereferenced without null checks.
            Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementResultLimitInfo info = new Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementResultLimitInfo()
            {
                Id = limit.Id,
                Name = limit.Name,
                ParameterValueTypeId = limit.ValueDataType.Id,
                UnitId = limit.UnitAndPrefix.Unit.Id,
                UnitPrefixId = limit.UnitAndPrefix.DefaultPrefix.Id,
                AllowCustumValues = limit.AllowCustomValues,
                AllowCustomDropDownValues = limit.AllowCustomDropDownValues,
                IsObsolete = limit.IsObsolete,
                IsGlobal = limit.IsGlobal,
                VisibleInSettings = limit.InstrumentVisibleInSettings,
                EditableInSettings = limit.InstrumentEditableInSettings,
                VisibleInMeasurements = limit.InstrumentVisibleLocal,
                EditableInMeasurements = limit.InstrumentEditableLocal,
                IsLocked = limit.IsLockedForChange,
                KeyStringName = limit.KeyStringName,
                Caption = limit.Caption,
                PcProperties = new PcProperties()
                {
                    EditableInSettings = limit.PcEditableInSettings,
                    EditableLocal = limit.PcEditableLocal,
                    VisibleInSettings = limit.PcVisibleInSettings,
                    VisibleLocal = limit.PcVisibleLocal
                },
                InstrumentProperties = new InstrumentProperties()
                {
                    EditableInSettings = limit.InstrumentEditableInSettings,
                    EditableLocal = limit.InstrumentEditableLocal,
                    VisibleInSettings = limit.InstrumentVisibleInSettings,
                    VisibleLocal = limit.InstrumentVisibleLocal
                }
            };
            info.RegionInfoList.AddRange(limit.InRegions.ConvertToSimpleRegions());
            // Value ids keep the order of Values.
            foreach(var d in limit.Values)
            {
                info.ValueInfoIds.Add(d.Id);
            }
            return info;
        }
    }
}
