/*
 * Builds the wrapper for one measurement graph stream and its axes, then writes it to XML as an
 * axis list plus a table of points. Each constructor wraps every axis bound to a parameter or a
 * result and leaves out axes bound to anything else. ToXml takes each axis's value string and
 * splits it on '|'. The first and last parts become the axis bounds. The split lists are then
 * turned into one semicolon-joined PT row per index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using static InterLayer.InterLayer;
using InterLayer.Measurements.DataSets.Graphs;
using InterLayer.Measurements.DataSets.Parameter;
using InterLayer.Measurements.DataSets.Result;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureCommon;

namespace IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureMeasurements
{
   public class MeasurementStreamStructureObject : BaseParameterStructureObject<MeasurementGraphStream>
   {
      public List<MeasurementAxeStructureObject> Axis
      {
         get;
         private set;
      }

      /// <summary>
      /// Throws when IntLayer finds no stream with this id; the second constructor does the same
      /// axis wrapping for a stream already in hand.
      /// </summary>
      public MeasurementStreamStructureObject(int baseObjectId)
      {
         var dbGraphStream = IntLayer.MeasurementGraphStreams.GetById(baseObjectId);
         if (dbGraphStream == null) throw new Exception("Implementation Exception: dbGraphStream NotFound");
         BaseObject = dbGraphStream;
         Axis = new List<MeasurementAxeStructureObject>();

         foreach (var dbGraphStreamAxes in dbGraphStream.StreamAxes)
         {
            if (dbGraphStreamAxes.AssociatedObject is MeasurementParameter)
            {
               Axis.Add(new MeasurementAxeStructureObject(dbGraphStreamAxes, (MeasurementParameter)dbGraphStreamAxes.AssociatedObject));
            }
            else if (dbGraphStreamAxes.AssociatedObject is MeasurementResult)
            {
               Axis.Add(new MeasurementAxeStructureObject(dbGraphStreamAxes, (MeasurementResult)dbGraphStreamAxes.AssociatedObject));
            }
         }
      }
      public MeasurementStreamStructureObject(MeasurementGraphStream dbGraphStream)
      {
         if (dbGraphStream == null) throw new Exception("Implementation Exception: dbGraphStream NotFound");
         BaseObject = dbGraphStream;
         Axis = new List<MeasurementAxeStructureObject>();

         foreach (var dbGraphStreamAxes in dbGraphStream.StreamAxes)
         {
            if (dbGraphStreamAxes.AssociatedObject is MeasurementParameter)
            {
               Axis.Add(new MeasurementAxeStructureObject(dbGraphStreamAxes, (MeasurementParameter)dbGraphStreamAxes.AssociatedObject));
            }
            else if (dbGraphStreamAxes.AssociatedObject is MeasurementResult)
            {
               Axis.Add(new MeasurementAxeStructureObject(dbGraphStreamAxes, (MeasurementResult)dbGraphStreamAxes.AssociatedObject));
            }
         }
      }


      public XElement ToXml()
      {
         var xml = new XElement("ST");
         xml.Add(new XAttribute("Id", BaseObject.Id));

         var axeEntity = new XElement("AXs");
         xml.Add(axeEntity);

         var storeValues = new List<string[]>();
         int maxValues = 0;

         foreach (var axe in Axis)
         {
            // An axis with no value gets a bare AX element and no column in the point table, so PT
            // columns follow only the axes that had values, not the full AXs order.
            var splitValues = GetValues(axe);
            if (splitValues != null)
            {
               storeValues.Add(splitValues);
               if (splitValues.Length > maxValues)
               {
                  maxValues = splitValues.Length;
               }

               axeEntity.Add(axe.ToXml(splitValues.First(), splitValues.Last()));
            }
            else
            {
               axeEntity.Add(axe.ToXml());
            }
         }

         var streamsEntity = new XElement("PTs");
         xml.Add(streamsEntity);

         var amountValues = storeValues.Count;

         // Rows run to the longest axis, and a shorter axis leaves an empty slot. Example: A =
         // "1|2|3" and B = "10|20" give the rows "1;10", "2;20" and "3", because "3;" is trimmed.
         // With A and B swapped, the last row is ";3".
         for (int i = 0; i < maxValues; i++)
         {
            string newValue = "";
            for (int j = 0; j < amountValues; j++)
            {
               var values = storeValues[j];
               if (i < values.Length)
               {
                  newValue += values[i];
               }
               newValue += ";";
            }

            // TrimEnd strips every trailing separator, so empty slots at the end of a row vanish,
            // while leading or inner ones stay.
            streamsEntity.Add(new XElement("PT", newValue.TrimEnd(';')));
         }

         return xml;
      }

      private string[] GetValues(MeasurementAxeStructureObject axe)
      {
         // A parameter is read from its first data value only; a result is read from its single
         // DataValue.
         if (axe.Parameter != null)
         {
            return axe.Parameter.DataValues[0].GetValueWithUnit().Split('|');
         }
         if (axe.Result != null && axe.Result.DataValue != null)
         {
            return axe.Result.DataValue.GetValueWithUnit().Split('|');
         }

         return null;
      }
   }
}
