using System.Net;

namespace Ion.Cloud.Service.Models.WebApi
{
    public static class HttpCodeToStatusCodeTranslator
    {
        /// <summary>
        /// Maps an HTTP status to a StatusCode. Every 2xx code counts as Success. Only 400, 401, 402,
        /// 403 and 404 have their own codes; 402 stands for an exceeded storage quota. Any other
        /// code, redirects and 5xx included, gives UnknownError.
        /// </summary>
        public static StatusCode Convert(HttpStatusCode httpStatusCode)
        {
            if ((int) httpStatusCode >= 200 && (int) httpStatusCode < 300)
            {
                return StatusCode.Success;
            }

            if (httpStatusCode == HttpStatusCode.BadRequest)
            {
                return StatusCode.ClientError;
            }

            if (httpStatusCode == HttpStatusCode.Unauthorized)
            {
                return StatusCode.AuthError;
            }

            if (httpStatusCode == HttpStatusCode.PaymentRequired)
            {
                return StatusCode.StorageQuotaExceededError;
            }

            if (httpStatusCode == HttpStatusCode.Forbidden)
            {
                return StatusCode.PermissionError;
            }

            if (httpStatusCode == HttpStatusCode.NotFound)
            {
                return StatusCode.ResourceNotFoundError;
            }
            
            return StatusCode.UnknownError;
        }
    }
}
