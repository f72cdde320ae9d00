namespace Common
{
    /// <summary>
    /// Where a file lies in the cloud store: its folder, its name and, for files of a project, the
    /// project's key and name.
    /// </summary>
    public interface ICloudFileInfo
    {
        string FolderName { get; }

        string FileName { get; }

        string ProjectKey { get; }

        string ProjectName { get; }
    }
}
