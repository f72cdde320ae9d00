/*
 * Holds one shared set of serial-communication settings for instruments, filled with built-in
 * defaults when the shared instance is first created. Instance builds the object on first access,
 * and the private constructor calls SetDefaultValues only while the static xmlLoaded flag is still
 * false. The flag is set before the defaults are applied, so only the first construction in the
 * process gets values for SerSettings.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using IxvoTro.StructureTranslator.Helpers;

namespace IxvoTro.SerialInterface
{
    [Serializable]
    public class AllInstrumentsSettings
    {
        [XmlIgnore]
        private static AllInstrumentsSettings _instance;

        [XmlIgnore]
        private static bool xmlLoaded = false;


        public SerialSettings SerSettings { get; set; }

        /// <summary>
        /// Lazy creation without locking: the first access constructs the object and later accesses
        /// return the same one.
        /// </summary>
        [XmlIgnore]
        public static AllInstrumentsSettings Instance => _instance ?? (_instance = new AllInstrumentsSettings());

        private AllInstrumentsSettings()
        {

            // A construction after the first returns here and leaves SerSettings null.
            if (xmlLoaded)
            {
                return;
            }

            xmlLoaded = true;

            SetDefaultValues();

        }

        private void SetDefaultValues()
        {

            // Baud rates run from 9600 to 115200; the end-line list holds SER variants that differ
            // only in suffix, and the timeout of 2500 is milliseconds, so 2.5 seconds.
            SerSettings = new SerialSettings()
            {
                ComPortSpeed = new List<int>() { 9600, 19200, 38400, 57600, 115200 },
                OnLineCommand = ("MRD\r").EncodeNewLine(),
                InstrumentInfoQueryCommand = ("MWH\r").EncodeNewLine(),
                EndLineCommands = new List<string>()
                {
                    ("SER\r").EncodeNewLine(),
                    ("SER0\r").EncodeNewLine(),
                    ("SER1\r").EncodeNewLine(),
                    ("SER\r\n").EncodeNewLine(),
                    ("SER\n\r").EncodeNewLine()
                },
                ExitCommunicationCommand = ("MEX\r").EncodeNewLine(),
                DefaultSerialPortTimeOutMiliSeconds = 2500,
                CommunicationRetrys = 3
            };
        }



        public class SerialSettings
        {
            public List<int> ComPortSpeed { get; set; }
            public string OnLineCommand { get; set; }
            public string ExitCommunicationCommand { get; set; }
            public string InstrumentInfoQueryCommand { get; set; }
            public List<string> EndLineCommands { get; set; }
            public int DefaultSerialPortTimeOutMiliSeconds { get; set; }
            public int CommunicationRetrys { get; set; }
        }



    }
}
