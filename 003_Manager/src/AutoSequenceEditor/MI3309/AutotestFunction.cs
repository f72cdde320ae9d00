/*
 * Wraps one measurement for an editable grid, with a check flag and a flat list of rows: one per
 * parameter, then one per limit, each pointing at the measurement's own value object. An edit made
 * through a row changes that measurement first. A list-changed handler then copies the new value
 * into the matching limit of the same-named measurement in the original test set passed to the
 * constructor.
 */
using Manager.AppUtility;
using IxvoTro.StructureTranslator.Models.DeltaAutoTests;
using IxvoTro.StructureTranslator.SdkAggregator.Overloads.Delta;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace AutoSequenceEditor.MI3309
{
    public class AutotestFunction : INotifyPropertyChanged
    {
        public DeltaAtMeasurement AutoTestMeasurement { get; set; }

        /// <summary>
        /// Re-read on every access, so the caption follows whatever language
        /// Constants.CurrentLanguage holds at that moment.
        /// </summary>
        public string FunctionName => AutoTestMeasurement.GetCaption(Constants.CurrentLanguage);

        private bool _IsChecked;

        [Bindable(true)]
        public bool IsChecked 
        {
            get => _IsChecked;
            set
            {
                _IsChecked = value;
                // CallerMemberName fills in "IsChecked", and a binding list holding this object
                // turns the event into an ItemChanged notification.
                OnPropertyChanged();
            }
        }

        public BindingList<AutotestProperties> AutotestProperties { get; set; } = new BindingList<AutotestProperties>();

        public AutotestFunction(DeltaAtTests originalAutotestMeasurement, DeltaAtMeasurement autoTestMeasurement)
        {
            AutoTestMeasurement = autoTestMeasurement;
            //Popujem s properties za grid
            foreach (var var in AutoTestMeasurement.Parameters)
            {
                AutotestProperties.Add(new AutotestProperties()
                {
                    BaseObject = var,
                    GroupName = "Properties",
                    GroupType = Group.Parameters,
                    PropertyName = var.GetCaption(Constants.CurrentLanguage)
                });
            }

            foreach ( var var in AutoTestMeasurement.Limits)
            {
                AutotestProperties.Add(new AutotestProperties()
                {
                    BaseObject = var,
                    GroupName = "Properties",
                    GroupType = Group.Limits,
                    PropertyName = var.GetCaption(Constants.CurrentLanguage)
                });
            }

            // Subscribed only after both loops, so the initial Add calls do not reach the handler,
            // and the lambda keeps the original test set for later edits.
            AutotestProperties.ListChanged += (sender, e) => AutotestProperties_ListChanged(sender, e, originalAutotestMeasurement);
        }

        private void AutotestProperties_ListChanged(object sender, ListChangedEventArgs e, DeltaAtTests original)
        {
            AutotestProperties item = (sender as BindingList<AutotestProperties>)[e.NewIndex];
            
            // Searches only Limits, matching the measurement by Name and the limit by translated
            // caption; for a parameter row, or when nothing matches, same is null and nothing is
            // copied.
            var same = original.FirstOrDefault(x => x.Name == AutoTestMeasurement.Name)?.Limits.FirstOrDefault(y => y.GetCaption(Constants.CurrentLanguage) == item.PropertyName);

            if (same != null)
            {
                same.SelectedValue = item.PropertyValue;
            }
        }
        public AutotestFunction(DeltaAtTests originalAutotest, DeltaAtMeasurement autoTestMeasurement, bool isChecked) : this (originalAutotest, autoTestMeasurement)
        {
            IsChecked = isChecked;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
