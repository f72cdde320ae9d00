/*
 * Progress callback for stream transfers, given the current count and a total that may be null.
 */
namespace Ion.Cloud.Service.Models.Delegates
{
    public delegate void StreamProgressDelegate(long current, long? total);
}
