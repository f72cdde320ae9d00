/*
 * Holds a token set with its expiry time and decides whether it has expired against local time,
 * keeping a five-second margin.
 */
using Newtonsoft.Json;
using System;

namespace Ion.Cloud.Auth.Models {
    public class MscToken {

        public MscToken() {
        }

        public MscToken(string userKey, string accessToken, string refreshToken, string tokenType, DateTime tokenExpire) {
            UserKey = userKey;
            AccessToken = accessToken;
            RefreshToken = refreshToken;
            TokenType = tokenType;
            TokenExpire = tokenExpire;
        }

        public string UserKey { get; set; }
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
        public string TokenType { get; set; }
        public DateTime TokenExpire { get; set; }

        /// <summary>
        /// Time left minus five seconds, recomputed from DateTime.Now on each read; not serialised
        /// since it derives from TokenExpire.
        /// </summary>
        [JsonIgnore]
        public TimeSpan TokenExpiration =>
            TokenExpire
                .Subtract(DateTime.Now)
                .Subtract(TimeSpan.FromSeconds(5));

        public bool IsExpired() {
            // Expiry three seconds ahead gives -2 s, so expired; exactly five seconds left gives
            // zero, still valid.
            if (TokenExpiration.TotalSeconds < 0)
                return true;

            return false;
        }

    }
}
