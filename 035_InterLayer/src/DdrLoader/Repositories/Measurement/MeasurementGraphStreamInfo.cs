/*
 * Turns the graph streams in InterLayer.IntLayer.MeasurementGraphStreams into SDK
 * MeasurementGraphStreamInfo models. LoadList converts every stream, GetModel finds one by id, and
 * GetListFromIds gathers the streams with the given ids. All three go through ConvertToModel. That
 * method records only the ids of each stream's axes, whose full models come from
 * MeasurementGraphStreamAxisInfo, keyed by this stream's id.
 */
using System.Collections.Generic;
using Ion.Sdk.Ddr.Models.MeasurementModels;
using InterLayer.DdrLoader.Interfaces;
using InterLayer.Measurements.DataSets.Graphs;
using InterLayer.Measurements.DataSets.Parameter;


namespace InterLayer.DdrLoader.Repositories.Measurement
{
    public class MeasurementGraphStreamInfo : IBaseInterLaylerRepository<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementGraphStreamInfo>
    {

        /// <summary>
        /// Appends to the caller's list, so calling it twice duplicates every stream.
        /// </summary>
        public void LoadList(List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementGraphStreamInfo> items)
        {
            foreach (global::InterLayer.Measurements.DataSets.Graphs.MeasurementGraphStream graphStream in InterLayer.IntLayer.MeasurementGraphStreams)
            {
                items.Add(ConvertToModel(graphStream));
            }
        }

        /// <summary>
        /// Returns the first stream with the given id, or null when there is none.
        /// </summary>
        public Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementGraphStreamInfo GetModel(int id)
        {
            foreach (global::InterLayer.Measurements.DataSets.Graphs.MeasurementGraphStream graphStream in InterLayer.IntLayer.MeasurementGraphStreams)
            {
                if (graphStream.Id == id)
                {
                    return ConvertToModel(graphStream);
                }
            }

            return null;
        }

        public List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementGraphStreamInfo> GetListFromIds(List<int> ids)
        {
            List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementGraphStreamInfo> markets =
                new List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementGraphStreamInfo>();
            foreach (global::InterLayer.Measurements.DataSets.Graphs.MeasurementGraphStream graphStream in InterLayer.IntLayer.MeasurementGraphStreams)
            {
                if (ids.Contains(graphStream.Id))
                {
                    markets.Add(ConvertToModel(graphStream));
                }

                // Returns as soon as the number of models equals the number of ids requested. An
                // empty ids list therefore returns empty at the first stream, and duplicate ids
                // keep the loop running to the end.
                if (markets.Count == ids.Count)
                {
                    return markets;
                }
            }

            return markets;
        }

        /// <summary>
        /// Unlike the graph and axis models, no ValueDataTypeId is copied for a stream.
        /// </summary>
        private Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementGraphStreamInfo ConvertToModel(global::InterLayer.Measurements.DataSets.Graphs.MeasurementGraphStream graphStream)
        {
            Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementGraphStreamInfo info =
                new Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementGraphStreamInfo();

            info.Id = graphStream.Id;
            info.Name = graphStream.Name;
            info.IsObsolete = graphStream.IsObsolete;
            info.KeyStringName = graphStream.KeyStringName;
            info.Caption = graphStream.Caption;

            // Axis ids are listed in the stream's StreamAxes order.
            foreach (MeasurementGraphStreamAxis graphStreamAxis in graphStream.StreamAxes)
            {
                info.AxisInfoIds.Add(graphStreamAxis.Id);
            }

            return info;
        }
    }
}
