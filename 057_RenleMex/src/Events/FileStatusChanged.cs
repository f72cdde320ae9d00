/*
 * Event carrying a cache, one of its files and that file's new status; CacheService publishes it
 * through Event.Publish.
 */
using System;
using Ion.Tools.Common;

namespace RenleMex.Events
{
    public class FileStatusChanged : PubSubEvent<Tuple<ICacheOperations, ICachedFile, FileStatus>>
    {
        public FileStatusChanged(ICacheOperations cache, ICachedFile file, FileStatus status) : base(Tuple.Create(cache, file, status))
        {
        }
    }
}
