/*
 * Converts the structure parameters in the shared IntLayer.StructureParameters into SDK
 * StructureParameterInfo models. Lookup follows the same pattern as the other repositories: each
 * method scans the collection in stored order and converts what it selects through the private
 * ConvertToModel. Along with scalar fields, each model carries the Ids of its values and formulas
 * and its converted regions.
 */
namespace InterLayer.DdrLoader.Repositories.StructureObjects
{
    using System.Collections.Generic;
    using System.Linq;
    using Ion.Sdk.Ddr.Models.StructureObjectsModels;
    using global::InterLayer.BaseClasses.Formulas;
    using global::InterLayer.DdrLoader.Interfaces;
    using global::InterLayer.DBParameters.DataSets.StructureParameters;
    using global::InterLayer.DBParameters.DataSets.StructureObjects;
    using global::InterLayer.Common.CommonSimpleNodes;
    using global::InterLayer.DdrLoader.Extensions;

    public class StructureParameterInfo : IBaseInterLaylerRepository<Ion.Sdk.Ddr.Models.StructureObjectsModels.StructureParameterInfo>
    {
        /// <summary>
        /// Appends one model per structure parameter to the caller's list without clearing it.
        /// </summary>
        public void LoadList(List<Ion.Sdk.Ddr.Models.StructureObjectsModels.StructureParameterInfo> items)
        {
            foreach (global::InterLayer.DBParameters.DataSets.StructureParameters.StructureParameter para in InterLayer.IntLayer.StructureParameters)
            {
                items.Add(ConvertToModel(para));
            }
        }

        /// <summary>
        /// First Id match wins; null when no parameter has the Id.
        /// </summary>
        public Ion.Sdk.Ddr.Models.StructureObjectsModels.StructureParameterInfo GetModel(int id)
        {
            foreach (global::InterLayer.DBParameters.DataSets.StructureParameters.StructureParameter para in InterLayer.IntLayer.StructureParameters)
            {
                if (para.Id == id)
                {
                    return ConvertToModel(para);
                }
            }

            return null;
        }

        /// <summary>
        /// Each source parameter is converted at most once, and the output follows the collection's
        /// order rather than the order of ids.
        /// </summary>
        public List<Ion.Sdk.Ddr.Models.StructureObjectsModels.StructureParameterInfo> GetListFromIds(List<int> ids)
        {
            List<Ion.Sdk.Ddr.Models.StructureObjectsModels.StructureParameterInfo> StructureParameters = new List<Ion.Sdk.Ddr.Models.StructureObjectsModels.StructureParameterInfo>();
            foreach (global::InterLayer.DBParameters.DataSets.StructureParameters.StructureParameter para in InterLayer.IntLayer.StructureParameters)
            {
                if (ids.Contains(para.Id))
                {
                    StructureParameters.Add(ConvertToModel(para));
                }
                // Returns as soon as the result count equals ids.Count. An empty ids list returns
                // empty after the first item is checked.
                if (StructureParameters.Count == ids.Count)
                {
                    return StructureParameters;
                }
            }

            return StructureParameters;
        }

        /// <summary>
        /// Unlike the optional and profile mappings, AllowCustomValues, AllowCustomDropDownValues
        /// and IsObsolete appear only in ParameterProperties, and the instrument flags only in
        /// InstrumentProperties. ParameterInfoPointerId is null when there is no ParameterPointer,
        /// because of the null-conditional read. The unit, prefix and data type references are read
        /// unguarded and must be set.
        /// </summary>
        private Ion.Sdk.Ddr.Models.StructureObjectsModels.StructureParameterInfo ConvertToModel(global::InterLayer.DBParameters.DataSets.StructureParameters.StructureParameter parameter)
        {
            Ion.Sdk.Ddr.Models.StructureObjectsModels.StructureParameterInfo param = new Ion.Sdk.Ddr.Models.StructureObjectsModels.StructureParameterInfo {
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
                PcProperties = new Ion.Sdk.Ddr.Models.PropertiesModels.PcProperties {
                    EditableInSettings = parameter.PcEditableInSettings,
                    EditableLocal = parameter.PcEditableLocal,
                    VisibleInSettings = parameter.PcVisibleInSettings,
                    VisibleLocal = parameter.PcVisibleLocal
                },
                ParameterProperties = new Ion.Sdk.Ddr.Models.PropertiesModels.ParameterProperties {
                    AllowCustomDropDownValues = parameter.AllowCustomDropDownValues,
                    AllowCustomValues = parameter.AllowCustomValues,
                    IsObsolete = parameter.IsObsolete
                },
                InstrumentProperties = new Ion.Sdk.Ddr.Models.PropertiesModels.InstrumentProperties {
                    EditableInSettings = parameter.InstrumentEditableInSettings,
                    EditableLocal = parameter.InstrumentEditableLocal,
                    VisibleInSettings = parameter.InstrumentVisibleInSettings,
                    VisibleLocal = parameter.InstrumentVisibleLocal
                }
            };

            // Regions are appended to the list the new model already owns.
            param.RegionInfoList.AddRange(SimpleRegionExtensions.ConvertToSimpleRegions(parameter.InRegions));

            // Value Ids keep the order of parameter.Values; the values themselves are served
            // separately by StructureParameterValueInfo.
            foreach (SimpleNode val in parameter.Values)
            {
                param.ValueInfoIds.Add(val.Id);
            }

            // Formulas contribute only their Ids, in the parameter's own order.
            foreach (DataDisplayFormula formula in parameter.Formulas)
            {
                param.FormulaInfoIds.Add(formula.Id);
            }

            return param;
        }
    }
}
