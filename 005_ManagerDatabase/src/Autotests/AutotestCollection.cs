/*
 * Holds autotest tree items in bindable lists. One list accepts any tree item; the other keeps
 * only Autotest objects and adds helpers. One helper works out the next free shortcut code for a
 * code type. The other pushes a value into every matching measurement across all autotests and
 * their steps.
 */
using Manager.AppUtility;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Manager.Database.Autotests
{
    public class IAutotestTreeListItemCollection : BindingList<IAutotestTreeListItem>
    {
        public void AddRange(IEnumerable<IAutotestTreeListItem> list)
        {
            foreach (var item in list)
            {
                Add(item);
            }
        }
    }

    [Serializable()]
    public class AutotestCollection : BindingList<Autotest>
    {
        public void AddRange(IEnumerable<IAutotestTreeListItem> list)
        {
            foreach (var item in list)
            {
                // Links and other non-Autotest items are skipped silently.
                if (item is Autotest)
                    Add(item as Autotest);
            }
        }

        /// <summary>
        /// The prefix is the code type's string value, and the first character of each matching
        /// code is dropped. The remaining numbers are sorted as strings, and the last one plus one
        /// is padded to three digits. For prefix "A" and codes A001, A007 and A012, this gives
        /// "012", then 13, so the result is "A013". With no match the result is prefix+"001". A
        /// non-numeric remainder makes int.Parse throw FormatException.
        /// </summary>
        public string FindNextAvailableSchortcutNumber(ShortcutCodeType shortcutCodeType)
        {
            var t = this.Where(x => !string.IsNullOrEmpty(x.ShortcutCode) && x.ShortcutCode.StartsWith(Common.StringPresentation.GetStringValue(shortcutCodeType)));

            if (t.Count() > 0)
            {
                var temp = t.Where(i => i.ShortcutCode.Length > 0);
                if (temp.Count() > 0)
                {
                    var temp2 = temp.Select(y => y.ShortcutCode.Substring(1));
                    if (temp2.Count() > 0)
                    {
                        return Common.StringPresentation.GetStringValue(shortcutCodeType) +
                               (int.Parse(temp2.OrderBy(z => { return z; }).Last()) + 1).ToString("D3");
                    }
                }
            }
            return Common.StringPresentation.GetStringValue(shortcutCodeType) + "001";
        }

        /// <summary>
        /// Only ATCMeasurement commands whose function definition id equals functionid are touched.
        /// Both TempValue and Value are set for each value with the given ObjectPresenter, and
        /// UpdateValues then runs once per measurement.
        /// </summary>
        public void UpdateAll(int functionid, string objectPresenter, object tempValue)
        {
            var mets = from x in this.SelectMany(x => x.Steps.SelectMany(y => y.Commands))
                       where x is ATCMeasurement
                       select x as ATCMeasurement;

            var mets2 = mets.Where(m => m.Measurement.FunctionDefinition.Id == functionid);

            foreach (var met in mets2)
            {
                foreach (var dy in met.Measurement.Values.Where(x => x.ObjectPresenter == objectPresenter))
                {
                    dy.TempValue = tempValue;
                    dy.Value = tempValue;
                }
                met.Measurement.UpdateValues();
            }
        }
    }
}
