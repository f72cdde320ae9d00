/*
 * Creates a private cloud server for one test: a fresh temporary data folder, a free loopback
 * port, one accepted API key, and the token lifetime and storage quota the test chooses. The
 * constructor starts the server and builds an ApiDataAccess client on its base URL. GetToken signs
 * in over plain HTTP to obtain a bearer token. Dispose stops the server and deletes the folder, so
 * each fixture belongs in a using block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using CloudServiceStub;
using Ion.Cloud.Service.Models.Configuration;
using Ion.Cloud.Service.Models.HttpResolver;
using Ion.Cloud.WebApi;
using Newtonsoft.Json.Linq;

namespace Manager.Tests.Cloud
{
    /// <summary>
    /// Starts the cloud stand-in on a free loopback port over an empty data folder, and gives the
    /// document API client pointed at it with the setting the program reads.
    /// </summary>
    public sealed class CloudFixture : IDisposable
    {
        public const string ApiKey = "test-api-key";

        public CloudServer Server { get; }
        public ApiDataAccess Api { get; }
        public string DataRoot { get; }

        /// <summary>
        /// The defaults give an unlimited quota (long.MaxValue) and one-hour tokens; tests pass
        /// smaller values to reach quota or expiry paths.
        /// </summary>
        public CloudFixture(long quota = long.MaxValue, int tokenLifetimeSeconds = 3600)
        {
            DataRoot = Path.Combine(Path.GetTempPath(), "cloud-" + Guid.NewGuid().ToString("N"));
            // Port 0 lets the operating system pick a free port. The listener is stopped right
            // away so that the server can bind that same port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Server = new CloudServer(DataRoot, port, new[] { ApiKey }, tokenLifetimeSeconds, quota);
            Server.Start();
            Api = new ApiDataAccess(new HttpResolver(new DmsWsAppConfig(Server.BaseUrl)));
        }

        public string GetToken()
        {
            using (var client = new HttpClient())
            {
                // Password grant that sends the API key as the username. The fixture's server
                // accepts only that key.
                var reply = client.PostAsync(Server.BaseUrl + "OAuth/Token", new FormUrlEncodedContent(new Dictionary<string, string>
                {
                    { "username", ApiKey }, { "grant_type", "password" }, { "client_id", "test" },
                })).Result;
                // The reply is parsed as JSON and its access_token is returned. If the field is
                // absent, the cast yields null rather than throwing.
                return (string)JObject.Parse(reply.Content.ReadAsStringAsync().Result)["access_token"];
            }
        }

        public void Dispose()
        {
            Server.Dispose();
            // Recursive delete of everything the test wrote, run only after the server has been
            // disposed.
            Directory.Delete(DataRoot, true);
        }
    }
}
