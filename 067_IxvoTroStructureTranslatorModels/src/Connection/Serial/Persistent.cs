/*
 * Default path of the serial settings JSON file, relative to the working directory.
 */
namespace IxvoTro.StructureTranslator.Models.Connection.Serial
{
    public class Persistent
    {
        public const string DEFAULT_SER_PATH = "./SerialSettings.json";
    }
}
