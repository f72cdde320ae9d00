/*
 * Keeps two serial port configurations: a committed one and an editable temporary copy. The
 * committed object is built lazily from the last used port and baud rate in the application
 * settings. PrepareTemporarySerialPortProperties copies it into the temporary object, and
 * TemporarySerialPortPropertiesConfirmed copies name and speed back and saves them to the
 * settings.
 */
namespace Manager.Main.Communication
{
    public class SerialPortSettings
    {
        private IxvoTro.StructureTranslator.Models.Serial.SerialPortProperties _serialPortProperties;        
        private IxvoTro.StructureTranslator.Models.Serial.SerialPortProperties _tempSerialPortProperties;                                             

        public SerialPortSettings()
        {

        }

        public IxvoTro.StructureTranslator.Models.Serial.SerialPortProperties TempSerialPortProperties
        {
            get
            {
                // The first read fills the copy from the committed values. Later reads return that
                // same object even if the committed values change, until
                // PrepareTemporarySerialPortProperties runs again.
                if (_tempSerialPortProperties == null)
                {
                    PrepareTemporarySerialPortProperties();
                }

                return _tempSerialPortProperties;
            }
            set
            {
                _tempSerialPortProperties = value;
            }
        }

        /// <summary>
        /// Reads the backing field directly, so the TempSerialPortProperties getter or
        /// PrepareTemporarySerialPortProperties must run first. Only Name and Speed are copied, in
        /// place into the committed object; the Bluetooth flag is not.
        /// </summary>
        public void TemporarySerialPortPropertiesConfirmed()
        {
            SerialPortProperties.Name = _tempSerialPortProperties.Name;
            SerialPortProperties.Speed = _tempSerialPortProperties.Speed;

            Manager.AppUtility.ApplicationSettings.ApplicationSettingsPOCO.LastUsedComPort =
                _tempSerialPortProperties.Name;
            Manager.AppUtility.ApplicationSettings.ApplicationSettingsPOCO.LastUsedBaudRate =
                _tempSerialPortProperties.Speed.ToString();
        }

        public void PrepareTemporarySerialPortProperties()
        {
            // Reusing an existing instance lets references already held to the temporary object
            // see the reset values.
            if (_tempSerialPortProperties == null)
            {
                _tempSerialPortProperties = new IxvoTro.StructureTranslator.Models.Serial.SerialPortProperties();
            }
                    
            _tempSerialPortProperties.Name = SerialPortProperties.Name;
            _tempSerialPortProperties.Speed = SerialPortProperties.Speed;
            _tempSerialPortProperties.IsBlueToothConnection = SerialPortProperties.IsBlueToothConnection;
        }

        public IxvoTro.StructureTranslator.Models.Serial.SerialPortProperties SerialPortProperties
        {
            get
            {
                if (_serialPortProperties == null)
                {
                    _serialPortProperties =
                        new IxvoTro.StructureTranslator.Models.Serial.SerialPortProperties();
                    _serialPortProperties.Name =
                        Manager.AppUtility.ApplicationSettings.ApplicationSettingsPOCO.LastUsedComPort;

                    int speed;

                    // A stored "9600" gives a speed of 9600, while an empty or non-numeric value
                    // falls back to 115200. The fallback is not written back to the settings here.
                    if (int.TryParse(Manager.AppUtility.ApplicationSettings.ApplicationSettingsPOCO.LastUsedBaudRate, out speed))
                    {
                        _serialPortProperties.Speed = speed;
                    }

                    else
                    {
                        _serialPortProperties.Speed = 115200;
                    }
                }
                return _serialPortProperties;
            }
            set
            {
                // Assigning a new object saves its name and speed to the settings at once, as the
                // speed's decimal string.
                _serialPortProperties = value;

                Manager.AppUtility.ApplicationSettings.ApplicationSettingsPOCO.LastUsedComPort =
                    _serialPortProperties.Name;
                Manager.AppUtility.ApplicationSettings.ApplicationSettingsPOCO.LastUsedBaudRate =
                    _serialPortProperties.Speed.ToString();
            }
        }
    }
}
