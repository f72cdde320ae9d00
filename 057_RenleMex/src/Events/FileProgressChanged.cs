using System;
using Ion.Tools.Common;

namespace RenleMex.Events
{
    /// <summary>
    /// Bytes moved so far and the total, which is null while unknown.
    /// </summary>
    public class FileProgressChanged : PubSubEvent<Tuple<ICacheOperations, ICachedFile, long, long?>>
    {
        public FileProgressChanged(ICacheOperations cache, ICachedFile file, long current, long? total) : base(Tuple.Create(cache, file, current, total))
        {
        }
    }
}
