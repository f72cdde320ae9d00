/*
 * Finds the startup XML settings file, reads which storage backend it selects and loads the
 * matching settings object. The constructor records the data folder, the config folder and an
 * optional file name. Load resolves the file path and defaults the data folder to the executing
 * assembly's folder. It then builds XmlAppConfig for the XmlFiles target, or DataBaseAppConfig for
 * any other target, from the file, using the data folder as its path prefix. The settings property
 * that is not chosen stays unset.
 */
using ExceptionHandler;
using SmartHelpers;
using System;
using System.IO;
using System.Xml.Linq;

namespace InterLayer.AppConfiguration
{
    public class GeneralApplicationConfig
    {
        string _pathToFiles;
        string _pathToConfig;
        public DataContainerInfo DataContainerInfo { get; private set; }
        public DataBaseAppConfig DataBaseAppConfig { get; private set; }
        public XmlAppConfig XmlAppConfig { get; private set; }

        readonly string _overridenFileName = "InterLayerConfig.xml";

        public GeneralApplicationConfig(string pathToFiles, string pathToConfig, string fileName = null)
        {
            _pathToFiles = pathToFiles;
            _pathToConfig = pathToConfig;

            // Only names ending in ".xml" (case-sensitive) replace the default; anything else,
            // such as "Config.XML", is ignored silently.
            if (!string.IsNullOrEmpty(fileName) && fileName.EndsWith(".xml"))
            {
                _overridenFileName = fileName;
            }
        }

        public GeneralApplicationConfig()
        { }

        public void Load()
        {
            LoadInitSettings();
        }

        private void LoadInitSettings()
        {
            var fil = _overridenFileName;

            if (!string.IsNullOrEmpty(_pathToConfig))
            {
                // The separator is appended to the field itself, so a second Load does not add
                // another; "C:\Cfg" leads to "C:\Cfg\InterLayerConfig.xml".
                if (!_pathToConfig.EndsWith("\\"))
                {
                    _pathToConfig += "\\";
                }
                fil = _pathToConfig + fil;
            }
            else
            {
                fil = System.IO.Path.Combine(SmartHelpers.ExecAssembllyPaths.AssembllyExecPath, fil);
            }

            // Only null is replaced; an empty string is passed on as it is and then adds no prefix
            // in either settings loader.
            if (_pathToFiles == null)
            {
                _pathToFiles = SmartHelpers.ExecAssembllyPaths.AssembllyExecPath;
            }

            var setInfo = new FileInfo(fil);
            if (setInfo.Exists)
            {
                // FileShare.ReadWrite allows opening the file while other handles hold it open for
                // reading or writing.
                var fileStream = new FileStream(setInfo.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

                XElement root = XElement.Load(fileStream);

                DataContainerInfo = new DataContainerInfo(root.Element("ContainerInfo"), setInfo.Name);

                Logger.IonLogger.Information($"Loading from: {DataContainerInfo.LoadingTarget}");

                // DataBase and MainSqLiteDb both take the else branch and read the
                // DataBaseSettings element.
                if (DataContainerInfo.LoadingTarget == DataContainerInfo.DataBaseSchemaLoadingFile.XmlFiles)
                {
                    XmlAppConfig = new XmlAppConfig();
                    XmlAppConfig.Load(root.Element("XmlSettings"), _pathToFiles);
                }
                else
                {
                    DataBaseAppConfig = new DataBaseAppConfig();
                    DataBaseAppConfig.Load(root.Element("DataBaseSettings"), _pathToFiles);
                }

                fileStream.Close();

                Logger.IonLogger.Information("Initial Setting file loaded, using: {0}!", setInfo.FullName);

                return;
            }
            // A missing file is only logged; DataContainerInfo and both settings objects keep
            // their earlier values, which are null on a fresh instance.
            Logger.IonLogger.Information("Initial Setting file not found! Looking for: {0}", setInfo.FullName);
        }
    }
}
