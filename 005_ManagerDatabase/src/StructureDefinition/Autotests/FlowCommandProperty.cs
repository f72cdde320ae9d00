using System.ComponentModel;

namespace Manager.Database.StructureDefinition.Autotests
{
    /// <summary>
    /// To jest glavni objekt, pri katerem se stalno preverja vrednost. 
    /// Omogimil sem vrendnost sam za to, da se lahko na GUI-ku shrani
    /// nazadnje vnesena vrednost tudi ko gre uporabnik iz Flow commands v strukturo in nazaj.
    /// </summary>
    public class FlowCommandProperty : INotifyPropertyChanged
    {
        string stringValue;        
        public FlowCommandPropertyName Name { set; get; }        
        /// <summary>
        /// Options read from the Value elements of the definition; null when there were none.
        /// </summary>
        public System.Collections.Generic.List<string> Values { get; set; }
        /// <summary>
        /// The current entry, set from saved data or the GUI. It raises PropertyChanged on every
        /// set, which FlowCommandProperties turns into a collection Reset.
        /// </summary>
        public string Value
        {
            get { return stringValue; }
            set
            {
                stringValue = value;
                OnPropertyChanged("Value");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Shallow: Name and Value are copied, but the Values list is shared with the source and
        /// the clone starts with the same PropertyChanged subscribers.
        /// </summary>
        internal FlowCommandProperty DeepCopy()
        {
            return (FlowCommandProperty)this.Clone();
        }
    }
}
