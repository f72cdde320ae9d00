/*
 * Keeps one user's token set and the instant it expires, in a form that can be stored as JSON and
 * reloaded, and judges expiry against the local clock with a five-second safety margin.
 */
using System;
using Newtonsoft.Json;

namespace Ion.Cloud.Auth.Models
{
    public class MscTokenPersistent
    {
        public string UserKey { get; set; }
        public bool IsPersistent { get; set; }
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
        public string TokenType { get; set; }
        public DateTime TokenExpire { get; set; }

        /// <summary>
        /// Left out of JSON because it is recomputed on every read; with TokenExpire three seconds
        /// ahead it yields minus two seconds.
        /// </summary>
        [JsonIgnore]
        public TimeSpan TokenExpiration
        {
            get
            {
                return TokenExpire.Subtract(DateTime.Now).Subtract(TimeSpan.FromSeconds(5));
            }
        }

        public MscTokenPersistent()
        {

        }

        public MscTokenPersistent(string userKey, bool isPersistent, MscTokenHolder holder)
        {
            UserKey = userKey;
            IsPersistent = isPersistent;

            AccessToken = holder.AccessToken;
            RefreshToken = holder.RefreshToken;
            TokenType = holder.TokenType;
            TokenExpire = holder.GetExpirationDateTime();
        }

        /// <summary>
        /// True once fewer than five seconds remain before TokenExpire.
        /// </summary>
        public bool IsExpired()
        {
            if (this.TokenExpiration.TotalSeconds < 0)
                return true;
            else
                return false;
        }
    }
}
