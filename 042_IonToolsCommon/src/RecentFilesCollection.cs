using System.Collections.Generic;

namespace Ion.Tools.Common
{
    /// <summary>
    /// Base class for lists of recently used <see cref="IFile"/> objects, kept in the
    /// application settings. It holds at most MaxCapacity files: an insert beyond that drops the
    /// files at the end.
    /// </summary>
    public abstract class RecentFilesCollection : FilesCollection
    {
        protected RecentFilesCollection(IAppSettings appSettings, IEnumerable<IFileService> fileServices)
            : base(appSettings, fileServices)
        {
        }

        protected override void InsertItem(int index, IFile item)
        {
            base.InsertItem(index, item);

            while (Count > MaxCapacity)
            {
                RemoveAt(Count - 1);
            }
        }
    }

    /// <summary>
    /// A fixed list of sample files that the application offers.
    /// </summary>
    public interface ISampleFilesCollection : IEnumerable<IFile>
    {
    }
}
