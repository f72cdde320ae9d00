namespace Manager.AppUtility
{
    /// <summary>
    /// Ids of parameter value data types (ValueDataType.Id) that the settings read.
    /// StructureType: a parameter whose values are picked from a list kept in a file, the type
    /// that ParameterHelper fills from "SelectionFromFile" (9).
    /// </summary>
    public enum DataBaseValueDataType
    {
        StructureType = 9
    }
}
