/*
 * Turns the predefined values reached through
 * InterLayer.IntLayer.ParameterDataTypes.PredefinedValues into SDK
 * MeasurementInspectionDataTypePredefinedValueInfo models. Ids can be looked up in bulk, singly or
 * all at once, and each match goes through ConvertToModel, which copies only the id, name and enum
 * value. No IsInspectionTestDataType check is applied here, unlike in
 * MeasurementInspectionDataTypeInfo.
 */
using System.Collections.Generic;
using Ion.Sdk.Ddr.Models.MeasurementModels;
using InterLayer.DdrLoader.Interfaces;

namespace InterLayer.DdrLoader.Repositories.Measurement
{
    public class MeasurementInspectionDataTypePredefinedValueInfo : IBaseInterLaylerRepository<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementInspectionDataTypePredefinedValueInfo>
    {
        /// <summary>
        /// Returns early once the model count equals ids.Count. For ids {7, 8} it stops after the
        /// second match, while duplicate ids keep it scanning to the end.
        /// </summary>
        public List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementInspectionDataTypePredefinedValueInfo> GetListFromIds(List<int> ids)
        {
            List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementInspectionDataTypePredefinedValueInfo> markets =
                new List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementInspectionDataTypePredefinedValueInfo>();

            // Iterates PredefinedValues on the ParameterDataTypes collection itself rather than on
            // single data types.
            foreach (global::InterLayer.Common.GlobalParameterDataTypePredefinedValue predefinedValue in InterLayer.IntLayer.ParameterDataTypes.PredefinedValues)
            {
                if (ids.Contains(predefinedValue.Id))
                {
                    markets.Add(ConvertToModel(predefinedValue));
                }

                if (markets.Count == ids.Count)
                {
                    return markets;
                }
            }

            return markets;
        }

        /// <summary>
        /// The first value with a matching id wins; null is returned otherwise.
        /// </summary>
        public Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementInspectionDataTypePredefinedValueInfo GetModel(int id)
        {
            foreach (global::InterLayer.Common.GlobalParameterDataTypePredefinedValue predefinedValue in InterLayer.IntLayer.ParameterDataTypes.PredefinedValues)
            {
                if (predefinedValue.Id == id)
                {
                    return ConvertToModel(predefinedValue);
                }
            }

            return null;
        }

        /// <summary>
        /// Appends every predefined value to the caller's list without clearing it first.
        /// </summary>
        public void LoadList(List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementInspectionDataTypePredefinedValueInfo> items)
        {
            foreach (global::InterLayer.Common.GlobalParameterDataTypePredefinedValue predefinedValue in InterLayer.IntLayer.ParameterDataTypes.PredefinedValues)
            {
                items.Add(ConvertToModel(predefinedValue));
            }
        }

        private Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementInspectionDataTypePredefinedValueInfo ConvertToModel(global::InterLayer.Common.GlobalParameterDataTypePredefinedValue pv)
        {
            Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementInspectionDataTypePredefinedValueInfo predefinedValueInfo =
                new Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementInspectionDataTypePredefinedValueInfo();

            predefinedValueInfo.Id = pv.Id;
            predefinedValueInfo.Name = pv.Name;
            // The model does not record which data type the value belongs to; the link is kept
            // only as PredefinedValueInfoIds on the data type model.
            predefinedValueInfo.EnumValue = pv.EnumValue;

            return predefinedValueInfo;
        }
    }
}
