/*
 * Wraps one graph stream axis together with the measurement parameter or result it plots, forwards
 * incoming values to whichever of the two it holds, and writes the axis as an AX element. The
 * constructor used decides the mode: one of Parameter or Result is set and the other stays null.
 */
using System.Xml.Linq;
using InterLayer.Measurements.DataSets.Graphs;
using InterLayer.Measurements.DataSets.Parameter;
using InterLayer.Measurements.DataSets.Result;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureCommon;

namespace IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureMeasurements
{
   public class MeasurementAxeStructureObject
   {
      public MeasurementGraphStreamAxis Axe
      {
         get;
         private set;
      }

      public TrMeasurementParameterStructureObject Parameter
      {
         get;
         private set;
      }
      public TrMeasurementResultStructureObject Result
      {
         get;
         private set;
      }

      /// <summary>
      /// Parameter mode: Result stays null, so AddValue forwards to the parameter.
      /// </summary>
      public MeasurementAxeStructureObject(MeasurementGraphStreamAxis axe, MeasurementParameter parameter)
      {
         Parameter = new TrMeasurementParameterStructureObject(parameter);
         Axe = axe;
      }
      public MeasurementAxeStructureObject(MeasurementGraphStreamAxis axe, MeasurementResult result)
      {
         Result = new TrMeasurementResultStructureObject(result);
         Axe = axe;
      }

      /// <summary>
      /// Parameter is checked first; if neither is set, the value is dropped without notice.
      /// </summary>
      public void AddValue(TrDataValue value)
      {
         if (Parameter != null)
         {
            Parameter.AddValue(value);
         }
         else if(Result != null)
         {
            Result.AddValue(value);
         }
      }

      public XElement ToXml()
      {
         var xml = new XElement("AX");
         xml.Add(new XAttribute("Id", Axe.Id));

         return xml;
      }

      /// <summary>
      /// Min and Max are written as given; MeasurementStreamStructureObject passes the first and
      /// last split values, not computed extremes.
      /// </summary>
      public XElement ToXml(string min, string max)
      {
         var baseXml = ToXml();
         baseXml.Add(new XElement("Min", min));
         baseXml.Add(new XElement("Max", max));
         return baseXml;
      }
   }
}
