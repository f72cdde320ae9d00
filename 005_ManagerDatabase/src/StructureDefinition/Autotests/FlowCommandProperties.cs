using System.ComponentModel;
using System.Collections.ObjectModel;
using System;
using System.Collections.Specialized;

namespace Manager.Database.StructureDefinition.Autotests
{
    public class FlowCommandProperties : ObservableCollection<FlowCommandProperty>,  IDisposable
    {

        private FlowCommandProperty command;
        /// <summary>
        /// Hides the base Add, so only items added through this method, on a FlowCommandProperties
        /// reference, are watched. A change to a watched item's Value raises a Reset on this
        /// collection.
        /// </summary>
        public void Add(FlowCommandProperty item)
        {
            command = item;
            base.Add(item);
            item.PropertyChanged += new PropertyChangedEventHandler(item_PropertyChanged);
        }

        /// <summary> 
        /// Provides a way to clean up events in a managed way 
        /// This is a special pattern for implementing Dispose 
        /// See more at  "http://msdn.microsoft.com/library/default.asp?url=/library/en-us/cpgenref/html/cpconfinalizedispose.asp" 
        /// </summary> 
        public void Dispose()
        {
            command.PropertyChanged -= new PropertyChangedEventHandler(item_PropertyChanged);
        }

        private void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

    }
}
