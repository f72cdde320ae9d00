/*
 * Builds a GeneralStatusWraper for a list of inspection values by starting from
 * GeneralStatus.Nominal and returning that wrapper after walking the list.
 */
using System.Collections.Generic;
using Ion.Translator.Base;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureInspections;
using System.Windows.Forms;
using InterLayer.Common.Statuses;


namespace Ion.Translator.Base
{
   internal  class BaseInspectionStatusCalculator
    {
       public GeneralStatusWraper CalculateStatus(List<TrInspectionValue> CustomValues)
       {
           GeneralStatusWraper retStat=new GeneralStatusWraper(GeneralStatus.Nominal);

           // A null list throws here, while an empty list returns the Nominal wrapper as it is.
           foreach (TrInspectionValue item in CustomValues)
           {
               
           }

           return retStat;
       }
    }
}
