/*
 * Wraps one item of a step's action list, either a measurement view object or a flow command,
 * together with its position index. It raises PropertyChanged whenever either value is assigned
 * through its property.
 */
namespace Manager.Database.AutotestDef
{
    using Manager.Database.GUIDataHelper;
    using ResourceDealer;
    using System;

    public class FlowAction : System.ComponentModel.INotifyPropertyChanged
    {
        private int index = 0;
        private Object flowObject;
        

        public FlowActions Actions { get; set; }

        public FlowAction(Object flow)
        {
            this.FlowObject = flow;
        }

        public FlowAction(Object flow, String index)
        {
            this.FlowObject = flow;
            // Writes the field directly, so no Index notification is raised. A missing or
            // non-numeric index becomes 0.
            Int32.TryParse(index, out this.index);
        }

        /// <summary>
        /// Property for flowObject index (SingleTest index or FlowCommand index)
        /// </summary>
        public int Index
        {
            get => index;
            set { index = value; OnPropertyChanged("Index"); }
        }
        /// <summary>
        /// Property representing flow object item: SingleTest or FlowCommand
        /// </summary>
        public object FlowObject
        {
            get => flowObject;
            set { flowObject = value; OnPropertyChanged("FlowObject");}
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));

            
        }
        public object Clone()
        {
            return MemberwiseClone();
        }

        public FlowAction DeepCopy()
        {
            // MemberwiseClone also copies the PropertyChanged delegate, so handlers on this
            // instance receive the copy's notifications too. Only an ObjectFunctionViewData flow
            // object is replaced with its own copy; any other flow object, such as a FlowCommand,
            // stays shared with the original.
            FlowAction result = (FlowAction)Clone();
            if (result.FlowObject is ObjectFunctionViewData)
            {
                result.FlowObject=((ObjectFunctionViewData)FlowObject).DeepCopy();
            }
            return result;
        }

    }
}
