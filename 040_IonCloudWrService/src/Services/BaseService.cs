/*
 * Shared base for the Wr services, holding the API client, auth service and logger that subclasses
 * pass in. Subclasses call AssignBearerToken before their API requests. A false return means no
 * token was obtained, and callers turn it into ReturnErrorGettingAccessToken's failure.
 */
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Ion.Cloud.Auth.Models.Contracts;
using Ion.Cloud.Wr.Service.WrApi;
using Ion.Tools.IonLogger;
using Ion.Tools.Results;

namespace Ion.Cloud.Wr.Service.Services
{
    public abstract class BaseService
    {
        protected readonly IClient _iClient;
        protected readonly IAuthService _authService;
        protected readonly IIonLogger _logger;

        protected BaseService(IClient iClient, IAuthService authService, IIonLogger logger)
        {
            _iClient = iClient;
            _authService = authService;
            _logger = logger;
        }

        protected async Task<bool> AssignBearerToken()
        {
            var tokenResult = await _authService.GetAccessToken();
            if (tokenResult == null || tokenResult.IsFailed)
            {
                return false;
            }

            // The token is written into the default headers of the client's shared HttpClient, so
            // it stays in place for every later request made through that client.
            _iClient.HttpClient.DefaultRequestHeaders.Authorization =
                new AuthenticationHeaderValue("Bearer", tokenResult.Value);
            return true;
        }

        protected Result ReturnErrorGettingAccessToken()
        {
            return CreateCustomError("Error getting Access Token!", -1);
        }

        /// <summary>
        /// The status goes into the failure message and also into an attached Error reason; every
        /// caller in these services passes -1.
        /// </summary>
        protected Result CreateCustomError(string strIn, int status)
        {
            return Result.Fail(strIn, status)
                .WithReason(new Error(status));
        }
    }
}
