/*
 * Converts each extended parameter in the shared IntLayer.ExtendedParameters collection into an
 * SDK OptionalParameterInfo model. Each public method walks that collection in its stored order
 * and passes the items it wants to the private ConvertToModel. Every call therefore builds fresh
 * models, and the class keeps no state of its own.
 */
namespace InterLayer.DdrLoader.Repositories.OptionalParameter
{
    using System.Collections.Generic;
    using System.Linq;
    using Ion.Sdk.Ddr.Models.OptionalParameterModels;
    using global::InterLayer.DdrLoader.Extensions;
    using global::InterLayer.DdrLoader.Interfaces;
    using global::InterLayer.OptionalItems.Parameters;
    using global::InterLayer.Common.CommonSimpleNodes;

    public class OptionalParameterInfo : IBaseInterLaylerRepository<Ion.Sdk.Ddr.Models.OptionalParameterModels.OptionalParameterInfo>
    {
        /// <summary>
        /// Appends to the caller's list without clearing it: entries already there stay, and one
        /// model per extended parameter follows them in collection order.
        /// </summary>
        public void LoadList(List<Ion.Sdk.Ddr.Models.OptionalParameterModels.OptionalParameterInfo> items)
        {
            foreach (global::InterLayer.OptionalItems.Parameters.ExtendedParameter para in IntLayer.ExtendedParameters)
            {
                items.Add(ConvertToModel(para));
            }
        }

        /// <summary>
        /// Linear scan that converts and returns the first parameter whose Id equals id; when
        /// nothing matches it returns null, so callers must check the result.
        /// </summary>
        public Ion.Sdk.Ddr.Models.OptionalParameterModels.OptionalParameterInfo GetModel(int id)
        {
            foreach (global::InterLayer.OptionalItems.Parameters.ExtendedParameter para in IntLayer.ExtendedParameters)
            {
                if (para.Id == id)
                {
                    return ConvertToModel(para);
                }
            }

            return null;
        }

        /// <summary>
        /// Results follow the order of the shared collection, not the order of ids, and each source
        /// parameter is converted at most once.
        /// </summary>
        public List<Ion.Sdk.Ddr.Models.OptionalParameterModels.OptionalParameterInfo> GetListFromIds(List<int> ids)
        {
            List<Ion.Sdk.Ddr.Models.OptionalParameterModels.OptionalParameterInfo> OptionalParameters = new List<Ion.Sdk.Ddr.Models.OptionalParameterModels.OptionalParameterInfo>();
            foreach (global::InterLayer.OptionalItems.Parameters.ExtendedParameter para in IntLayer.ExtendedParameters)
            {
                if (ids.Contains(para.Id))
                {
                    OptionalParameters.Add(ConvertToModel(para));
                }
                // Returns early once as many models as requested ids have been collected. For ids
                // {3, 7} and source Ids 7, 3, 9, the loop returns after the second item and never
                // visits 9. With an empty ids list the check passes on the first item, so the
                // result is empty.
                if (OptionalParameters.Count == ids.Count)
                {
                    return OptionalParameters;
                }
            }

            return OptionalParameters;
        }

        /// <summary>
        /// ValueDataType, UnitAndPrefix and its Unit and DefaultPrefix are dereferenced without
        /// checks, so each must be non-null. The instrument visibility and editability flags are
        /// written twice, into the flat Visible/Editable fields and into InstrumentProperties, so a
        /// change to one mapping must be made in both places.
        /// </summary>
        private Ion.Sdk.Ddr.Models.OptionalParameterModels.OptionalParameterInfo ConvertToModel(global::InterLayer.OptionalItems.Parameters.ExtendedParameter parameter)
        {
            Ion.Sdk.Ddr.Models.OptionalParameterModels.OptionalParameterInfo param = new Ion.Sdk.Ddr.Models.OptionalParameterModels.OptionalParameterInfo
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
            // Regions and value Ids are appended to collections the new model already owns. Value
            // Ids keep the order of parameter.Values.
            param.RegionInfoList.AddRange(SimpleRegionExtensions.ConvertToSimpleRegions(parameter.InRegions));
            foreach (SimpleNode val in parameter.Values)
            {
                param.ValueInfoIds.Add(val.Id);
            }
            return param;
        }
    }
}
