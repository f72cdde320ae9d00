/*
 * Empties a concurrent queue by dequeuing and discarding items until it reports empty.
 */
namespace Ion.Sdk.Shared
{
    using System.Collections.Concurrent;

    internal static class QueueExtenstions
    {
        public static void Clear<T>(this ConcurrentQueue<T> queue)
        {
            while (!queue.IsEmpty)
            {
                queue.TryDequeue(out _);
            }
        }
    }
}
