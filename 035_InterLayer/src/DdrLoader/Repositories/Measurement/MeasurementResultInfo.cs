/*
 * Projects the measurement results in IntLayer.MeasurementResults into SDK MeasurementResultInfo
 * models. It follows the same pattern as the parameter repository: load all, get by id, and get by
 * id list. All three paths convert through ConvertToModel, so they yield identically shaped
 * models, built new on each call. Unlike parameters, results carry a DisplayUnitAndPrefix and have
 * no formula or pointer ids and no IsGlobal or IsLocked flag.
 */
using Ion.Sdk.Ddr.Models.Base;
using Ion.Sdk.Ddr.Models.CommonModels;
using Ion.Sdk.Ddr.Models.MeasurementModels;
using InterLayer.DdrLoader.Extensions;
using InterLayer.DdrLoader.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using InterLayer.Measurements.DataSets.Result;
using Ion.Sdk.Ddr.Models.PropertiesModels;
using InterLayer.Measurements.DataSets.Parameter;

namespace InterLayer.DdrLoader.Repositories.Measurement
{
    public class MeasurementResultInfo : IBaseInterLaylerRepository<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementResultInfo>
    {
        /// <summary>
        /// Loads the list.
        /// </summary>
        /// <param name="items">The items.</param>
        public void LoadList(List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementResultInfo> items)
        {
            // Appends one model per result and leaves whatever items already holds in place.
            foreach (var item in IntLayer.MeasurementResults)
            {
                items.Add(this.ConvertToModel(item));
            }
        }

        /// <summary>
        /// Gets the one model.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementResultInfo</returns>
        public Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementResultInfo GetModel(int id)
        {
            foreach (var item in IntLayer.MeasurementResults)
            {
                // The first match by Id wins; the null after the loop signals an unknown id.
                if (item.Id == id)
                    return ConvertToModel(item);
            }
            return null;
        }

        /// <summary>
        /// Gets the list from ids.
        /// </summary>
        /// <param name="ids">The ids.</param>
        /// <returns>List&lt;Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementResultInfo&gt;</returns>
        public List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementResultInfo> GetListFromIds(List<int> ids)
        {
            List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementResultInfo> list = new List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementResultInfo>();
            foreach (var item in IntLayer.MeasurementResults)
            {
                if (ids.Contains(item.Id))
                {
                    list.Add(this.ConvertToModel(item));
                }
                // Once the list is as long as ids, the remaining results are skipped; requesting
                // [1, 5] returns right after both are converted. An empty ids list gives an empty
                // list immediately. A repeated id means the size is never reached, so the whole
                // collection is scanned.
                if (list.Count == ids.Count)
                    return list;
            }
            return list;
        }

        private Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementResultInfo ConvertToModel(MeasurementResult result)
        {
            Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementResultInfo info = new Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementResultInfo()
            {
                Id = result.Id,
                Name = result.Name,
                ValueDataTypeId = result.ValueDataType.Id,
                UnitId = result.UnitAndPrefix.Unit.Id,
                UnitPrefixId = result.UnitAndPrefix.DefaultPrefix.Id,
                DisplayUnitAndPrefix = result.UnitAndPrefix.DisplayUnitAndPrefix,
                KeyStringName = result.KeyStringName,
                Caption = result.Caption,
                PcProperties = new PcProperties()
                {
                    EditableInSettings = result.PcEditableInSettings,
                    EditableLocal = result.PcEditableLocal,
                    VisibleInSettings = result.PcVisibleInSettings,
                    VisibleLocal = result.PcVisibleLocal
                },
                InstrumentProperties = new InstrumentProperties()
                {
                    EditableInSettings = result.InstrumentEditableInSettings,
                    EditableLocal = result.InstrumentEditableLocal,
                    VisibleInSettings = result.InstrumentVisibleInSettings,
                    VisibleLocal = result.InstrumentVisibleLocal
                },
                ParameterProperties = new ParameterProperties()
                {
                    AllowCustomDropDownValues = result.AllowCustomDropDownValues,
                    AllowCustomValues = result.AllowCustomValues,
                    IsObsolete = result.IsObsolete,
                }
            };
            info.RegionInfoList.AddRange(result.InRegions.ConvertToSimpleRegions());
            // Only the value ids are stored. MeasurementResultValueInfo builds the full value
            // models from the same Values collection, with this result's Id as ParentId.
            foreach (var d in result.Values)
            {
                info.ValueInfoIds.Add(d.Id);
            }
            return info;
        }
    }
}
