// Stand-in for the cloud document store: keeps the files, folders and projects of the cloud as real
// files under a data folder, with their ids, versions, locks and the client data in meta.json beside
// them. Earlier versions of a file are kept under versions/<id>/<version>.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CloudServiceStub
{
    public sealed class StoreException : Exception
    {
        public int HttpCode { get; }

        public StoreException(int httpCode, string message) : base(message)
        {
            HttpCode = httpCode;
        }
    }

    internal sealed class ItemMeta
    {
        public Guid Id { get; set; }
        public int Version { get; set; }
        public DateTime Created { get; set; }
        public DateTime Modified { get; set; }
    }

    internal sealed class ProjectMeta
    {
        public Guid Id { get; set; }
        public string UrlKey { get; set; }
        public string Name { get; set; }
        public DateTime Created { get; set; }
    }

    internal sealed class LockMeta
    {
        public string Token { get; set; }
        public string Path { get; set; }
        public DateTime Expires { get; set; }
    }

    internal sealed class StoreMeta
    {
        public Dictionary<string, ItemMeta> Items { get; set; } = new Dictionary<string, ItemMeta>();
        public List<ProjectMeta> Projects { get; set; } = new List<ProjectMeta>();
        public JArray ClientData { get; set; } = new JArray();
    }

    /// <summary>
    /// Store paths are "files/a/b.txt" for the general store and "projects/KEY/a/b.txt" inside a
    /// project; the paths the API shows drop the first part ("a/b.txt", "KEY/a/b.txt").
    /// </summary>
    public sealed class CloudStore
    {
        public const int RowsPerPage = 50;

        private readonly object sync = new object();
        private readonly string root;
        private readonly long quota;
        private readonly Dictionary<string, LockMeta> locks = new Dictionary<string, LockMeta>();
        private StoreMeta meta;

        public CloudStore(string root, long quota)
        {
            this.root = Path.GetFullPath(root);
            this.quota = quota;
            Directory.CreateDirectory(Path.Combine(this.root, "files"));
            Directory.CreateDirectory(Path.Combine(this.root, "projects"));
            var metaFile = Path.Combine(this.root, "meta.json");
            meta = File.Exists(metaFile) ? JsonConvert.DeserializeObject<StoreMeta>(File.ReadAllText(metaFile)) : new StoreMeta();
        }

        public string Root => root;

        private void Save()
        {
            File.WriteAllText(Path.Combine(root, "meta.json"), JsonConvert.SerializeObject(meta, Formatting.Indented));
        }

        internal static string Normalize(string path)
        {
            var parts = (path ?? "").Replace('\\', '/').Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Any(p => p == "." || p == ".."))
                throw new StoreException(400, "Invalid path: " + path);
            return string.Join("/", parts);
        }

        private string Disk(string storePath) => Path.Combine(root, storePath.Replace('/', Path.DirectorySeparatorChar));

        /// <summary>
        /// Store path of a project path "KEY/a/b"; the project must exist.
        /// </summary>
        private string ProjectStorePath(string projectPath)
        {
            var p = Normalize(projectPath);
            var key = p.Split('/')[0];
            if (key.Length == 0 || meta.Projects.All(x => x.UrlKey != key))
                throw new StoreException(404, "Project not found: " + key);
            return "projects/" + p;
        }

        public string StorePath(bool project, string path) => project ? ProjectStorePath(path) : Combine("files", Normalize(path));

        private static string Combine(string a, string b) => b.Length == 0 ? a : a + "/" + b;

        private ItemMeta Meta(string storePath)
        {
            if (!meta.Items.TryGetValue(storePath, out var m))
            {
                var now = DateTime.Now;
                m = new ItemMeta { Id = Guid.NewGuid(), Version = 1, Created = now, Modified = now };
                meta.Items[storePath] = m;
            }

            return m;
        }

        private static string Sha256(string file)
        {
            using (var sha = SHA256.Create())
            using (var s = File.OpenRead(file))
                return BitConverter.ToString(sha.ComputeHash(s)).Replace("-", "");
        }

        private JObject Content(string storePath)
        {
            var disk = Disk(storePath);
            var isFolder = Directory.Exists(disk);
            if (!isFolder && !File.Exists(disk))
                throw new StoreException(404, "Not found: " + storePath);

            var parts = storePath.Split('/');
            var isProjectRoot = parts[0] == "projects" && parts.Length == 2;
            var project = parts[0] == "projects" && parts.Length > 1 ? meta.Projects.First(p => p.UrlKey == parts[1]) : null;
            var m = project != null && isProjectRoot ? null : Meta(storePath);
            var c = new JObject
            {
                ["Id"] = isProjectRoot ? project.Id : m.Id,
                ["Name"] = isProjectRoot ? project.Name : parts.Last(),
                ["UrlKey"] = isProjectRoot ? project.UrlKey : m.Id.ToString("N"),
                ["Path"] = string.Join("/", parts.Skip(1)),
                ["IsFolder"] = isFolder,
                ["IsProject"] = isProjectRoot,
                ["RootContentUrlKey"] = project?.UrlKey ?? "",
                ["RootContentName"] = project?.Name ?? "",
                ["Version"] = m?.Version ?? 1,
                ["DateCreated"] = isProjectRoot ? project.Created : m.Created,
                ["DateModified"] = isProjectRoot ? project.Created : m.Modified,
            };
            if (!isFolder)
            {
                c["FileName"] = parts.Last();
                c["FileSize"] = new FileInfo(disk).Length;
                c["FileSha256"] = Sha256(disk);
            }

            return c;
        }

        private JObject Listing(JObject folder, IList<JObject> children, int page)
        {
            var pages = Math.Max(1, (children.Count + RowsPerPage - 1) / RowsPerPage);
            page = Math.Max(1, page);
            folder["Children"] = new JArray(children.Skip((page - 1) * RowsPerPage).Take(RowsPerPage));
            folder["CurrentPage"] = page;
            folder["RowsPerPage"] = RowsPerPage;
            folder["NumberOfPages"] = pages;
            return folder;
        }

        public JObject List(string storePath, int page)
        {
            lock (sync)
            {
                var disk = Disk(storePath);
                if (!Directory.Exists(disk))
                    throw new StoreException(404, "Folder not found: " + storePath);
                var children = Directory.GetDirectories(disk).OrderBy(d => d, StringComparer.Ordinal)
                    .Concat(Directory.GetFiles(disk).OrderBy(f => f, StringComparer.Ordinal))
                    .Select(d => Content(storePath + "/" + Path.GetFileName(d))).ToList();
                var folder = storePath == "files" ? new JObject { ["Name"] = "", ["Path"] = "", ["IsFolder"] = true } : Content(storePath);
                var result = Listing(folder, children, page);
                Save();
                return result;
            }
        }

        public JObject ListProjects(int page)
        {
            lock (sync)
            {
                var children = meta.Projects.Select(p => Content("projects/" + p.UrlKey)).ToList();
                return Listing(new JObject { ["Name"] = "", ["Path"] = "", ["IsFolder"] = true }, children, page);
            }
        }

        public JObject Info(string storePath)
        {
            lock (sync)
            {
                var c = Content(storePath);
                Save();
                return c;
            }
        }

        public bool Exists(string storePath)
        {
            lock (sync)
                return File.Exists(Disk(storePath)) || Directory.Exists(Disk(storePath));
        }

        public JObject CreateFolder(string storePath, string name)
        {
            lock (sync)
            {
                if (!Directory.Exists(Disk(storePath)))
                    throw new StoreException(404, "Folder not found: " + storePath);
                var path = storePath + "/" + Normalize(name);
                if (Exists(path))
                    throw new StoreException(400, "Already exists: " + path);
                Directory.CreateDirectory(Disk(path));
                var c = Content(path);
                Save();
                return c;
            }
        }

        public JObject CreateProject(string name)
        {
            lock (sync)
            {
                if (string.IsNullOrWhiteSpace(name))
                    throw new StoreException(400, "A project needs a name.");
                if (meta.Projects.Any(p => p.Name == name))
                    throw new StoreException(400, "Project exists: " + name);
                var project = new ProjectMeta { Id = Guid.NewGuid(), Name = name, Created = DateTime.Now };
                project.UrlKey = project.Id.ToString("N").Substring(0, 12);
                meta.Projects.Add(project);
                Directory.CreateDirectory(Disk("projects/" + project.UrlKey));
                Save();
                return Content("projects/" + project.UrlKey);
            }
        }

        public void Delete(string storePath)
        {
            lock (sync)
            {
                var disk = Disk(storePath);
                if (Directory.Exists(disk))
                    Directory.Delete(disk, true);
                else if (File.Exists(disk))
                    File.Delete(disk);
                else
                    throw new StoreException(404, "Not found: " + storePath);
                foreach (var key in meta.Items.Keys.Where(k => k == storePath || k.StartsWith(storePath + "/")).ToList())
                    meta.Items.Remove(key);
                Save();
            }
        }

        public void DeleteProject(string key)
        {
            lock (sync)
            {
                var project = meta.Projects.FirstOrDefault(p => p.UrlKey == key) ?? throw new StoreException(404, "Project not found: " + key);
                meta.Projects.Remove(project);
                Delete("projects/" + key);
            }
        }

        /// <summary>
        /// The file stays where it is while a download streams it, so the caller gets a copy of
        /// the bytes of the version asked for.
        /// </summary>
        public byte[] Read(string storePath, int? version)
        {
            lock (sync)
            {
                var disk = Disk(storePath);
                if (!File.Exists(disk))
                    throw new StoreException(404, "File not found: " + storePath);
                var m = Meta(storePath);
                if (version == null || version == m.Version)
                    return File.ReadAllBytes(disk);
                var old = Path.Combine(root, "versions", m.Id.ToString(), version.ToString());
                if (!File.Exists(old))
                    throw new StoreException(404, $"Version {version} not found: " + storePath);
                return File.ReadAllBytes(old);
            }
        }

        /// <summary>
        /// Writing an existing file needs the lock token that holds it and, when lastVersion is
        /// given, that it is still the current version; each write adds one version.
        /// </summary>
        public JObject Write(string folderStorePath, string fileName, byte[] data, string lockToken, int? lastVersion)
        {
            lock (sync)
            {
                if (!Directory.Exists(Disk(folderStorePath)))
                    throw new StoreException(404, "Folder not found: " + folderStorePath);
                var path = folderStorePath + "/" + Normalize(fileName);
                var disk = Disk(path);
                CheckLock(path, lockToken);
                var used = Directory.GetFiles(root, "*", SearchOption.AllDirectories).Sum(f => new FileInfo(f).Length);
                if (used + data.Length > quota)
                    throw new StoreException(402, "Storage quota exceeded.");
                if (File.Exists(disk))
                {
                    var m = Meta(path);
                    if (lastVersion.HasValue && lastVersion.Value != m.Version)
                        throw new StoreException(409, $"Version conflict: the cloud holds version {m.Version}, not {lastVersion}.");
                    var versions = Path.Combine(root, "versions", m.Id.ToString());
                    Directory.CreateDirectory(versions);
                    File.Copy(disk, Path.Combine(versions, m.Version.ToString()), true);
                    m.Version++;
                    m.Modified = DateTime.Now;
                }
                else
                {
                    meta.Items.Remove(path);
                    Meta(path);
                }

                File.WriteAllBytes(disk, data);
                var c = Content(path);
                Save();
                return c;
            }
        }

        private void CheckLock(string path, string lockToken)
        {
            DropExpiredLocks();
            locks.TryGetValue(path, out var held);
            if (held != null && held.Token != lockToken)
                throw new StoreException(403, "The file is locked: " + path);
            if (held == null && !string.IsNullOrEmpty(lockToken))
                throw new StoreException(403, "The lock token does not hold the file: " + path);
        }

        private void DropExpiredLocks()
        {
            foreach (var l in locks.Values.Where(l => l.Expires <= DateTime.Now).ToList())
                locks.Remove(l.Path);
        }

        private static JObject LockJson(LockMeta l, int seconds) => new JObject
        {
            ["Token"] = l.Token,
            ["ExpiresIn"] = seconds,
            ["DateExpires"] = l.Expires,
        };

        public JObject Lock(string storePath, int seconds)
        {
            lock (sync)
            {
                DropExpiredLocks();
                if (locks.ContainsKey(storePath))
                    throw new StoreException(403, "The file is locked: " + storePath);
                var l = new LockMeta { Token = Guid.NewGuid().ToString("N"), Path = storePath, Expires = DateTime.Now.AddSeconds(seconds) };
                locks[storePath] = l;
                return LockJson(l, seconds);
            }
        }

        public JObject UpdateLock(string token, int seconds)
        {
            lock (sync)
            {
                DropExpiredLocks();
                var l = locks.Values.FirstOrDefault(x => x.Token == token) ?? throw new StoreException(404, "No such lock.");
                l.Expires = DateTime.Now.AddSeconds(seconds);
                return LockJson(l, seconds);
            }
        }

        public void ReleaseLock(string token)
        {
            lock (sync)
            {
                DropExpiredLocks();
                var l = locks.Values.FirstOrDefault(x => x.Token == token) ?? throw new StoreException(404, "No such lock.");
                locks.Remove(l.Path);
            }
        }

        public JArray GetClientData()
        {
            lock (sync)
                return (JArray)meta.ClientData.DeepClone();
        }

        public void SetClientData(JArray data)
        {
            lock (sync)
            {
                meta.ClientData = data;
                Save();
            }
        }
    }
}
