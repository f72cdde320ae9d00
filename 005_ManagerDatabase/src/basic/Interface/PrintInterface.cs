namespace basic.Interface
{
    /// <summary>
    /// Where a script's PRINT text and its ERROR_LOG calls go.
    /// </summary>
    public interface PrintInterface
    {
        void ERROR_LOG(string msg);
    }
}
