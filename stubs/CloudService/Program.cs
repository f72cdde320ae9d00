// Stand-in for the cloud servers: starts the local cloud service on 127.0.0.1.
// Usage: mono CloudService.exe [--root DIR] [--port N] [--key APIKEY]... [--user NAME:PASSWORD]... [--token-lifetime SECONDS] [--quota BYTES]
using System;
using System.Collections.Generic;
using System.Threading;

namespace CloudServiceStub
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            var root = "cloud-data";
            var port = 5080;
            var keys = new List<string>();
            var users = new Dictionary<string, string>();
            var lifetime = 3600;
            var quota = long.MaxValue;
            for (var i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--root": root = args[i + 1]; break;
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--key": keys.Add(args[i + 1]); break;
                    case "--user":
                        var user = args[i + 1].Split(new[] { ':' }, 2);
                        users[user[0]] = user.Length > 1 ? user[1] : "";
                        break;
                    case "--token-lifetime": lifetime = int.Parse(args[i + 1]); break;
                    case "--quota": quota = long.Parse(args[i + 1]); break;
                    default:
                        Console.Error.WriteLine("Unknown option " + args[i]);
                        return 1;
                }
            }

            using (var server = new CloudServer(root, port, keys, lifetime, quota, users))
            {
                server.Start();
                Console.WriteLine("Cloud stand-in on " + server.BaseUrl + " keeping its data in " + server.Store.Root);
                new ManualResetEvent(false).WaitOne();
            }

            return 0;
        }
    }
}
