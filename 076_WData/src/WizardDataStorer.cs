/*
 * Serializes a WizardData object into an XDocument as soon as a storer is constructed, so
 * WizardXml holds a snapshot taken at that moment, and later changes to the data show up only if
 * WizardXml is replaced or a new storer is built. createXMLDocument builds one root element and
 * fills it from the header, the stored parameter data, the optional structure XML and
 * base64-encoded image streams. The stored parameter data walks the GUI settings, the global
 * parameters, each structure object with its stored values and tables, and the page-saved
 * parameters. The wizardData field must be assigned before createXMLDocument runs, because
 * createStoredParameterData reads the field rather than a parameter.
 */
using System.Linq;
using System.Xml.Linq;
using WData.Interfaces;


namespace WData
{
    /// <summary>
    /// Class for storing data
    /// </summary>
    public class WizardDataStorer
    {
        /// <summary>
        /// Source of the GUI settings, global parameters, structure objects and page parameters
        /// read by createStoredParameterData; the header and stream sections read the wData
        /// argument instead, which the constructors set to the same object.
        /// </summary>
        private WizardData wizardData;
        /// <summary>
        /// Creates the XDocument with the data to store 
        /// includes all additional data that has to be saved
        /// </summary>
        private XDocument wizardXML;
        /// <summary>
        /// Getter/setter for Xdocument for creation or reading the xml
        /// </summary>
        public XDocument WizardXml
        {
            get { return wizardXML; }
            set { wizardXML = value; }
        }

        /// <summary>
        /// Constructor that sets the reference to the used wizard GeneratorData
        /// </summary>
        /// <param name="wData"></param>
        public WizardDataStorer(WizardData wData)
        {
            // Assigned first because createXMLDocument calls createStoredParameterData, which
            // reads this field; swapping the two lines would make that method run against a null
            // field.
            wizardData = wData;
           
            WizardXml = createXMLDocument(wData, true);   
        }

        /// <summary>
        /// Same as the one-argument constructor, which passes true; with false the document leaves
        /// out StructureXML and the ResultTableStream element.
        /// </summary>
        public WizardDataStorer(WizardData wData, bool includeStructureData)
        {
            wizardData = wData;

            WizardXml = createXMLDocument(wData, includeStructureData);  
        }



        /// <summary>
        /// Creauesnobject instaces of the wizard object and adds it to the 
        /// Xdocument of this Datastorer
        /// </summary>
        /// <param name="wizardData"></param>
        /// <returns></returns>
        private XDocument createXMLDocument(WizardData wData,
                                            bool includeStructureData)
        {
            XDocument xDoc = new XDocument();
            // With structure data the root holds the header, stored parameter data, StructureXML,
            // tree stream and result table stream in that order; without it, only the header,
            // stored parameter data and tree stream.
            if (includeStructureData)
            {
                xDoc.Add(new XElement(Manager.Util.MStructure.Wizard_ROOTElement.ToString(),
                                       createHeader(wData),
                                       createStoredParameterData(),
                                       wData.StructureXML,
                                       createTreeString(wData),
                                       createTableString(wData)));
            }
            else
            {
                xDoc.Add(new XElement(Manager.Util.MStructure.Wizard_ROOTElement.ToString(),
                                        createHeader(wData),
                                        createStoredParameterData(),
                                        createTreeString(wData)));
            }
            return xDoc;
        }
        /// <summary>
        /// Creates XTag for the backgroundimage of the shown structurepicture of the application
        /// </summary>
        /// <param name="wData"></param>
        /// <returns></returns>
        private XElement createTreeString(WizardData wData)
        {
            XElement xe = new XElement("TreeStructureStream");
            // An empty element is still returned when the stream is null or has zero capacity, so
            // the TreeStructureStream tag is present in both document variants.
            if (wData.TreeStructureStream != null && wData.TreeStructureStream.Capacity != 0)
            {
                xe.Value = Manager.Util.MImage.StreamToBase64(wData.TreeStructureStream);
            }
            return xe;
        }

        private XElement createTableString(WizardData wData)
        {
            // Mirrors createTreeString for the result table image, and is called only when
            // structure data is included.
            XElement xe = new XElement("ResultTableStream");
            if (wData.ResultTableStream != null && wData.ResultTableStream.Capacity != 0)
            {
                xe.Value = Manager.Util.MImage.StreamToBase64(wData.ResultTableStream);
            }
            return xe;
        }
        /// <summary>
        /// Creates xml for the general header information for the current stored
        /// wizard steps
        /// </summary>
        /// <param name="wizardData"></param>
        /// <returns></returns>
        private XElement createHeader(WizardData wizardData)
        {
            // Stays empty when there are no structure objects or when the first object's data
            // class is neither of the two names checked below; the test compares the exact runtime
            // class name, so a derived class would not match.
            string wizardName = "";
            if (wizardData.WizardStructureObjectList.Count != 0)
            {
                if (wizardData.WizardStructureObjectList[0].WizardObjectData.GetType().Name == "WizardObjectDataClass")
                {
                    wizardName = "INSTALLATION_1";
                }
                if (wizardData.WizardStructureObjectList[0].WizardObjectData.GetType().Name == "WizardObjectDataClassPAT")
                {
                    wizardName = "PAT_1";
                }
            }
            XElement headerXml = new XElement("Header");
            // The three version elements are fixed literals and are not taken from
            // wizardData.Header, even though the header has WizardVersion and DatabaseVersion
            // properties.
            headerXml.SetElementValue("StoredDataVersion", "1.0");
            headerXml.SetElementValue("WizardVersion", "1.0");
            headerXml.SetElementValue("DataBaseVersion", "1.0");
            // The certificate version written here is the wizard name chosen above, not
            // Header.CertificateVersion.
            headerXml.SetElementValue(Manager.Util.MStructure.Wizard_CertificateVersion.StringValue, wizardName);
            headerXml.SetElementValue(Manager.Util.MStructure.Wizard_CertificateId.StringValue, wizardData.Header.CertificateId);
            // SetElementValue removes or skips the element when the value is null, so a null
            // CertificateName or CertificateCulture leaves no tag at all.
            headerXml.SetElementValue(Manager.Util.MStructure.Wizard_CertificateName.StringValue, wizardData.Header.CertificateName);
            headerXml.SetElementValue(Manager.Util.MStructure.Wizard_ReportCreationDate.StringValue,
                Manager.Util.MDateTime.GetSolrerelFormat(wizardData.Header.CreationDate));
            // ReportFilter may be null; the null-conditional operator then passes null to the date
            // formatter instead of throwing.
            headerXml.SetElementValue(Manager.Util.MStructure.Wizard_ReportFilterDateFrom.StringValue,
                Manager.Util.MDateTime.GetSolrerelFormat(wizardData.ReportFilter?.DateFrom));
            headerXml.SetElementValue(Manager.Util.MStructure.Wizard_ReportFilterDateTo.StringValue,
                Manager.Util.MDateTime.GetSolrerelFormat(wizardData.ReportFilter?.DateTo));
            // Creator ids are joined with commas, so a list holding "7" and "12" is written as
            // "7,12", and an empty list as an empty value.
            headerXml.SetElementValue(Manager.Util.MStructure.Wizard_CertificateCreatorId.
                StringValue, string.Join(",", wizardData.Header.CertificateCreatorId));
            headerXml.SetElementValue(Manager.Util.MStructure.Wizard_CertificateCulture.StringValue, wizardData.Header.CertificateCulture);
            return headerXml;
        }
        /// <summary>
        /// Creates the XML for the additional Data stored by the Appliaction
        /// </summary>
        /// <returns></returns>
        private XElement createStoredParameterData()
        {
            // Children are added as GUI settings, global parameters, one StructureObject element
            // per structure object, then the saved-by-page parameters, so the structure objects
            // sit directly under StoredParameterData without a wrapper element.
            XElement special = new XElement("StoredParameterData");
            XElement xGUiSettings = new XElement(Manager.Util.MStructure.Wizard_GuiSettings.ToString());
            foreach (GuiSettingData guiSetting in wizardData.WizardGuiSettings)
            {
                xGUiSettings.Add(guiSetting.ToXML());
            }
            special.Add(xGUiSettings);

            var xGlobalParameters = new XElement(Manager.Util.MStructure.Wizard_GlobalParameters.ToString());
            foreach (StoredData globalParameter in wizardData.GlobalParameterList)
            {
                xGlobalParameters.Add(globalParameter.ToXML());
            }
            special.Add(xGlobalParameters);

            foreach (IWizardObject wo in wizardData.WizardStructureObjectList)
            {
                XElement structureObjectXML = createStructureObjectXml(wo);

                special.Add(structureObjectXML);
            }

            // Each page parameter becomes its own element with the page index and parameter id as
            // attributes and the stored value as text, so entries for the same id on different
            // pages stay separate.
            XElement xSavedByPageParameters = new XElement(Manager.Util.MStructure.Wizard_SavedByPageParameters.ToString());
            foreach (SavedByPageParameter sbpp in wizardData.SavedByPageParameters)
            {
                xSavedByPageParameters.Add(
                    new XElement(Manager.Util.MStructure.Wizard_SavedByPageParameter.ToString(),
                    new XAttribute(Manager.Util.MStructure.Index.ToString(), sbpp.PageIndex),
                    new XAttribute(Manager.Util.MStructure.Id.ToString(), sbpp.StoredData.WizardParameterId),
                    sbpp.StoredData.Value)
                );
            }
            special.Add(xSavedByPageParameters);

            return special;
        }

        /// <summary>
        /// Creates the xml for one wizard structure object
        /// </summary>
        /// <param name="structObj"></param>
        /// <returns></returns>
        private XElement createStructureObjectXml(IWizardObject structObj)
        {
            // Id goes into an attribute, while ObjectID, ParentID, the main object id and the name
            // become child elements; a null value given to SetElementValue leaves that child out.
            XElement xStructureObject = new XElement(Manager.Util.MStructure.StructureObject.StringValue);
            xStructureObject.SetAttributeValue(Manager.Util.MStructure.Id.StringValue, structObj.Id);
            xStructureObject.SetElementValue(Manager.Util.MStructure.ObjectID.StringValue, structObj.ObjectID);
            xStructureObject.SetElementValue(Manager.Util.MStructure.ParentID.StringValue, structObj.ParentId);
            xStructureObject.SetElementValue(Manager.Util.MStructure.MainWizardStructureObjectId.StringValue, structObj.MainWizardStructureObjectId);
            xStructureObject.SetElementValue(Manager.Util.MStructure.Name.StringValue, structObj.Name);
            xStructureObject.Add(createWizardObjectData(structObj.WizardObjectData));

            return xStructureObject;
        }
        /// <summary>
        /// Creates the Xml for the structures of a wizard object
        /// </summary>
        /// <param name="wizardObjectDataClass"></param>
        /// <returns></returns>
        private XElement createWizardObjectData(IWizardObjectDataClass wizardObjectDataClass)
        {
            // Stored data comes first, then the tables; table output is delegated to the data
            // class itself, which receives itself as the argument, so each data class variant
            // writes its own table format.
            XElement wizardObjectData = new XElement("WizardObjectData");

            // Store stored data
            wizardObjectData.Add(createWizardStoredData(wizardObjectDataClass.WizardStoredData));
            // Store tables
            wizardObjectData.Add(wizardObjectDataClass.CreateWizardTables(wizardObjectDataClass));
            return wizardObjectData;
        }
        /// <summary>
        /// Creates the Xml for the storeddata a wizard object
        /// </summary>
        /// <param name="BindingListStoredData"></param>
        /// <returns></returns>
        private XElement createWizardStoredData(BindingListStoredData list)
        {
            XElement wizardStoredData = new XElement("WizardStoredData");
            foreach (StoredData storedData in list)
            {
                // Entries with a null or empty value are skipped, so placeholders such as those
                // that BindingListStoredData.GetById creates with an empty value are not written.
                if (!string.IsNullOrEmpty(storedData.Value))
                {
                    wizardStoredData.Add(new XElement("StoredData",
                                                      new XAttribute("key", storedData.WizardParameterId),
                                                      storedData.Value));
                }
            }
            return wizardStoredData;
        }
    }
}
