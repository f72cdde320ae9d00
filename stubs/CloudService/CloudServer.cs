// Stand-in for the cloud servers on 127.0.0.1: the token service (OAuth/Token), the password sign-in
// of the Azure AD B2C login (oauth2/v2.0/token), the document API
// (Status, Files/*, Projects/*, ClientData), the web-report API (WebReports/*) and, for the update and
// news server, the files under <data>/static with the statistics service ("stats") and the software
// update check ("latest?category=", from <data>/static/latest/<category>.json).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CloudServiceStub
{
    public sealed class CloudServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly HashSet<string> apiKeys;
        private readonly Dictionary<string, string> users;
        private readonly int tokenLifetimeSeconds;
        private readonly ConcurrentDictionary<string, DateTime> tokens = new ConcurrentDictionary<string, DateTime>();

        public CloudStore Store { get; }
        public string BaseUrl { get; }

        public CloudServer(string dataRoot, int port, IEnumerable<string> apiKeys, int tokenLifetimeSeconds = 3600, long quota = long.MaxValue,
            IDictionary<string, string> users = null)
        {
            this.users = new Dictionary<string, string>(users ?? new Dictionary<string, string>());
            Store = new CloudStore(dataRoot, quota);
            this.apiKeys = new HashSet<string>(apiKeys);
            this.tokenLifetimeSeconds = tokenLifetimeSeconds;
            BaseUrl = $"http://127.0.0.1:{port}/";
            listener.Prefixes.Add(BaseUrl);
        }

        public void Start()
        {
            listener.Start();
            Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = await listener.GetContextAsync();
                    }
                    catch (Exception)
                    {
                        return;
                    }

                    _ = Task.Run(() => Handle(context));
                }
            });
        }

        public void Dispose()
        {
            listener.Close();
        }

        /// <summary>
        /// Ends every token handed out so far, as when they run out.
        /// </summary>
        public void ExpireTokens()
        {
            foreach (var key in tokens.Keys.ToList())
                tokens[key] = DateTime.Now.AddSeconds(-1);
        }

        private void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            try
            {
                var path = request.Url.AbsolutePath.TrimStart('/');
                var route = path.Split('/')[0];
                switch (route)
                {
                    case "OAuth":
                        Token(request, response);
                        break;
                    case "oauth2":
                        UserToken(request, response);
                        break;
                    case "Status":
                    case "Files":
                    case "Projects":
                    case "ClientData":
                    case "WebReports" when !path.StartsWith("WebReports/Editor/") && path != "WebReports/Editor":
                        if (!Authorized(request))
                            throw new StoreException(401, "A valid bearer token is needed.");
                        Api(request, response, path);
                        break;
                    default:
                        Static(request, response, path);
                        break;
                }
            }
            catch (StoreException e)
            {
                Text(response, e.HttpCode, e.Message);
            }
            catch (Exception e)
            {
                Text(response, 500, e.Message);
            }
        }

        private void Token(HttpListenerRequest request, HttpListenerResponse response)
        {
            var form = HttpUtility.ParseQueryString(ReadText(request));
            // A standard OAuth 2.0 token endpoint answers a bad grant with a JSON body whose error
            // field names the code; this stub sends invalid_grant as plain text instead.
            if (request.HttpMethod != "POST" || form["grant_type"] != "password" || !apiKeys.Contains(form["username"] ?? ""))
                throw new StoreException(400, "invalid_grant");
            var token = Guid.NewGuid().ToString("N");
            tokens[token] = DateTime.Now.AddSeconds(tokenLifetimeSeconds);
            Json(response, new JObject
            {
                ["access_token"] = token,
                ["refresh_token"] = Guid.NewGuid().ToString("N"),
                ["token_type"] = "bearer",
                ["expires_in"] = tokenLifetimeSeconds,
                ["auth_api_url"] = BaseUrl,
            });
        }

        /// <summary>
        /// Password sign-in of a user given with --user; the reply carries an id token too.
        /// </summary>
        private void UserToken(HttpListenerRequest request, HttpListenerResponse response)
        {
            var form = HttpUtility.ParseQueryString(ReadText(request));
            // Azure AD B2C's password sign-in also requires client_id and scope, accepts a
            // refresh_token grant and answers failures with a JSON error object; this stub checks
            // only grant_type, username and password, rejects every other grant and sends
            // invalid_grant as plain text.
            if (request.HttpMethod != "POST" || form["grant_type"] != "password" || !users.TryGetValue(form["username"] ?? "", out var password) || password != form["password"])
                throw new StoreException(400, "invalid_grant");
            var token = Guid.NewGuid().ToString("N");
            tokens[token] = DateTime.Now.AddSeconds(tokenLifetimeSeconds);
            // Azure AD B2C issues the id token as a signed JWT carrying the user's claims; this
            // stub hands out a random hex string, so nothing can be read from it.
            Json(response, new JObject
            {
                ["access_token"] = token,
                ["id_token"] = Guid.NewGuid().ToString("N"),
                ["refresh_token"] = Guid.NewGuid().ToString("N"),
                ["token_type"] = "Bearer",
                ["expires_in"] = tokenLifetimeSeconds,
            });
        }

        private bool Authorized(HttpListenerRequest request)
        {
            var header = request.Headers["Authorization"] ?? "";
            return header.StartsWith("Bearer ") && tokens.TryGetValue(header.Substring(7), out var expires) && expires > DateTime.Now;
        }

        private static int Page(HttpListenerRequest request) => int.TryParse(request.QueryString["CurrentPage"] ?? request.QueryString["page"], out var p) ? p : 1;

        private static int Seconds(HttpListenerRequest request) => int.TryParse(request.QueryString["LockTimeOutInSeconds"], out var s) ? s : 60;

        private static int? LastVersion(HttpListenerRequest request) => int.TryParse(request.QueryString["LastVersion"], out var v) ? v : (int?)null;

        private static int? Version(HttpListenerRequest request) => int.TryParse(request.QueryString["version"], out var v) ? v : (int?)null;

        private void Api(HttpListenerRequest request, HttpListenerResponse response, string path)
        {
            var parts = path.Split(new[] { '/' }, 3);
            var area = parts[0];
            var action = parts.Length > 1 ? parts[1] : "";
            var rest = Uri.UnescapeDataString(parts.Length > 2 ? parts[2] : "");
            var project = area == "Projects";
            var verb = request.HttpMethod;

            if (area == "Status")
            {
                Json(response, new JObject { ["Status"] = "Ok", ["Time"] = DateTime.Now });
                return;
            }

            if (area == "ClientData")
            {
                if (verb == "POST")
                {
                    Store.SetClientData(JArray.Parse(ReadText(request)));
                    Text(response, 200, "");
                }
                else
                    Json(response, Store.GetClientData());
                return;
            }

            if (area == "WebReports")
            {
                WebReports(request, response, action);
                return;
            }

            // A project lock names the project apart from the path, which may or may not start
            // with the project key.
            string ProjectPath(string p)
            {
                var key = request.QueryString["ProjectUrlKey"] ?? request.QueryString["projectUrlKey"];
                p = CloudStore.Normalize(p);
                return key == null || p == key || p.StartsWith(key + "/") ? p : key + "/" + p;
            }

            switch (verb + " " + action)
            {
                case "GET ContentInfo":
                    Json(response, Store.Info(Store.StorePath(project, rest)));
                    break;
                case "GET FolderContent":
                    Json(response, Store.List(Store.StorePath(project, rest), Page(request)));
                    break;
                case "GET Download":
                    if (request.QueryString["IsFolder"] == "true")
                        throw new StoreException(400, "Folders are not downloaded as one file.");
                    Bytes(response, Store.Read(Store.StorePath(project, rest), Version(request)));
                    break;
                case "POST CheckIfPathExsists":
                    var checkPath = project ? request.QueryString["projectUrlKey"] + "/" + request.QueryString["Path"] : rest;
                    Text(response, Store.Exists(Store.StorePath(project, checkPath)) ? 200 : 404, "");
                    break;
                case "POST CreateFolder":
                    Json(response, Store.CreateFolder(Store.StorePath(project, rest), request.QueryString["Name"]));
                    break;
                case "POST Create" when project:
                    Json(response, Store.CreateProject(request.QueryString["Name"]));
                    break;
                case "POST FormUpload" when !project:
                case "POST Upload" when project:
                    var file = Multipart.ReadFile(request, "Upload File");
                    Json(response, Store.Write(Store.StorePath(project, rest), file.Item1, file.Item2, request.QueryString["LockToken"], LastVersion(request)));
                    break;
                case "DELETE Delete" when !project:
                    foreach (var name in JArray.Parse(ReadText(request)).Values<string>())
                        Store.Delete(Store.StorePath(false, name));
                    Text(response, 200, "");
                    break;
                case "DELETE DeleteContent" when project:
                    foreach (var name in JArray.Parse(ReadText(request)).Values<string>())
                        Store.Delete(Store.StorePath(true, ProjectPath(name)));
                    Text(response, 200, "");
                    break;
                case "DELETE Delete" when project:
                    foreach (var key in JArray.Parse(ReadText(request)).Values<string>())
                        Store.DeleteProject(key);
                    Text(response, 200, "");
                    break;
                case "GET GetLockToken":
                    var lockPath = project ? ProjectPath(rest) : rest;
                    Json(response, Store.Lock(Store.StorePath(project, lockPath), Seconds(request)));
                    break;
                case "POST UpdateLockToken":
                    Json(response, Store.UpdateLock(request.QueryString["Token"], Seconds(request)));
                    break;
                case "POST ReleaseLock":
                    Store.ReleaseLock(request.QueryString["Token"]);
                    Text(response, 200, "");
                    break;
                default:
                    // "Files/{path}" and "Projects" list a folder or the projects.
                    if (verb == "GET" && !project)
                        Json(response, Store.List(Store.StorePath(false, Uri.UnescapeDataString(path.Substring(Math.Min(path.Length, 6)))), Page(request)));
                    else if (verb == "GET" && action == "")
                        Json(response, Store.ListProjects(Page(request)));
                    else
                        throw new StoreException(404, "No route: " + verb + " " + path);
                    break;
            }
        }

        /// <summary>
        /// The web-report lists are the files of the folders WebReports/Templates, WebReports/Drafts
        /// and WebReports/Filters of the store, in the camel-case form of the report service.
        /// </summary>
        private void WebReports(HttpListenerRequest request, HttpListenerResponse response, string action)
        {
            switch (request.HttpMethod + " " + action)
            {
                case "POST EditorUrl":
                    var data = JObject.Parse(ReadText(request));
                    foreach (var key in new[] { "solreRelPath", "templatePath", "filterPath" })
                    {
                        var value = (string)data[key];
                        if (value == null && key == "filterPath")
                            continue;
                        var p = CloudStore.Normalize(value);
                        var store = p.StartsWith("Projects/") ? Store.StorePath(true, p.Substring(9)) : p.StartsWith("Files/") ? Store.StorePath(false, p.Substring(6)) : throw new StoreException(400, "Invalid " + key);
                        if (!Store.Exists(store))
                            throw new StoreException(404, "Not found: " + value);
                    }

                    Text(response, 200, BaseUrl + "WebReports/Editor?" + string.Join("&", data.Properties().Select(p => p.Name + "=" + Uri.EscapeDataString((string)p.Value ?? ""))));
                    break;
                case "GET Templates":
                case "GET Drafts":
                case "GET Filters":
                    var folder = "files/WebReports/" + action;
                    var list = Store.Exists(folder) ? Store.List(folder, Page(request)) : new JObject { ["Children"] = new JArray(), ["CurrentPage"] = 1, ["RowsPerPage"] = CloudStore.RowsPerPage, ["NumberOfPages"] = 1 };
                    list["Children"] = new JArray(((JArray)list["Children"]).Where(c => !(bool)c["IsFolder"]));
                    Json(response, CamelCase(list));
                    break;
                default:
                    throw new StoreException(404, "No route: " + action);
            }
        }

        private static JToken CamelCase(JToken token)
        {
            if (token is JArray array)
                return new JArray(array.Select(CamelCase));
            if (!(token is JObject obj))
                return token;
            var result = new JObject { ["rootContentIsProject"] = false, ["isFolder"] = false, ["isProject"] = false, ["version"] = 1, ["versionChanged"] = false, ["numberOfPages"] = 0, ["currentPage"] = 0, ["rowsPerPage"] = 0 };
            foreach (var p in obj.Properties())
                result[char.ToLowerInvariant(p.Name[0]) + p.Name.Substring(1)] = CamelCase(p.Value);
            if (obj["RootContentUrlKey"] != null)
                result["rootContentIsProject"] = (string)obj["RootContentUrlKey"] != "";
            return result;
        }

        private void Static(HttpListenerRequest request, HttpListenerResponse response, string path)
        {
            path = Uri.UnescapeDataString(path);
            if (request.HttpMethod == "POST" && Path.GetFileName(path) == "stats")
            {
                File.AppendAllText(Path.Combine(Store.Root, "stats.log"), ReadText(request) + Environment.NewLine);
                Text(response, 200, "OK");
                return;
            }

            if (path.StartsWith("WebReports/Editor"))
            {
                // This stub answers the editor address with a page that only echoes the query
                // string, not with a working report editor.
                Text(response, 200, "<html><body>Web report editor: " + WebUtility.HtmlEncode(request.Url.Query) + "</body></html>", "text/html");
                return;
            }

            // The update check (latest?category=Software&code=..&version=..) is answered with the
            // update's JSON kept for its category; with none there is no update (404).
            if (Path.GetFileName(path) == "latest" && request.QueryString["category"] != null)
                path += "/" + request.QueryString["category"] + ".json";

            var file = Path.Combine(Store.Root, "static", CloudStore.Normalize(path).Replace('/', Path.DirectorySeparatorChar));
            if (request.HttpMethod != "GET" || !File.Exists(file))
                throw new StoreException(404, "Not found: " + path);
            Bytes(response, File.ReadAllBytes(file));
        }

        private static string ReadText(HttpListenerRequest request)
        {
            using (var reader = new StreamReader(request.InputStream, request.ContentEncoding ?? Encoding.UTF8))
                return reader.ReadToEnd();
        }

        private static void Json(HttpListenerResponse response, JToken json) => Text(response, 200, json.ToString(Formatting.None), "application/json");

        private static void Text(HttpListenerResponse response, int code, string text, string contentType = "text/plain")
        {
            response.StatusCode = code;
            response.ContentType = contentType + "; charset=utf-8";
            Bytes(response, Encoding.UTF8.GetBytes(text), code);
        }

        private static void Bytes(HttpListenerResponse response, byte[] data, int code = 200)
        {
            response.StatusCode = code;
            response.ContentLength64 = data.Length;
            response.OutputStream.Write(data, 0, data.Length);
            response.OutputStream.Close();
        }
    }
}
