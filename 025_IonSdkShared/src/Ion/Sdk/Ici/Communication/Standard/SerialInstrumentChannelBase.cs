using Elsalix.SDK.Ipp;
using Ion.Sdk.Ici.Communication.Ipp;

namespace Ion.Sdk.Ici.Communication.Standard
{
    /// <summary>
    /// An IPP channel over a serial port (or Bluetooth on the same port).
    /// </summary>
    public class SerialInstrumentChannelBase : IppInstrumentChannel
    {
        internal SerialInstrumentChannelBase(IppConnection connection) : base(connection)
        {
        }
    }
}
