/*
 * Serves as the program-wide access point for the data sets the rest of the code reads, including
 * structures, measurements, units, certificates, fuses, formulas, instruments, inspections and
 * languages. Each collection sits behind a Lazy. On first access it checks AppConfigInstance's
 * loading target: in XML mode it takes a file path from the config, and in SQLite mode it leaves
 * the path empty so LoadListNew reads the main database, timing the load and announcing it on the
 * message bus. Wizard parameters and fuses are cached per id in concurrent dictionaries.
 * LoadLanguage then layers translations onto the collections that are already loaded. Many loaders
 * call back into the shared IntLayer instance, and revision data comes from the database, a
 * version file beside the executable, or Subversion.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using ExceptionHandler;
using InterLayer.AppConfiguration;
using InterLayer.AreaGroups;
using InterLayer.BaseClasses.Formulas;
using InterLayer.BaseClasses.Regions;
using InterLayer.Certificates;
using InterLayer.Common;
using InterLayer.Common.UnitsAndPrefixes;
using InterLayer.Core;
using InterLayer.DataSets.Result;
using InterLayer.DBParameters.DataSets.ProfileParameters;
using InterLayer.DBParameters.DataSets.StructureObjects;
using InterLayer.DBParameters.DataSets.StructureParameters;
using InterLayer.ExternalOem;
using InterLayer.Fuses;
using InterLayer.Instruments;
using InterLayer.LanguageSupport;
using InterLayer.Measurements.DataSets.Configurator;
using InterLayer.Measurements.DataSets.Graphs;
using InterLayer.Measurements.DataSets.Inspections;
using InterLayer.Measurements.DataSets.Limits;
using InterLayer.Measurements.DataSets.Measurement;
using InterLayer.Measurements.DataSets.Parameter;
using InterLayer.OptionalItems.Parameters;
using InterLayer.ParameterMappings;
using InterLayer.Support.ReservedAttributes;
using InterLayer.Wizard;
using SharpSvn;
using SharpSvn.Security;
using SmartHelpers;
using SmartHelpers.MessageBus;
using SqlLiteIxvoTro;

namespace InterLayer
{
    /// <summary>
    /// The public constructor means other instances can exist besides the shared IntLayer one. Each
    /// instance keeps its own lazies, caches and loaded-language set. All instances share the
    /// static configuration, the load-time total and the override paths.
    /// </summary>
    public class InterLayer
    {
        #region fields & Constants

        internal const string SqLitePassword = "<SQLITE_PASSWORD>";
        internal const string SqlLiteLanguagePassword = "<SQLITE_LANGUAGE_PASSWORD>";
        /// <summary>
        /// GetSvnLocalHackPath looks for this file name in the executable's folder. When the file
        /// exists and the mode is not SQLite, revisions are read from its ddVer: line instead of
        /// from Subversion.
        /// </summary>
        private const string TeamCitySvnVersionFile = "86278555-4d6e-4fe5-a105-20d3b8f7faf7.vrs";

        /// <summary>
        /// This is a process-wide total of every LoadListNew duration. Each first-loaded collection
        /// adds to it, and nothing here resets it.
        /// </summary>
        public static TimeSpan StructuresLoadTime { get; private set; }

        #endregion

        #region Ctror

        /// <summary>
        /// The resolver is hooked before anything else, so a later first use of SharpSvn can find
        /// its DLL in the executable folder. Every new instance adds one more handler to the
        /// current domain.
        /// </summary>
        public InterLayer()
        {
            AppDomain.CurrentDomain.AssemblyResolve += currentDomain_AssemblyResolve;
            Logger.IonLogger.Information(string.Format("Starting Inter-Layer at: {0:s}", DateTime.Now));
        }

        /// <summary>
        /// Each resolve call passes this value on as the version argument. SetSvnVersion can
        /// replace it from inside the assembly.
        /// </summary>
        private static int _svnVersion = 18;

        internal static void SetSvnVersion(int verIn)
        {
            _svnVersion = verIn;
        }

        /// <summary>
        /// Reflection reads the four-part version of the assembly running this code on every
        /// access, with no caching.
        /// </summary>
        public string AssemblyVersionString { get { return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(); } }
        /// <summary>
        /// Calls GetSvnCommitVersion with onlyLocal true, so only the local revision is queried.
        /// </summary>
        public string LocalSvnRevision { get { return GetSvnCommitVersion(true).LocalRepositoryRevision.ToString(); } }
        /// <summary>
        /// Joins the local and online revisions with a hyphen, so 120 and 125 give "120-125". It
        /// always asks for both, so outside SQLite and version-file mode it contacts the repository
        /// server. Any failure is logged by GetSvnCommitVersion and then propagates here.
        /// </summary>
        public string DatabaseVersion
        {
            get
            {
                var x = GetSvnCommitVersion();
                return x.LocalRepositoryRevision + "-" + x.OnLineRepositoryRevision;
            }
        }

        #endregion

        #region Structures

        /// <summary>
        /// Every path-based Lazy here follows this pattern: the path is only filled in XML mode,
        /// and otherwise the empty string is ignored because LoadListNew reads SQLite. With Lazy's
        /// default thread-safe mode the factory runs once even with concurrent first readers. An
        /// exception it throws is cached and rethrown on every later access.
        /// </summary>
        private readonly Lazy<StructureParameters> _lazyStructureParameters = new Lazy<StructureParameters>(() =>
        {
            var filePath = "";
            if (AppConfigInstance.DataContainerInfo.LoadingTarget == DataContainerInfo.DataBaseSchemaLoadingFile.XmlFiles)
            {
                filePath = AppConfigInstance.XmlAppConfig.BaseStructures.XMLDataBaseParametersFilePath;
            }

            return LoadListNew<StructureParameters>(filePath);
        });
        private readonly Lazy<ProfileParameters> _lazyProfileParameters = new Lazy<ProfileParameters>(() =>
        {
            var filePath = "";
            if (AppConfigInstance.DataContainerInfo.LoadingTarget == DataContainerInfo.DataBaseSchemaLoadingFile.XmlFiles)
            {
                filePath = AppConfigInstance.XmlAppConfig.BaseStructures.XMLProfileParametersFilePath;
            }

            return LoadListNew<ProfileParameters>(filePath);
        });
        private readonly Lazy<DataRegions> _lazyDataRegions = new Lazy<DataRegions>(() =>
        {
            var filePath = "";
            if (AppConfigInstance.DataContainerInfo.LoadingTarget == DataContainerInfo.DataBaseSchemaLoadingFile.XmlFiles)
            {
                filePath = AppConfigInstance.XmlAppConfig.BaseStructures.XMLDataBaseRegionsFilePath;
            }

            return LoadListNew<DataRegions>(filePath);
        });
        private readonly Lazy<StructureObjects> _lazyStructureObjects = new Lazy<StructureObjects>(() =>
        {
            var filePath = "";
            if (AppConfigInstance.DataContainerInfo.LoadingTarget == DataContainerInfo.DataBaseSchemaLoadingFile.XmlFiles)
            {
                filePath = AppConfigInstance.XmlAppConfig.BaseStructures.XMLDataBaseBaseFilePath;
            }

            return LoadListNew<StructureObjects>(filePath);
        });

        /// <summary>
        /// Reading any of these properties triggers the load on first use, so the first reader pays
        /// the load time and causes the message-bus notices.
        /// </summary>
        public StructureParameters StructureParameters { get { return _lazyStructureParameters.Value; } }
        
        public ProfileParameters ProfileParameters { get { return _lazyProfileParameters.Value; } }
        
        public DataRegions DbRegions { get { return _lazyDataRegions.Value; } }
        
        public StructureObjects StructureObjects { get { return _lazyStructureObjects.Value; } }

        #endregion

        #region Measureents

        /// <summary>
        /// The measurement collections use the same XML-or-SQLite choice. Their file paths come
        /// from the Measurements section of the XML config.
        /// </summary>
        private readonly Lazy<MeasurementParameters> _lazyMeasurementParameters = new Lazy<MeasurementParameters>(() =>
        {
            var filePath = "";
            if (AppConfigInstance.DataContainerInfo.LoadingTarget == DataContainerInfo.DataBaseSchemaLoadingFile.XmlFiles)
            {
                filePath = AppConfigInstance.XmlAppConfig.Measurements.XMLFunctionsParametersFilePath;
            }

            return LoadListNew<MeasurementParameters>(filePath);
        });
        private readonly Lazy<MeasurementResults> _lazyMeasurementResults = new Lazy<MeasurementResults>(() =>
        {
            var filePath = "";
            if (AppConfigInstance.DataContainerInfo.LoadingTarget == DataContainerInfo.DataBaseSchemaLoadingFile.XmlFiles)
            {
                filePath = AppConfigInstance.XmlAppConfig.Measurements.XMLFunctionsResultsFilePath;
            }

            return LoadListNew<MeasurementResults>(filePath);
        });
        private readonly Lazy<MeasurementResultLimits> _lazyMeasurementResultLimits = new Lazy<MeasurementResultLimits>(() =>
        {
            var filePath = "";
            if (AppConfigInstance.DataContainerInfo.LoadingTarget == DataContainerInfo.DataBaseSchemaLoadingFile.XmlFiles)
            {
                filePath = AppConfigInstance.XmlAppConfig.Measurements.XMLBaseFunctionLimitsFilePath;
            }

            return LoadListNew<MeasurementResultLimits>(filePath);
        });
        private readonly Lazy<MeasurementGraphs> _lazyMeasurementGraphs = new Lazy<MeasurementGraphs>(() =>
        {
            var filePath = "";
            if (AppConfigInstance.DataContainerInfo.LoadingTarget == DataContainerInfo.DataBaseSchemaLoadingFile.XmlFiles)
            {
                filePath = AppConfigInstance.XmlAppConfig.Measurements.XMLBaseFunctionGraphsFilePath;
            }

            return LoadListNew<MeasurementGraphs>(filePath);
        });
        private readonly Lazy<MeasurementGraphStreams> _lazyMeasurementGraphStreams = new Lazy<MeasurementGraphStreams>(() =>
        {
            var filePath = "";
            if (AppConfigInstance.DataContainerInfo.LoadingTarget == DataContainerInfo.DataBaseSchemaLoadingFile.XmlFiles)
            {
                filePath = AppConfigInstance.XmlAppConfig.Measurements.XMLBaseFunctionGraphStreamsFilePath;
            }

            return LoadListNew<MeasurementGraphStreams>(filePath);
        });
        private readonly Lazy<Measurements.DataSets.Measurement.Measurements> _lazyMeasurements = new Lazy<Measurements.DataSets.Measurement.Measurements>(() =>
        {
            var filePath = "";
            if (AppConfigInstance.DataContainerInfo.LoadingTarget == DataContainerInfo.DataBaseSchemaLoadingFile.XmlFiles)
            {
                filePath = AppConfigInstance.XmlAppConfig.Measurements.XMLBaseFunctionFilePath;
            }

            return LoadListNew<Measurements.DataSets.Measurement.Measurements>(filePath);
        });

        public MeasurementParameters MeasurementParameters { get { return _lazyMeasurementParameters.Value; } }
       
        public MeasurementResults MeasurementResults { get { return _lazyMeasurementResults.Value; } }
        
        public MeasurementResultLimits MeasurementResultLimits { get { return _lazyMeasurementResultLimits.Value; } }
        
        public MeasurementGraphs MeasurementGraphs { get { return _lazyMeasurementGraphs.Value; } }
        
        public MeasurementGraphStreams MeasurementGraphStreams { get { return _lazyMeasurementGraphStreams.Value; } }
        
        public Measurements.DataSets.Measurement.Measurements Measurements { get { return _lazyMeasurements.Value; } }

        #endregion

        #region Fuses Certificates

        private readonly Lazy<Units> _lazyUnits = new Lazy<Units>(() =>
        {
            var filePath = "";
            if (AppConfigInstance.DataContainerInfo.LoadingTarget == DataContainerInfo.DataBaseSchemaLoadingFile.XmlFiles)
            {
                filePath = AppConfigInstance.XmlAppConfig.AppRules.XMLAppRulesPath;
            }

            return LoadListNew<Units>(filePath);
        });
        private readonly Lazy<UnitPrefixes> _lazyUnitPrefixes = new Lazy<UnitPrefixes>(() =>
        {
            var filePath = "";
            if (AppConfigInstance.DataContainerInfo.LoadingTarget == DataContainerInfo.DataBaseSchemaLoadingFile.XmlFiles)
            {
                filePath = AppConfigInstance.XmlAppConfig.BaseStructures.XMLDataBaseBaseFilePath;
            }

            return LoadListNew<UnitPrefixes>(filePath);
        });
        private readonly Lazy<Certificates.Certificates> _lazyCertificates = new Lazy<Certificates.Certificates>(() =>
        {
            var filePath = "";
            if (AppConfigInstance.DataContainerInfo.LoadingTarget == DataContainerInfo.DataBaseSchemaLoadingFile.XmlFiles)
            {
                filePath = AppConfigInstance.XmlAppConfig.Certificates.XMLBaseCertificatesFilePath;
            }

            return LoadListNew<Certificates.Certificates>(filePath);
        });
        /// <summary>
        /// Caches wizard parameters by certificate Id. WizardParameters(Certificate) fills it, and
        /// no code here removes entries.
        /// </summary>
        private readonly ConcurrentDictionary<int, Wizard.WizardParameters.WizardParameters> _wizardParameters = new ConcurrentDictionary<int, Wizard.WizardParameters.WizardParameters>();
        /// <summary>
        /// This lock is public so outside code can serialize with the loader. WizardParameters
        /// takes it only on a cache miss, never on the cached path.
        /// </summary>
        public object WizardParametersLock = new object();

        private readonly Lazy<FuseTypes> _lazyFuseTypes = new Lazy<FuseTypes>(() =>
        {
            var filePath = "";
            if (AppConfigInstance.DataContainerInfo.LoadingTarget == DataContainerInfo.DataBaseSchemaLoadingFile.XmlFiles)
            {
                filePath = AppConfigInstance.XmlAppConfig.Fuses.XMLBaseFusesFilePath;
            }

            return LoadListNew<FuseTypes>(filePath);
        });
        /// <summary>
        /// Caches fuses by fuse type Id. Fuses(FuseType) fills it the same way the wizard cache is
        /// filled.
        /// </summary>
        private readonly ConcurrentDictionary<int, Fuses.Fuses> _fusesDic = new ConcurrentDictionary<int, Fuses.Fuses>();
        public object FusesLock = new object();

        public Units Units { get { return _lazyUnits.Value; } }
        
        public UnitPrefixes UnitPrefixes { get { return _lazyUnitPrefixes.Value; } }
        
        public Certificates.Certificates Certificates { get { return _lazyCertificates.Value; } }

        /// <summary>
        /// Gets the program parameters.
        /// </summary>
        /// <param name="certificate">The certificate.</param>
        /// <value>
        /// The program parameters.
        /// </value>
        public Wizard.WizardParameters.WizardParameters WizardParameters(Certificate certificate)
        {
            //if program parameters are cashed return it
            if (_wizardParameters.ContainsKey(certificate.Id))
            {
                // The cache is read without the lock, so a hit returns straight away.
                return _wizardParameters[certificate.Id];
            }
            // The lock serializes loads, but the cache is not checked again inside it. Two threads
            // that miss together both load, TryAdd keeps whichever entry arrives first, and the
            // final lookup returns that stored entry.
            lock (WizardParametersLock)
            {
                if (AppConfigInstance.DataContainerInfo.LoadingTarget == DataContainerInfo.DataBaseSchemaLoadingFile.XmlFiles)
                {
                    // The file name is the certificate's FileName plus ".xml" inside the
                    // certificates folder, so FileName "C1" gives "<folder>\C1.xml". A missing
                    // file returns null without caching, so every later call checks the disk
                    // again.
                    var tFile = new FileInfo(AppConfigInstance.XmlAppConfig.Certificates.XMLCertificatesFolderPath + "\\" + certificate.FileName + ".xml");

                    if (!tFile.Exists)
                        return null;

                    //if not jet load from the xml
                    var tProgramParameter = new Wizard.WizardParameters.WizardParameters(certificate);
                    tProgramParameter.LoadList(tFile.FullName);
                    _wizardParameters.TryAdd(certificate.Id, tProgramParameter);
                }
                else if (AppConfigInstance.DataContainerInfo.LoadingTarget == DataContainerInfo.DataBaseSchemaLoadingFile.MainSqLiteDb)
                {
                    var tProgramParameter = new Wizard.WizardParameters.WizardParameters(certificate);
                    // In SQLite mode the parameters are loaded from the main database and cached
                    // whatever the load found.
                    tProgramParameter.LoadFromSqLite(AppConfigInstance.DataBaseAppConfig.PathToTheDataBase);
                    _wizardParameters.TryAdd(certificate.Id, tProgramParameter);
                }

                // This reads back from the dictionary rather than the local variable, so an entry
                // added earlier by another thread is what the caller gets.
                return _wizardParameters[certificate.Id];
            }
        }

        public FuseTypes FuseTypes { get { return _lazyFuseTypes.Value; } }

        public Fuses.Fuses Fuses(FuseType fuseType)
        {
            //if fuses are cashed return them
            if (_fusesDic.ContainsKey(fuseType.Id))
            {
                // Cache hit without taking FusesLock.
                return _fusesDic[fuseType.Id];
            }
            //if not jet load from the xml
            lock (FusesLock)
            {
                // As with wizard parameters, there is no second cache check under the lock, and
                // TryAdd keeps the first entry stored for an id.
                if (AppConfigInstance.DataContainerInfo.LoadingTarget == DataContainerInfo.DataBaseSchemaLoadingFile.XmlFiles)
                {
                    // The file is the fuse type's FileName plus ".xml" in the fuses folder. If the
                    // file is absent, null is returned and nothing is cached, so the next call
                    // tries again.
                    var fFile = new FileInfo(AppConfigInstance.XmlAppConfig.Fuses.XMLFusesFolderPath + "\\" + fuseType.FileName + ".xml");

                    if (!fFile.Exists)
                        return null;

                    var fuses = new Fuses.Fuses(fuseType);
                    fuses.LoadList(fFile.FullName);
                    _fusesDic.TryAdd(fuseType.Id, fuses);
                }
                else if (AppConfigInstance.DataContainerInfo.LoadingTarget == DataContainerInfo.DataBaseSchemaLoadingFile.MainSqLiteDb)
                {
                    var fuses = new Fuses.Fuses(fuseType);
                    fuses.LoadFromSqLite(AppConfigInstance.DataBaseAppConfig.PathToTheDataBase);
                    _fusesDic.TryAdd(fuseType.Id, fuses);
                }

                // Returns the stored entry, which may come from another thread that added first.
                return _fusesDic[fuseType.Id];
            }
        }

        #endregion

        #region Types
        /// <summary>
        /// This loader skips LoadListNew. It loads its list only in XML mode and otherwise returns
        /// an empty instance, so it is not timed, not announced and not added to
        /// StructuresLoadTime.
        /// </summary>
        private readonly Lazy<WizardReportObjectEnhancedDataType> _lazyWizardReportObjectEnhancedDataType = new Lazy<WizardReportObjectEnhancedDataType>(() =>
        {
            var wReportObjDataType = new WizardReportObjectEnhancedDataType();
            if (AppConfigInstance.DataContainerInfo.LoadingTarget == DataContainerInfo.DataBaseSchemaLoadingFile.XmlFiles)
            {
                wReportObjDataType.LoadList();
            }

            return wReportObjDataType;
        });
        private readonly Lazy<GlobalParameterDataTypes> _lazyParameterDataTypes = new Lazy<GlobalParameterDataTypes>(() =>
        {
            var filePath = "";
            if (AppConfigInstance.DataContainerInfo.LoadingTarget == DataContainerInfo.DataBaseSchemaLoadingFile.XmlFiles)
            { filePath = AppConfigInstance.XmlAppConfig.BaseStructures.XMLParameterRawDataTypesFilePath; }

            return LoadListNew<GlobalParameterDataTypes>(filePath);
        });

        public WizardReportObjectEnhancedDataType WizardReportObjectEnhancedDataType { get { return _lazyWizardReportObjectEnhancedDataType.Value; } }

        public GlobalParameterDataTypes ParameterDataTypes { get { return _lazyParameterDataTypes.Value; } }

        #endregion

        #region Languages
        /// <summary>
        /// The language list itself loads through the normal pattern. Translations for it are
        /// applied later by LoadLanguage.
        /// </summary>
        private readonly Lazy<Languages> _lazyLanguages = new Lazy<Languages>(() =>
        {
            var filePath = "";
            if (AppConfigInstance.DataContainerInfo.LoadingTarget == DataContainerInfo.DataBaseSchemaLoadingFile.XmlFiles)
            {
                filePath = AppConfigInstance.XmlAppConfig.LanguageSupport.XMLLanguageSupportFile;
            }

            return LoadListNew<Languages>(filePath);
        });

        public Languages Languages { get { return _lazyLanguages.Value; } }

        private Language _lockedLanguage { get; set; }
        public Language LockedLanguage { get { return _lockedLanguage; } }

        /// <summary>
        /// The id is looked up in the shared instance's Languages, not this instance's, and then
        /// passed to the Language overload.
        /// </summary>
        public void LoadAndLockLanguage(int langId)
        {
            var language = IntLayer.Languages.GetById(langId);
            LoadAndLockLanguage(language);
        }

        public void LoadAndLockLanguage(Language language)
        {
            // The locked language is set before the id check. A negative Id is therefore still
            // reported by LockedLanguage even though nothing is loaded for it.
            _lockedLanguage = language;
            if (_lockedLanguage.Id < 0) return;
            LoadLanguage(language);
        }

        public void LoadLanguage(int langId)
        {
            var language = IntLayer.Languages.GetById(langId);
            LoadLanguage(language);
        }

        /// <summary>
        /// Holds the Language Ids whose translations were applied. Only LoadLanguage adds to it and
        /// only ReLoadLanguage removes from it.
        /// </summary>
        private HashSet<int> _loadedLanguages = new HashSet<int>();

        public void LoadLanguage(Language language)
        {
            // Negative ids return at once without logging and are never recorded.
            if (language.Id < 0) return;
            try
            {
                // A repeat call for an id already applied logs and returns, so the same
                // translation is not applied twice.
                if (_loadedLanguages.Contains(language.Id))
                {
                    Logger.IonLogger.Information("Language already loaded:: {0}", language.Name);
                    return;
                }

                Logger.IonLogger.Information("Loading language:: {0}", language.Name);
                // Base languages and non-translatable languages fall through without any load and
                // are not recorded. IsLanguageLoaded therefore stays false for them.
                if (language.IsTranslatable && !language.IsBaseLanguage)
                {
                    // Each collection reads its own translation from XML. The calls go to the
                    // shared IntLayer instance, and touching each property first forces that
                    // collection's base load.
                    if (AppConfigInstance.DataContainerInfo.LoadingTarget == DataContainerInfo.DataBaseSchemaLoadingFile.XmlFiles)
                    {
                        IntLayer.StructureObjects.LoadTranslatedLanguage(language);
                        IntLayer.StructureParameters.LoadTranslatedLanguage(language);
                        IntLayer.ProfileParameters.LoadTranslatedLanguage(language);
                        IntLayer.Measurements.LoadTranslatedLanguage(language);
                        IntLayer.MeasurementResults.LoadTranslatedLanguage(language);
                        IntLayer.MeasurementParameters.LoadTranslatedLanguage(language);
                        IntLayer.MeasurementResultLimits.LoadTranslatedLanguage(language);
                        IntLayer.ReservedWordsInTranslation.LoadTranslatedLanguage(language);
                        IntLayer.ReservedParameterDataTypes.LoadTranslatedLanguage(language);
                        IntLayer.DbRegions.LoadTranslatedLanguage(language);
                        IntLayer.AreaGroups.LoadTranslatedLanguage(language);
                        IntLayer.Inspections.LoadTranslatedLanguage(language);
                        // The id is recorded only after all twelve collections succeed. If one
                        // throws, the earlier ones keep their translation and the id stays
                        // unrecorded, so a later call runs all twelve again.
                        _loadedLanguages.Add(language.Id);
                    }
                    else if (AppConfigInstance.DataContainerInfo.LoadingTarget == DataContainerInfo.DataBaseSchemaLoadingFile.MainSqLiteDb)
                    {
                        // Same collections in the same order, but the translations come from the
                        // translator database path rather than the main database.
                        IntLayer.StructureObjects.LoadTranslatedLanguageFromDataBase(language, AppConfigInstance.DataBaseAppConfig.PathToTheTranslatorDataBase);
                        IntLayer.StructureParameters.LoadTranslatedLanguageFromDataBase(language, AppConfigInstance.DataBaseAppConfig.PathToTheTranslatorDataBase);
                        IntLayer.ProfileParameters.LoadTranslatedLanguageFromDataBase(language, AppConfigInstance.DataBaseAppConfig.PathToTheTranslatorDataBase);

                        IntLayer.Measurements.LoadTranslatedLanguageFromDataBase(language, AppConfigInstance.DataBaseAppConfig.PathToTheTranslatorDataBase);
                        IntLayer.MeasurementResults.LoadTranslatedLanguageFromDataBase(language, AppConfigInstance.DataBaseAppConfig.PathToTheTranslatorDataBase);
                        IntLayer.MeasurementParameters.LoadTranslatedLanguageFromDataBase(language, AppConfigInstance.DataBaseAppConfig.PathToTheTranslatorDataBase);
                        IntLayer.MeasurementResultLimits.LoadTranslatedLanguageFromDataBase(language, AppConfigInstance.DataBaseAppConfig.PathToTheTranslatorDataBase);

                        IntLayer.ReservedWordsInTranslation.LoadTranslatedLanguageFromDataBase(language, AppConfigInstance.DataBaseAppConfig.PathToTheTranslatorDataBase);
                        IntLayer.ReservedParameterDataTypes.LoadTranslatedLanguageFromDataBase(language, AppConfigInstance.DataBaseAppConfig.PathToTheTranslatorDataBase);
                        IntLayer.DbRegions.LoadTranslatedLanguageFromDataBase(language, AppConfigInstance.DataBaseAppConfig.PathToTheTranslatorDataBase);
                        IntLayer.AreaGroups.LoadTranslatedLanguageFromDataBase(language, AppConfigInstance.DataBaseAppConfig.PathToTheTranslatorDataBase);
                        IntLayer.Inspections.LoadTranslatedLanguageFromDataBase(language, AppConfigInstance.DataBaseAppConfig.PathToTheTranslatorDataBase);
                        _loadedLanguages.Add(language.Id);
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged with the language name and rethrown, so the caller still
                // sees the failure.
                Logger.IonLogger.Error(ex, "Error Loading language: {0}", language.Name);
                throw ex;
            }
        }

        public void ReLoadLanguage(int langId)
        {
            var language = IntLayer.Languages.GetById(langId);
            ReLoadLanguage(language);
        }

        /// <summary>
        /// Drops the id from the loaded set so that LoadLanguage's already-loaded check passes and
        /// every collection gets the translation again. A negative id is skipped before anything is
        /// removed.
        /// </summary>
        public void ReLoadLanguage(Language language)
        {
            if (language.Id < 0) return;
            Logger.IonLogger.Information("ReLoading language:: {0}", language.Name);
            _loadedLanguages.Remove(language.Id);
            LoadLanguage(language);
        }

        public bool IsLanguageLoaded(int langId)
        {
            var language = IntLayer.Languages.GetById(langId);
            return IsLanguageLoaded(language);
        }

        public bool IsLanguageLoaded(Language language)
        {
            // True only for ids recorded by a complete translation load in either mode.
            return _loadedLanguages.Contains(language.Id);
        }

        #endregion

        #region Formulas

        private readonly Lazy<DataDisplayFormulas> _lazyDataDisplayFormulas = new Lazy<DataDisplayFormulas>(() =>
        {
            var filePath = "";
            if (AppConfigInstance.DataContainerInfo.LoadingTarget == DataContainerInfo.DataBaseSchemaLoadingFile.XmlFiles)
            {
                filePath = AppConfigInstance.XmlAppConfig.Formulas.XMLFormulasFile;
            }

            return LoadListNew<DataDisplayFormulas>(filePath);
        });

        public DataDisplayFormulas Formulas { get { return _lazyDataDisplayFormulas.Value; } }

        #endregion

        #region OemImports

        /// <summary>
        /// Like the report data type loader, this skips LoadListNew. It reads profiles from a
        /// directory only in XML mode and otherwise returns an empty instance.
        /// </summary>
        private readonly Lazy<OemProfiles> _lazyOemProfiles = new Lazy<OemProfiles>(() =>
            {
                var oemProfiles = new OemProfiles();
                if (AppConfigInstance.DataContainerInfo.LoadingTarget == DataContainerInfo.DataBaseSchemaLoadingFile.XmlFiles)
                {
                    oemProfiles.LoadFromDirectory();
                }
                return oemProfiles;
            });

        public OemProfiles OemProfiles { get { return _lazyOemProfiles.Value; } }

        #endregion

        #region OptionalItems

        private readonly Lazy<ExtendedParameters> _lazyExtendedParameters = new Lazy<ExtendedParameters>(() =>
        {
            String filePath = "";
            if (AppConfigInstance.DataContainerInfo.LoadingTarget == DataContainerInfo.DataBaseSchemaLoadingFile.XmlFiles)
            {
                filePath = AppConfigInstance.XmlAppConfig.Measurements.XMLExtendedParametersFilePath;
            }

            return LoadListNew<ExtendedParameters>(filePath);
        });

        public ExtendedParameters ExtendedParameters
        {
            get { return _lazyExtendedParameters.Value; }
        }

        #endregion

        #region ParameterMappings

        private readonly Lazy<ParameterMappings.ParameterMappings> _lazyParameterMappings = new Lazy<ParameterMappings.ParameterMappings>(() =>
        {
            var filePath = "";
            if (AppConfigInstance.DataContainerInfo.LoadingTarget == DataContainerInfo.DataBaseSchemaLoadingFile.XmlFiles)
            {
                filePath = AppConfigInstance.XmlAppConfig.ParameterMappings.XMLParameterMappingFilePath;
            }

            return LoadListNew<ParameterMappings.ParameterMappings>(filePath);
        });

        public ParameterMappings.ParameterMappings ParameterMappings { get { return _lazyParameterMappings.Value; } }

        #endregion

        #region Etc parameters and configurations

        private readonly Lazy<Configurators> _lazyConfigurators = new Lazy<Configurators>(() =>
        {
            var filePath = "";
            if (AppConfigInstance.DataContainerInfo.LoadingTarget == DataContainerInfo.DataBaseSchemaLoadingFile.XmlFiles)
            {
                filePath = AppConfigInstance.XmlAppConfig.Measurements.XMLConfiguratorsFilePath;
            }

            return LoadListNew<Configurators>(filePath);
        });

        /// <summary>
        /// This Lazy is static, so one configuration serves every instance. The three override
        /// fields are read only once, when AppConfigInstance is first touched, including by any
        /// loader's mode check. Overrides set after that have no effect, and a failing Load is
        /// cached and rethrown on each access.
        /// </summary>
        private static readonly Lazy<GeneralApplicationConfig>
            _lazyAppConfig = new Lazy<GeneralApplicationConfig>(() =>
            {
                var tryCfg = new GeneralApplicationConfig(_overridedFilesPath, _overridedSettingFilePath, _overridedConfigFile);
                tryCfg.Load();
                return tryCfg;
            });

        public static GeneralApplicationConfig AppConfigInstance => _lazyAppConfig.Value;

        public Configurators Configurators { get { return _lazyConfigurators.Value; } }

        #endregion

        #region Reserved Parameters

        private readonly Lazy<AreaGroups.AreaGroups> _lazyAreaGroups = new Lazy<AreaGroups.AreaGroups>(() =>
        {
            var filePath = "";
            if (AppConfigInstance.DataContainerInfo.LoadingTarget == DataContainerInfo.DataBaseSchemaLoadingFile.XmlFiles)
            {
                filePath = AppConfigInstance.XmlAppConfig.SupportStructures.XMLAreaGroupsFilePath;
            }

            return LoadListNew<AreaGroups.AreaGroups>(filePath);
        });

        private readonly Lazy<Instruments.Instruments> _lazyInstruments = new Lazy<Instruments.Instruments>(() =>
        {
            var filePath = "";
            if (AppConfigInstance.DataContainerInfo.LoadingTarget == DataContainerInfo.DataBaseSchemaLoadingFile.XmlFiles)
            {
                filePath = AppConfigInstance.XmlAppConfig.Instruments.XMLBaseInstrumentsFilePath;
            }

            return LoadListNew<Instruments.Instruments>(filePath);
        });
        private readonly Lazy<InstrumentProfiles> _lazyInstrumentProfiles = new Lazy<InstrumentProfiles>(() =>
        {
            var filePath = "";
            if (AppConfigInstance.DataContainerInfo.LoadingTarget == DataContainerInfo.DataBaseSchemaLoadingFile.XmlFiles)
            {
                filePath = AppConfigInstance.XmlAppConfig.Instruments.XmlInstrumentVariantsFilePath;
            }

            return LoadListNew<InstrumentProfiles>(filePath);
        });

        public Instruments.Instruments Instruments { get { return _lazyInstruments.Value; } }
        public InstrumentProfiles InstrumentProfiles { get { return _lazyInstrumentProfiles.Value; } }

        public AreaGroups.AreaGroups AreaGroups { get { return _lazyAreaGroups.Value; } }

        #endregion Reserved Parameters

        #region Inspection
        /// <summary>
        /// Base inspections and inspections are loaded as two separate lists, each from its own
        /// configured file in XML mode.
        /// </summary>
        private readonly Lazy<BaseInspections> _lazyBaseInspections = new Lazy<BaseInspections>(() =>
        {
            var filePath = "";
            if (AppConfigInstance.DataContainerInfo.LoadingTarget ==
                DataContainerInfo.DataBaseSchemaLoadingFile.XmlFiles)
            {
                filePath = AppConfigInstance.XmlAppConfig.InspectionTests.XMLInspectionTestsBaseFilePath;
            }

            return LoadListNew<BaseInspections>(filePath);
        });

        private readonly Lazy<Inspections> _lazyInspections = new Lazy<Inspections>(() =>
        {
            var filePath = "";
            if (AppConfigInstance.DataContainerInfo.LoadingTarget ==
                DataContainerInfo.DataBaseSchemaLoadingFile.XmlFiles)
            {
                filePath = AppConfigInstance.XmlAppConfig.InspectionTests.XMLInspectionsFilePath;
            }

            return LoadListNew<Inspections>(filePath);
        });

        public BaseInspections BaseInspections { get { return _lazyBaseInspections.Value; } }

        public Inspections Inspections { get { return _lazyInspections.Value; } }
        #endregion Inspection

        #region Languages Support

        /// <summary>
        /// Skips LoadListNew. The reserved attributes are filled from their XML file only in XML
        /// mode, and in SQLite mode they stay empty.
        /// </summary>
        private readonly Lazy<Support.ReservedAttributes.ReservedAttributes> _lazyReservedAttributes =
            new Lazy<Support.ReservedAttributes.ReservedAttributes>(() =>
            {
                var reservedAttributes = new Support.ReservedAttributes.ReservedAttributes();
                if (AppConfigInstance.DataContainerInfo.LoadingTarget == DataContainerInfo.DataBaseSchemaLoadingFile.XmlFiles)
                {
                    reservedAttributes.LoadList(AppConfigInstance.XmlAppConfig.GeneralSupport.XMLReservedAttributesFile);
                }

                return reservedAttributes;
            });

        private readonly Lazy<LanguageReservedWords> _lazyLanguageReservedWords = new Lazy<LanguageReservedWords>(() =>
        {
            var filePath = "";
            if (AppConfigInstance.DataContainerInfo.LoadingTarget == DataContainerInfo.DataBaseSchemaLoadingFile.XmlFiles)
                filePath = AppConfigInstance.XmlAppConfig.LanguageSupport.XMLLanguageReservedWordsListFile;
            return LoadListNew<LanguageReservedWords>(filePath);
        });

        /// <summary>
        /// This list is built from ParameterDataTypes instead of a file, and it is built the same
        /// way in both modes. Each type with IsSelfLanguageTranslatable set becomes an entry with
        /// the same Id and Name plus its raw caption. Reading it therefore loads the shared
        /// instance's ParameterDataTypes first.
        /// </summary>
        private readonly Lazy<LanguageReservedParameterDataTypes> _lazyLanguageReservedParameterDataTypes =
            new Lazy<LanguageReservedParameterDataTypes>(() =>
            {
                var reservedParameterDataType = new LanguageReservedParameterDataTypes();
                foreach (var item in IntLayer.ParameterDataTypes.Where(x => x.BoolProperties.IsSelfLanguageTranslatable))
                {
                    reservedParameterDataType.Add(new LanguageReservedParameterDataType(item.Id, item.Name) { Caption = item.GetRawCaption() });
                }
                return reservedParameterDataType;
            });

        public Support.ReservedAttributes.ReservedAttributes ResAttributes { get { return _lazyReservedAttributes.Value; } }
        public LanguageReservedWords ReservedWordsInTranslation { get { return _lazyLanguageReservedWords.Value; } }
        public LanguageReservedParameterDataTypes ReservedParameterDataTypes { get { return _lazyLanguageReservedParameterDataTypes.Value; } }
        #endregion



        #region Data Loading and Pathing

        /// <summary>
        /// Stores static overrides for the files folder and the settings file. Every instance
        /// shares them, and they count only if set before AppConfigInstance is first read.
        /// </summary>
        public void SetOverridedPath(string files, string fileConfig)
        {
            _overridedFilesPath = files;
            _overridedSettingFilePath = fileConfig;
        }

        /// <summary>
        /// Static like the path overrides, and read by the configuration Lazy only once.
        /// </summary>
        public void SetOverridedConfigurationFile(string file)
        {
            _overridedConfigFile = file;
        }

        /// <summary>
        /// Reports CoreAssembly's version, not the reflection-based executing-assembly version used
        /// by AssemblyVersionString.
        /// </summary>
        public static string GetInterlayerAssemblyVersion()
        {
            return CoreAssembly.Version.ToString();
        }

        /// <summary>
        /// Chooses one source in a fixed order. SQLite mode reads the revision table, otherwise an
        /// existing version file wins, and only without one is Subversion queried. onlyLocal
        /// matters only on the Subversion path. Errors from any source are logged here and rethrown
        /// with their original stack.
        /// </summary>
        public DataDisplaySvnInfo GetSvnCommitVersion(bool onlyLocal = false)
        {
            try
            {
                if (AppConfigInstance.DataContainerInfo.LoadingTarget == DataContainerInfo.DataBaseSchemaLoadingFile.MainSqLiteDb)
                    return GetSvnCommitVersionFromDataBase();

                if (File.Exists(GetSvnLocalHackPath()))
                    return GetSvnCommitVersionFromFile();

                return GetSvnCommitVersionFromServer(onlyLocal);

            }
            catch (Exception ex)
            {
                Logger.IonLogger.Error(ex, "Error Accessing Svn Data!");
                throw;
            }

        }

        /// <summary>
        /// Combines the executable folder with the fixed version file name. Both
        /// GetSvnCommitVersion and GetSvnCommitVersionFromFile check this path.
        /// </summary>
        public string GetSvnLocalHackPath()
        {
            return Path.Combine(ExecAssembllyPaths.AssembllyExecPath, TeamCitySvnVersionFile);
        }


        /// <summary>
        /// Reads the first row of the revision table in the main database. A missing column leaves
        /// that revision at its default value. A table with no rows makes Rows[0] throw, which the
        /// caller logs and rethrows.
        /// </summary>
        private DataDisplaySvnInfo GetSvnCommitVersionFromDataBase()
        {
            var ddSvnInfo = new DataDisplaySvnInfo();
            var ddPath = AppConfigInstance.DataBaseAppConfig.PathToTheDataBase;

            var tName = "SELECT * FROM DataDisplayBaseVersionRevisionInfo";

            var direct = AppConfigInstance.DataBaseAppConfig.PasswordManaging == DataBaseAppConfig.DataBaseSchemaPasswordManaging.Integrated;

            var ddSqLit = (SqLiteLogic)ToSqlInterface.ConnectToTheDataBase(ddPath, false, direct, SqliteDataBaseType.GeneralDataBase);
            var dataTable = ddSqLit.GetDataTable(tName);
            if (dataTable.Rows[0].Table.Columns.Contains("LocalDbRevision"))
                ddSvnInfo.LocalRepositoryRevision = Convert.ToInt64(dataTable.Rows[0]["LocalDbRevision"]);

            if (dataTable.Rows[0].Table.Columns.Contains("OnLineDbRevision"))
                ddSvnInfo.OnLineRepositoryRevision = Convert.ToInt64(dataTable.Rows[0]["OnLineDbRevision"]);

            return ddSvnInfo;
        }


        private DataDisplaySvnInfo GetSvnCommitVersionFromFile()
        {
            var ddSvnInfo = new DataDisplaySvnInfo();
            var versionFile = GetSvnLocalHackPath();
            if (File.Exists(versionFile))
            {
                // Because of SingleOrDefault, more than one ddVer: line throws, and none at all
                // returns the info with default revisions and no Uri.
                var selected = File.ReadAllLines(versionFile).SingleOrDefault(a => a.StartsWith("ddVer:"));

                if (!string.IsNullOrEmpty(selected))
                {
                    // The text after the prefix must convert to a number, so "ddVer:1234" sets
                    // both revisions to 1234. Non-numeric text throws FormatException.
                    var actVersion = Convert.ToInt64(selected.Replace("ddVer:", string.Empty));
                    ddSvnInfo.LocalRepositoryRevision = actVersion;
                    ddSvnInfo.OnLineRepositoryRevision = actVersion;
                    // This fixed text stands in for a repository URL, so callers reading Uri can
                    // tell the revisions came from the version file.
                    ddSvnInfo.Uri = "From TeamCity Build!";
                    return ddSvnInfo;
                }
            }

            return ddSvnInfo;
        }

        /// <summary>
        /// The SharpSvn client is created in a using block and disposed on every path. A first Info
        /// call on the local base-structures folder gives the last-changed revision and the
        /// repository URL. When onlyLocal is false, a second call asks the repository URL for its
        /// revision. Each step writes its exception to the console and rethrows.
        /// </summary>
        private DataDisplaySvnInfo GetSvnCommitVersionFromServer(bool onlyLocal)
        {
            var ddSvnInfo = new DataDisplaySvnInfo();
            var ddSvnPath = AppConfigInstance.XmlAppConfig.BaseStructuresFolder;

            using (var svnClient = new SvnClient())
            {
                try
                {
                    // Clears any cached authentication and registers both certificate trust
                    // handlers. It then sets the user name and password from the XML config before
                    // contacting the server.
                    svnClient.Authentication.Clear();
                    svnClient.Authentication.SslServerTrustHandlers += SvnAuthentication.SubversionFileSslServerTrustHandler;
                    svnClient.Authentication.SslServerTrustHandlers += SvnAuthentication.SubversionWindowsSslServerTrustHandler;
                    svnClient.Authentication.DefaultCredentials = new NetworkCredential(AppConfigInstance.XmlAppConfig.SvnRepo.XmlSvnUserName, AppConfigInstance.XmlAppConfig.SvnRepo.XmlSvnPassword);
                    svnClient.Info(new SvnPathTarget(ddSvnPath), (sender, args) =>
                    {
                        // LastChangeRevision is the revision in which this folder last changed.
                        // The Uri is kept so the online query can reuse it.
                        ddSvnInfo.LocalRepositoryRevision = args.LastChangeRevision;
                        ddSvnInfo.Uri = args.Uri.ToString();
                    });
                }
                catch (Exception ex)
                {
                    ddSvnInfo.LocalRepositoryRevision = -11;
                    ddSvnInfo.Uri = "Not Svn Folder - Exception!";
                    Console.WriteLine(ex);
                    throw;
                }

                if (!onlyLocal)
                {
                    try
                    {
                        // Starts from the working copy's URL. The configured URI replaces it only
                        // when it is non-empty and begins with "https", and any other configured
                        // value is ignored.
                        var aoXmlRepoString = new Uri(ddSvnInfo.Uri);
                        if (!string.IsNullOrEmpty(AppConfigInstance.XmlAppConfig.SvnRepo.XmlUriPathToXmlFile) &&
                            AppConfigInstance.XmlAppConfig.SvnRepo.XmlUriPathToXmlFile.StartsWith("https"))
                        {
                            aoXmlRepoString = new Uri(AppConfigInstance.XmlAppConfig.SvnRepo.XmlUriPathToXmlFile);
                        }
                        Logger.IonLogger.Information("Using Repo-Uri: " + aoXmlRepoString.AbsoluteUri);

                        svnClient.Info(aoXmlRepoString, (sender, args) =>
                        {
                            // For a URL target, this records the revision the server reports,
                            // which is then compared with the local last-changed revision in
                            // DatabaseVersion.
                            ddSvnInfo.OnLineRepositoryRevision = args.Revision;
                        });
                    }
                    catch (Exception ex)
                    {
                        ddSvnInfo.OnLineRepositoryRevision = -22;
                        Console.WriteLine(ex);
                        throw;
                    }
                }
                return ddSvnInfo;
            }
        }

        #endregion Data Loading and Pathing

        #region Events
        /// <summary>
        /// The constructor registers this handler once per instance. It forwards to the static
        /// resolver with the shared version value.
        /// </summary>
        public Assembly currentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            return SqLitePlatformSpecificResolve(sender, args, _svnVersion);
        }

        /// <summary>
        /// Any requested assembly name containing "SharpSvn" is answered with SharpSvn.dll from the
        /// executable folder. Every other name returns null, leaving resolution to other handlers
        /// or to the runtime's normal failure.
        /// </summary>
        private static Assembly SqLitePlatformSpecificResolve(object sender, ResolveEventArgs args, int version)
        {
            Logger.IonLogger.Information("SqLitePlatformSpecificResolve called!");

            if (args.Name.Contains("SharpSvn"))
            {
                Logger.IonLogger.Information("args.Name == SharpSvn");
                return Assembly.LoadFrom(Path.Combine(ExecAssembllyPaths.AssembllyExecPath, "SharpSvn.dll"));
            }

            return null;
        }

        #endregion Events

        #region Loaders

        /// <summary>
        /// Creates an empty list and loads it from the XML path or the main SQLite database,
        /// depending on the mode. It publishes a start and an end message, logs the duration, and
        /// adds that duration to StructuresLoadTime. Every path-based Lazy in this class funnels
        /// through here.
        /// </summary>
        private static TList LoadListNew<TList>(string loadingPath) where TList : ILoadFromTheList, new()
        {
            var list = new TList();

            // The short name is the last dot-separated part of the full type name, so a full name
            // "X.Y.Units" yields "Units". It is used for logs and bus messages.
            var x = list.GetType().ToString().Split('.');
            var listName = x[x.Length - 1];

            Logger.IonLogger.Information("LoadStarted: {0}", listName);
            var stopWatch = new Stopwatch();
            // The start message carries the action name and entity. The end message, sent after
            // loading, carries the entity and the elapsed time, so listeners can pair the two by
            // entity.
            MessageBus.MsgBus.Publish(new GeneralMsgBusMessage { ActionName = "Loading", ActionEntity = listName });
            stopWatch.Start();
            // If the loading target is neither mode, the list is returned as newly constructed,
            // with nothing loaded, but it is still timed and announced.
            if (AppConfigInstance.DataContainerInfo.LoadingTarget == DataContainerInfo.DataBaseSchemaLoadingFile.XmlFiles)
            {
                list.LoadList(loadingPath);
            }
            else if (AppConfigInstance.DataContainerInfo.LoadingTarget == DataContainerInfo.DataBaseSchemaLoadingFile.MainSqLiteDb)
            {
                list.LoadFromSqLite(AppConfigInstance.DataBaseAppConfig.PathToTheDataBase);
            }
            stopWatch.Stop();
            MessageBus.MsgBus.Publish(new GeneralMsgBusMessage { ActionEntity = listName, TimeNeeded = stopWatch.Elapsed });
            StructuresLoadTime = StructuresLoadTime.Add(stopWatch.Elapsed);
            Logger.IonLogger.Information("Loaded: {0} in Time: {1}", listName, stopWatch.Elapsed.ToString("g"));
            return list;
        }

        #endregion Loaders

        #region StartUp

        /// <summary>
        /// Returns the assigned instance if there is one, otherwise it creates the lazy one on
        /// first read. The internal setter can swap in another instance, after which every IntLayer
        /// call in the loaders and in LoadLanguage uses that one.
        /// </summary>
        public static InterLayer IntLayer { get { return _instance ?? (_instance = LazyInterLayer.Value); } internal set { _instance = value; } }
        /// <summary>
        /// A static holder shared by every instance, with a default instance created at type
        /// initialization and replaceable through the public setter.
        /// </summary>
        public static TranslatorEnumeratorHolder TranslatorEnumerator { get; set; } = new TranslatorEnumeratorHolder();

        /// <summary>
        /// The ConcurrentBag allows adds from several threads, keeps duplicate messages and keeps
        /// no order.
        /// </summary>
        public void AddToStartUpErrorList(string error)
        {
            startUpErrorBag.Add(error);
        }

        /// <summary>
        /// Returns a new list copied from the bag, so the caller can change it freely. Its order is
        /// not guaranteed to match the order in which errors were added.
        /// </summary>
        public List<string> GetStartupErrorList()
        {
            return startUpErrorBag.ToList();
        }

        private ConcurrentBag<string> startUpErrorBag = new ConcurrentBag<string>();

        private static string _overridedFilesPath = null;
        private static string _overridedSettingFilePath = null;
        private static string _overridedConfigFile = null;

        private static InterLayer _instance;
        /// <summary>
        /// Creating through this Lazy runs the constructor once, which hooks the assembly resolver
        /// for the shared instance.
        /// </summary>
        private static readonly Lazy<InterLayer> LazyInterLayer = new Lazy<InterLayer>(() => new InterLayer());
        #endregion StartUp
    }
}
