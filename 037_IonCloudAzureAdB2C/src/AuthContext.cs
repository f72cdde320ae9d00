using Newtonsoft.Json;
using System;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace Ion.Cloud.AzureAdB2C
{
    /// <summary>
    /// Signs in with username and password against one fixed token endpoint and caches each token
    /// under a hash of the credentials.
    /// </summary>
    public sealed class AuthContext
    {
        #region Fields (static)

        private static readonly string httpAddress = System.Configuration.ConfigurationManager.AppSettings["AzureAdB2CTokenEndPoint"] ?? "https://login.microsoftonline.com/example-tenant.onmicrosoft.com/oauth2/v2.0/token?p=B2C_1_Sample_Auth";
        private const string clientId = "<client-id>";

        private static readonly HttpClient _httpClient = new HttpClient();

        #endregion Fields (static)

        #region Fields

        /// <summary>
        /// Shared by all instances, so two AuthContext objects cannot both miss the cache and log in
        /// at once for the same credentials.
        /// </summary>
        private static readonly object _tokenLocker = new object(); // Mutex lock

        #endregion Fields

        #region Methods

        public MsTokenHolder AcquireTokenAsync(string username, string password) // Login with User by username and password
        {
            lock (_tokenLocker) // Our critical code section
            {
                // The ">>" separator keeps the cache key tied to the credential pair, so the
                // password is never stored as the key.
                var hash = GetHashString($"{username}>>{password}"); // Caclulate SHA256 for credentials
                var token = LocalFileCache.Instance.GetTokenByHash(hash); // Try to read from cache
                if (token != null)
                    return token; // Token found in cache

                // Synchronous wait for HTTP.Login action to complete and return token
                MsTokenHolder result = Task.Run(async () => await GetToken(username, password)).Result;
                // A failed login yields null and is not cached, so the next call tries the server
                // again.
                if (result != null)
                    LocalFileCache.Instance.PutTokenByUsername(hash, result); // There were no previous token - insert new token into cache
                return result; // New!! login access to AAD B2C
            }
        }

        /// <summary>
        /// Any status other than 200 returns null rather than throwing, so a rejected login and a
        /// wrong password look the same to the caller.
        /// </summary>
        private async Task<MsTokenHolder> GetToken(string username, string password) // Async part for AAD.Login
        {
            var content = new FormUrlEncodedContent(new System.Collections.Generic.Dictionary<string, string>()
            {
                { "username", username },
                { "password", password },
                { "grant_type", "password" },
                { "scope", "openid <client-id> offline_access" },
                { "client_id", clientId },
                { "response_type", "token id_token" }
            });

           var response = _httpClient.PostAsync(httpAddress, content).Result; ;

            if (response.StatusCode != HttpStatusCode.OK)
                return null;

            return JsonConvert.DeserializeObject<MsTokenHolder>(await response.Content.ReadAsStringAsync());
        }

        /// <summary>
        /// SHA256 gives 32 bytes, so GetHashString always returns 64 uppercase hex characters.
        /// </summary>
        public static byte[] GetHash(string inputString) => SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(inputString));

        public static string GetHashString(string inputString)
        {
            var sb = new StringBuilder();
            foreach (var b in GetHash(inputString))
                sb.Append(b.ToString("X2"));
            return sb.ToString();
        }

        #endregion Methods
    }
}
