/*
 * Describes an Ethernet link as a host and port. SettingsStr formats both after an "Ethernet ==>"
 * prefix, for example "P:5335" for the default port.
 */
using IxvoTro.StructureTranslator.Models.Connection;

namespace IxvoTro.StructureTranslator.Models.Connection.Ethernet
{
    public class EthernetPhyConnection : IPhyConnection
    {
        public string HostName { get; set; } = "127.0.0.1";
        public int Port { get; set; } = 5335;
        public string SettingsStr()
        {
            return $@"Ethernet ==> H:{HostName}, P:{Port}";
        }
    }
}
