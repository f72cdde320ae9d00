namespace InterLayer.Common.CommonSimpleNodes
{
    /// <summary>
    /// Ids of the predefined values that an inspection item is answered with
    /// (IntLayer.ParameterDataTypes.PredefinedValues).
    /// </summary>
    public enum CommonSimpleNodeType
    {
        OK = 1,
        NOK = 2,
        NA = 3,
        NotTested = 4,
        POK1 = 5,
    }
}
