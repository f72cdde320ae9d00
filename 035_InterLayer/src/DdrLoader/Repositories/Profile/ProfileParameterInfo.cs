/*
 * Maps each profile parameter in the shared IntLayer.ProfileParameters collection to an SDK
 * ProfileParameterInfo model. The public methods scan that collection in stored order and send the
 * items they select through the private ConvertToModel. Every call builds new models, and the
 * class holds no state between calls.
 */
namespace InterLayer.DdrLoader.Repositories.Profile
{
    using System.Collections.Generic;
    using System.Linq;
    using Ion.Sdk.Ddr.Models.ProfileModels;
    using global::InterLayer.DdrLoader.Extensions;
    using global::InterLayer.DdrLoader.Interfaces;
    using global::InterLayer.DBParameters.DataSets.ProfileParameters;
    using global::InterLayer.Common.CommonSimpleNodes;

    public class ProfileParameterInfo : IBaseInterLaylerRepository<Ion.Sdk.Ddr.Models.ProfileModels.ProfileParameterInfo>
    {
        /// <summary>
        /// Adds one model per profile parameter after whatever the caller's list already contains;
        /// the list is never cleared.
        /// </summary>
        public void LoadList(List<Ion.Sdk.Ddr.Models.ProfileModels.ProfileParameterInfo> items)
        {
            foreach (global::InterLayer.DBParameters.DataSets.ProfileParameters.ProfileParameter para in IntLayer.ProfileParameters)
            {
                items.Add(ConvertToModel(para));
            }
        }

        /// <summary>
        /// Returns the converted first parameter with a matching Id, or null when there is none.
        /// </summary>
        public Ion.Sdk.Ddr.Models.ProfileModels.ProfileParameterInfo GetModel(int id)
        {
            foreach (global::InterLayer.DBParameters.DataSets.ProfileParameters.ProfileParameter para in IntLayer.ProfileParameters)
            {
                if (para.Id == id)
                {
                    return ConvertToModel(para);
                }
            }

            return null;
        }

        /// <summary>
        /// The output keeps the source collection's order rather than the order of ids, and each
        /// source parameter appears at most once.
        /// </summary>
        public List<Ion.Sdk.Ddr.Models.ProfileModels.ProfileParameterInfo> GetListFromIds(List<int> ids)
        {
            List<Ion.Sdk.Ddr.Models.ProfileModels.ProfileParameterInfo> ProfileParameters = new List<Ion.Sdk.Ddr.Models.ProfileModels.ProfileParameterInfo>();
            foreach (global::InterLayer.DBParameters.DataSets.ProfileParameters.ProfileParameter para in IntLayer.ProfileParameters)
            {
                if (ids.Contains(para.Id))
                {
                    ProfileParameters.Add(ConvertToModel(para));
                }
                // Stops as soon as the result count equals ids.Count. For ids {5, 2} and source
                // Ids 2, 5, 8, it returns after the second item. An empty ids list returns an
                // empty list after checking the first item.
                if (ProfileParameters.Count == ids.Count)
                {
                    return ProfileParameters;
                }
            }

            return ProfileParameters;
        }

        /// <summary>
        /// The data type, unit and default prefix references are read without null checks and must
        /// be set. The instrument flags go both to the flat Visible/Editable fields and to
        /// InstrumentProperties, so both copies must stay in step.
        /// </summary>
        private Ion.Sdk.Ddr.Models.ProfileModels.ProfileParameterInfo ConvertToModel(global::InterLayer.DBParameters.DataSets.ProfileParameters.ProfileParameter parameter)
        {
            Ion.Sdk.Ddr.Models.ProfileModels.ProfileParameterInfo param = new Ion.Sdk.Ddr.Models.ProfileModels.ProfileParameterInfo
            {
                Id = parameter.Id,
                Name = parameter.Name,
                ValueDataTypeId = parameter.ValueDataType.Id,
                UnitId = parameter.UnitAndPrefix.Unit.Id,
                UnitPrefixId = parameter.UnitAndPrefix.DefaultPrefix.Id,
                AllowCustumValues = parameter.AllowCustomValues,
                AllowCustomDropDownValues = parameter.AllowCustomDropDownValues,
                IsObsolete = parameter.IsObsolete,
                IsGlobal = parameter.IsGlobal,
                VisibleInSettings = parameter.InstrumentVisibleInSettings,
                EditableInSettings = parameter.InstrumentEditableInSettings,
                VisibleInMeasurements = parameter.InstrumentVisibleLocal,
                EditableInMeasurements = parameter.InstrumentEditableLocal,
                IsLocked = parameter.IsLockedForChange,
                KeyStringName = parameter.KeyStringName,
                Caption = parameter.Caption,
                PcProperties = new Ion.Sdk.Ddr.Models.PropertiesModels.PcProperties {
                    EditableInSettings = parameter.PcEditableInSettings,
                    EditableLocal = parameter.PcEditableLocal,
                    VisibleInSettings = parameter.PcVisibleInSettings,
                    VisibleLocal = parameter.PcVisibleLocal
                },
                InstrumentProperties = new Ion.Sdk.Ddr.Models.PropertiesModels.InstrumentProperties {
                    EditableInSettings = parameter.InstrumentEditableInSettings,
                    EditableLocal = parameter.InstrumentEditableLocal,
                    VisibleInSettings = parameter.InstrumentVisibleInSettings,
                    VisibleLocal = parameter.InstrumentVisibleLocal
                }
            };
            // Regions and value Ids are added after construction; value Ids keep the order of
            // parameter.Values.
            param.RegionInfoList.AddRange(SimpleRegionExtensions.ConvertToSimpleRegions(parameter.InRegions));
            foreach (SimpleNode val in parameter.Values)
            {
                param.ValueInfoIds.Add(val.Id);
            }
            return param;
        }
    }
}
