/*
 * Builds SDK MeasurementInspectionInfo models from InterLayer.IntLayer.Inspections, converting all
 * of them, one by id, or those matching a list of ids. ConvertToModel copies identity and obsolete
 * state and derives visibility from it. It also records two type ids taken from different sources,
 * appends regions, and links a parent inspection by id when one exists.
 */
using System.Collections.Generic;
using Ion.Sdk.Ddr.Models.MeasurementModels;
using InterLayer.DdrLoader.Extensions;
using InterLayer.DdrLoader.Interfaces;
using InterLayer.Measurements.DataSets.Inspections;

namespace InterLayer.DdrLoader.Repositories.Measurement
{
    public class MeasurementInspectionInfo : IBaseInterLaylerRepository<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementInspectionInfo>
    {
        public void LoadList(List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementInspectionInfo> items)
        {
            foreach (global::InterLayer.Measurements.DataSets.Inspections.Inspection inspection in InterLayer.IntLayer.Inspections)
            {
                items.Add(ConvertToModel(inspection));
            }
        }

        /// <summary>
        /// A linear search that returns the first inspection with the given id, or null.
        /// </summary>
        public Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementInspectionInfo GetModel(int id)
        {
            foreach (global::InterLayer.Measurements.DataSets.Inspections.Inspection market in InterLayer.IntLayer.Inspections)
            {
                if (market.Id == id)
                {
                    return ConvertToModel(market);
                }
            }

            return null;
        }

        public List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementInspectionInfo> GetListFromIds(List<int> ids)
        {
            List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementInspectionInfo> markets =
                new List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementInspectionInfo>();
            foreach (global::InterLayer.Measurements.DataSets.Inspections.Inspection market in InterLayer.IntLayer.Inspections)
            {
                if (ids.Contains(market.Id))
                {
                    markets.Add(ConvertToModel(market));
                }

                // Returns early once as many models as requested ids are gathered; duplicate ids
                // mean the whole list is scanned.
                if (markets.Count == ids.Count)
                {
                    return markets;
                }
            }

            return markets;
        }

        private Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementInspectionInfo ConvertToModel(global::InterLayer.Measurements.DataSets.Inspections.Inspection inspection)
        {
            Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementInspectionInfo inspectionInfo =
                new Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementInspectionInfo();

            inspectionInfo.Id = inspection.Id;
            inspectionInfo.Name = inspection.Name;
            // MeasurementInspectionTypeId takes the id of the inspection's ParameterValueDataType,
            // which must be set.
            inspectionInfo.MeasurementInspectionTypeId = inspection.ParameterValueDataType.Id;
            // DataTypeId holds the numeric value of the InspectionType enum.
            inspectionInfo.DataTypeId = (int)inspection.InspectionType;
            // IsVisible is always the inverse of IsObsolete, so an obsolete inspection is reported
            // as hidden.
            inspectionInfo.IsVisible = !inspection.IsObsolete;
            inspectionInfo.IsObsolete = inspection.IsObsolete;

            // Regions are appended through the ConvertToSimpleRegions extension.
            inspectionInfo.RegionInfoList.AddRange(inspection.InRegions.ConvertToSimpleRegions());

            // Without a parent, ParentInspectionInfoId keeps the value a new model starts with.
            if (inspection.Parrent != null)
            {
                inspectionInfo.ParentInspectionInfoId = inspection.Parrent.Id;
            }
            
            return inspectionInfo;
        }
    }
}
