using System.Threading.Tasks;

namespace Ion.Tools.Common
{
    public enum FileType
    {
        File
    }

    /// <summary>
    /// A file kept by a file service (local disk, cloud, ...).
    /// </summary>
    public interface IFile
    {
        IFileService FileService { get; }

        FileType Type { get; }
    }

    /// <summary>
    /// Creates an object from a location or from the JSON it was saved as.
    /// </summary>
    public interface ILocationInitializer<out T>
    {
        T From(string location);
    }

    public interface IFileService
    {
        /// <summary>
        /// Names the service in saved file lists, so it must stay the same between runs.
        /// </summary>
        string Name { get; }

        ILocationInitializer<IFile> CreateFileInstance();

        Task<IFile> CreateLocalCopy(IFile file);

        Task<bool> Exists(IFile file);

        Task<IFile> Save(IFile file);
    }

    /// <summary>
    /// String settings of the application, by key; a missing key reads as null or empty.
    /// </summary>
    public interface IAppSettings
    {
        string this[string key] { get; set; }
    }
}
