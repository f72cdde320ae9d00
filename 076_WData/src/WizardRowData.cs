/*
 * Holds key/value pairs of a wizard row and lets a row collection add one entry chosen from a set
 * of measured results. AddWorstResult takes its comparison rule from the limits of the first
 * item's measurement. AddMaxResult and AddMinResult leave the choice to
 * WizardDataHelper.CompareResults with a fixed above- or below-limit rule. The chosen item is kept
 * in resultOld, which is reset at the start of each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using InterLayer.Wizard.WizardParameters;
using InterLayer.Measurements.DataSets.Measurement;
using InterLayer.Measurements.DataSets.Result;
using Manager.Database;
using Manager.Database.Rules;
using static Manager.Util.MStructure;

namespace WData
{
    public class WizardRowData
    {
        public string Key { get; set; }
        public string RowDataValue { get; set; }

        public WizardRowData(XElement xElt)
        {
            if(xElt != null)
            {
                // Attribute("key") returns null when the attribute is missing, so reading .Value
                // then throws NullReferenceException. RowDataValue is the element's concatenated
                // text.
                Key = xElt.Attribute("key").Value;
                RowDataValue = xElt.Value;
            }
        }

        public WizardRowData()
        {
        }
    }

    public class WizardRowDataCollection : List<WizardRowData>
    {
        /// <summary>
        /// Current pick. Each Add method resets it before comparing, so a pick from an
        /// earlier call does not take part in the comparison.
        /// </summary>
        private RowDataValueObject resultOld;

        /// <summary>
        /// Adds one row keyed by wizardParameter holding the worst ResultValue among items. With no
        /// items, no row is added.
        /// </summary>
        public void AddWorstResult(string wizardParameter, IEnumerable<RowDataValueObject> items)
        {
            int count = 0;
            this.resultOld = null;
            // Default rule, kept when the first item has no ResultId or its measurement reports no
            // limits.
            IStatusRule statusRule = new BelowLimitStatusRule();

            foreach (var item in items)
            {
                if (count == 0)
                {
                    // Only the first item can change the rule, and later items are compared under
                    // whatever rule it produced. A first item without ResultId is not picked here;
                    // it becomes the pick in the check below because resultOld is still null.
                    if (item.ResultId != null)
                    {
                        this.resultOld = item;
                        var rI = InterLayer.InterLayer.IntLayer.Measurements.GetById(item.FunctionId).GetLimitsWithResultId((int)item.ResultId);
                        InterLayer.InterLayer.IntLayer.MeasurementResults.FirstOrDefault(r => r.Id == item.ResultId);
                        if (rI.Count != 0)
                            statusRule = StatusRules.ParseComparer(rI[0].Comparer);
                    }


                }
                // An item replaces the pick only when the rule's comparison returns -1, so on a
                // tie the earlier item stays. For example, with items A then B, B becomes the pick
                // only if CompareResults(B, A) is -1.
                if (this.resultOld == null || (int)statusRule.CompareResults(item.ResultValue, this.resultOld.ResultValue) == -1)
                {
                    this.resultOld = item;  
                    }
                count++;
            }

            if (this.resultOld != null)
            {
                WizardRowData newRowData = new WizardRowData();
                newRowData.Key = wizardParameter;
                newRowData.RowDataValue = this.resultOld.ResultValue;
                this.Add(newRowData);
            }
        }

        public void AddMaxResult(WizardParameter wizardParameter, IEnumerable<RowDataValueObject> items)
        {
            this.resultOld = null;

            this.compareResults(items, new AboveLimitStatusRule());
        }

        public void AddMinResult(WizardParameter wizardParameter, IEnumerable<RowDataValueObject> items)
        {
            this.resultOld = null;

            this.compareResults(items, new BelowLimitStatusRule());
        }

        private void compareResults(IEnumerable<RowDataValueObject> items, IStatusRule statusRule)
        {
            this.resultOld = WizardDataHelper.CompareResults(items, statusRule);
            if (this.resultOld != null)
            {
                WizardRowData newRowData = new WizardRowData();
                // Unlike AddWorstResult, the key comes from the chosen item's ParameterId, and the
                // wizardParameter argument is not used.
                newRowData.Key = this.resultOld.ParameterId.ToString();
                newRowData.RowDataValue = this.resultOld.ResultValue;
                this.Add(newRowData);
            }
        }
    }
}
