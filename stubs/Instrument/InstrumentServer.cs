// Stand-in for a measuring instrument: answers on 127.0.0.1 (TCP), in the legacy text protocol and in
// IPP, told apart by their first byte.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace InstrumentStandIn
{
    public class InstrumentServer : IDisposable
    {
        private readonly InstrumentData _data;
        private TcpListener _listener;
        private volatile bool _stopped;

        public int Port { get; private set; }
        public InstrumentData Data => _data;
        public IppSession LastIppSession { get; private set; }

        public InstrumentServer(InstrumentData data)
        {
            _data = data;
        }

        /// <summary>
        /// Listens on 127.0.0.1; port 0 takes a free one (see Port).
        /// </summary>
        public void StartTcp(int port)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            new Thread(() =>
            {
                while (!_stopped)
                {
                    TcpClient client;
                    try { client = _listener.AcceptTcpClient(); }
                    catch (Exception) { return; }
                    var stream = client.GetStream();
                    new Thread(() => Serve(buffer => stream.Read(buffer, 0, buffer.Length), bytes => stream.Write(bytes, 0, bytes.Length))) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Bytes from '~' to '^' are an IPP frame; any other bytes up to CR or LF are a text command.
        /// </summary>
        private void Serve(Func<byte[], int> read, Action<byte[]> write)
        {
            var legacy = new LegacyProtocol(_data);
            var writeLock = new object();
            Action<byte[]> send = bytes => { lock (writeLock) write(bytes); };
            var ipp = new IppSession(_data, send);
            LastIppSession = ipp;
            var pending = new List<byte>();
            bool inFrame = false;
            var buffer = new byte[4096];
            while (!_stopped)
            {
                int n;
                try { n = read(buffer); }
                catch (Exception) { n = 0; }
                if (n == 0)
                {
                    ipp.Close();
                    return;
                }
                for (int i = 0; i < n; i++)
                {
                    byte b = buffer[i];
                    if (b == '~') { inFrame = true; pending.Clear(); }
                    if (inFrame)
                    {
                        pending.Add(b);
                        if (b == '^') { inFrame = false; ipp.OnFrame(pending.ToArray()); pending.Clear(); }
                    }
                    else if (b == '\r' || b == '\n')
                    {
                        if (pending.Count == 0) continue;
                        var answer = legacy.Answer(_data.Encoding.GetString(pending.ToArray()));
                        pending.Clear();
                        if (answer != null) send(_data.Encoding.GetBytes(answer));
                    }
                    else pending.Add(b);
                }
            }
        }

        public virtual void Dispose()
        {
            _stopped = true;
            _listener?.Stop();
        }
    }
}
