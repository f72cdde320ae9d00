/*
 * Wraps a measurement parameter, either loaded by id or passed in, and writes it under the tag MP
 * using the parameter's own value data type. The plural class is a plain list.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using static InterLayer.InterLayer;
using InterLayer.Measurements.DataSets.Parameter;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureCommon;

namespace IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureMeasurements
{
   public class TrMeasurementParameterStructureObject : BaseParameterStructureObject<MeasurementParameter>
   {
      /// <summary>
      /// Throws when IntLayer has no parameter with this id.
      /// </summary>
      public TrMeasurementParameterStructureObject(int baseObjectId)
      {
         var parameter = IntLayer.MeasurementParameters.GetById(baseObjectId);
         if (parameter == null) throw new Exception("Implementation Exception: parameter NotFound");
         BaseObject = parameter;
      }
      public TrMeasurementParameterStructureObject(MeasurementParameter parameter)
      {
         if (parameter == null) throw new Exception("Implementation Exception: parameter NotFound");
         BaseObject = parameter;
      }

      public XElement ToXml()
      {
         return ToXml("MP", BaseObject.ValueDataType);
      }
   }

   /// <summary>
   /// Unlike the TrMeasNotNullList collections, this plain List keeps null entries.
   /// </summary>
   public class TrMeasurementParameterStructureObjects: List<TrMeasurementParameterStructureObject>
   {
   }
}
