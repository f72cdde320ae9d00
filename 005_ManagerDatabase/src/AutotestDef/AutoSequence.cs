/*
 * Builds an editable autotest sequence from an XML element. Header values come from the Header
 * child, and each Step found under Sequence becomes a SequenceStep in Steps. The constructor keeps
 * loading true while it parses, so only edits made after construction reach
 * Steps_CollectionChanged and set Modified. Each step's FlowCommands and Actions collections
 * report into that handler. The path constructor runs the XML constructor first and then prefixes
 * a non-empty picture path.
 */
using ResourceDealer;
using System;
using System.Linq;
using System.Xml.Linq;

namespace Manager.Database.AutotestDef
{
    public class AutoSequence:System.ComponentModel.INotifyPropertyChanged
    {
        XElement xmlAutosequence;
        /// <summary>
        /// Guards Steps_CollectionChanged. It stays true for the whole parse and is cleared as the
        /// last step of the constructor.
        /// </summary>
        private bool loading = true;
        public AutoSequence(XElement xmlAutosequence)
        {
            loading = true;
            this.xmlAutosequence = xmlAutosequence;
            parseXmlAutoSequence(xmlAutosequence);
            this.PropertyChanged += AutoSequence_PropertyChanged;
            loading = false;
        }

        private void  AutoSequence_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            
        }
            private void Steps_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Handlers attached in parseXmlAutoSequence call this for changes to any step's flow
            // commands or actions. Modified is only ever set to true here, never cleared.
            if (!loading)
            {
                Modified = true;
            }
        }
        /// <summary>
        /// Loads autosequence from XML and sets the pathway to picture
        /// </summary>
        /// <param name="xmlAutosequence">AutoSequnce XElement</param>
        /// <param name="path">Path where picture is located</param>
        public AutoSequence(XElement xmlAutosequence, string path) : this(xmlAutosequence)
        {
            // PictureFilePath was already filled by the chained constructor. A null or empty value
            // is left as is; otherwise path is prepended by plain concatenation, e.g. "C:\pics\" +
            // "a.png", so path must end with its own separator.
            if (!String.IsNullOrEmpty(PictureFilePath))
            {
                PictureFilePath = path + PictureFilePath;
            }
        }

        /// <summary>
        /// Parse xml to autosequence structure
        /// </summary>
        /// <param name="xmlAutosequence"></param>
        private void parseXmlAutoSequence(XElement xmlAutosequence)
        {
            // A null element leaves every field at its default and Steps empty. A non-null element
            // must have a Header child, because every header read goes through Element("Header")
            // without a check.
            if (xmlAutosequence != null)
            {
                // When Id is missing or malformed, TryParse writes Guid.Empty into the field.
                Guid.TryParse((string)xmlAutosequence.Element("Header").Element("Id"), out this.guid);
                this.Name = (string)xmlAutosequence.Element("Header").Element("Name");
                this.Description = (string)xmlAutosequence.Element("Header").Element("Description");
                this.PictureFilePath = (string)xmlAutosequence.Element("Header").Element("Picture");
                // A missing or unparsable Editable value gives false.
                bool.TryParse((string)xmlAutosequence.Element("Header").Element("Editable"), out bool ed);
                this.Editable = ed; 
                if (xmlAutosequence.Element("Sequence") != null)
                {
                    // Descendants picks Step elements at any depth below Sequence, in document
                    // order.
                    foreach (var xmlStep in xmlAutosequence.Element("Sequence").Descendants("Step"))
                    {
                        var sequenceStep = new SequenceStep(xmlStep);
                        // These handlers are hooked after the step has finished its own parse, so
                        // only later edits to its commands or actions mark this sequence Modified.
                        sequenceStep.FlowCommands.CollectionChanged += Steps_CollectionChanged;
                        sequenceStep.Actions.CollectionChanged += Steps_CollectionChanged;
                        Steps.Add(sequenceStep);
                    }
                }
            }
        }

        public int Index { get; set; } = 0;

        private Guid guid = new Guid();
        public Guid Guid { get => guid; set{guid = value;} }

        public string Name { get; set; }

        public string Description { get; set; }

        public string PictureFilePath { get; set; }

        private bool editable;
        public bool Editable { get =>editable; set =>editable= value; }

        public bool Modified { get; set; } = false;

        SequenceStepCollection steps = new SequenceStepCollection();
        public SequenceStepCollection Steps { get => steps; set => steps = value; }

        /// <summary>
        /// Returns whether the sequence contains a step of the given type
        /// </summary>
        /// <param name="stepType"></param>
        /// <returns></returns>
        public bool HasStep(StepType stepType)
        {
            // Linear scan that stops at the first step whose StepType matches; an empty Steps
            // gives false.
            foreach (var aStep in Steps)
            {
                if (aStep.StepType == stepType) return true;
            }
            return false;            
        }
       
        public AutoSequence DeepCopy()
        {
            // MemberwiseClone copies the header values, Modified and the PropertyChanged delegate.
            // The new collection holds the same SequenceStep instances as this one, so editing a
            // step through either sequence affects both. Steps placed by the copy constructor are
            // not subscribed by SequenceStepCollection.Add.
            var aS = MemberwiseClone() as AutoSequence;
            aS.Steps = new SequenceStepCollection(this.Steps);
            return aS;
        }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
