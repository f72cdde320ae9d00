namespace Manager.AppUtility
{
    /// <summary>
    /// Ids of the reserved parameter data types (GlobalParameterDataType.Id). Text = 2 and Date = 3,
    /// as PropertyParameterDescriptor notes them; the others follow in order.
    /// </summary>
    public enum BuildingBlockTypes
    {
        DatatypeText = 2,
        DatatypeDate = 3,
        DatatypeTime,
        DatatypeDateTime,
        DatatypeString,
        DatatypePassword,
        DatatypeStoredString,
        DatatypeParameterString = 11,
        DatatypeYesNo
    }
}
