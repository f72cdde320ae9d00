/*
 * Default path of the Ethernet settings JSON file, relative to the working directory.
 */
namespace IxvoTro.StructureTranslator.Models.Connection.Ethernet
{
    public class Persistent
    {
        public const string DEFAULT_SER_PATH = "./EthernetSettings.json";
    }
}
