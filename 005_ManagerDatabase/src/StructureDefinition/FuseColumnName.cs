/*
 * Column names of a fuse table: disconnection time, rated current and value.
 */
namespace Manager.Database.StructureDefinition
{
    public enum FuseColumnName
    {
        DisconnectionTime,
        RatedCurrent,
        Value
    }
}
