/*
 * Wraps one custom inspection item definition as a bindable row whose value is one of the item's
 * predefined values. The constructor resolves the value stored in the item's XML. When it has to
 * fall back, it writes the fallback into that XML, so the row and the element agree from the
 * start. Setting Value raises PropertyChanged, and the presentation members show a NotTested value
 * as an empty string.
 */
using InterLayer.LanguageSupport;
using Manager.Database.GUIDataHelper;
using Manager.Database.InterlayerTools;
using Manager.Database.Interfaces;
using Manager.Util;
using System;
using System.ComponentModel;
using System.Linq;

namespace Manager.Database.DataSets
{
    public class CIDRowObject : INotifyPropertyChanged, IRowObject<MPredefinedValue>, IRowObject
    {
        /// <summary>
        /// Kept so that Definition can expose the item element, which CommitChanges and ToXML in
        /// the inspection objects write values into.
        /// </summary>
        private CustomInspectionItemDefinition item;
        private MPredefinedValue _Value;
        private DataHelper.CategoryIndex categoryIndex;

        /// <summary>
        /// The value is resolved in this order: the predefined value whose Id equals the integer in
        /// the item's Value element, else the NotTested one, else the first in the list. Example:
        /// element text "7" with no Id 7 defined falls to NotTested. A missing element casts to
        /// null and fails TryParse, so it takes the same fallback path. An empty list makes First
        /// throw; the exception is logged, Value stays null and CategoryIndex keeps its default.
        /// </summary>
        public CIDRowObject(CustomInspectionItemDefinition item)
        {
            try
            {
                this.item = item;
                Name = item.Name;
                InterLayer.Common.GlobalParameterDataTypePredefinedValue predefinedValue = null;
                if (int.TryParse((string)item.XElement.Element(MStructure.Value.StringValue), out int itemValue))
                {
                    predefinedValue = item.ValueType.PredefinedValues.FirstOrDefault(x => x.Id == itemValue);
                }
                if (predefinedValue != null)
                {
                    Value = new MPredefinedValue(predefinedValue);
                }
                else
                {
                    InterLayer.Common.GlobalParameterDataTypePredefinedValue notTestedPredefinedValue = item.ValueType.PredefinedValues.FirstOrDefault(x => x.Id == (int)InterLayer.Common.CommonSimpleNodes.CommonSimpleNodeType.NotTested);
                    if (notTestedPredefinedValue != null)
                    {
                        Value = new MPredefinedValue(notTestedPredefinedValue);
                    }
                    else
                    {
                        Value = new MPredefinedValue(item.ValueType.PredefinedValues.First());
                    }

                    // Only fallback values are written back, because a parsed, matching value is
                    // already in the element.
                    item.XElement.SetElementValue(MStructure.Value.StringValue, Value.Value);

                }

                CategoryIndex = DataHelper.CategoryIndex.Results;
            }
            catch (Exception ex)
            {
                MLogger.WriteError("CIDRowObject -- Can not parse", ex, true);
            }
        }


        public string Name { get; set; }

        public MPredefinedValue Value
        {
            get => _Value;
            set
            {
                _Value = value;
                OnPropertyChanged(nameof(Value));


            }
        }

        public string ValuePresentation => (Value != null && Value.Definition.Id != (int)InterLayer.Common.CommonSimpleNodes.CommonSimpleNodeType.NotTested) ? Value.Caption : "";

        public string GetCaption(Language language)
        {
            // Uses the same rule as ValuePresentation, but the caption comes from the definition
            // in the given language.
            return (Value != null && Value.Definition.Id != (int)InterLayer.Common.CommonSimpleNodes.CommonSimpleNodeType.NotTested) ? Value.Definition.GetCaption(language, false) : "";
        }

        public string Category => CategoryIndex.ToString();

        public DataHelper.CategoryIndex CategoryIndex { get => categoryIndex; set => categoryIndex = value; }
        public CustomInspectionItemDefinition Definition => item;



        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
