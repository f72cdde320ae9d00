namespace CommonControls.Forms.WinExplorer
{
    /// <summary>
    /// General file-system provider contract that ICloudFileSystemProvider extends; no caller
    /// reads any member through it.
    /// </summary>
    public interface IFileSystemProvider
    {
    }
}
