/*
 * Checks and connects to an instrument over Ethernet, builds a connection from the last-used
 * address and port in application settings, and validates host and port values. The overloads
 * without a connection load one from settings with LoadConnection, which swaps invalid stored
 * values for defaults, and then call the overloads that take a connection. The online check opens
 * an SDK aggregator factory for the connection and turns its answer, or any exception, into a
 * Result.
 */
using System;
using System.Text.RegularExpressions;
using Ion.Tools.Results;
using static Manager.AppUtility.ApplicationSettings;
using IxvoTro.StructureTranslator.Models.Connection;
using IxvoTro.StructureTranslator.Models.Connection.Ethernet;
using IxvoTro.StructureTranslator.Models.Enums;
using IxvoTro.StructureTranslator.SdkAggregator;
using ResourceDealer.Properties;
using System.Threading;

namespace Manager.Main.Communication
{
    public class EthernetHelper : IConnectionHelper
    {
        public Result<InstrumentState> IsInstrumentOnline(IPhyConnection connection, CancellationToken cancellationToken = default(CancellationToken))
        {
            using (SdkInstrumentAggregatorFactory aggregatorFactory = new SdkInstrumentAggregatorFactory(connection, true))
            {
                try
                {
                    // If the SDK result carries no value, the state counts as OnLineAndCompatible
                    // rather than as a failure.
                    return Result.Ok(aggregatorFactory.IsInstrumentOnLineAndCompatible().Value?.InstState ?? InstrumentState.OnLineAndCompatible);
                }
                catch
                {
                    // Any exception from the check becomes a failed result with a ValueMissing
                    // error, so callers never see the exception itself.
                    return Result.Fail(new Error.ValueMissing());
                }
            }
        }
        public Result<InstrumentState> IsInstrumentOnline(CancellationToken cancellationToken = default(CancellationToken))
        {
            IPhyConnection connection = LoadConnection();

            return IsInstrumentOnline(connection, cancellationToken);
        }

        public Result<InstrumentState> TryConnect(bool save = false, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Reports JustConnected straight away, without loading settings or contacting the
            // instrument.
            return Result.Ok(InstrumentState.JustConnected);
        }

        public Result<InstrumentState> TryConnect(IPhyConnection connection, CancellationToken cancellationToken = default(CancellationToken))
        {
            // An invalid host or port fails at once, before any SDK factory is created.
            if(!IsValid(connection))
            {
                return Result.Fail(new Error(Messages.NotAbleToConnect, -1));
            }

            return IsInstrumentOnline(connection, cancellationToken);
        }

        public bool IsValid(IPhyConnection connection)
        {
            // The connection is expected to be an EthernetPhyConnection; a valid one needs both a
            // non-blank host name and a port in range.
            EthernetPhyConnection ethernetConnection = connection as EthernetPhyConnection;
            return IsAddressValid(ethernetConnection.HostName) && IsPortValid(ethernetConnection.Port);
        }

        public string GetLastUsedAddress() => ApplicationSettingsPOCO.LastUsedEthernetAddress;

        public int? GetLastUsedPort() => ApplicationSettingsPOCO.LastUsedEthernetPort;

        public void SaveLastUsedAddress(string address) => ApplicationSettingsPOCO.LastUsedEthernetAddress = address;

        public void SaveLastUsedPort(int? port) => ApplicationSettingsPOCO.LastUsedEthernetPort = port;

        public IPhyConnection LoadConnection()
        {
            string lastUsedAddress = GetLastUsedAddress();
            int? lastUsedPort = GetLastUsedPort();

            // Stored values that fail validation fall back to port 5335 and the loopback address;
            // for example, a stored port of 70000 or null gives 5335.
            return new EthernetPhyConnection()
            {
                Port = lastUsedPort.HasValue && IsPortValid(lastUsedPort) ? lastUsedPort.Value :
                5335,
                HostName = IsAddressValid(lastUsedAddress) ? lastUsedAddress :
                "127.0.0.1"
            };
        }

        public bool IsIp(string address)
        {
            Regex regex = new Regex("^((25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\\.){3}(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)$");
            return regex.Match(address).Success;
        }

        public bool IsDomain(string address)
        {
            Regex regex = new Regex("^(([a-zA-Z]{1})|([a-zA-Z]{1}[a-zA-Z]{1})|([a-zA-Z]{1}[0-9]{1})|([0-9]{1}[a-zA-Z]{1})|([a-zA-Z0-9][a-zA-Z0-9-_]{1,61}[a-zA-Z0-9]))\\.([a-zA-Z]{2,6}|[a-zA-Z0-9-]{2,30}\\.[a-zA-Z]{2,3})$");
            return regex.Match(address).Success;
        }

        public bool IsHostName(string address)
        {
            // Accepts dot-separated labels of letters, digits and hyphens in which no label starts
            // or ends with a hyphen, such as "lab-pc.local".
            Regex regex = new Regex("^(([a-zA-Z0-9]|[a-zA-Z0-9][a-zA-Z0-9\\-]*[a-zA-Z0-9])\\.)*([A-Za-z0-9]|[A-Za-z0-9][A-Za-z0-9\\-]*[A-Za-z0-9])$");
            return regex.Match(address).Success;
        }

        public bool IsAddressValid(string address)
        {
            // Any address that is not blank after trimming is accepted: "  " gives false, while
            // "abc" gives true.
            address = address?.Trim();

            if(string.IsNullOrEmpty(address))
            {
                return false;
            }

            return true;
        }

        public bool IsPortValid(int? port)
        {
            // Only 1 to 65535 pass; null, 0 and 65536 are rejected.
            return port.HasValue && port.Value > 0 && port.Value <= 65535;
        }

        public int? ParsePort(string portText)
        {
            if (string.IsNullOrEmpty(portText))
            {
                return null;
            }

            int port;
            // When parsing fails, port is left at 0, so "abc" returns 0 rather than null, and
            // IsPortValid then rejects it.
            int.TryParse(portText, out port);

            return port;
        }
    }
}
