using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Elsalix.SDK.Ipp;
using InstrumentStandIn;
using Manager.AppUtility;
using Manager.Main.Communication;

namespace Manager.Tests.Instruments
{
    /// <summary>
    /// Starts the instrument stand-in on the test data in Instruments/Data, on a free loopback port.
    /// </summary>
    internal static class StandIn
    {
        /// <summary>
        /// A copy of the test data, as the stand-in writes what it is sent into its folder.
        /// </summary>
        private static InstrumentData LoadData()
        {
            var copy = Path.Combine(Path.GetTempPath(), "instrument-" + Guid.NewGuid().ToString("N"));
            foreach (var file in Directory.GetFiles(DataFolder(), "*", SearchOption.AllDirectories))
            {
                var target = copy + file.Substring(DataFolder().Length);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            return InstrumentData.Load(copy);
        }

        public static InstrumentServer StartTcp()
        {
            var server = new Server(LoadData());
            server.StartTcp(0);
            return server;
        }

        /// <summary>
        /// The stand-in as an MI 3325 (the catalogue's instrument, profile AQAA) that speaks IPP 1.7,
        /// reached the way the program reaches it: the last used Ethernet connection in the settings.
        /// </summary>
        public static InstrumentServer StartAsMi3325()
        {
            return Start(line => line.Replace("ABAA", "AQAA").Replace("MI 3102", "MI_3325").Replace("15:1.4", "15:1.7"));
        }

        /// <summary>
        /// The stand-in with its instrument info lines changed, reached through the settings as above.
        /// </summary>
        public static InstrumentServer Start(Func<string, string> infoLine)
        {
            var data = LoadData();
            for (int i = 0; i < data.InfoLines.Count; i++)
                data.InfoLines[i] = infoLine(data.InfoLines[i]);
            var server = new Server(data);
            server.StartTcp(0);
            CommunicationHelper.LastConnection = ConnectionType.Ethernet;
            ApplicationSettings.ApplicationSettingsPOCO.LastUsedEthernetAddress = "127.0.0.1";
            ApplicationSettings.ApplicationSettingsPOCO.LastUsedEthernetPort = server.Port;
            return server;
        }

        /// <summary>
        /// The stand-in on its copy of the test data, which goes when it stops.
        /// </summary>
        private sealed class Server : InstrumentServer
        {
            public Server(InstrumentData data) : base(data)
            {
            }

            public override void Dispose()
            {
                base.Dispose();
                if (Directory.Exists(Data.Folder))
                    Directory.Delete(Data.Folder, true);
            }
        }

        internal static string DataFolder()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "tests", "Manager.Tests", "Instruments", "Data")))
                dir = dir.Parent;
            return Path.Combine(dir.FullName, "tests", "Manager.Tests", "Instruments", "Data");
        }
    }

    /// <summary>
    /// An IPP link over TCP to 127.0.0.1 (the program's own one lives in the instrument SDK, which
    /// is not here): a reader thread queues the bytes and raises DataReceived.
    /// </summary>
    internal class TcpIppLink : IIppLink
    {
        private readonly int _port;
        private readonly Queue<byte> _received = new Queue<byte>();
        private TcpClient _client;

        public TcpIppLink(int port)
        {
            _port = port;
        }

        public event EventHandler DataReceived;
        public int BytesToRead { get { lock (_received) return _received.Count; } }
        public int RecommendedReadBufferSize => 4096;
        public int RecommendedWriteBufferSize => 4096;

        public void Open()
        {
            _client = new TcpClient("127.0.0.1", _port);
            var stream = _client.GetStream();
            new Thread(() =>
            {
                var buffer = new byte[4096];
                int n;
                try
                {
                    while ((n = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        lock (_received)
                            for (int i = 0; i < n; i++) _received.Enqueue(buffer[i]);
                        DataReceived?.Invoke(this, EventArgs.Empty);
                    }
                }
                catch (IOException) { }
                catch (ObjectDisposedException) { }
            }) { IsBackground = true }.Start();
        }

        public void Close() => _client?.Close();
        public void Dispose() => Close();
        public void Write(byte[] buffer, int offset, int count) => _client.GetStream().Write(buffer, offset, count);

        public int Read(byte[] buffer, int offset, int count)
        {
            lock (_received)
            {
                int n = 0;
                for (; n < count && _received.Count > 0; n++) buffer[offset + n] = _received.Dequeue();
                return n;
            }
        }
    }
}
