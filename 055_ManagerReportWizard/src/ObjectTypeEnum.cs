namespace Manager.ReportWizard
{
    /// <summary>
    /// Structure object types (ObjectID) up to which the report selection walks from a selected
    /// node: the project's root object and the instruments' root.
    /// </summary>
    public enum ObjectTypeEnum
    {
        Databases = 0,
        Instruments = 1
    }
}
