namespace CommonControls.Forms.WinExplorer.FileSystemItem
{
    public interface IFileSystemItem
    {
        /// <summary>
        ///     Gets the name of the file system entry.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Decides which concrete class the item can be cast to.
        /// </summary>
        FileSystemItemType ItemType { get; }
    }
}
