/*
 * Exposes only those entries of InterLayer.IntLayer.ParameterDataTypes whose
 * IsInspectionTestDataType flag is set, as SDK MeasurementInspectionDataTypeInfo models. Each
 * public method applies that same filter before matching ids, so a data type without the flag is
 * invisible here even when its id is asked for directly. ConvertToModel copies the id and name and
 * lists the ids of the type's predefined values. The predefined values themselves are served by
 * MeasurementInspectionDataTypePredefinedValueInfo.
 */
using System.Collections.Generic;
using Ion.Sdk.Ddr.Models.MeasurementModels;
using InterLayer.DdrLoader.Interfaces;

namespace InterLayer.DdrLoader.Repositories.Measurement
{
    public class MeasurementInspectionDataTypeInfo : IBaseInterLaylerRepository<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementInspectionDataTypeInfo>
    {
        public void LoadList(List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementInspectionDataTypeInfo> items)
        {
            foreach (global::InterLayer.Common.GlobalParameterDataType parameterDataType in InterLayer.IntLayer.ParameterDataTypes)
            {
                // Types without the inspection flag are skipped entirely.
                if (parameterDataType.BoolProperties.IsInspectionTestDataType)
                {
                    items.Add(ConvertToModel(parameterDataType));
                }
            }
        }

        public Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementInspectionDataTypeInfo GetModel(int id)
        {
            foreach (global::InterLayer.Common.GlobalParameterDataType parameterDataType in InterLayer.IntLayer.ParameterDataTypes)
            {
                // Both conditions must hold, so an id that belongs to a non-inspection data type
                // returns null just like an unknown id.
                if (parameterDataType.BoolProperties.IsInspectionTestDataType && parameterDataType.Id == id)
                {
                    return ConvertToModel(parameterDataType);
                }
            }

            return null;
        }

        public List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementInspectionDataTypeInfo> GetListFromIds(List<int> ids)
        {
            List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementInspectionDataTypeInfo> markets =
                new List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementInspectionDataTypeInfo>();
            foreach (global::InterLayer.Common.GlobalParameterDataType parameterDataType in InterLayer.IntLayer.ParameterDataTypes)
            {
                if (parameterDataType.BoolProperties.IsInspectionTestDataType)
                {
                    if (ids.Contains(parameterDataType.Id))
                    {
                        markets.Add(ConvertToModel(parameterDataType));
                    }

                    // The count check sits inside the inspection filter, so it runs only when an
                    // inspection type is visited; with an empty ids list the method returns empty
                    // at the first such type.
                    if (markets.Count == ids.Count)
                    {
                        return markets;
                    }
                }
            }

            return markets;
        }

        private Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementInspectionDataTypeInfo ConvertToModel(global::InterLayer.Common.GlobalParameterDataType dt)
        {
            Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementInspectionDataTypeInfo dtInfo =
                new Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementInspectionDataTypeInfo();

            dtInfo.Id = dt.Id;
            dtInfo.Name = dt.Name;

            // Predefined value ids are kept in the type's PredefinedValues order, and the names
            // and enum values are not copied here.
            foreach (global::InterLayer.Common.GlobalParameterDataTypePredefinedValue predefinedValue in dt.PredefinedValues)
            {
                dtInfo.PredefinedValueInfoIds.Add(predefinedValue.Id);
            }

            return dtInfo;
        }
    }
}
