namespace CommonControls.Forms.WinExplorer
{
    /// <summary>
    /// Each value matches one item class; DeleteItem casts by this value, so they must stay in
    /// step.
    /// </summary>
    public enum FileSystemItemType
    {
        /// <summary>
        ///     <see cref="FileSystemItem.ProjectSystemItem" />
        /// </summary>
        Project,

        /// <summary>
        ///     <see cref="FileSystemItem.FolderSystemItem" />
        /// </summary>
        Folder,

        /// <summary>
        ///     <see cref="FileSystemItem.FileSystemItem" />
        /// </summary>
        File
    }
}
