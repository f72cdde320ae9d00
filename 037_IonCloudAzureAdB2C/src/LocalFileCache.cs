/*
 * Keeps one process-wide dictionary of tokens keyed by a hash string, persisted to a file in the
 * user's temp folder. The single instance is built lazily, and its constructor loads the file,
 * dropping expired entries and falling back to an empty dictionary if loading throws. Lookups
 * evict expired entries from memory only, while each accepted insert rewrites the whole file. The
 * file holds binary-serialized bytes encrypted with DPAPI under the current user scope, so only
 * that Windows user can read them back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;

namespace Ion.Cloud.AzureAdB2C
{
    public class LocalFileCache
    {
        #region Fields (static)

        /// <summary>
        /// The default Lazy mode is thread-safe, so the constructor and its file read run once, on
        /// first access to Instance.
        /// </summary>
        private static readonly Lazy<LocalFileCache> _lazyInstance = new Lazy<LocalFileCache>(() => new LocalFileCache("TknCache.dat"));
        /// <summary>
        /// Static, so file reads and writes are serialized across all instances.
        /// </summary>
        private static readonly object FileLock = new object();

        #endregion Fields (static)

        #region Fields

        private Dictionary<string, MsTokenHolder> _tokenHolders;

        #endregion Fields

        #region Constructors

        internal LocalFileCache(string filePath = "TknCache.dat")
        {
            // A relative name such as "TknCache.dat" is placed in the current user's temp folder.
            var file = new FileInfo(Path.Combine(Path.GetTempPath(), filePath));

            CacheFilePath = file.FullName;

            if (_tokenHolders == null)
            {
                try
                {
                    Deserialize(); // Read from file
                }
                catch (Exception)
                {
                    // Decryption, deserialization or cast failures all land here, and the null
                    // makes the next check allocate an empty dictionary.
                    _tokenHolders = null; // Unreadable file; start with an empty cache
                }
            }

            if (_tokenHolders == null)
                _tokenHolders = new Dictionary<string, MsTokenHolder>(); // Allocate new and empty cache
        }

        #endregion Constructors

        #region Properties (static)

        public static LocalFileCache Instance => _lazyInstance.Value; // Global Singleton

        #endregion Properties (static)

        #region Properties

        public string CacheFilePath { get; }

        #endregion Properties

        #region Methods

        public MsTokenHolder GetTokenByHash(string hash)
        {
            // An empty hash throws instead of counting as a cache miss.
            if (string.IsNullOrEmpty(hash))
                throw new Exception("Ion.Cloud.AzureAdB2C:: Username == NULL!"); // String Hash

            if (_tokenHolders.ContainsKey(hash)) // Cache hit
            {
                var token = _tokenHolders[hash]; // Get token
                if (!token.IsExpired()) // Token not expired
                    return token; // Great, return exising token
                // Removal is in memory only; the file keeps the entry until the next Serialize,
                // and Deserialize skips it on load.
                _tokenHolders.Remove(hash); // Remove expired token
            }

            return null; // Token not found (or expired..)
        }

        public void PutTokenByUsername(string hash, MsTokenHolder token)
        {
            if (string.IsNullOrEmpty(hash) || token == null || string.IsNullOrEmpty(token.AccessToken)) // Basic validation
                return;

            // Dictionary.Add throws on a duplicate key, so the old entry is removed first, making
            // this an overwrite.
            if (_tokenHolders.ContainsKey(hash)) // Already contains same key (AAD expired?)
                _tokenHolders.Remove(hash); // Remove old token

            _tokenHolders.Add(hash, token); // Add it to cache
            Serialize(); // Serialize dictionary to file on persistent storage
        }

        internal void Deserialize() // Used also on initlaization (constructor) of LocalFileCache
        {
            byte[] bytes;
            lock (FileLock)
                bytes = File.Exists(CacheFilePath) ? ProtectedData.Unprotect(File.ReadAllBytes(CacheFilePath), null, DataProtectionScope.CurrentUser) : null;
            if (bytes == null)
                return; // File not exist or empty

            var dict = (Dictionary<string, MsTokenHolder>)FromByteArray(bytes);
            _tokenHolders = new Dictionary<string, MsTokenHolder>();
            foreach (var keyValue in dict)
            {
                if (!keyValue.Value.IsExpired())
                    _tokenHolders.Add(keyValue.Key, keyValue.Value);
            }
        }

        internal void Serialize()
        {
            // Serialization happens outside the lock; only the file write is guarded.
            var bytes = ToByteArray(_tokenHolders);

            lock (FileLock)
                File.WriteAllBytes(CacheFilePath, ProtectedData.Protect(bytes, null, DataProtectionScope.CurrentUser));
        }

        private byte[] ToByteArray(object item) // https://stackoverflow.com/questions/14967517/adding-byte-to-a-dictionary
        {
            if (item == null)
                return null;

            using (var ms = new MemoryStream())
            {
                var bf = new BinaryFormatter();
                bf.Serialize(ms, item);
                return ms.ToArray();
            }
        }

        private static object FromByteArray(byte[] dataIn)
        {
            using (var ms = new MemoryStream())
            {
                var bf = new BinaryFormatter();
                // Write leaves the position at the end, so the stream is rewound before reading,
                // or Deserialize would start at the end.
                ms.Write(dataIn, 0, dataIn.Length);
                ms.Seek(0, SeekOrigin.Begin);
                return bf.Deserialize(ms);
            }
        }

        #endregion Methods
    }
}
