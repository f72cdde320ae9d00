/*
 * Holds one token in memory and obtains it from the auth endpoint with a password-grant form post
 * keyed by an API key. LogIn reuses the stored token while it is unexpired and belongs to the same
 * key; otherwise it clears the token and requests a new one through AcquireTokenAsync.
 * AcquireTokenAsync reads the endpoint, client id and grant type from the static
 * AuthConfigData.Instance at call time. GetMscToken and GetAccessToken build on LogIn, renewing an
 * expired token with the key it was issued for, and LogOut drops the stored token.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Ion.Cloud.Auth.Models;
using Ion.Cloud.Auth.Models.Contracts;
using Ion.Cloud.Auth.Models.Enums;
using Ion.Tools.IonLogger;
using Ion.Tools.Results;
using Newtonsoft.Json;
using System.Linq;

namespace Ion.Cloud.Auth;

public class AuthContext : IAuthService
{
    private readonly IIonLogger _logger;
    private TokenManager _tkManager = new();

    internal AuthContext(IIonLogger logger)
    {
        _logger = logger;
    }

    #region IAuthService Members

    public async Task<LogInStatus> LogIn(string apiKey)
    {
        try
        {
            if (_tkManager.GetMscTokenPersistent() == null || _tkManager.GetMscTokenPersistent().UserKey != apiKey || _tkManager.GetMscTokenPersistent().IsExpired())
            {
                // Clearing first means a failed request leaves no token stored, so IsLoggedIn
                // reports false afterwards.
                _tkManager.SetMscTokenPersistent(null);
                Result<MscToken> result = await AcquireTokenAsync(apiKey);
                if (result.IsFailed)
                {
                    // The first error's status carries the LogInStatus value that
                    // AcquireTokenAsync passed to Result.Fail, such as TokenError or GeneralError.
                    return (LogInStatus)result.Errors.First().Status;
                }
                _tkManager.SetMscTokenPersistent(result.Value);
                return LogInStatus.Ok;
            }
                
            return LogInStatus.Ok;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error in AuthContext::LogIn");

            return LogInStatus.Exception;
        }
    }

    public Result LogOut()
    {
        _tkManager.SetMscTokenPersistent(null);
        return Result.Ok();
    }

    public bool IsLoggedIn()
    {
        if (_tkManager.GetMscTokenPersistent() == null || _tkManager.GetMscTokenPersistent().IsExpired())
        {
            return false;
        }

        return true;
    }

    public async Task<Result<MscToken>> GetMscToken()
    {
        try
        {
            if (IsLoggedIn())
            {
                return Result.Ok(_tkManager.GetMscTokenPersistent());
            }

            // Reaching here with a stored token means it has expired, so it is renewed with the
            // key it was issued for. If renewal fails, LogIn has already cleared the token, and
            // the next call ends in the "Access token NULL!" branch.
            if (_tkManager.GetMscTokenPersistent() != null)
            {
                if (await LogIn(_tkManager.GetMscTokenPersistent().UserKey) != LogInStatus.Ok)
                {
                    string errMsg = "Failed Logging on from GetMscToken()";
                    _logger.Information(errMsg);
                    return (Result<MscToken>)Result.Fail(errMsg, -1);
                }

                return Result.Ok(_tkManager.GetMscTokenPersistent());
            }

            return (Result<MscToken>)Result.Fail("Access token NULL!", -1);

        }
        catch (Exception ex)
        {
            _logger.Error(ex,"Failed to get AccessToken");
            // Returns null rather than a failed result; GetAccessToken checks for that case.
            return null;
        }
    }

    /// <summary>
    /// Use to acquire Access Token.
    /// </summary>
    /// <returns>String Access Token</returns>
    public async Task<Result<string>> GetAccessToken()
    {
        //Get MscToken LogIn is not Ok
        var result = await GetMscToken();

        if (result == null || result.IsFailed)
        {
            return (Result<string>)Result.Fail("Error getting access token", -1);
        }

        return Result.Ok(result.Value.AccessToken);
    }

    private async Task<Result<MscToken>> AcquireTokenAsync(string username)
    {
        _logger.Debug("Entering AcquireTokenAsync");
        FormUrlEncodedContent postContent = new(new Dictionary<string, string>
        {
            { "username", username },
            { "grant_type",AuthConfigData.Instance.GrantType},
            { "client_id",AuthConfigData.Instance.ClientId},
        });
        _logger.Debug("IHttpClientCreated!");
        _logger.Debug("PostAsync to OAuth/Token!");
        try
        {
            // The relative path resolves against the endpoint base address, so the endpoint needs
            // a trailing slash for its own path segments to be kept.
            HttpResponseMessage httpResponse = await GetHttpClient().PostAsync("OAuth/Token", postContent);

            if (!httpResponse.IsSuccessStatusCode)
            {
                string readAsStringAsync = await httpResponse.Content.ReadAsStringAsync();
                _logger.Error("Failed to acquire token : {Response}", readAsStringAsync);
                return (Result<MscToken>)Result.Fail((int)LogInStatus.TokenError);
            }

            _logger.Debug("PostAsync Finished!");

            MscTokenHolder mscTokenHolder = JsonConvert.DeserializeObject<MscTokenHolder>(await httpResponse.Content.ReadAsStringAsync());

            if (mscTokenHolder == null)
            {
                // The body is read again only to log the raw text that deserialized to null, for
                // example a response body of the literal null.
                string readAsStringAsync3 = await httpResponse.Content.ReadAsStringAsync();
                _logger.Error("Failed to Deserialize token : {Response}", readAsStringAsync3);
                return (Result<MscToken>)Result.Fail((int)LogInStatus.TokenError);
            }

            mscTokenHolder.AuthApiUrl = AuthConfigData.Instance.DmsAuthEndPoint;

            return Result.Ok(GetToken(username, mscTokenHolder));
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Exception in {fName}:", "AcquireTokenAsync");
            return (Result<MscToken>)Result.Fail((int)LogInStatus.GeneralError);
        }
    }

    /// <summary>
    /// Copies the deserialized fields into the stored token and records the key it was issued for,
    /// which LogIn compares on later calls.
    /// </summary>
    private MscToken GetToken(string userKey, MscTokenHolder holder)
    {
        return new MscToken
        {
            AccessToken = holder.AccessToken,
            RefreshToken = holder.RefreshToken,
            TokenExpire = holder.GetExpirationDateTime(),
            TokenType = holder.TokenType,
            UserKey = userKey
        };
    }

    private HttpClient GetHttpClient()
    {
        return new HttpClient
        {
            BaseAddress = new Uri(AuthConfigData.Instance.DmsAuthEndPoint)
        };
    }

    #endregion
}
