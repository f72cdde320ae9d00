/*
 * Supplies one process-wide server configuration, loaded on first use from a JSON file relative to
 * the working directory, or built from defaults when that file is absent. SaveConfig writes the
 * instance's current values to the same path, so a later run loads them.
 */
using System;
using System.IO;
using Newtonsoft.Json;

namespace Ion.Cloud.Auth
{
    public class ServerCfg
    {
        private const string _cfgFile = "./SrvConf/ServerCfg.json";

        public void SaveConfig()
        {
            var cfgFile = new FileInfo(_cfgFile);
            // Creating the folder first keeps WriteAllText from failing on a first save.
            if (!cfgFile.Directory.Exists)
            {
                cfgFile.Directory.Create();
            }
            string json = JsonConvert.SerializeObject(this);
            File.WriteAllText(cfgFile.FullName, json);
        }

        public string AuthUrl { get; set; }

        public string ApiUrl { get; set; }

        public string ClientId { get; set; }

        /// <summary>
        /// Fixed and without a setter, so a value read from the file cannot change it.
        /// </summary>
        public string GrantType
        {
            get
            {
                return "password";
            }
        }

        public ServerCfg()
        {
        }

        private static readonly Lazy<ServerCfg> _lazyServerCfg = new Lazy<ServerCfg>(() =>
        {
            var srvCfgFile = new FileInfo(_cfgFile);
            // The defaults are not written to disk; only SaveConfig creates the file.
            if (!srvCfgFile.Exists)
            {
                return new ServerCfg()
                {
                    ApiUrl = "https://int-api.vendor.example/",
                    AuthUrl = "https://int-auth.vendor.example",
                    ClientId = "YOUR_CLIENT_ID",
                };
            }
            else
            {
                return JsonConvert.DeserializeObject<ServerCfg>(File.ReadAllText(srvCfgFile.FullName));
            }
        });

        public static ServerCfg SrvConfig
        {
            get { return _lazyServerCfg.Value; }
        }
    }
}
