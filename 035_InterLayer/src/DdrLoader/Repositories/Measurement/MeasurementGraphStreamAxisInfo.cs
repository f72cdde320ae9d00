/*
 * Flattens the axes of each stream in InterLayer.IntLayer.MeasurementGraphStreams into SDK
 * MeasurementGraphStreamAxisInfo models. Axes have no lookup of their own and are reached only as
 * children of a stream: LoadList gives all of them at once, and GetList gives those of one stream
 * id. ConvertToModel takes both the axis and the stream that owns it, so each model records its
 * stream and, when the axis is tied to a parameter, result or result limit, the kind and id of
 * that object.
 */
using System.Collections.Generic;
using Ion.Sdk.Ddr.Models.MeasurementModels;
using InterLayer.DdrLoader.Interfaces;
using InterLayer.Measurements.DataSets.Graphs;
using InterLayer.Measurements.DataSets.Limits;
using InterLayer.Measurements.DataSets.Parameter;
using InterLayer.Measurements.DataSets.Result;

namespace InterLayer.DdrLoader.Repositories.Measurement
{
    public class MeasurementGraphStreamAxisInfo : IBaseInterLaylerChildRepository<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementGraphStreamAxisInfo>
    {

        public void LoadList(List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementGraphStreamAxisInfo> items)
        {
            // Outer loop over streams and inner loop over their axes, so the list holds axes
            // grouped by stream in collection order.
            foreach (global::InterLayer.Measurements.DataSets.Graphs.MeasurementGraphStream graphStream in InterLayer.IntLayer.MeasurementGraphStreams)
            {
                foreach (global::InterLayer.Measurements.DataSets.Graphs.MeasurementGraphStreamAxis streamAxis in graphStream.StreamAxes)
                {
                    items.Add(ConvertToModel(streamAxis, graphStream));
                }
            }
        }

        /// <summary>
        /// Returns the axes of the first stream whose Id equals parentId, or an empty list when
        /// none matches. A null parentId compares unequal to every int Id, so it also gives an
        /// empty list.
        /// </summary>
        public List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementGraphStreamAxisInfo> GetList(int? parentId)
        {
            List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementGraphStreamAxisInfo> space =
                new List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementGraphStreamAxisInfo>();
            foreach (global::InterLayer.Measurements.DataSets.Graphs.MeasurementGraphStream graphStream in InterLayer.IntLayer.MeasurementGraphStreams)
            {
                if (graphStream.Id == parentId)
                {
                    foreach (global::InterLayer.Measurements.DataSets.Graphs.MeasurementGraphStreamAxis streamAxis in graphStream.StreamAxes)
                    {
                        space.Add(ConvertToModel(streamAxis, graphStream));
                    }
                    return space;
                }
            }

            return space;
        }

        private Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementGraphStreamAxisInfo ConvertToModel(global::InterLayer.Measurements.DataSets.Graphs.MeasurementGraphStreamAxis streamAxis,
            global::InterLayer.Measurements.DataSets.Graphs.MeasurementGraphStream graphStream)
        {
            Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementGraphStreamAxisInfo info =
                new Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementGraphStreamAxisInfo();

            info.Id = streamAxis.Id;
            info.Name = streamAxis.Name;
            info.IsObsolete = streamAxis.IsObsolete;
            info.ValueDataTypeId = streamAxis.ValueDataType.Id;
            info.KeyStringName = streamAxis.KeyStringName;
            info.Caption = streamAxis.Caption;
            // StreamId comes from the stream passed in, not from the axis, which is why both
            // callers pass the enclosing stream along.
            info.StreamId = graphStream.Id;

            // When there is no associated object, AssociatedObjectTypeId and AssociatedObjectId
            // keep whatever values a new model starts with.
            if (streamAxis.AssociatedObject != null)
            {

                // The type test is exact through GetType(), so an instance of a subclass matches
                // no branch and is left unmapped, just like any other type.
                if (streamAxis.AssociatedObject.GetType() == typeof(MeasurementParameter))
                {
                    // Codes used by this mapping are 1 for MeasurementParameter, 2 for
                    // MeasurementResult and 3 for MeasurementResultLimit.
                    info.AssociatedObjectTypeId = 1;
                    info.AssociatedObjectId = ((MeasurementParameter)streamAxis.AssociatedObject).Id;
                }
                else if (streamAxis.AssociatedObject.GetType() == typeof(MeasurementResult))
                {
                    info.AssociatedObjectTypeId = 2;
                    info.AssociatedObjectId = ((MeasurementResult)streamAxis.AssociatedObject).Id;
                }
                else if (streamAxis.AssociatedObject.GetType() == typeof(MeasurementResultLimit))
                {
                    info.AssociatedObjectTypeId = 3;
                    info.AssociatedObjectId = ((MeasurementResultLimit)streamAxis.AssociatedObject).Id;
                }
            }

            return info;
        }
    }
}
