/*
 * Stores the serial port name, speed, Bluetooth lag and InterLayer configuration path in an XML
 * file, and reloads them whenever a settings object is built. AggregatorSettingsFiles holds
 * process-wide default paths that each constructor copies, so changing them affects only instances
 * created afterwards. Init reads the file through XmlSerializer, whose own construction of an
 * AggregatorSettings would run Init again; the static _isLoaded flag suppresses that nested load.
 * Missing, unreadable or invalid content is replaced by defaults, which are written straight back
 * to the same file.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Xml.Serialization;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.SerialPortData;
using IxvoTro.TraceAndConsoleHelper;

namespace IxvoTro.Aggregator
{
    /// <summary>
    /// Each AggregatorSettings constructor copies these paths, so they must be set before settings
    /// are built.
    /// </summary>
    internal class AggregatorSettingsFiles
    {
        internal static string PathToSerilizatorFile { get; private set; } = @".\AggregatorSettings.xml";
        internal static string PathToInterLayer { get; private set; } = "";
        private static readonly object _locker = new object();
        private static readonly object _lockerIL = new object();

        internal static void SetSerilizationFileName(string xmlFileName)
        {
            lock (_locker)
            {
                PathToSerilizatorFile = xmlFileName;
            }
        }

        internal static void SetPathToInterLayer(string pathToInterLayer)
        {
            lock (_lockerIL)
            {
                PathToInterLayer = pathToInterLayer;
            }
        }
    }

    [Serializable]
    public class AggregatorSettings : IDisposable
    {
        private string _pathToSerilizatorFile;
        private string _pathToInterLayer;

        /// <summary>
        /// Static and set only while the file is read, so the instance the deserializer builds
        /// does not read the file again; every other instance loads it.
        /// </summary>
        [XmlIgnore]
        private static bool _isLoaded;

        /// <summary>
        /// XmlSerializer writes and reads these public get/set properties; the private path fields
        /// are not stored in the file.
        /// </summary>
        public string SavedSerialPortName { get; set; }

        public int SavedSerialPortSpeed { get; set; }

        public int? SavedBlueToothLag { get; set; }

        public string InterLayerConfigurationFilePath { get; set; }

        /// <summary>
        /// Passing null writes current values unchanged; the file goes to the path this instance
        /// was built with, where it is read from.
        /// </summary>
        public void Serialize([SuppressMessage("ReSharper", "ParameterTypeCanBeEnumerable.Global")] SerialPortProperties serialPort)
        {
            if (serialPort != null)
            {
                SavedSerialPortName = serialPort.Name;
                SavedSerialPortSpeed = serialPort.Speed;
                SavedBlueToothLag = serialPort.BlueToothLagIn_ms;
            }

            XmlSerializer ser = new XmlSerializer(typeof(AggregatorSettings));

            // StreamWriter creates or overwrites the file, and a missing directory or denied
            // access throws to the caller.
            using (TextWriter write = new StreamWriter(_pathToSerilizatorFile))
            {
                ser.Serialize(write, this);
            }
        }

        public AggregatorSettings()
        {
            _pathToInterLayer = AggregatorSettingsFiles.PathToInterLayer;
            _pathToSerilizatorFile = AggregatorSettingsFiles.PathToSerilizatorFile;

            Init();
        }

        /// <summary>
        /// Path.Combine prefixes the default file name with pathOverride. An empty override leaves
        /// .\AggregatorSettings.xml as it is, while C:\data gives C:\data\.\AggregatorSettings.xml.
        /// interlayerPath replaces the default InterLayer path outright.
        /// </summary>
        public AggregatorSettings(string pathOverride, string interlayerPath)
        {
            _pathToInterLayer = AggregatorSettingsFiles.PathToInterLayer;
            _pathToSerilizatorFile = AggregatorSettingsFiles.PathToSerilizatorFile;

            _pathToSerilizatorFile = Path.Combine(pathOverride, _pathToSerilizatorFile);
            _pathToInterLayer = interlayerPath;

            Init();
        }

        private void Init()
        {
            // Skipped only for the instance built while reading the file; on a parse failure or
            // missing file defaults are written back immediately.
            if (!_isLoaded)
            {
                _isLoaded = true;
                AggregatorSettings deserializedClass = TryDeserialize();
                _isLoaded = false;
                if (deserializedClass == null)
                {
                    CreateFromNullable(this);
                    return;
                }

                SavedSerialPortName = deserializedClass.SavedSerialPortName;
                SavedSerialPortSpeed = deserializedClass.SavedSerialPortSpeed;
                InterLayerConfigurationFilePath = deserializedClass.InterLayerConfigurationFilePath;
                SavedBlueToothLag = deserializedClass.SavedBlueToothLag;

                // Each failed check resets every field to its default and rewrites the file. For
                // example, a stored speed of 300 is below 1200, so the whole record becomes COM1
                // at 9600 with no Bluetooth lag.
                if (string.IsNullOrEmpty(InterLayerConfigurationFilePath)) CreateFromNullable(this);
                if (string.IsNullOrEmpty(SavedSerialPortName)) CreateFromNullable(this);
                if (SavedSerialPortSpeed < 1200) CreateFromNullable(this);
            }
        }

        /// <summary>
        /// Overwrites all four stored values, not only the invalid one. The configuration path
        /// comes from the instance's InterLayer path when that is set, else .\TranslatorDb, and
        /// Serialize(null) then saves the values unchanged.
        /// </summary>
        private static void CreateFromNullable(AggregatorSettings aggregatorSettings)
        {
            aggregatorSettings.SavedSerialPortName = "COM1";
            aggregatorSettings.SavedSerialPortSpeed = 9600;
            aggregatorSettings.InterLayerConfigurationFilePath = !string.IsNullOrEmpty(aggregatorSettings._pathToInterLayer) ? aggregatorSettings._pathToInterLayer : @".\TranslatorDb";

            aggregatorSettings.SavedBlueToothLag = null;

            aggregatorSettings.Serialize(null);
        }

        private AggregatorSettings TryDeserialize()
        {
            // A missing file returns null without tracing. Any failure while reading or parsing is
            // traced with the exception and also returns null, so Init falls back to defaults.
            FileInfo fileXML = new FileInfo(_pathToSerilizatorFile);
            if (!fileXML.Exists)
            {
                return null;
            }

            try
            {
                XmlSerializer deserializer = new XmlSerializer(typeof(AggregatorSettings));
                using (TextReader readerXML = new StreamReader(_pathToSerilizatorFile))
                {
                    object aggregatorSettings = deserializer.Deserialize(readerXML);
                    return (AggregatorSettings)aggregatorSettings;
                }
            }
            catch (Exception e)
            {
                TraceAndConsoleHelper.TraceAndConsoleHelper.TraceWriteLine("AggregatorSettings TryDeserialize() failed. Returning null!");
                TraceAndConsoleHelper.TraceAndConsoleHelper.TraceWriteLine("Exception:\r\n{0}", e.ToString());
                return null;
            }
        }

        /// <summary>
        /// Only clears the static load flag; no file or stream stays open between calls.
        /// </summary>
        public void Dispose()
        {
            _isLoaded = false;
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Returns the settings XML file path that this instance reads and writes, not the
        /// configuration path.
        /// </summary>
        internal string GetInterLayerConfigurationFilePath()
        {
            return _pathToSerilizatorFile;
        }

        internal string GetInterLayerPath()
        {
            return InterLayerConfigurationFilePath;
        }
    }
}
