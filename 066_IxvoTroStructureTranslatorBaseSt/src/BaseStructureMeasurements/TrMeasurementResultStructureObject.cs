/*
 * Wraps a measurement result with one data value, a status and a list of linked limits, and writes
 * it as an R element. Both constructors set BaseObject and then call Init. Init rejects a missing
 * result and creates the empty limit list and the status. The value arrives later through
 * AddValue. LinkedLimitsList keeps at most one limit per BaseId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using InterLayer.BaseClasses;
using InterLayer.Common.Statuses;
using static InterLayer.InterLayer;
using InterLayer.Measurements.DataSets.Result;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureCommon;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.Common;

namespace IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureMeasurements
{
   public class LinkedLimitsList : TrMeasNotNullList<TrMeasurementLimitStructureObject>
   {
      new public void Add(TrMeasurementLimitStructureObject limit)
      {
         if (limit == null || this.Any(x => x.BaseId == limit.BaseId)) return;
         base.Add(limit);
      }

      new public void Insert(int index, TrMeasurementLimitStructureObject limit)
      {
         if (limit == null || this.Any(x => x.BaseId == limit.BaseId)) return;
         base.Insert(index, limit);
      }

      new public void AddRange(IEnumerable<TrMeasurementLimitStructureObject> limits)
      {
         // Duplicates inside the input are dropped too, because each added limit is seen by the
         // next Any check. For example, ids 3, 3, 5 added to an empty list leave 3 and 5, and the
         // first limit with a given id wins.
         foreach (var trMeasurementLimitStructureObject in limits)
         {
            if (trMeasurementLimitStructureObject != null && !this.Any(x => x.BaseId == trMeasurementLimitStructureObject.BaseId))
            {
               base.Add(trMeasurementLimitStructureObject);
            }
         }
      }
   }


   public class TrMeasurementResultStructureObject : StructureBaseCommon<MeasurementResult>
   {
      public TrDataValue DataValue
      {
         get;
         protected set;
      }
      public GeneralStatusWraper Status
      {
         get;
         set;
      }

      public LinkedLimitsList LinkedLimits
      {
         get;
         protected set;
      }

      public TrMeasurementResultStructureObject(int baseObjectId)
      {
         // A lookup miss leaves BaseObject null, which Init turns into an exception.
         var dbObject = IntLayer.MeasurementResults.GetById(baseObjectId);
         BaseObject = dbObject;
         Init();
      }
      public TrMeasurementResultStructureObject(MeasurementResult result)
      {
         BaseObject = result;
         Init();
      }
      private void Init()
      {
         if (BaseObject == null) throw new Exception("Implementation Exception: result NotFound");
         LinkedLimits = new LinkedLimitsList();
         Status = new GeneralStatusWraper(0);
      }

      public void AddValue(TrDataValue value)
      {
         // Replaces any earlier value, since a result holds only one value.
         DataValue = value;
      }

      public XElement ToXml()
      {
         // Callers get null instead of an element while no value has been set.
         if (DataValue == null) return null;

         var xml = new XElement("R");
         xml.Add(new XAttribute("Id", BaseObject.Id));
         string combined;
       
         if (DataValue.DataValueWithUnit != null)
         {
            combined = DataValue.DataValueWithUnit.GetCombinedToString().Trim();
         }
         else
         {
            combined = DataValue.Value;
         }
         
         if (combined.Length > 0)
         {
            xml.Add(new XElement("V", combined));
         }
         // The status is always written as its integer code, while V is left out when the value
         // text is empty.
         xml.Add(new XElement("S", ((int)Status.Value).ToString()));
         return xml;
      }
   }
   public class TrMeasurementResultStructureObjects : TrMeasNotNullList<TrMeasurementResultStructureObject>
   {
   }
}
