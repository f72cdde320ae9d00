using IxvoTro.BaseStructures;

namespace IxvoTro.GeneralInterfaces
{
    /// <summary>
    /// The serial link to an instrument in the legacy text protocol: online check, instrument
    /// info, leaving the communication and closing the port.
    /// </summary>
    public interface ISerial
    {
        bool IsInstrumentReady(string defaultComPort, int defaultSpeed, int? bluetoothLagOnConnect, int communicationRetryMultiplier = 6);
        bool DisposeComPort();
        StructureInstrument ReadInstrumentInfo();
        bool ExitCommunication();
    }
}
