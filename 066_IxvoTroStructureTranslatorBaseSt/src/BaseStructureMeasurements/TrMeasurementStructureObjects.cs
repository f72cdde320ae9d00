/*
 * Serializable list of TrMeasurementStructureObject items that adds nothing to List behaviour.
 */
using System;
using System.Collections.Generic;

namespace IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureMeasurements
{
   [Serializable]
   public class TrMeasurementStructureObjects : List<TrMeasurementStructureObject>
   {
   }
}
