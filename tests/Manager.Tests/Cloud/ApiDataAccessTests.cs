/*
 * Checks two parts of the web API client layer. Asking for the last version of a file the server
 * never stored must succeed with no value. HTTP status codes must map onto the library's
 * StatusCode values.
 */
using System.Net;
using System.Threading;
using Ion.Cloud.Service.Models.WebApi;
using Ion.Cloud.WebApi;
using Xunit;

namespace Manager.Tests.Cloud
{
    public class ApiDataAccessTests
    {
        /// <summary>
        /// Shared non-cancelling token, so that the calls below can pass it by a short name.
        /// </summary>
        private static readonly CancellationToken None = CancellationToken.None;

        [Fact]
        public void LastVersionOfAMissingFileIsNoneYet()
        {
            using (var cloud = new CloudFixture())
            {
                var last = cloud.Api.GetLastVersion("new.txt", cloud.GetToken(), None, false).Result;
                // A missing file is not an error here: the status is Success and the value is
                // null, rather than a failure code.
                Assert.Equal(StatusCode.Success, last.Status.Code);
                Assert.Null(last.Value);
            }
        }

        /// <summary>
        /// 200 and 204 both count as success, 402 maps to the quota error and 403 to the permission
        /// error, while a redirect and a server error alike end as UnknownError.
        /// </summary>
        [Theory]
        [InlineData(HttpStatusCode.OK, StatusCode.Success)]
        [InlineData(HttpStatusCode.NoContent, StatusCode.Success)]
        [InlineData(HttpStatusCode.PaymentRequired, StatusCode.StorageQuotaExceededError)]
        [InlineData(HttpStatusCode.Forbidden, StatusCode.PermissionError)]
        [InlineData(HttpStatusCode.Redirect, StatusCode.UnknownError)]
        [InlineData(HttpStatusCode.InternalServerError, StatusCode.UnknownError)]
        public void HttpCodesTranslateToStatusCodes(HttpStatusCode http, StatusCode expected)
        {
            Assert.Equal(expected, HttpCodeToStatusCodeTranslator.Convert(http));
        }
    }
}
