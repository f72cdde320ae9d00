namespace StructureTranslator.Enums.En
{
    /// <summary>
    /// Ids of the structure object parameters the project window writes by name (the PAT grid
    /// reads the last test date from 261 and writes the next test date to 257).
    /// </summary>
    public enum Properties
    {
        ExpirationDate = 257,
        TestDate = 261
    }
}
