/*
 * Observable list of sequence steps that reports any step's property change as a Reset of the
 * whole list.
 */
namespace Manager.Database.AutotestDef
{
    using ResourceDealer;
    using System.Collections.ObjectModel;
    using System.ComponentModel;

    public class SequenceStepCollection : ObservableCollection<SequenceStep>
    {
        public SequenceStepCollection() : base()
        {
        }
        public SequenceStepCollection(SequenceStepCollection list) : base(list)
        {
        }

        /// <summary>
        /// Hides Add rather than overriding it. Only calls made through a SequenceStepCollection
        /// reference subscribe the step; Insert, the copy constructor and calls through a
        /// base-typed reference do not.
        /// </summary>
        new public void Add(SequenceStep item)
        {
            base.Add(item);
            item.PropertyChanged += item_PropertyChanged;
        }

        private void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
        }
    }
}
