/*
 * Holds the file and folder paths used when settings come from XML files, grouped into one nested
 * class per section, and can write itself back with XmlSerializer. Load walks the public
 * properties by reflection. It reads the string BaseStructuresFolder and combines it with the base
 * path. Every other property gets a fresh instance of its nested class, whose string properties
 * are filled from child elements of the same name and then prefixed. A nested value is prefixed
 * with BaseStructuresFolder only if that property already holds a value when its section is
 * processed. The SvnRepo section is optional, and its values are never prefixed.
 */
using System;
using System.IO;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace InterLayer.AppConfiguration
{
    public class XmlAppConfig
    {
        public string BaseStructuresFolder { get; set; }

        public DataBaseAppParameters BaseStructures { get; set; }

        public FunctionAppParameters Measurements { get; set; }

        public ApplicationUsersRules AppRules { get; set; }

        public AppCertificates Certificates { get; set; }

        public AppAutoTests AutoTests { get; set; }

        public AppLanguageSupport LanguageSupport { get; set; }

        public AppGeneralSupport GeneralSupport { get; set; }

        public AppFuses Fuses { get; set; }

        public AppInstruments Instruments { get; set; }

        public AppIcons Icons { get; set; }

        public AppSupportStructures SupportStructures { get; set; }

        public AppInspectionTests InspectionTests { get; set; }

        public AppFormulas Formulas { get; set; }

        public AppSvnInfoRepository SvnRepo { get; set; }

        public AppDataExport DataExport { get; set; }

        public AppParameterMappings ParameterMappings { get; set; }

        public void Save()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(XmlAppConfig));
            // The relative file name resolves against the process's current directory, not the
            // folder Load read from.
            TextWriter writer = new StreamWriter("InterLayerConfig.xml");
            serializer.Serialize(writer, this);
            writer.Close();
        }

        public void Load(XElement xElement, string overridedPath)
        {
            var BaseProps = this.GetType().GetProperties();
            foreach (var baseProp in BaseProps)
            {
                // BaseStructuresFolder is the only string property. Its element must exist, and
                // overridedPath must not be null, because Path.Combine throws on null.
                if (baseProp.PropertyType == typeof(string))
                {
                    var value = xElement.Element(baseProp.Name).Value;
                    var getValue = Path.Combine(overridedPath, value);
                    baseProp.SetValue(this, getValue);
                }
                else
                {
                    // Each nested class has a public parameterless constructor, which
                    // CreateInstance needs. The new instance replaces any earlier one, so values
                    // from a previous Load are not merged.
                    var BaseClassInstance = Activator.CreateInstance(baseProp.PropertyType);
                    baseProp.SetValue(this, BaseClassInstance);

                    var BaseClassTypeProps = BaseClassInstance.GetType().GetProperties();

                    foreach (var baseClassTypePropsItem in BaseClassTypeProps)
                    {
                        // Only SvnRepo may be absent, and its instance then keeps its initializer
                        // values; for any other section a missing element makes the next line
                        // throw.
                        if (baseProp.Name == "SvnRepo" && xElement.Element(baseProp.Name) == null)
                            continue;

                        // A missing child leaves that property at its instance default: null for
                        // most classes, string.Empty in AppAutoTests and the initializer value in
                        // AppSvnInfoRepository.
                        if (xElement.Element(baseProp.Name).Element(baseClassTypePropsItem.Name) != null)
                        {
                            var value = xElement.Element(baseProp.Name).Element(baseClassTypePropsItem.Name).Value;

                            // Nested values, except those of SvnRepo, are prefixed first with
                            // BaseStructuresFolder and then with overridedPath; an absolute value is
                            // kept as it is.
                            if (!string.IsNullOrEmpty(BaseStructuresFolder) && baseProp.Name != "SvnRepo")
                                value = Path.Combine(BaseStructuresFolder, value);

                            // With overridedPath "C:\App" and BaseStructuresFolder already
                            // "C:\App\Structures", "Fuses\base.xml" becomes
                            // "C:\App\Structures\Fuses\base.xml" on the first combine and is left
                            // unchanged by this one.
                            if (!string.IsNullOrEmpty(overridedPath) && baseProp.Name != "SvnRepo")
                                value = Path.Combine(overridedPath, value);

                            // Every nested property is a string, so the element text can be set
                            // directly without conversion.
                            baseClassTypePropsItem.SetValue(BaseClassInstance, value);
                        }
                    }
                }
            }
        }

        #region Backing classes
        /// <summary>
        /// Filled from the BaseStructures element; each value ends up prefixed as described in
        /// Load.
        /// </summary>
        public class DataBaseAppParameters
        {
            public string XMLDataBaseParametersFilePath { get; set; }

            public string XMLProfileParametersFilePath { get; set; }

            public string XMLDataBaseParentsFilePath { get; set; }

            public string XMLDataBaseDataTypeFilePath { get; set; }

            public string XMLDataBaseBaseFilePath { get; set; }

            public string XMLDataBaseRegionsFilePath { get; set; }

            public string XMLWizardReportObjectEnhancedDataTypesFilePath { get; set; }

            public string XMLParameterRawDataTypesFilePath { get; set; }

            public string XMLWizardParametersFilePath { get; set; }
        }

        public class FunctionAppParameters
        {
            public string XMLFunctionsParametersFilePath { get; set; }

            public string XMLFunctionsResultsFilePath { get; set; }

            public string XMLBaseFunctionFilePath { get; set; }

            public string XMLBaseFunctionLimitsFilePath { get; set; }

            public string XMLBaseFunctionGraphsFilePath { get; set; }

            public string XMLBaseFunctionGraphStreamsFilePath { get; set; }

            public string XMLExtendedParametersFilePath { get; set; }

            public string XMLConfiguratorsFilePath { get; set; }
        }

        public class AppCertificates
        {
            public string XMLCertificatesFolderPath { get; set; }

            public string XMLBaseCertificatesFilePath { get; set; }
        }

        public class AppAutoTests
        {
            public string XMLAllAutotestFolderPath { get; set; }
            public string XMLFlowCommandsFilePath { get; set; }
            public string XMLStepFilePath { get; set; }

            /// <summary>
            /// Empty defaults mean that a child missing from the AutoTests section leaves an empty
            /// string rather than null.
            /// </summary>
            public AppAutoTests()
            {
                this.XMLAllAutotestFolderPath = string.Empty;
                this.XMLFlowCommandsFilePath = string.Empty;
                this.XMLStepFilePath = string.Empty;
            }
        }

        public class ApplicationUsersRules
        {
            public string XMLAppRulesPath { get; set; }
        }

        public class AppFuses
        {
            public string XMLFusesFolderPath { get; set; }

            public string XMLBaseFusesFilePath { get; set; }
        }

        public class AppFormulas
        {
            public string XMLFormulasFolderPath { get; set; }
            public string XMLFormulasFile { get; set; }
        }

        public class AppInstruments
        {
            public string XMLInstrumentsFolderPath { get; set; }

            public string XMLBaseInstrumentsFilePath { get; set; }

            public string XmlInstrumentVariantsFilePath { get; set; }

            public string XMLInstrumentVariantsFolderPath { get; set; }
        }

        /// <summary>
        /// Also used by DataBaseAppConfig, which fills only this folder when running in database
        /// mode.
        /// </summary>
        public class AppIcons
        {
            public string XmlBaseIconsFolder { get; set; }
        }

        public class AppLanguageSupport
        {
            public string XMLLanguageSupportFile { get; set; }
            public string XMLLanguageSupportFilesFolder { get; set; }
            public string XMLLanguageReservedWordsListFile { get; set; }
        }

        public class AppGeneralSupport
        {
            public string XMLReservedAttributesFile { get; set; }
        }

        public class AppSupportStructures
        {
            public string XMLAreaGroupsFilePath { get; set; }
        }

        public class AppInspectionTests
        {
            public string XMLInspectionTestsBaseFilePath { get; set; }
            public string XMLInspectionsFilePath { get; set; }
        }

        public class AppParameterMappings
        {
            public string XMLParameterMappingFilePath { get; set; }
        }

        /// <summary>
        /// Load neither prefixes these values nor requires the section, so the initializers are the
        /// values seen when the SvnRepo element is absent.
        /// </summary>
        public class AppSvnInfoRepository
        {
            public string XmlUriPathToXmlFile { get; set; } = "";

            public string XmlSvnUserName { get; set; } = "svn-user";

            public string XmlSvnPassword { get; set; } = "<svn-password>";
        }

        public class AppDataExport
        {
            public string XMLOemProfileExportPath { get; set; }
        }
        #endregion
    }
}
