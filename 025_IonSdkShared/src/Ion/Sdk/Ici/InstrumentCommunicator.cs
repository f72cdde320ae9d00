using System.Threading.Tasks;
using Elsalix.SDK.Ipp;
using Ion.Sdk.Ici.Communication.Files;
using Ion.Sdk.Ici.Communication.Ipp;
using Ion.Sdk.Ici.Communication.Standard;

namespace Ion.Sdk.Ici
{
    /// <summary>
    /// Opens channels to instruments. Serial (and Bluetooth, the same port with a settling lag)
    /// and TCP channels speak IPP.
    /// </summary>
    public static class InstrumentCommunicator
    {
        private const int BluetoothLag = 500;

        public static Task<InstrumentChannel> CreateSerialCommunicationChannelAsync(string portName, int baudRate, bool isBluetooth,
            int sendTimeout, int receiveTimeout, int retryCount)
        {
            return Task.Run(() => (InstrumentChannel)new SerialInstrumentChannelBase(
                Open(new SerialIppLink(portName, baudRate, isBluetooth, BluetoothLag), sendTimeout, receiveTimeout, retryCount)));
        }

        public static Task<InstrumentChannel> CreateEthernetCommunicationChannelAsync(string hostName, int port,
            int sendTimeout, int receiveTimeout, int retryCount)
        {
            return Task.Run(() => (InstrumentChannel)new IppInstrumentChannel(Open(new TcpIppLink(hostName, port), sendTimeout, receiveTimeout, retryCount)));
        }

        /// <summary>
        /// A project file as a channel: UploadProject writes the project into it.
        /// </summary>
        public static SolrerelFileChannel CreateSolrerelCommunicationChannel(string filePath)
        {
            return new SolrerelFileChannel(filePath);
        }

        /// <summary>
        /// An autotest file as a channel: UploadAutotestGroup writes the group into it.
        /// </summary>
        public static AtmpxFileChannel CreateAtmpxCommunicationChannel(string filePath)
        {
            return new AtmpxFileChannel(filePath);
        }

        private static IppConnection Open(IIppLink link, int sendTimeout, int receiveTimeout, int retryCount)
        {
            var connection = new IppConnection(link, sendTimeout, receiveTimeout, retryCount);
            connection.Open();
            return connection;
        }
    }
}
