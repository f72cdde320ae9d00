namespace IxvoTro.StructureTranslator.Models.Enums
{
    /// <summary>
    /// State of an action as reported by ActionStateHandler.
    /// </summary>
    public enum ActionStateEnum
    {
        Start,
        Finished,
        InError
    }
}
