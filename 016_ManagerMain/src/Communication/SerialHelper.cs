/*
 * Connects to the instrument over a serial or Bluetooth serial port. Each call rebuilds the
 * connection from the stored port settings and checks it for a port name and a positive speed. It
 * then probes the instrument through a fresh aggregator, which reports the instrument's state. The
 * last used port and baud rate are read from and written to the application settings.
 */
using System.Linq;
using System.Threading;
using Ion.Tools.Results;
using static Manager.AppUtility.ApplicationSettings;
using IxvoTro.StructureTranslator.Models.Connection;
using IxvoTro.StructureTranslator.Models.Connection.Serial;
using IxvoTro.StructureTranslator.Models.Enums;
using IxvoTro.StructureTranslator.SdkAggregator;
using Manager.Util;
using ResourceDealer.Properties;

namespace Manager.Main.Communication
{
    /// <summary>
    /// The serial counterpart of EthernetHelper: the port and baud rate come from the last used
    /// settings, and the instrument is probed through the aggregator on that port.
    /// </summary>
    public class SerialHelper : IConnectionHelper
    {
        /// <summary>
        /// When given, its token replaces the one a caller passes to the parameterless TryConnect.
        /// </summary>
        private readonly CancellationTokenSource cts;
        private readonly SerialPortSettings settings = new SerialPortSettings();

        public SerialHelper(CancellationTokenSource cts)
        {
            this.cts = cts;
        }

        public Result<InstrumentState> IsInstrumentOnline(IPhyConnection connection, CancellationToken cancellationToken = default(CancellationToken))
        {
            using (SdkInstrumentAggregatorFactory aggregatorFactory = new SdkInstrumentAggregatorFactory(connection, true))
            {
                try
                {
                    return Result.Ok(aggregatorFactory.IsInstrumentOnLineAndCompatible().Value.InstState);
                }
                catch
                {
                    // Any exception thrown while probing becomes a failed result with a
                    // missing-value error instead of reaching the caller.
                    return Result.Fail(new Error.ValueMissing());
                }
            }
        }

        public Result<InstrumentState> IsInstrumentOnline(CancellationToken cancellationToken = default(CancellationToken))
        {
            return IsInstrumentOnline(LoadConnection(), cancellationToken);
        }

        public Result<InstrumentState> TryConnect(bool save = false, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The stored token source, if any, wins over the argument, so the helper's own token
            // is what gets passed on.
            var result = TryConnect(LoadConnection(), cts?.Token ?? cancellationToken);
            // Settings are saved only after a successful probe, so a failed attempt saves nothing
            // here.
            if (save && result.IsSuccess)
                CommunicationHelper.SaveSettings();
            return result;
        }

        public Result<InstrumentState> TryConnect(IPhyConnection connection, CancellationToken cancellationToken = default(CancellationToken))
        {
            // An invalid connection fails with the not-able-to-connect message and code -1, and
            // the port is never opened.
            if (!IsValid(connection))
            {
                return Result.Fail(new Error(Messages.NotAbleToConnect, -1));
            }

            return IsInstrumentOnline(connection, cancellationToken);
        }

        public bool IsValid(IPhyConnection connection)
        {
            SerialPhyConnection serialConnection = connection as SerialPhyConnection;
            // For example, a named port with speed 0, or a connection of any other type, is
            // rejected.
            return serialConnection != null && !string.IsNullOrEmpty(serialConnection.Name) && serialConnection.Speed > 0;
        }

        public IPhyConnection LoadConnection()
        {
            return new SerialPhyConnection()
            {
                Name = settings.SerialPortProperties.Name,
                Speed = settings.SerialPortProperties.Speed,
                IsBlueToothConnection = settings.SerialPortProperties.IsBlueToothConnection
            };
        }

        public bool ComPortsAvailable() => MSerialPorts.AvailablePorts.Any();

        /// <summary>
        /// Returns null when the saved port name is not among the currently available ports, for
        /// example after the adapter is unplugged.
        /// </summary>
        public MSerialPorts.Port GetLastUsedComPort() =>
            MSerialPorts.AvailablePorts.FirstOrDefault(p => p.Name == ApplicationSettingsPOCO.LastUsedComPort);

        public bool IsComPortValid(MSerialPorts.Port port) => port != null && !string.IsNullOrEmpty(port.Name);

        /// <summary>
        /// Expects a non-null port; IsComPortValid checks that first.
        /// </summary>
        public void SaveLastUsedComPort(MSerialPorts.Port port) => ApplicationSettingsPOCO.LastUsedComPort = port.Name;

        public string GetLastUsedBaudRate() => ApplicationSettingsPOCO.LastUsedBaudRate;

        /// <summary>
        /// The rate must match the name of a BaudrateList entry exactly, as a string.
        /// </summary>
        public bool IsBaudRateValid(string baudRate) => new BaudrateList().Any(x => x.Name == baudRate);

        public void SaveLastUsedBaudRate(string baudRate) => ApplicationSettingsPOCO.LastUsedBaudRate = baudRate;
    }
}
