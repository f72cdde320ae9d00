/*
 * Turns each web-report call into an HTTP request on the held HttpClient and turns the reply text
 * into a result: the editor address call posts the report data as UTF-8 JSON, and the three list
 * calls build a GET query through ListAsync. Every request passes through SendAsync, which reads
 * the reply text before judging the status so that a failing reply can be thrown with its body and
 * headers. The response-as-string flag changes only how the editor address reply is read, while
 * list replies are always parsed as JSON into Content.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Ion.Cloud.Wr.Service.WrApi
{
    /// <summary>
    /// The web-report service: the editor address for a data file and template, and the user's
    /// templates, report drafts and filters, one page per call.
    /// </summary>
    public interface IClient
    {
        HttpClient HttpClient { get; }

        /// <summary>
        /// Affects only EditorUrlAsync, and stays in effect for every later call on this client
        /// until it is set again.
        /// </summary>
        void SetResponseAsString(bool responseAsString);

        Task<string> EditorUrlAsync(ReportEditorData body, CancellationToken cancellationToken);

        Task<Content> ListUserTemplatesAsync(int? currentPage, int? rowsPerPage, string sortingProperty, CancellationToken cancellationToken);

        Task<Content> ListReportDraftsAsync(int? currentPage, int? rowsPerPage, string sortingProperty, CancellationToken cancellationToken);

        Task<Content> ListUserFiltersAsync(int? currentPage, int? rowsPerPage, string sortingProperty, CancellationToken cancellationToken);
    }

    /// <summary>
    /// Sends the calls relative to the HttpClient's base address; a reply outside 2xx and 3xx
    /// throws WrApiException with the reply's text.
    /// </summary>
    public class Client : IClient
    {
        private bool _responseAsString;

        public Client(HttpClient httpClient)
        {
            HttpClient = httpClient;
        }

        public HttpClient HttpClient { get; }

        public void SetResponseAsString(bool responseAsString)
        {
            _responseAsString = responseAsString;
        }

        public async Task<string> EditorUrlAsync(ReportEditorData body, CancellationToken cancellationToken)
        {
            var content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            var text = await SendAsync(new HttpRequestMessage(HttpMethod.Post, "WebReports/EditorUrl") { Content = content }, cancellationToken);
            // With the flag off the reply is parsed as a JSON string, so a reply of "\"abc\""
            // becomes abc without its quotes; with the flag on the raw text is returned as sent.
            return _responseAsString ? text : JsonConvert.DeserializeObject<string>(text);
        }

        public Task<Content> ListUserTemplatesAsync(int? currentPage, int? rowsPerPage, string sortingProperty, CancellationToken cancellationToken)
            => ListAsync("WebReports/Templates", currentPage, rowsPerPage, sortingProperty, cancellationToken);

        public Task<Content> ListReportDraftsAsync(int? currentPage, int? rowsPerPage, string sortingProperty, CancellationToken cancellationToken)
            => ListAsync("WebReports/Drafts", currentPage, rowsPerPage, sortingProperty, cancellationToken);

        public Task<Content> ListUserFiltersAsync(int? currentPage, int? rowsPerPage, string sortingProperty, CancellationToken cancellationToken)
            => ListAsync("WebReports/Filters", currentPage, rowsPerPage, sortingProperty, cancellationToken);

        /// <summary>
        /// Only the values given go into the query, e.g. "WebReports/Templates?page=2".
        /// </summary>
        private async Task<Content> ListAsync(string route, int? currentPage, int? rowsPerPage, string sortingProperty, CancellationToken cancellationToken)
        {
            // For example currentPage 3, rowsPerPage 50 and sortingProperty "name desc" on the
            // drafts route give
            // "WebReports/Drafts?page=3&rowsPerPage=50&sortingProperty=name%20desc"; the numbers
            // need no escaping, the sort name is escaped, and with all three null the bare route
            // is sent.
            var query = new List<string>();
            if (currentPage != null)
                query.Add("page=" + currentPage);
            if (rowsPerPage != null)
                query.Add("rowsPerPage=" + rowsPerPage);
            if (sortingProperty != null)
                query.Add("sortingProperty=" + System.Uri.EscapeDataString(sortingProperty));
            var url = query.Any() ? route + "?" + string.Join("&", query) : route;
            var text = await SendAsync(new HttpRequestMessage(HttpMethod.Get, url), cancellationToken);
            return JsonConvert.DeserializeObject<Content>(text);
        }

        private async Task<string> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // The using disposes the response once its text is read or the exception is thrown.
            using (var response = await HttpClient.SendAsync(request, cancellationToken))
            {
                // The text is read before the status check so it can go into the exception; a
                // reply with no content gives null text.
                var text = response.Content == null ? null : await response.Content.ReadAsStringAsync();
                var status = (int)response.StatusCode;
                if (!WrApiStatusTest.IsStatusSuccess(status))
                {
                    // Only the response headers are copied, each name with all of its values;
                    // content headers are not included.
                    var headers = response.Headers.ToDictionary(h => h.Key, h => h.Value);
                    throw new WrApiException("The HTTP status code of the response was not expected (" + status + ").", status, text, headers, null);
                }

                return text;
            }
        }
    }
}
