/*
 * Closed set of string tokens used as structure names, each instance carrying only its text, read
 * through StringValue or ToString. The constructor is private, so the static fields are the only
 * instances. There is no implicit conversion to string, so callers must ask for the text
 * explicitly. Equals and == are not overridden, so two fields with the same text are still
 * different objects: Name and AT_Name both hold "N" yet compare unequal by reference, while
 * comparing their StringValue treats them as equal.
 */
namespace Manager.Util
{
    /// <summary>
    /// Sealed, so no subclass can add instances beyond the static fields below.
    /// </summary>
    public sealed class MStructure
    {
        /// <summary>
        /// Private, so the token list is fixed by this class; a new token means a new static field
        /// here.
        /// </summary>
        private MStructure(string value)
        {
            StringValue= value;
        }

        /// <summary>
        /// The setter is private and only the constructor uses it, so a token's text cannot change
        /// after initialization.
        /// </summary>
        public string StringValue { get; private set; }

        /// <summary>
        /// Returns the raw token, so concatenating or formatting an instance yields its text, for
        /// example "SO" for StructureObject.
        /// </summary>
        public override string ToString()
        {
            return StringValue;
        }

        /// <summary>
        /// Fields are initialized in textual order on first use of the type; none depends on
        /// another, so reordering them changes nothing.
        /// </summary>
        public static readonly MStructure Database = new MStructure("Database");                          
        public static readonly MStructure Data = new MStructure("Data");
        public static readonly MStructure Header = new MStructure("Header");
        public static readonly MStructure RegionId = new MStructure("RegionId");
        public static readonly MStructure ChildRegionId = new MStructure("ChildRegionId");
        public static readonly MStructure AssemblyVersion = new MStructure("AssemblyVersion");
        public static readonly MStructure DatabaseVersion = new MStructure("DatabaseVersion");
        public static readonly MStructure LastUsedDatabaseVersion = new MStructure("LastUsedDatabaseVersion");
        public static readonly MStructure FileCreator = new MStructure("FileCreator");
        public static readonly MStructure FileOwner = new MStructure("FileOwner");
        public static readonly MStructure LastSavedDate = new MStructure("LastSavedDate");
        public static readonly MStructure Guid = new MStructure("Guid");

        public static readonly MStructure MetaDatas = new MStructure("Meta-Datas");

        /// <summary>
        /// Several tokens below repeat texts held by other fields in this class, so a text alone
        /// does not identify which field produced it.
        /// </summary>
        public static readonly MStructure StructureObject = new MStructure("SO");
        /// <summary>
        /// Id holds the same text as AT_UniqueId further down.
        /// </summary>
        public static readonly MStructure Id = new MStructure("Id");
        /// <summary>
        /// Name holds "N", as do AT_Name and UserName.
        /// </summary>
        public static readonly MStructure Name = new MStructure("N");
        public static readonly MStructure ObjectID = new MStructure("OID");
        public static readonly MStructure ParentID = new MStructure("PID");
        public static readonly MStructure BaseID = new MStructure("BID");
        public static readonly MStructure MainWizardStructureObjectId = new MStructure("MWSOId");

        /// <summary>
        /// Tokens share prefixes ("P", "Ps", "PID", "PT", "PTs"), so only whole-string,
        /// case-sensitive comparison tells them apart.
        /// </summary>
        public static readonly MStructure Parameters = new MStructure("Ps");
        public static readonly MStructure Parameter = new MStructure("P");
        public static readonly MStructure ParameterId = new MStructure("ParameterId");

        /// <summary>
        /// The measurement tokens "M", "Ms", "MID", "MPs" and "MP" likewise differ only in their
        /// trailing letters.
        /// </summary>
        public static readonly MStructure Measurements = new MStructure("Ms");
        public static readonly MStructure Measurement = new MStructure("M");
        public static readonly MStructure MeasurementID = new MStructure("MID");

        public static readonly MStructure MeasurementParameters = new MStructure("MPs");
        public static readonly MStructure MeasurementParameter = new MStructure("MP");

        /// <summary>
        /// The single letters "R", "S", "V", "L", "A" and "C" each appear in only one field of this
        /// class, so matching one of them names a single field.
        /// </summary>
        public static readonly MStructure Results = new MStructure("Rs");
        public static readonly MStructure Result = new MStructure("R");
        public static readonly MStructure Status = new MStructure("S");
        public static readonly MStructure Value = new MStructure("V");
        public static readonly MStructure Limits = new MStructure("Ls");
        public static readonly MStructure Limit = new MStructure("L");
        public static readonly MStructure Attachments = new MStructure("As");
        public static readonly MStructure Attachment = new MStructure("A");
        public static readonly MStructure Comment = new MStructure("C");
        public static readonly MStructure GenericValue = new MStructure("GV");
        /// <summary>
        /// GV and GVTy share the prefix "GV", another case where only the whole string separates
        /// tokens.
        /// </summary>
        public static readonly MStructure GenericValueType = new MStructure("GVTy");

        public static readonly MStructure AttributeID = new MStructure("AtId");

        public static readonly MStructure AffiliationFromFile = new MStructure("AffiliationFromFile");

        public static readonly MStructure Reports = new MStructure("RPTs");
        public static readonly MStructure Report = new MStructure("RPT");

        public static readonly MStructure Graphs = new MStructure("Gs");
        public static readonly MStructure Graph = new MStructure("G");
        public static readonly MStructure GraphID = new MStructure("GID");

        /// <summary>
        /// Here the singular field comes before its plural, unlike most pairs above; declaration
        /// order has no effect.
        /// </summary>
        public static readonly MStructure Stream = new MStructure("ST");
        public static readonly MStructure Streams = new MStructure("STs");
        /// <summary>
        /// The axis tokens "AX", "AXs" and "AXType" share a prefix, while AxisMax and AxisMin use
        /// the plain words "Max" and "Min".
        /// </summary>
        public static readonly MStructure Axis = new MStructure("AX");
        public static readonly MStructure Axiss = new MStructure("AXs");
        public static readonly MStructure AxisMax = new MStructure("Max");
        public static readonly MStructure AxisMin = new MStructure("Min");
        public static readonly MStructure AxisType = new MStructure("AXType");

        public static readonly MStructure Points = new MStructure("PTs");
        public static readonly MStructure Point = new MStructure("PT");

        /// <summary>
        /// Index holds the same text as AT_Index and StepIndex.
        /// </summary>
        public static readonly MStructure Culture = new MStructure("Culture");
        public static readonly MStructure Index = new MStructure("Index");

        /// <summary>
        /// Most instrument tokens start with "I", as do the inspection-test tokens "IT", "IID" and
        /// "IBs", so a leading letter does not tell the groups apart.
        /// </summary>
        public static readonly MStructure Instrument = new MStructure("I");
        /// <summary>
        /// The mixed case in "IGuId" and "IGuIds" must be reproduced exactly for a match.
        /// </summary>
        public static readonly MStructure InstrumentGuid = new MStructure("IGuId");
        public static readonly MStructure InstrumentGuids = new MStructure("IGuIds");
        public static readonly MStructure Instruments = new MStructure("Is");
        public static readonly MStructure InstrumentCode = new MStructure("ICode");
        public static readonly MStructure InstrumentName = new MStructure("INm");
        public static readonly MStructure InstrumentMIName = new MStructure("IMiNm");
        public static readonly MStructure InstrumentSW = new MStructure("ISwV");
        public static readonly MStructure InstrumentHW = new MStructure("IHwV");
        public static readonly MStructure InstrumentsLanguage = new MStructure("ILang");
        public static readonly MStructure InstrumentsSerial = new MStructure("ISer");
        public static readonly MStructure InstrumentManufacturer = new MStructure("IFiD");
        public static readonly MStructure InstrumentUserName = new MStructure("IUsD");
        public static readonly MStructure InstrumentsDocVersion = new MStructure("IDocV");
        public static readonly MStructure InstrumentsCalDate = new MStructure("ICalD");
        public static readonly MStructure InstrumentProfilCode = new MStructure("IPCode");

        public static readonly MStructure MlReports = new MStructure("MlReports");
              
        

        public static readonly MStructure Wizard_StructureDataSource = new MStructure("StructureDataSource");
        public static readonly MStructure Wizard_ReportCreationDate = new MStructure("CreationDate");
        public static readonly MStructure Wizard_ReportFilterDateFrom = new MStructure("FilterDateFrom");        
        public static readonly MStructure Wizard_ReportFilterDateTo = new MStructure("FilterDateTo");
        public static readonly MStructure Wizard_ROOTElement = new MStructure("WizardData");
        /// <summary>
        /// Wizard_Header, WizardHeader, Header and AT_Template_Header all hold "Header", so they
        /// compare equal only through StringValue.
        /// </summary>
        public static readonly MStructure Wizard_Header = new MStructure("Header");

        public static readonly MStructure Wizard_ParameterData = new MStructure("StoredParameterData");
        public static readonly MStructure Wizard_ObjectData = new MStructure("WizardObjectData");
        
        public static readonly MStructure Wizard_StoredDataGroup = new MStructure("WizardStoredData");
        public static readonly MStructure Wizard_StoredData = new MStructure("StoredData");
        public static readonly MStructure Wizard_CertificateName = new MStructure("CertificateName");
        public static readonly MStructure Wizard_CertificateId = new MStructure("CertificateId");
        public static readonly MStructure Wizard_CertificateCulture = new MStructure("CertificateCulture");
        public static readonly MStructure Wizard_CertificateVersion = new MStructure("CertificateVersion");
        public static readonly MStructure WizardHeader = new MStructure("Header");
        public static readonly MStructure Wizard_CertificateCreatorId = new MStructure("CertificateCreatorId");

        public static readonly MStructure Wizard_GuiSettings = new MStructure("GuiSettings");
        public static readonly MStructure Wizard_GlobalParameters = new MStructure("GlobalParameters");
        public static readonly MStructure Wizard_GuiSetting = new MStructure("GuiSetting");
        public static readonly MStructure Wizard_SavedByPageParameters = new MStructure("SavedByPageParameters");
        public static readonly MStructure Wizard_SavedByPageParameter = new MStructure("SavedByPageParameter");
        public static readonly MStructure Wizard_Page = new MStructure("Page");
        public static readonly MStructure Wizard_Pages = new MStructure("Pages");

        /// <summary>
        /// This is the only token written entirely in lowercase, "type", while AT_Type and IT_Type
        /// hold "Type"; ordinary string comparison is case-sensitive, so these do not match.
        /// </summary>
        public static readonly MStructure AT_CommandType = new MStructure("type");

				//Autotests
        public static readonly MStructure AT_RootTemplates = new MStructure("AT_templates");
        public static readonly MStructure AT_Template_Header = new MStructure("Header");
        /// <summary>
        /// AT_DataTag repeats Data's text "Data".
        /// </summary>
        public static readonly MStructure AT_DataTag = new MStructure("Data");
        public static readonly MStructure AT_Folder = new MStructure("F");
        /// <summary>
        /// AT_ParentId repeats ParentID's "PID".
        /// </summary>
        public static readonly MStructure AT_ParentId = new MStructure("PID");
        /// <summary>
        /// "ATs" and "AT" also begin the texts "AT_templates", "AT_Header" and "AT_Footer", so a
        /// prefix test on "AT" matches all of them.
        /// </summary>
        public static readonly MStructure Autotests = new MStructure("ATs");
        public static readonly MStructure Autotest = new MStructure("AT");
        public static readonly MStructure AT_FormatVersion = new MStructure("FormatVersion");
        public static readonly MStructure AT_Name = new MStructure("N");
        public static readonly MStructure AT_TreeVIew = new MStructure("TreeView");
        public static readonly MStructure AT_Node = new MStructure("Node");
        public static readonly MStructure AT_Type = new MStructure("Type");
        public static readonly MStructure AT_Link = new MStructure("Link");
        public static readonly MStructure AT_IsShortcut = new MStructure("IsShortcut");
        public static readonly MStructure AT_Properties = new MStructure("Props");
        public static readonly MStructure AT_Property = new MStructure("Prop");
        public static readonly MStructure ATProp_Lock = new MStructure("Lock");
        public static readonly MStructure ATProp_Readonly = new MStructure("Readonly");
        public static readonly MStructure ATProp_ShortcutCode = new MStructure("Shortcut");
        public static readonly MStructure ATProp_UniqueShortcutCode = new MStructure("UniqueShortcut");
        public static readonly MStructure ATProp_SwitchAdapter = new MStructure("SwitchAdapter");
        public static readonly MStructure ATProp_InstructedPerson = new MStructure("InstructedPerson");
        public static readonly MStructure ATProp_Optimizer = new MStructure("Optimizer");
        
        public static readonly MStructure ATStepProp_TouchPretest = new MStructure("TouchPretestDisabled");

        public static readonly MStructure OnTheFly = new MStructure("OTF");
        public static readonly MStructure SwitchChannels = new MStructure("SwitchChannels");
        public static readonly MStructure AT_Header = new MStructure("AT_Header");
        public static readonly MStructure AT_Footer = new MStructure("AT_Footer");
        public static readonly MStructure AT_Description = new MStructure("Description");
        public static readonly MStructure AT_Image = new MStructure("Image");
        public static readonly MStructure AT_Commands = new MStructure("Commands");
        public static readonly MStructure AT_Command = new MStructure("Command");
        public static readonly MStructure AT_Index = new MStructure("Index");

        public static readonly MStructure AT_UniqueId = new MStructure("Id");

        public static readonly MStructure AT_CommandParameters = new MStructure("CPs");

        public static readonly MStructure AT_CommandParameter = new MStructure("CP");
        public static readonly MStructure AT_step = new MStructure("Step");
        public static readonly MStructure AT_Steps = new MStructure("Steps");

        public static readonly MStructure AT_uBasicCode = new MStructure("Code");

        public static readonly MStructure StepIndex = new MStructure("Index");
        public static readonly MStructure StepCount = new MStructure("Count");
      
        /// <summary>
        /// IT and CIT differ by one leading letter, and "IB", "IBs" and "IBC" overlap too, so only
        /// exact matches separate them.
        /// </summary>
        public static readonly MStructure InspectionTest = new MStructure("IT");
        public static readonly MStructure CustomInspectionTest = new MStructure("CIT");
        public static readonly MStructure InspectionScope = new MStructure("Scope");
        /// <summary>
        /// IT_Type holds "Type", the same text as AT_Type.
        /// </summary>
        public static readonly MStructure IT_Type = new MStructure("Type");        
        /// <summary>
        /// The text "dTp" starts in lowercase and must be compared exactly.
        /// </summary>
        public static readonly MStructure IT_DataType = new MStructure("dTp");        
        public static readonly MStructure IT_ObjectID = new MStructure("IID");        
        public static readonly MStructure IT_DateTime = new MStructure("DT");
        public static readonly MStructure IT_BaseTests = new MStructure("IBs");
        public static readonly MStructure IT_BaseTest = new MStructure("IB");
        public static readonly MStructure IT_CustomBaseTest = new MStructure("IBC");
        public static readonly MStructure UserGuid = new MStructure("UGuId");
        /// <summary>
        /// Unlike UserName's shared "N", the texts "U", "Us" and "UGuId" appear in no other field
        /// of this class.
        /// </summary>
        public static readonly MStructure UserData = new MStructure("U");
        public static readonly MStructure UserDataCol = new MStructure("Us");
        public static readonly MStructure UserName = new MStructure("N");

        /// <summary>
        /// Roots and elements of the local list files (GenericValues.xml, Lists.xml,
        /// StructureNames.xml), spelled as CLists, CStructureNames and AffiliationObjectCollection
        /// write them.
        /// </summary>
        public static readonly MStructure GVDatabase = new MStructure("GVDataBase");
        public static readonly MStructure Lists = new MStructure("Lists");
        public static readonly MStructure CustomNames = new MStructure("CustomNames");
        public static readonly MStructure CustomStructureName = new MStructure("CustomStructureName");
        /// <summary>
        /// Its text "Value" differs from the Value field's "V", so the two are not interchangeable.
        /// </summary>
        public static readonly MStructure ValueAttribute = new MStructure("Value");


        /// <summary>
        /// These texts match the output of bool.ToString(): true.ToString() gives "True", so it
        /// equals Value_True.StringValue, while Yes and No have no such counterpart.
        /// </summary>
        public static readonly MStructure Value_Yes = new MStructure("Yes"); 
		public static readonly MStructure Value_No = new MStructure("No");
        public static readonly MStructure Value_True = new MStructure("True");
        public static readonly MStructure Value_False = new MStructure("False");
		
    }
}
