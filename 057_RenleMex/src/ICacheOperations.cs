using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Ion.Cloud.Service.Models.Delegates;
using Ion.Tools.Results;

namespace RenleMex
{
    /// <summary>
    /// What a sync pass needs from the cache: its files, the cloud's reach and version of a file,
    /// and the transfers both ways, which give back the updated cache entry.
    /// </summary>
    public interface ICacheOperations
    {
        Task<Result> IsCloudAvailable();
        IEnumerable<ICachedFile> GetFiles();
        Task<Result<int>> GetLastVersionFromCloud(ICachedFile file, CancellationToken cancellationToken);
        Task<Result<ICachedFile>> UploadToCloud(ICachedFile file, CancellationToken cancellationToken, bool force, StreamProgressDelegate progress);
        Task<Result<ICachedFile>> DownloadFromCloud(ICachedFile file, CancellationToken cancellationToken, bool force, StreamProgressDelegate progress);
    }
}
