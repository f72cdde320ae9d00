namespace RenleMex
{
    /// <summary>
    /// Where the cache keeps its files.
    /// </summary>
    public class CacheOptions
    {
        public string CacheDirectoryPath { get; set; }
    }
}
