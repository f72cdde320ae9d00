/*
 * Holds one flow command built from a FlowCommand XML element with Id and Name attributes and
 * Caption, Description, Type and Properties children. The constructor fills the scalar fields and
 * turns each Properties child into a FlowCommandProperty. UpdateProperty later overwrites property
 * values by matching element names. DeepCopy yields a command whose property list is separate from
 * the source's, so one definition can be cloned into several working commands and edited apart.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;

namespace Manager.Database.StructureDefinition.Autotests
{
    public class FlowCommand : INotifyPropertyChanged, System.Collections.Specialized.INotifyCollectionChanged
    {
        private FlowCommandType commandType;
        private FlowCommandProperties properties;

        public int Id { get; set; }
        public string Name { get; set; }

        public string Caption { get; set; }

        public string Description { get; set; }

        public FlowCommandStatus Status { get; set; }

        public XElement XmlFlowCommandData { get; set; }

        public FlowCommandType CommandType
        {
            get { return commandType; }
            set { commandType = value; }
        }

        /// <summary>
        /// Created empty on first read when never set, so callers never get null; setting it raises
        /// PropertyChanged.
        /// </summary>
        public FlowCommandProperties Properties
        {
            get
            {
                if (properties == null)
                {
                    properties = new FlowCommandProperties();
                }
                return properties;
            }
            set
            {
                properties = value;
                OnPropertyChanged("Properties");
            }
        }


        public FlowCommand( XElement f) 
        {
            // A missing Id attribute gives null, which Convert.ToInt32 turns into 0; non-numeric
            // text throws FormatException.
            Id = Convert.ToInt32((string)f.Attribute("Id"));
            Name = (string)f.Attribute("Name");
            Caption = (string)f.Element("Caption");
            Description = (string)f.Element("Description");
            // An unknown or missing Type leaves commandType at the enum's default value, since
            // TryParse writes the default on failure.
            Enum.TryParse((string)f.Element("Type"), out commandType);
            Properties = setFlowCommandProperties(f.Element("Properties"));
        }

        private FlowCommandProperties setFlowCommandProperties(XElement xElement)
        {
            FlowCommandProperties fp = new FlowCommandProperties();
            if (xElement != null)
            {
                foreach (XElement x in xElement.Elements())
                {
                    FlowCommandProperty fc = new FlowCommandProperty();
                    // A child whose name is not a FlowCommandPropertyName member is still added,
                    // with the default Name and no Values.
                    if (Enum.TryParse(x.Name.ToString(), out FlowCommandPropertyName name))
                    {
                        fc.Name = name;
                        if (x.Descendants("Value").Count() != 0)
                        {
                            // Collects Value elements at any depth under the child, in document
                            // order.
                            fc.Values = x.Descendants("Value").Select(p => (string)p).ToList();
                        }
                    }
                    fp.Add(fc);
                }
            }
            return fp;
        }

        /// <summary>
        /// Update the collection properties with values from file
        /// </summary>
        /// <param name="p"></param>
        public void UpdateProperty(XElement p)
        {
            // Matches the enum name's text against the XML element name; an element matching no
            // property is ignored.
            FlowCommandProperty prop = properties.FirstOrDefault(xProperty => xProperty.Name.ToString().Equals(p.Name.ToString()));
            if (prop != null)
            {
                prop.Value = p.Value;
            }
        }

        /// <summary>
        /// MemberwiseClone shares the properties collection, the XML element and the
        /// PropertyChanged handlers with the source.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        public FlowCommand DeepCopy()
        {
            FlowCommand result = (FlowCommand)this.Clone();
            FlowCommandProperties newProps = new FlowCommandProperties();
            foreach (var prop in this.Properties)
            {
                newProps.Add(prop.DeepCopy());
            }
            // Each property was copied by its own DeepCopy; setting Properties here raises
            // PropertyChanged through handlers copied from the source.
            result.Properties = newProps;
            return result;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public event System.Collections.Specialized.NotifyCollectionChangedEventHandler CollectionChanged;

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private void OnCollectionchanged()
        {
            if (CollectionChanged != null)
            {
                CollectionChanged(this, new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
            }
        }
    }
}
