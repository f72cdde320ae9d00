/*
 * Wraps a measurement result limit with its collected data values and writes them as an L element
 * with one V child per non-empty value. The plural class is a null-ignoring list of these limits.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using InterLayer.Core;
using static InterLayer.InterLayer;
using InterLayer.Measurements.DataSets.Limits;
using InterLayer.Measurements.DataSets.Parameter;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureCommon;

namespace IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureMeasurements
{
   public class TrMeasurementLimitStructureObject : BaseParameterStructureObject<MeasurementResultLimit>
   {
      /// <summary>
      /// Hides any inherited BaseId and reads the id directly from the wrapped limit;
      /// LinkedLimitsList compares limits by this value.
      /// </summary>
      public new int BaseId => BaseObject.Id;


      public TrMeasurementLimitStructureObject(int baseObjectId)
      {
         var limit = IntLayer.MeasurementResultLimits.GetById(baseObjectId);
         if (limit == null) throw new Exception("Implementation Exception: Limit NotFound");
         BaseObject = limit;
         // Each constructor starts with an empty value list, so values arrive only through
         // addValue or addValues.
         DataValues = new List<TrDataValue>();
      }
      public TrMeasurementLimitStructureObject(MeasurementResultLimit limit)
      {
         if (limit == null) throw new Exception("Implementation Exception: Limit NotFound");
         BaseObject = limit;
         DataValues = new List<TrDataValue>();
      }

      public void addValue(TrDataValue value)
      {
         DataValues.Add(value);
      }
      new public void addValues(IEnumerable<TrDataValue> values)
      {
         DataValues.AddRange(values);
      }

      public XElement ToXml()
      {
         var xml = new XElement("L");
         xml.Add(new XAttribute("Id", BaseObject.Id));

         foreach (var value in DataValues)
         {
            string combined = "";

            // A value without a unit part falls back to its raw Value text. Either form is trimmed
            // and blank results are skipped, so a limit holding only empty values yields a bare L
            // element.
            if (value.DataValueWithUnit == null)
            {
               combined = value.Value.Trim();
            }
            else
            {
               combined = value.DataValueWithUnit.GetCombinedToString().Trim();
            }

            if (combined.Length > 0)
            {
               xml.Add(new XElement("V", combined.Trim()));
            }
         }

         return xml;
      }
   }
   public class TrMeasurementLimitStructureObjects : TrMeasNotNullList<TrMeasurementLimitStructureObject>
   {
   }
}
