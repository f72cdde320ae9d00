/*
 * Turns the measurement graphs in InterLayer.IntLayer.MeasurementGraphs into SDK
 * MeasurementGraphInfo models for the repository interface. Each public method walks that shared
 * collection, picks graphs in its own way and passes each one it keeps to ConvertToModel, so all
 * of them return models of the same shape. Every call builds new model objects from the collection
 * as it is at that moment.
 */
using System.Collections.Generic;
using Ion.Sdk.Ddr.Models.MeasurementModels;
using InterLayer.DdrLoader.Interfaces;
using InterLayer.Measurements.DataSets.Graphs;

namespace InterLayer.DdrLoader.Repositories.Measurement
{
    public class MeasurementGraphInfo : IBaseInterLaylerRepository<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementGraphInfo>
    {
        public void LoadList(List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementGraphInfo> items)
        {
            // Appends to the caller's list instead of replacing it, so entries already there stay
            // and a second call adds every graph again.
            foreach (global::InterLayer.Measurements.DataSets.Graphs.MeasurementGraph graph in InterLayer.IntLayer.MeasurementGraphs)
            {
                items.Add(ConvertToModel(graph));
            }
        }

        /// <summary>
        /// A linear search where the first graph with a matching Id wins; null comes back when no
        /// graph matches.
        /// </summary>
        public Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementGraphInfo GetModel(int id)
        {
            foreach (global::InterLayer.Measurements.DataSets.Graphs.MeasurementGraph graph in InterLayer.IntLayer.MeasurementGraphs)
            {
                if (graph.Id == id)
                {
                    return ConvertToModel(graph);
                }
            }

            return null;
        }

        public List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementGraphInfo> GetListFromIds(List<int> ids)
        {
            List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementGraphInfo> markets =
                new List<Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementGraphInfo>();
            foreach (global::InterLayer.Measurements.DataSets.Graphs.MeasurementGraph graph in InterLayer.IntLayer.MeasurementGraphs)
            {
                if (ids.Contains(graph.Id))
                {
                    markets.Add(ConvertToModel(graph));
                }

                // Stops once as many models as requested ids are gathered; for ids {4, 9} it
                // returns right after the second match. With duplicate ids such as {4, 4}, one
                // graph matches, so the count is never reached and the whole collection is
                // scanned.
                if (markets.Count == ids.Count)
                {
                    return markets;
                }
            }

            return markets;
        }

        private Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementGraphInfo ConvertToModel(global::InterLayer.Measurements.DataSets.Graphs.MeasurementGraph graph)
        {
            Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementGraphInfo info =
                new Ion.Sdk.Ddr.Models.MeasurementModels.MeasurementGraphInfo();

            info.Id = graph.Id;
            info.Name = graph.Name;
            info.IsObsolete = graph.IsObsolete;
            // Reads ValueDataType.Id directly, so every graph converted here must have a value
            // data type set.
            info.ValueDataTypeId = graph.ValueDataType.Id;
            info.KeyStringName = graph.KeyStringName;
            info.Caption = graph.Caption;

            // Only the stream ids are kept; the stream models themselves can be looked up by those
            // ids through MeasurementGraphStreamInfo.
            foreach (MeasurementGraphStream graphStream in graph.GraphStreams)
            {
                info.StreamInfoIds.Add(graphStream.Id);
            }

            return info;
        }
    }
}
