/*
 * Carries IPP bytes over TCP. Open connects and starts a background thread that appends incoming
 * bytes to a shared pending buffer and raises DataReceived, and Read drains that buffer from its
 * front. Write goes straight to the network stream. locker guards pending and pendingCount between
 * the reader thread and callers. Close clears stream before closing the socket, so the reader can
 * tell its own shutdown from a dropped connection.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using Elsalix.SDK.Ipp;

namespace Ion.Sdk.Ici.Communication.Ipp
{
    /// <summary>
    /// IPP over a TCP connection to an instrument (host and port). Received bytes are read by a
    /// background thread and announced through DataReceived, like the serial link does.
    /// </summary>
    public class TcpIppLink : IIppLink
    {
        /// <summary>
        /// 128 KiB (131072 bytes) sizes both pending and the reader thread's buffer, and is
        /// reported as the recommended sizes.
        /// </summary>
        private const int BufferSize = 128 * 1024;
        private readonly string hostName;
        private readonly int port;
        private readonly object locker = new object();
        /// <summary>
        /// Bytes 0 to pendingCount-1 are received but not yet read, oldest first.
        /// </summary>
        private readonly byte[] pending = new byte[BufferSize];
        private int pendingCount;
        private TcpClient client;
        /// <summary>
        /// The field is volatile so that the reader thread sees null after Close when its catch
        /// filter compares streams.
        /// </summary>
        private volatile NetworkStream stream;
        private Thread reader;

        public TcpIppLink(string hostName, int port)
        {
            this.hostName = hostName;
            this.port = port;
        }

        public event EventHandler DataReceived;

        public int BytesToRead
        {
            get
            {
                lock (locker)
                    return pendingCount;
            }
        }

        public int RecommendedReadBufferSize => BufferSize;

        public int RecommendedWriteBufferSize => BufferSize;

        public void Open()
        {
            // A second Open while connected does nothing.
            if (client != null)
                return;

            client = new TcpClient { NoDelay = true };
            client.Connect(hostName, port);
            stream = client.GetStream();
            reader = new Thread(ReadLoop) { IsBackground = true, Name = "TcpIppLink " + hostName + ":" + port };
            // The thread gets the stream as an argument, so it keeps its reference after Close
            // clears the field.
            reader.Start(stream);
        }

        public void Close()
        {
            if (client == null)
                return;

            // The reader sees the link closed before its stream goes away.
            var closing = client;
            client = null;
            stream = null;
            closing.Close();
            // The pending buffer is emptied so that bytes from the closed connection are never
            // returned after a reopen.
            lock (locker)
                pendingCount = 0;
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            // Writing after Close throws InvalidOperationException.
            var current = stream ?? throw new InvalidOperationException("The link is closed.");
            current.Write(buffer, offset, count);
        }

        public int Read(byte[] buffer, int offset, int count)
        {
            lock (locker)
            {
                // This never blocks and returns 0 when nothing is pending. For example, with
                // pendingCount 10 and count 4, it copies 4, shifts the other 6 to the front and
                // leaves pendingCount 6.
                var taken = Math.Min(count, pendingCount);
                Array.Copy(pending, 0, buffer, offset, taken);
                Array.Copy(pending, taken, pending, 0, pendingCount - taken);
                pendingCount -= taken;
                return taken;
            }
        }

        private void ReadLoop(object state)
        {
            var source = (NetworkStream)state;
            var buffer = new byte[BufferSize];
            try
            {
                int count;
                // The loop ends when Read returns 0, which means the remote side closed.
                while ((count = source.Read(buffer, 0, buffer.Length)) > 0)
                {
                    lock (locker)
                    {
                        // The copy is limited to the free space, so pendingCount never exceeds
                        // BufferSize.
                        count = Math.Min(count, BufferSize - pendingCount);
                        Array.Copy(buffer, 0, pending, pendingCount, count);
                        pendingCount += count;
                    }

                    // The event is raised outside the lock on the reader thread, so handlers that
                    // call Read or BytesToRead don't wait on the reader.
                    DataReceived?.Invoke(this, EventArgs.Empty);
                }
            }
            catch (Exception) when (!ReferenceEquals(source, stream))
            {
                // The link was closed while reading.
            }
            catch (System.IO.IOException)
            {
                // The instrument dropped the connection; the next Write reports it.
            }
        }

        public void Dispose()
        {
            Close();
        }
    }
}
