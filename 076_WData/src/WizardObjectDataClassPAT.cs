/*
 * Keeps an appliance collection alongside the stored parameter values and persists that
 * collection, not the table list, in its XML. CreateWizardTables writes the first appliance table,
 * with its schema, as text inside an ApplianceList element, and the XElement constructor reads
 * that text back when it is non-empty. Merging copies only stored parameter values, and Dispose
 * releases the appliance list, the tables and the stored data in that order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using WData.Interfaces;

namespace WData
{
    public class WizardObjectDataClassPAT : IWizardObjectDataClass, INotifyPropertyChanged, IDisposable
    {
        private WizardTableList wizardTables = new WizardTableList();

        private WizardApplianceCollection applianceList = new WizardApplianceCollection();

        private BindingListStoredData wizardStoredData;

        /// <summary>
        /// Follows the same gap-filling rule as the non-PAT merge, but added entries are flagged
        /// IsModified only when not recreating from a template; tables and appliances are not
        /// merged.
        /// </summary>
        public IWizardObject MergeStructureObject(IWizardObject newStructureObject, IWizardObject oldObject, bool recreatingFromTemplate = false)
        {
            try
            {
                foreach (StoredData storedData in oldObject.WizardObjectData.WizardStoredData)
                {
                    StoredData sd = newStructureObject.WizardObjectData.WizardStoredData.FirstOrDefault(x => x.WizardParameterId == storedData.WizardParameterId);
                    if (sd == null)
                    {
                        if (!recreatingFromTemplate)
                        {
                            storedData.IsModified = true;
                        }
                        newStructureObject.WizardObjectData.WizardStoredData.Add(storedData);
                    }
                    else if (string.IsNullOrEmpty(sd.Value))
                    {
                        sd.Value = storedData.Value;
                    }
                }

                return newStructureObject;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }


        public XElement CreateWizardTables(IWizardObjectDataClass wizardObjectData)
        {
            XElement wizardTables = new XElement("WizardTables");
            StringWriter dataStringWriter = new StringWriter();
            // The argument must be a WizardObjectDataClassPAT; with any other type the as-cast
            // yields null and the property access throws. With no tables, the writer stays empty.
            if ((wizardObjectData as WizardObjectDataClassPAT).ApplianceList.Tables.Count > 0)
            {
                (wizardObjectData as WizardObjectDataClassPAT).ApplianceList.Tables[0].WriteXml(dataStringWriter, XmlWriteMode.WriteSchema, true);
            }

            // The StringWriter is stored as its text, which includes the schema written above so
            // that a later ReadXml can rebuild the columns; an empty appliance list gives an empty
            // element, which the XElement constructor skips.
            wizardTables.SetElementValue("ApplianceList", dataStringWriter);

            return wizardTables;
        }


        public event PropertyChangedEventHandler PropertyChanged;
        public BindingListStoredData WizardStoredData
        {
            get { return wizardStoredData; }
            set
            {
                wizardStoredData = value;
                OnPropertyChanged("WizardStoredData");
            }
        }

        public WizardTableList WizardTables
        {
            get { return wizardTables; }
            set { wizardTables = value; }
        }

        public WizardApplianceCollection ApplianceList
        {
            get { return applianceList; }
            set { applianceList = value; OnPropertyChanged("ApplianceList"); }
        }

        public WizardObjectDataClassPAT(XElement xElement) : this()
        {
            if (xElement != null)
            {
                // Stored Data
                if (xElement.Element("WizardStoredData") != null)
                {
                    WizardStoredData.AddRange(xElement.Element("WizardStoredData").
                    Descendants("StoredData").Select(s => new StoredData(s)));

                }

                // ApplianceList
                if (xElement.Element("WizardTables") != null && xElement.Element("WizardTables").Element("ApplianceList") != null && xElement.Element("WizardTables").Element("ApplianceList").Value != "")
                {
                    this.applianceList.ReadXml(new StringReader(xElement.Element("WizardTables").Element("ApplianceList").Value));
                }
            }
        }

        public WizardObjectDataClassPAT()
        {
            if (this.WizardStoredData == null)
            {
                this.WizardStoredData = new BindingListStoredData();
            }
        }

        /// <summary>
        /// The appliance list is not copied: the copy starts with a new empty collection, while its
        /// stored entries are the same instances as the source's.
        /// </summary>
        public WizardObjectDataClassPAT(IWizardObjectDataClass wizardObjectDataClass)
        {
            this.WizardStoredData = new BindingListStoredData();
            this.WizardStoredData.AddRange(wizardObjectDataClass.WizardStoredData.ToList());
            this.WizardTables = new WizardTableList();
            this.WizardTables.Copy(wizardObjectDataClass.WizardTables.ToList());
            this.ApplianceList = new WizardApplianceCollection();
        }

        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// BindingListStoredData.Dispose disposes each StoredData it holds, including entries
        /// shared with an object this one was copied from or merged into.
        /// </summary>
        public void Dispose()
        {
            this.ApplianceList.Dispose();
            this.WizardTables.Dispose();
            this.WizardStoredData.Dispose();
        }
    }
}
