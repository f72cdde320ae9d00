namespace InterLayer.Common
{
    /// <summary>
    /// Ids of fixed entries in the reference catalogues.
    /// </summary>
    public static class BasicEnumerators
    {
        /// <summary>
        /// Ids in IntLayer.ParameterDataTypes.
        /// </summary>
        public enum ValueDataTypesEnumerator
        {
            DataWithUnit = 2,
        }
    }
}
