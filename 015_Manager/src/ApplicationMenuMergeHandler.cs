namespace Manager
{
    /// <summary>
    /// Merges a document's ribbon into the main ribbon. MainForm keeps a field of this type but
    /// calls nothing on it: the main ribbon merges the active document's ribbon by itself.
    /// </summary>
    public class ApplicationMenuMergeHandler
    {
    }
}
