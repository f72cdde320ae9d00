/*
 * Formats a byte count with binary units: counts below 1024 as bytes, then as KB, MB and GB.
 */
namespace Ion.Tools.Common
{
    public static class FileSizeExtensions
    {
        public static string GetFriendlyBytesSizeText(this long size)
        {
            const long _1K = 1L << 10; //1024
            const long _1M = 1L << 20; //1048576
            const long _1G = 1L << 30; //1073741824
            
            // The long divisions truncate, so 1536 gives "1 KB" and 1610612736 gives "1 GB".
            // Negative sizes fall into the bytes branch.
            if (size < _1M)
            {
                return (size < _1K) ? $"{size} B" : $"{size / _1K:#.##} KB";
            }
            else if(size < _1G)
            {
                return $"{size / _1M:#.##} MB";
            }
            else
            {
                return $"{size / _1G:#.##} GB";
            }
        }
    }
}
