/*
 * Maps the JSON token response and turns the relative expires_in lifetime into an absolute local
 * expiry time.
 */
using Newtonsoft.Json;
using System;

namespace Ion.Cloud.Auth.Models;

public class MscTokenHolder
{
    private int _tokenExpiration;
    private DateTime _expireTime;

    [JsonProperty("access_token")]
    public string AccessToken { get; set; }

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
            // The expiry is fixed when this value is set, which happens during deserialization:
            // expires_in 3600 set at 10:00 gives an expiry of 11:00 local time. If expires_in is
            // absent, the expiry stays DateTime.MinValue.
            _expireTime = DateTime.Now.AddSeconds(_tokenExpiration);
        }
    }


    [JsonProperty("auth_api_url")]
    public string AuthApiUrl { get; set; }


    internal DateTime GetExpirationDateTime()
    {
        return _expireTime;
    }
}
