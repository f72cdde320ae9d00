/*
 * Projects the measurement parameters in IntLayer.MeasurementParameters into SDK
 * MeasurementParameterInfo models. LoadList converts the whole collection into a caller-supplied
 * list, GetModel returns the first parameter with a given id or null, and GetListFromIds collects
 * the parameters whose ids are requested. Every path goes through ConvertToModel. It regroups the
 * parameter's PC, instrument and general flags into three property objects and reduces its values
 * and formulas to id lists. MeasurementParameterValueInfo builds the full value models from the
 * same Values collection.
 */
using Ion.Sdk.Ddr.Models.Base;
using Ion.Sdk.Ddr.Models.CommonModels;
using Ion.Sdk.Ddr.Models.MeasurementModels;
using InterLayer.DdrLoader.Extensions;
using InterLayer.DdrLoader.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using InterLayer.Measurements.DataSets.Parameter;
using Ion.Sdk.Ddr.Models.PropertiesModels;
using InterLayer.Measurements.DataSets.Limits;
using InterLayer.Measurements.DataSets.Result;

namespace InterLayer.DdrLoader.Repositories.Measurement
{
    public class MeasurementParameterInfo : IBaseInterLaylerRepository<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementParameterInfo>
    {
        /// <summary>
        /// Loads the list.
        /// </summary>
        /// <param name="items">The items.</param>
        public void LoadList(List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementParameterInfo> items)
        {
            // Adds one model per parameter to items without clearing it first.
            foreach (var item in IntLayer.MeasurementParameters)
            {
                items.Add(this.ConvertToModel(item));
            }
        }

        /// <summary>
        /// Gets the one model.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementParameterInfo</returns>
        public Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementParameterInfo GetModel(int id)
        {
            foreach (var item in IntLayer.MeasurementParameters)
            {
                // Returns on the first matching Id; the null further down means no parameter has
                // that id.
                if (item.Id == id)
                    return ConvertToModel(item);
            }
            return null;
        }

        /// <summary>
        /// Gets the list from ids.
        /// </summary>
        /// <param name="ids">The ids.</param>
        /// <returns>List&lt;Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementParameterInfo&gt;</returns>
        public List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementParameterInfo> GetListFromIds(List<int> ids)
        {
            List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementParameterInfo> list = new List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementParameterInfo>();
            foreach (var item in IntLayer.MeasurementParameters)
            {
                if (ids.Contains(item.Id))
                {
                    list.Add(this.ConvertToModel(item));
                }
                // Ends the scan once the list is as long as ids; for ids [2, 9, 4] the loop
                // returns right after the third match. An empty ids list returns an empty list at
                // the first parameter. An id repeated in the request keeps the count short, so the
                // loop runs to the end.
                if (list.Count == ids.Count)
                    return list;
            }
            return list;
        }

        private Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementParameterInfo ConvertToModel(MeasurementParameter parameter)
        {
            // ParameterPointer is read through ?., so a parameter without a pointer yields a null
            // ParameterInfoPointerId. UnitAndPrefix, its Unit and DefaultPrefix, and ValueDataType
            // are dereferenced directly, so they must be set or the conversion throws.
            Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementParameterInfo info = new Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementParameterInfo()
            {
                Id = parameter.Id,
                Name = parameter.Name,
                KeyStringName = parameter.KeyStringName,
                Caption = parameter.Caption,
                IsGlobal = parameter.IsGlobal,
                IsLocked = parameter.IsLockedForChange,
                ParameterInfoPointerId = parameter.ParameterPointer?.Id,
                UnitId = parameter.UnitAndPrefix.Unit.Id,
                UnitPrefixId = parameter.UnitAndPrefix.DefaultPrefix.Id,
                ValueDataTypeId = parameter.ValueDataType.Id,
                PcProperties = new PcProperties()
                {
                    EditableInSettings = parameter.PcEditableInSettings,
                    EditableLocal = parameter.PcEditableLocal,
                    VisibleInSettings = parameter.PcVisibleInSettings,
                    VisibleLocal = parameter.PcVisibleLocal
                },
                ParameterProperties = new ParameterProperties()
                {
                    AllowCustomDropDownValues = parameter.AllowCustomDropDownValues,
                    AllowCustomValues = parameter.AllowCustomValues,
                    IsObsolete = parameter.IsObsolete
                },
                InstrumentProperties = new InstrumentProperties()
                {
                    EditableInSettings = parameter.InstrumentEditableInSettings,
                    EditableLocal = parameter.InstrumentEditableLocal,
                    VisibleInSettings = parameter.InstrumentVisibleInSettings,
                    VisibleLocal = parameter.InstrumentVisibleLocal
                }
            };
            // The region list and the two id lists are filled after the initializer by appending
            // to collections the new model exposes.
            info.RegionInfoList.AddRange(parameter.InRegions.ConvertToSimpleRegions());
            // ValueInfoIds keeps only the ids, in Values order. The matching value models carry
            // this parameter's Id as ParentId.
            foreach (var d in parameter.Values)
            {
                info.ValueInfoIds.Add(d.Id);
            }
            // Formula ids are copied the same way, in Formulas order.
            foreach (var f in parameter.Formulas)
                info.FormulaInfoIds.Add(f.Id);
            return info;
        }
    }
}
