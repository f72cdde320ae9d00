/*
 * Schema settings: leading rows to skip, and the master and child region numbers.
 */
namespace IxvoTro.Modules.Import.Models.Schema
{
    public class SchemaGeneralSettings
    {
        public int NumberOfLinesSkipFromTop { get; set; }

        public int MasterRegion { get; set; }

        public int ChildRegion { get; set; }
    }
}
