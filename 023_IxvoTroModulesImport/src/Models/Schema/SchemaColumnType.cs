/*
 * Chooses whether a column's text is kept as is or normalized as a date.
 */
namespace IxvoTro.Modules.Import.Models.Schema
{
    public enum SchemaColumnType
    {
        Text = 0,
        DateAndTime = 1
    }
}
