/*
 * Holds one child inspection row for bound views. The definition supplies Name, Value holds the
 * chosen predefined value, and setting Value raises PropertyChanged so bound controls refresh.
 * ValuePresentation and GetCaption both give an empty string when no value is set.
 */
using InterLayer.LanguageSupport;
using InterLayer.Measurements.DataSets.Inspections;
using Manager.Database.GUIDataHelper;
using Manager.Database.InterlayerTools;
using System.ComponentModel;

namespace Manager.Database.DataSets
{
    /// <summary>
    /// One row of an inspection view: a child inspection, whose value is a predefined value of the
    /// inspection's value type.
    /// </summary>
    public class InspectionRowObject : INotifyPropertyChanged, IRowObject<MPredefinedValue>, IRowObject
    {
        private MPredefinedValue _Value;

        public InspectionRowObject(Inspection inspectionDefinition)
        {
            InspectionDefinition = inspectionDefinition;
        }

        public Inspection InspectionDefinition { get; }

        public string Name => InspectionDefinition.Caption;

        public int LevelIndent { get; set; }

        public MPredefinedValue Value
        {
            get => _Value;
            set
            {
                // The event is raised on every set, even when the same value is assigned again.
                _Value = value;
                OnPropertyChanged(nameof(Value));
            }
        }

        /// <summary>
        /// A missing value shows blank.
        /// </summary>
        public string ValuePresentation => Value?.Caption ?? "";

        public string GetCaption(Language language)
        {
            // Both a null Value and a Value with no Definition give an empty string. The false
            // argument is passed through unchanged to the definition's GetCaption.
            return Value?.Definition?.GetCaption(language, false) ?? "";
        }

        public DataHelper.CategoryIndex CategoryIndex { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // The null-conditional call means a row with no subscribers raises nothing.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
