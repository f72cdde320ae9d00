/*
 * Wraps the instrument link and its saved settings behind one object. Construction loads
 * AggregatorSettings from its XML file, points InterLayer at the stored configuration path and
 * builds SerialPortProperties from either the saved values or the caller's arguments. Status
 * checks and port changes go through the ISerial object supplied by Root.Instance, using the
 * values held in SerialPort. The translator and IPP connector are created lazily on first property
 * access, and each receives that same SerialPort object plus the event delegates as they stand at
 * that moment. Port changes stay in memory until SaveAggregatorSettings writes them to the
 * settings file.
 */
using System;
using IxvoTro.BaseStructures;
using IxvoTro.ComRoot;
using IxvoTro.GeneralInterfaces;
using static IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.CallBackObjects.GeneralCallBackObjects;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.SerialPortData;


namespace IxvoTro.Aggregator
{
    public class AggregatorInterface : IDisposable
    {
        #region Events

        /// <summary>
        /// Events are handed to the translator and connector as delegate values when those objects
        /// are created. Handlers must therefore be attached before the first read of
        /// AggregatedTranslator or AggregatorIppConnector, because later subscriptions are not seen
        /// by them.
        /// </summary>
        public event CountReset DownloadCountReset;
        public event DownloadStep DownloadStepExecuted;
        public event ProgressStep DownloadProggresExecuted;

        #endregion

        #region Enums

        /// <summary>
        /// IsInstrumentReady yields only OnLine or OffLine; OnLineNotCompatible comes only from
        /// IsInstrumentOnLineAndCompatible.
        /// </summary>
        public enum InstrumentState
        {
            OnLine,
            OffLine,
            OnLineNotCompatible,
        }

        #endregion
        #region Members

        private readonly object _aggregatedTranslatorLock = new object();
        /// <summary>
        /// Both constructors set this to the instance itself, so AggregatorIterInterface and direct
        /// member access reach the same state.
        /// </summary>
        private readonly AggregatorInterface _aggregatorInterface;
        private readonly object _aggregatorIppConnectorLock = new object();

        private AggregatorTranslator _aggregatedTranslator;
        private AggregatorIppConnector _aggregatorIppConnector;

        #endregion

        #region Properties

        public AggregatorSettings AggregatorSettings { get; private set; }
        
        public SerialPortProperties SerialPort { get; private set; }

        public AggregatorInterface AggregatorIterInterface => _aggregatorInterface;

        /// <summary>
        /// Double-checked locking: the outer test skips the lock once the instance exists, and the
        /// inner test stops two racing callers from both creating one.
        /// </summary>
        public AggregatorTranslator AggregatedTranslator
        {
            get
            {
                if (_aggregatedTranslator == null)
                {
                    lock (_aggregatedTranslatorLock)
                    {
                        if (_aggregatedTranslator == null)
                        {
                            CreateAggregatorTranslatorInstance();
                        }
                    }
                }
                return _aggregatedTranslator;
            }
        }

        public AggregatorIppConnector AggregatorIppConnector
        {
            get
            {
                if (_aggregatorIppConnector == null )
                {
                    lock (_aggregatorIppConnectorLock)
                    {
                        if (_aggregatorIppConnector == null)
                        {
                            CreateIppAggregatorInstance();
                        }
                    }
                }
                return _aggregatorIppConnector;
            }
        }

        #endregion
        #region constructors
       /// <summary>
       /// Uses saved configuration
       /// </summary>
        public AggregatorInterface()
        {
            _aggregatorInterface = this;

            // With empty strings the settings file path is the plain AggregatorSettingsFiles
            // default, for example .\AggregatorSettings.xml. When defaults are written, the
            // configuration path becomes .\TranslatorDb.
            AggregatorSettings = new AggregatorSettings(string.Empty, string.Empty);
            // InterLayer receives the loaded configuration path as both arguments, so this call
            // must follow the settings load.
            InterLayer.InterLayer.IntLayer.SetOverridedPath(AggregatorSettings.InterLayerConfigurationFilePath, AggregatorSettings.InterLayerConfigurationFilePath);

            SerialPort = new SerialPortProperties()
            {
                Name = AggregatorSettings.SavedSerialPortName,
                Speed = AggregatorSettings.SavedSerialPortSpeed,
                BlueToothLagIn_ms = AggregatorSettings.SavedBlueToothLag
            };
        }
        /// <summary>
        /// Overrides saved configuration
        /// </summary>
        /// <param name="initialComPort"></param>
        /// <param name="initialComPortSpeed"></param>
        public AggregatorInterface(string initialComPort, int initialComPortSpeed, int? bluetoothLag = null)
        {
            _aggregatorInterface = this;

            AggregatorSettings = new AggregatorSettings(string.Empty, string.Empty);
            InterLayer.InterLayer.IntLayer.SetOverridedPath(AggregatorSettings.InterLayerConfigurationFilePath, AggregatorSettings.InterLayerConfigurationFilePath);

            // The arguments replace only the runtime port values. AggregatorSettings keeps the
            // saved values until ChangeSerialPortValues or SaveAggregatorSettings copies these
            // over.
            SerialPort = new SerialPortProperties()
            {
                Name = initialComPort,
                Speed = initialComPortSpeed,
                BlueToothLagIn_ms = bluetoothLag
            };
        }
        #endregion
        #region Methods
        /// <summary>
        /// The retry multiplier is passed unchanged to ISerial, together with the current port
        /// name, speed and Bluetooth lag; no firmware check is made here.
        /// </summary>
        public InstrumentState IsInstrumentReady(int retryMultiplier = 6)
        {
            ISerial isSerial = Root.Instance.GetObject<ISerial>();

            bool isOnline = isSerial.IsInstrumentReady(SerialPort.Name, SerialPort.Speed, SerialPort.BlueToothLagIn_ms, retryMultiplier);
            
            if (!isOnline)
            {
                return InstrumentState.OffLine;
            }

            return InstrumentState.OnLine;            
        }

        public InstrumentState IsInstrumentOnLineAndCompatible(out StructureInstrument instrument, int retryMultiplier = 6)
        {
            // Cleared first so that both OffLine returns leave the out value null.
            instrument = null;
            ISerial isSerial = Root.Instance.GetObject<ISerial>();

            bool isOnline = isSerial.IsInstrumentReady(SerialPort.Name, SerialPort.Speed, SerialPort.BlueToothLagIn_ms, retryMultiplier);
            
            if (!isOnline)
            {
                return InstrumentState.OffLine;
            }

            // Read only after the readiness check succeeds. A null result counts as OffLine, and
            // an incompatible instrument is still returned through the out parameter.
            instrument = isSerial.ReadInstrumentInfo();

            if (instrument == null)
            {
                return InstrumentState.OffLine;
            }

            if (!instrument.IsFirmwareCompatible)
            {
                return InstrumentState.OnLineNotCompatible;
            }

            isSerial.ExitCommunication();
            return InstrumentState.OnLine;
        }

        /// <summary>
        /// Copies the current SerialPort name, speed and Bluetooth lag into the settings and writes
        /// the XML file; returns true whenever Serialize does not throw.
        /// </summary>
        public bool SaveAggregatorSettings()
        {
            AggregatorSettings.Serialize(SerialPort);
            return true;
        }

        /// <summary>
        /// Updates the runtime port and the in-memory settings but not the file, and leaves the
        /// Bluetooth lag as it is. When reconect is set, the port held by the ISerial object from
        /// Root is disposed.
        /// </summary>
        public void ChangeSerialPortValues(string name, int speed, bool reconect = true)
        {
            AggregatorIterInterface.SerialPort.Name = name;

            AggregatorIterInterface.SerialPort.Speed = speed;

            AggregatorIterInterface.AggregatorSettings.SavedSerialPortName = name;

            AggregatorIterInterface.AggregatorSettings.SavedSerialPortSpeed = speed;

            if (reconect)
            {
                IxvoTro.ComRoot
                    .Root
                    .Instance
                    .GetObject<ISerial>().DisposeComPort();
            }
        }

        public void ChangeSerialPortValues(int speed, bool reconect = true)
        {
            AggregatorIterInterface.SerialPort.Speed = speed;

            AggregatorIterInterface.AggregatorSettings.SavedSerialPortSpeed = speed;

            if (reconect)
            {
                IxvoTro.ComRoot
                    .Root
                    .Instance
                    .GetObject<ISerial>().DisposeComPort();
            }
        }

        public string GetInterlayerAssemblyVersion()
        {
            return InterLayer.InterLayer.GetInterlayerAssemblyVersion();
        }

        /// <summary>
        /// The translator receives the SerialPort object itself, this instance and the current
        /// event delegates.
        /// </summary>
        private void CreateAggregatorTranslatorInstance()
        {
            if (_aggregatedTranslator == null)
            {
                _aggregatedTranslator = new AggregatorTranslator(AggregatorIterInterface.SerialPort, AggregatorIterInterface, DownloadCountReset, DownloadStepExecuted);
            }
        }

        private void CreateIppAggregatorInstance()
        {
            if (_aggregatorIppConnector == null)
            {
                _aggregatorIppConnector = new AggregatorIppConnector(AggregatorIterInterface.SerialPort, DownloadCountReset, DownloadStepExecuted, DownloadProggresExecuted);
            }
        }

        /// <summary>
        /// Returns the settings XML file path, not InterLayerConfigurationFilePath;
        /// GetInterLayerPath returns that one.
        /// </summary>
        public string GetInterLayerConfigurationFilePath()
        {
            return AggregatorSettings.GetInterLayerConfigurationFilePath();
        }

        public string GetInterLayerPath()
        {
            return AggregatorSettings.GetInterLayerPath();
        }
        /// <summary>
        /// Settings are disposed first, which clears their static load flag, and the property is
        /// then set to null. The translator is reached through the lazy getter before it is
        /// disposed.
        /// </summary>
        public void Dispose()
        {
            AggregatorSettings.Dispose();
            AggregatorSettings = null;
            if (AggregatedTranslator == null) return;

            AggregatedTranslator.Dispose();
        }

        #endregion
    }
}
