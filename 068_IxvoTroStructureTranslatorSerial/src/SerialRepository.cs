/*
 * Talks to an instrument over one serial connection shared through the BaseSerial singleton, with
 * command strings, retry counts and timeouts taken from the AllInstrumentsSettings singleton.
 * IsInstrumentReady opens the port and polls for a reply, so it has to run before
 * ReadInstrumentInfo or ExitCommunication. Those two return null or false while the port is not
 * ready. DisposeComPort closes the shared port.
 */
using System;
using System.Text;
using IxvoTro.BaseStructures;
using IxvoTro.GeneralInterfaces;
using IxvoTro.SerialInterface;

namespace IxvoTro.StructureTranslator.SerialInterface
{
    public class SerialRepository : ISerial
    {
        public bool IsInstrumentReady(string defaultComPort, int defaultSpeed, int? bluetoothLagOnConnect, int communicationRetryMultiplier = 6)
        {
            BaseSerial.Instance.CreateAndOpenSerial(defaultComPort, defaultSpeed, bluetoothLagOnConnect);
            if (!BaseSerial.Instance.SerialPortReady) return false;
            // Polls up to CommunicationRetrys times the multiplier, so 3 retries with the default
            // multiplier of 6 give at most 18 online queries.
            for (int i = 0; i < AllInstrumentsSettings.Instance.SerSettings.CommunicationRetrys*communicationRetryMultiplier; i++)
            {
                var response = BaseSerial.Instance.ReadSerialData(AllInstrumentsSettings.Instance.SerSettings.OnLineCommand,
                    AllInstrumentsSettings.Instance.SerSettings.EndLineCommands, Encoding.Default,
                    AllInstrumentsSettings.Instance.SerSettings.DefaultSerialPortTimeOutMiliSeconds);
                // A reply starting with "SER" or "MainU RECEIVED" counts as ready; a null or any
                // other reply leads to another attempt.
                if (response != null && response.StartsWith("SER")) return true;
                if (response != null && response.StartsWith("MainU RECEIVED"))
                {
                    // Sends the protocol-disable command with a fixed 500 ms timeout and ignores
                    // its reply before reporting ready.
                    BaseSerial.Instance.ReadSerialData("DEBUG;IZPIS_PROTOCOL;DISABLE\r", AllInstrumentsSettings.Instance.SerSettings.EndLineCommands, Encoding.Default, 500);
                    return true;
                }
            }
            return false;
        }

        public bool DisposeComPort()
        {
            if (BaseSerial.Instance == null) return true;
            BaseSerial.Instance.CloseSerial();
            return true;
        }

        public StructureInstrument ReadInstrumentInfo()
        {
            if (!BaseSerial.Instance.SerialPortReady) return null;
            string response = "";
            // Repeats the query until a non-null reply arrives or the retries run out.
            for (int i = 0; i < AllInstrumentsSettings.Instance.SerSettings.CommunicationRetrys; i++)
            {
                response = BaseSerial.Instance.ReadSerialData(AllInstrumentsSettings.Instance.SerSettings.InstrumentInfoQueryCommand,
                    AllInstrumentsSettings.Instance.SerSettings.EndLineCommands, Encoding.GetEncoding(1250),
                    AllInstrumentsSettings.Instance.SerSettings.DefaultSerialPortTimeOutMiliSeconds);
                if (response != null) break;
            }
            if (response == null) return null;
            // Passes one string per carriage-return-separated line to StructureInstrument and
            // keeps the whole raw reply beside it.
            return new StructureInstrument(response.Split('\r')){OriginalMwhResponse = response};
        }

        public bool ExitCommunication()
        {
            if (!BaseSerial.Instance.SerialPortReady) return false;
            string response = BaseSerial.Instance.ReadSerialData(AllInstrumentsSettings.Instance.SerSettings.ExitCommunicationCommand,
                AllInstrumentsSettings.Instance.SerSettings.EndLineCommands, Encoding.Default,
                AllInstrumentsSettings.Instance.SerSettings.DefaultSerialPortTimeOutMiliSeconds);
            if (response == null) return false;
            var result = response.StartsWith("SER");
            return true;
        }
    }
}
