using Newtonsoft.Json;
using System;

namespace Ion.Cloud.AzureAdB2C
{
    /// <summary>
    /// Token reply of the sign-in endpoint. Serializable, since the file cache stores it with the
    /// BinaryFormatter; the expiry is fixed in local time when expires_in is read.
    /// </summary>
    [Serializable]
    public class MsTokenHolder
    {
        private int _tokenExpiration;
        private DateTime _expireTime;

        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        [JsonProperty("id_token")]
        public string IdToken { get; set; }

        [JsonProperty("refresh_token")]
        public string RefreshToken { get; set; }

        [JsonProperty("token_type")]
        public string TokenType { get; set; }

        [JsonProperty("expires_in")]
        public int TokenExpirationSeconds
        {
            get => _tokenExpiration;
            set
            {
                _tokenExpiration = value;
                _expireTime = DateTime.Now.AddSeconds(_tokenExpiration);
            }
        }

        /// <summary>
        /// Counts as expired five seconds early, as the other token holders do.
        /// </summary>
        public bool IsExpired()
        {
            return _expireTime.Subtract(DateTime.Now).Subtract(TimeSpan.FromSeconds(5)).TotalSeconds < 0;
        }
    }
}
