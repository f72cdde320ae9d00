namespace Manager
{
    /// <summary>
    /// Marks the editor forms of the program (EditFunctionNew, EditFunctionOld); no caller reads
    /// any member through it.
    /// </summary>
    public interface IMyManagerControl
    {
    }
}
