namespace CommonControls.Forms
{
    /// <summary>
    /// The cloud explorer's shared kinds: what a "new" button of the explorer creates.
    /// </summary>
    public static class ExplorerForm
    {
        public enum CreateItemType
        {
            Project,
            Folder
        }
    }
}
