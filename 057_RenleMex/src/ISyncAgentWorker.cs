using System.Threading;

namespace RenleMex
{
    /// <summary>
    /// Runs sync passes over the cache; the limits cap the transfers that run at once, 0 for none.
    /// </summary>
    internal interface ISyncAgentWorker
    {
        int MaxConcurrentUploads { get; set; }
        int MaxConcurrentDownloads { get; set; }
        ISyncAgentWorkerState State { get; }
        void DoWork(ICacheOperations cacheOperations, CancellationToken cancellationToken);
    }

    internal interface ISyncAgentWorkerState
    {
        CloudStatus CloudStatus { get; }
    }
}
