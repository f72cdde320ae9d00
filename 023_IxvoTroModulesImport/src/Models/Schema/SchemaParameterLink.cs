/*
 * Maps a spreadsheet column letter to a parameter ID and a column type.
 */
namespace IxvoTro.Modules.Import.Models.Schema
{
    public class SchemaParameterLink
    {
        public int ParameterId { get; set; }

        public string ColumnLetter { get; set; }

        public bool AllowNullOrEmpty { get; set; }

        public SchemaColumnType ColumnType { get; set; }
    }
}
