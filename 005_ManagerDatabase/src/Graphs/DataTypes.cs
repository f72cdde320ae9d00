namespace Manager.Database.Graphs
{
    public static class DataTypes
    {
        /// <summary>
        /// Value data type ids of a graph stream's axes (MeasurementGraphStreamAxis.ValueDataType):
        /// plain numbers, or numbers on a base-10 logarithmic scale.
        /// </summary>
        public enum graphStreamAxesDataTypes
        {
            DOUBLE = 6,
            LOG = 8,
        }
    }
}
