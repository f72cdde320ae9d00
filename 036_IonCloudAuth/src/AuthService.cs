/*
 * Exposes the authentication operations through a wrapper that forwards every call to a private
 * AuthContext. The overload taking AuthConfigData replaces the static AuthConfigData.Instance.
 * Every AuthContext reads that instance when it sends a request, so this changes the settings for
 * all instances. The other overload keeps whatever settings are current.
 */
using Ion.Cloud.Auth.Models;
using Ion.Cloud.Auth.Models.Contracts;
using Ion.Cloud.Auth.Models.Enums;
using Ion.Tools.IonLogger;
using Ion.Tools.Results;
using System.Threading.Tasks;

namespace Ion.Cloud.Auth;

public class AuthService : IAuthService
{
    private readonly IAuthService _authService;

    private AuthService(IIonLogger logger)
    {
        _authService = new AuthContext(logger);
    }

    public static IAuthService CreateInstance(AuthConfigData configData, IIonLogger logger )
    {
        AuthService service = new(logger);
        AuthConfigData.Instance = configData;
        return service;
    }

    public static IAuthService CreateInstance(IIonLogger logger)
    {
        return new AuthService(logger);
    }

    #region IAuthService Members
    public Task<LogInStatus> LogIn(string apiKey)
    {
        return _authService.LogIn(apiKey);
    }

    public Result LogOut()
    {
        return _authService.LogOut();
    }

    public bool IsLoggedIn()
    {
        return _authService.IsLoggedIn();
    }

    public Task<Result<string>> GetAccessToken()
    {
        return _authService.GetAccessToken();
    }
    public Task<Result<MscToken>> GetMscToken()
    {
        return _authService.GetMscToken();
    }
    #endregion
}
