/*
 * Builds a general wizard object from XML, from another instance, or empty, and exposes it through
 * IWizardObject. The XML constructors read Id from an attribute and the rest from child elements
 * named by MStructure. They then wrap the WizardObjectData child in a data class, and the
 * two-argument form switches to the PAT data class for "PAT_1". PropertyChanged is raised only by
 * the WizardObjectData and Modified setters.
 */
using System;
using System.ComponentModel;
using System.Xml.Linq;
using Manager;
using Manager.Database;
using Manager.Database.GUIDataHelper;
using Manager.Database.Rules;
using Manager.Util;
using InterLayer.Core;
using InterLayer.Measurements.DataSets.Measurement;
using InterLayer.Measurements.DataSets.Result;
using InterLayer.Wizard.WizardParameters;
using WData.Interfaces;

namespace WData
{
    public class WizardStructureObject : IWizardObject, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public WizardStructureObject(XElement x) : this()
        {
            if (x != null)
            {
                this.Id = (string)x.Attribute(MStructure.Id.StringValue);
                this.ParentId = (string)x.Element(MStructure.ParentID.StringValue);
                // int.Parse throws when the ObjectID element is missing or its text is not an
                // integer, which aborts construction.
                this.ObjectID = int.Parse((string)x.Element(MStructure.ObjectID.StringValue));
                this.MainWizardStructureObjectId = (string)x.Element(MStructure.MainWizardStructureObjectId.StringValue);
                this.Name = (string)x.Element(MStructure.Name.StringValue);
                this.WizardObjectData = new WizardObjectDataClass(x.Element("WizardObjectData"));
            }
        }

        public WizardStructureObject(XElement x, string certVersion) : this()
        {
            if (x != null)
            {
                this.Id = (string)x.Attribute(MStructure.Id.StringValue);
                this.ParentId = (string)x.Element(MStructure.ParentID.StringValue);
                this.ObjectID = int.Parse((string)x.Element(MStructure.ObjectID.StringValue));
                this.MainWizardStructureObjectId = (string)x.Element(MStructure.MainWizardStructureObjectId.StringValue);
                this.Name = (string)x.Element(MStructure.Name.StringValue);

                // Any version other than "PAT_1", null included, yields the general data class.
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
        /// This initializer runs for every constructor, so even an object built from null XML has
        /// an empty general data class.
        /// </summary>
        IWizardObjectDataClass wizardObjectData = new WizardObjectDataClass();
        private bool modified;

        /// <summary>
        /// Unlike WizardPATObject, WizardAttachements is left null here, so it must be assigned
        /// before attachments are added.
        /// </summary>
        public WizardStructureObject()
        {
            this.Instruments = new Instruments();
        }

        /// <summary>
        /// Does not chain to the parameterless constructor, so Instruments stays null. WizardData,
        /// MainWizardStructureObjectId and WizardAttachements are not copied. The data is always
        /// wrapped in a new general data class, even if the source held a PAT one.
        /// </summary>
        public WizardStructureObject(WizardStructureObject wo)
        {
            this.Id = wo.Id;
            this.ParentId = wo.ParentId;
            this.ObjectID = wo.ObjectID;
            this.Name = wo.Name;
            this.WizardObjectData = new WizardObjectDataClass(wo.WizardObjectData);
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
                // Fires on every set, including when the value does not change.
                OnPropertyChanged("Modified");
            }
        }
    }
}
