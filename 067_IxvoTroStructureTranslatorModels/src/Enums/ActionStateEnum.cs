namespace IxvoTro.StructureTranslator.Models.Enums
{
    /// <summary>
    /// State of an action as reported by ActionStateHandler.
    /// </summary>
    public enum ActionStateEnum
    {
        Start,
        Finished,
        InError,

        // The names the factories use for the same states.
        Started = Start,
        Running = Start,
        Success = Finished,
        Succeded = Finished,
        Succeeded = Finished,
        Ended = Finished,
        Failed = InError
    }
}
