/*
 * Declares the authentication contract: logging in with an API key, logging out, checking login
 * state, and fetching tokens asynchronously.
 */
using Ion.Cloud.Auth.Models.Enums;
using Ion.Tools.Results;

using System.Threading.Tasks;

using Result = Ion.Tools.Results.Result;

namespace Ion.Cloud.Auth.Models.Contracts {
    public interface IAuthService {

        Task<LogInStatus> LogIn(string apiKey);

        Result LogOut();

        bool IsLoggedIn();

        Task<Result<string>> GetAccessToken();

        Task<Result<MscToken>> GetMscToken();

    }

}
