/*
 * Contract for an authentication session: API-key login, logout, login-state check and
 * access-token retrieval.
 */
using Ion.Tools.Results;
using System.Threading.Tasks;

namespace Ion.Cloud.Service.Models.Interfaces
{
    public interface IAuthContext
    {
        Task<Result<bool>> LogIn(string apiKey, bool persistent);
        Task<Result> LogOut();
        bool IsLoggedIn();
        Result<string> GetAccessToken();
    }
}
