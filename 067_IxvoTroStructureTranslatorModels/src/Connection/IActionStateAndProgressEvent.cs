namespace IxvoTro.StructureTranslator.Models.Connection
{
    /// <summary>
    /// A factory that reports both the state of its actions and their progress.
    /// </summary>
    public interface IActionStateAndProgressEvent : IActionStateEvent, IProgressEvent
    {
    }
}
