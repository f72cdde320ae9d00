using System;
using System.Collections.Concurrent;
using System.Net.Http;
using Ion.Cloud.Service.Models.Configuration;

namespace Ion.Cloud.Service.Models.HttpResolver
{
    /// <summary>
    /// Hands out one shared HttpClient per name; "int-api" is the document API, whose base address
    /// comes from the configuration.
    /// </summary>
    public class HttpResolver : IHttpResolver
    {
        public const string DmsApiClientName = "int-api";

        private readonly ConcurrentDictionary<string, HttpClient> _clients = new ConcurrentDictionary<string, HttpClient>();
        private readonly DmsWsAppConfig _config;

        public HttpResolver(DmsWsAppConfig config)
        {
            _config = config;
        }

        /// <summary>
        /// A name other than the document API's gets a client without a base address.
        /// </summary>
        public HttpClient CreateClient(string name)
        {
            return _clients.GetOrAdd(name, n => n == DmsApiClientName
                ? new HttpClient { BaseAddress = new Uri(_config.DmsApiEndPoint) }
                : new HttpClient());
        }
    }
}
