/*
 * Wraps a measurement graph with a wrapper for each of its streams and writes the tree to XML as
 * one G element holding an STs list of stream elements. The plural class is a null-ignoring list
 * of such graphs.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using static InterLayer.InterLayer;
using InterLayer.Measurements.DataSets.Graphs;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureCommon;

namespace IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureMeasurements
{
   public class MeasurementGraphsStructureObjects : TrMeasNotNullList<MeasurementGraphsStructureObject>
   {
   }

   public class MeasurementGraphsStructureObject : BaseParameterStructureObject<MeasurementGraph>
   {
      public List<MeasurementStreamStructureObject> Streams
      {
         get;
         private set;
      }

      public MeasurementGraphsStructureObject(int baseObjectId)
      {
         var dbGraph = IntLayer.MeasurementGraphs.GetById(baseObjectId);
         if (dbGraph == null) throw new Exception("Implementation Exception: dbGraph NotFound");
         BaseObject = dbGraph;
         Streams = new List<MeasurementStreamStructureObject>();

         // Each stream is reloaded through IntLayer by id, so a stream missing there throws from
         // the stream constructor and stops construction of the whole graph.
         foreach (var dbGraphStream in dbGraph.GraphStreams)
         {
            Streams.Add(new MeasurementStreamStructureObject(dbGraphStream.Id));
         }
      }
      /// <summary>
      /// Same as the id constructor but takes the graph itself; its streams are still looked up by
      /// id.
      /// </summary>
      public MeasurementGraphsStructureObject(MeasurementGraph dbGraph)
      {
         if (dbGraph == null) throw new Exception("Implementation Exception: dbGraph NotFound");
         BaseObject = dbGraph;
         Streams = new List<MeasurementStreamStructureObject>();

         foreach (var dbGraphStream in dbGraph.GraphStreams)
         {
            Streams.Add(new MeasurementStreamStructureObject(dbGraphStream.Id));
         }
      }

      public XElement ToXml()
      {
         var xml = new XElement("G");
         // Unlike the other wrappers, the graph id goes into a GID child element instead of an Id
         // attribute.
         xml.Add(new XElement("GID", BaseObject.Id));

         var streamsEntity = new XElement("STs");
         xml.Add(streamsEntity);

         foreach (var stream in Streams)
         {
            streamsEntity.Add(stream.ToXml());
         }

         return xml;
      }
   }
}
