/*
 * Builds a wizard object from an XML element, from another instance, or empty, and exposes its
 * fields through IWizardObject. The XML constructors read Id from an attribute and the other
 * fields from child elements named by MStructure. They then wrap the WizardObjectData child in a
 * data class chosen by the constructor or by the certificate version. Only the WizardObjectData
 * and Modified setters raise PropertyChanged; the other properties are plain auto-properties that
 * notify nobody.
 */
using System;
using Manager.Util;
using System.ComponentModel;
using System.Xml.Linq;
using InterLayer.Wizard.WizardParameters;
using InterLayer.Measurements.DataSets.Measurement;
using InterLayer.Measurements.DataSets.Result;
using InterLayer.Core;
using WData.Interfaces;
using Manager.Database.Rules;
using Manager.Database;
using Manager.Database.GUIDataHelper;

namespace WData
{
    public class WizardPATObject : IWizardObject, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// for start and end und Certificate
        /// </summary>
        /// <param name="x"></param>
        public WizardPATObject(XElement x) : this()
        {
            // A null element leaves the defaults from the parameterless constructor and field
            // initializer: an empty Instruments, an empty attachment list and a fresh PAT data
            // class.
            if (x != null)
            {
                this.Id = (string)x.Attribute(MStructure.Id.StringValue);
                this.ParentId = (string)x.Element(MStructure.ParentID.StringValue);
                // int.Parse throws ArgumentNullException when the ObjectID element is missing and
                // FormatException when its text is not an integer, which aborts construction.
                this.ObjectID = int.Parse((string)x.Element(MStructure.ObjectID.StringValue));
                this.MainWizardStructureObjectId = (string)x.Element(MStructure.MainWizardStructureObjectId.StringValue);
                this.Name = (string)x.Element(MStructure.Name.StringValue);
                this.WizardObjectData = new WizardObjectDataClassPAT(x.Element("WizardObjectData"));
            }
        }

         /// <summary>
        /// for multiDevice versions
        /// </summary>
        /// <param name="x"></param>
        /// <param name="certVersion"></param>
        public WizardPATObject(XElement x, string certVersion) : this()
        {
            if (x != null)
            {
                this.Id = (string)x.Attribute(MStructure.Id.StringValue);
                this.ParentId = (string)x.Element(MStructure.ParentID.StringValue);
                this.ObjectID = int.Parse((string)x.Element(MStructure.ObjectID.StringValue));
                this.MainWizardStructureObjectId = (string)x.Element(MStructure.MainWizardStructureObjectId.StringValue);
                this.Name = (string)x.Element(MStructure.Name.StringValue);

                // Only "PAT_1" gets the PAT data class. "INSTALLATION_1" and any other value, null
                // included, fall to the general WizardObjectDataClass.
                switch (certVersion)
                {
                    case "PAT_1":
                        this.WizardObjectData = new WizardObjectDataClassPAT(x.Element("WizardObjectData"));
                        break;
                    case "INSTALLATION_1":
                        this.WizardObjectData = new WizardObjectDataClass(x.Element("WizardObjectData"));
                        break;
                    default:
                        this.WizardObjectData = new WizardObjectDataClass(x.Element("WizardObjectData"));
                        break;
                }
            }
        }

        /// <summary>
        /// This initializer runs before every constructor body, so the property starts with an
        /// empty PAT data class even when no XML is given.
        /// </summary>
        IWizardObjectDataClass wizardObjectData = new WizardObjectDataClassPAT();
        private  bool modified;

        public WizardPATObject()
        {
            this.Instruments = new Instruments();
            this.WizardAttachements = new BindingList<WizardAttachement>();
        }

        /// <summary>
        /// Copies identity and name, and wraps the source data in a new PAT data class. It does not
        /// chain to the parameterless constructor, so Instruments and WizardAttachements stay null.
        /// WizardData and MainWizardStructureObjectId are not copied.
        /// </summary>
        public WizardPATObject(WizardPATObject wo)
        {
            this.Id = wo.Id;
            this.ParentId = wo.ParentId;
            this.ObjectID = wo.ObjectID;
            this.Name = wo.Name;
            this.WizardObjectData = new WizardObjectDataClassPAT(wo.WizardObjectData);
        }

        public int ObjectID { get; set; }

        public string Name { get; set; }

        public string Id { get; set; }

        public string ParentId { get; set; }
        public string MainWizardStructureObjectId { get; set; }

        public WizardData WizardData { get; set; }

        public Instruments Instruments { get; set; } 
        public BindingList<WizardAttachement> WizardAttachements { get; set; }

        public IWizardObjectDataClass WizardObjectData
        {
            get { return this.wizardObjectData; }
            set
            {
                this.wizardObjectData = value;
                // Raised on every assignment, even when the same instance is assigned again.
                OnPropertyChanged("WizardObjectData");
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public bool Modified
        {
            get { return this.modified; }
            set
            {
                this.modified = value;
                OnPropertyChanged("Modified");
            }
        }
    }
}
