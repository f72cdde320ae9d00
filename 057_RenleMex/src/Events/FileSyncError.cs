/*
 * Event carrying a cache, one of its files and an error reported for that file, packed into one
 * tuple.
 */
using System;
using Ion.Tools.Common;
using Ion.Tools.Results;

namespace RenleMex.Events
{
    public class FileSyncError : PubSubEvent<Tuple<ICacheOperations, ICachedFile, Error>>
    {
        public FileSyncError(ICacheOperations cache, ICachedFile file, Error error) : base(Tuple.Create(cache, file, error))
        {
        }
    }
}
