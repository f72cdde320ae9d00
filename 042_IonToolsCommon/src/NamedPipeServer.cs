/*
 * Runs the server end of a named pipe in message mode: it waits asynchronously for a client, then
 * reads messages and raises events on connection, on disconnection and for each received message.
 * Start creates the stream and begins waiting. The connection callback raises ClientConnected and
 * starts a read loop, in which each read callback either completes a message or chains another
 * read. Completed messages go into a concurrent queue that is drained on the thread pool, one
 * worker at a time, under a single-slot semaphore. IsRunning is the shared flag that every
 * callback checks, and clearing it in Stop ends the loops.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO.Pipes;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Ion.Tools.Common
{
    public class NamedPipeServer
    {
        /// <summary>
        /// Used as both the pipe's in and out buffer size and the size of each read chunk, so a
        /// longer message arrives across several reads.
        /// </summary>
        public static readonly int BufferSize = 1024;

        public event EventHandler<byte[]> MessageReceived;
        public event EventHandler ClientConnected;
        public event EventHandler ClientDisconnected;

        public bool IsRunning { get; private set; }

        public Guid Id { get; } = Guid.NewGuid();

        public NamedPipeServer(string pipename)
        {
            this.pipename = pipename;
        }

        /// <summary>
        /// Returns true only while the server is running and the stream's handle exists, is open
        /// and is valid; a missing piece returns false rather than throwing.
        /// </summary>
        public bool IsValid()
        {
            if (!this.IsRunning) return false;
            if (this.stream?.SafePipeHandle is null) return false;
            if (this.stream.SafePipeHandle.IsClosed) return false;
            if (this.stream.SafePipeHandle.IsInvalid) return false;
            return true;
        }

        public void Start()
        {
            if (this.IsRunning) throw new InvalidOperationException("Server is already running.");
            try
            {
                // The flag is set before the wait begins because the connection callback does
                // nothing while it is false.
                this.IsRunning = true;
                this.stream = this.CreateServerStream();
                // NamedPipeServerStream is a full-duplex connection that can send and receive.
                // Specify that server's read mode is in message mode.
                this.stream.ReadMode = PipeTransmissionMode.Message;
                // Wait for client to connect in asynchronous fashion.
                this.stream.BeginWaitForConnection(this.WaitForConnectionCallback, null);
            }
            catch (Exception e)
            {
                // On failure, the flag is reset, the partly built stream is disposed and the
                // exception is rethrown to the caller.
                this.IsRunning = false;
                this.TraceError(e.Message);

                this.stream?.Dispose();
                throw;
            }
        }

        public void Stop()
        {
            // The flag is cleared first so that pending read callbacks stop chaining reads; errors
            // from Disconnect or Dispose are only traced.
            this.IsRunning = false;
            try
            {
                if (this.stream?.IsConnected ?? false) this.stream.Disconnect();
                this.stream?.Dispose();
            }
            catch (Exception e)
            {
                this.TraceError(e.Message);
            }
        }

        public void Send(byte[] message)
        {
            // When the server is not running, the message is dropped without any error.
            if (this.IsRunning) this.SendMessage(message);
        }

        private NamedPipeServerStream CreateServerStream()
        {
            // A max-instances value of -1 is the library's unlimited value; asynchronous I/O is
            // enabled for the Begin/End calls used below.
            return new NamedPipeServerStream(this.pipename, PipeDirection.InOut, -1,
                PipeTransmissionMode.Message, PipeOptions.Asynchronous, BufferSize, BufferSize);
        }

        private void WaitForConnectionCallback(IAsyncResult result)
        {
            try
            {
                if (!result.IsCompleted) return;

                if (this.IsRunning)
                {
                    // EndWaitForConnection completes the connection; IsRunning is checked again
                    // afterwards because Stop may have run during the wait.
                    this.stream?.EndWaitForConnection(result);

                    if (this.IsRunning)
                    {
                        this.OnClientConnected();

                        this.BeginReadMessage();
                    }
                }
            }
            catch (Exception e)
            {
                this.TraceError(e.Message);
            }
        }

        private void BeginReadMessage()
        {
            // Only called from the connection callback after its running check; an IOException
            // while starting the read is swallowed, and no read is then pending.
            if (!this.IsRunning) throw new InvalidOperationException("Server not running.");

            try
            {
                // A fresh read state supplies the buffer and travels as the async state, so each
                // callback continues the same message.
                var readState = new NamedPipeReadState(BufferSize);

                this.stream?.BeginRead(readState.Buffer, 0, BufferSize, this.BeginReadCallback, readState);
            }
            catch (System.IO.IOException)
            {
            }
        }

        private void BeginReadCallback(IAsyncResult result)
        {
            try
            {
                if (!result.IsCompleted) return;

                if (this.IsRunning)
                {
                    // EndRead returns zero once the client has closed its end, which leads to the
                    // disconnect branch below.
                    var bytesRead = this.stream.EndRead(result);

                    var readState = (NamedPipeReadState)result.AsyncState;
                    var message = readState.Flush(bytesRead);

                    // Example: a 2500-byte message read in 1024-byte chunks arrives as 1024, 1024
                    // and 452 bytes, and only the third callback sees it complete and queues the
                    // result of Flush.
                    if (this.stream.IsMessageComplete)
                    {
                        if (message != null) this.receivedMessagesQueue.Enqueue(message);

                        // Draining runs on the thread pool so that MessageReceived handlers never
                        // hold up the read loop.
                        ThreadPool.QueueUserWorkItem(this.ProcessReceivedMessages);

                        readState = new NamedPipeReadState(BufferSize); // Flushed so it is time for a new one.
                    }

                    if (this.IsRunning && bytesRead > 0)
                    {
                        // Notice we always have the read being passed the full buffer me may have a
                        // partial message so we need to resize it to capture the incoming message in full
                        // before returning to the client.

                        // Read some more on the message.
                        this.stream.BeginRead(readState.Buffer, 0, readState.BufferSize, this.BeginReadCallback, readState);
                    }
                    else if (this.IsRunning) this.OnClientDisconnected();
                }
            }
            catch (System.IO.IOException)
            {
                // An IOException from EndRead or the chained BeginRead is reported as a client
                // disconnect.
                this.OnClientDisconnected();
            }
        }

        /// <summary>
        /// Null, empty or non-byte-array input and an unconnected stream return quietly;
        /// RunAsClient starts the write under the connected client's identity, and
        /// BeginWriteCallback completes it.
        /// </summary>
        private void SendMessage(object messageObject)
        {
            byte[] message;
            try
            {
                message = messageObject as byte[];

                if (message == null || this.stream == null) return;
                if (!this.stream.IsConnected) return;
                if (message.Length == 0) return;

                if (this.IsRunning)
                {
                    this.stream.RunAsClient(() =>
                    {
                        this.stream.BeginWrite(message, 0, message.Length, this.BeginWriteCallback, null); // (byte[] buffer, int offset, int count)
                    });
                }
            }
            catch (System.IO.IOException)
            {
            }
            catch (Exception e)
            {
                // Failures other than IOException are traced; IOExceptions are dropped without a
                // trace.
                this.TraceError(e.Message);
            }
        }

        private void BeginWriteCallback(IAsyncResult result)
        {
            try
            {
                // EndWrite surfaces any write error, which is traced here instead of escaping on
                // the pool thread.
                if (result.IsCompleted) this.stream.EndWrite(result);
            }
            catch (Exception e)
            {
                this.TraceError(e.Message);
            }
        }

        private void ProcessReceivedMessages(object state)
        {
            // WaitOne(0) takes the single slot without blocking; if another worker holds it, this
            // call returns and leaves the queue to that worker.
            if (!this.processMessagesQueueSemaphore.WaitOne(0)) return;

            try
            {
                while (this.receivedMessagesQueue.TryDequeue(out var receivedMessage))
                    this.OnMessageReceived(receivedMessage);
            }
            finally
            {
                // After the slot is released, the queue is checked again: a message enqueued after
                // the loop emptied the queue but before the release would otherwise wait for the
                // next arrival, because its own worker found the slot taken.
                this.processMessagesQueueSemaphore.Release();
                if (!this.receivedMessagesQueue.IsEmpty) ThreadPool.QueueUserWorkItem(this.ProcessReceivedMessages);
            }
        }

        private void OnMessageReceived(object messageObject)
        {
            try
            {
                var message = messageObject as byte[];

                // Null and empty messages raise nothing, and a throwing handler is traced, so the
                // drain loop continues with the next message.
                if (message == null) return;
                if (message.Length == 0) return;

                this.MessageReceived?.Invoke(this, message);
            }
            catch (Exception e)
            {
                this.TraceError(e.Message);
            }
        }

        private void OnClientConnected()
        {
            // Both connection events are raised on the thread pool, not on the I/O callback
            // thread.
            ThreadPool.QueueUserWorkItem(_ => this.ClientConnected?.Invoke(this, EventArgs.Empty));
        }

        private void OnClientDisconnected()
        {
            ThreadPool.QueueUserWorkItem(_ => this.ClientDisconnected?.Invoke(this, EventArgs.Empty));
        }

        private void TraceInformation(string message, [CallerMemberName] string member = null)
        {
            Trace.TraceInformation("PipeServer.{0}[{1}]: {2}", member, this.GetHashCode(), message);
        }

        private void TraceError(string message, [CallerMemberName] string member = null)
        {
            // Each trace line carries the calling member's name and this instance's hash code,
            // which tell servers apart.
            Trace.TraceError("PipeServer.{0}[{1}]: {2}", member, this.GetHashCode(), message);
        }

        private readonly string pipename;
        /// <summary>
        /// Filled by the read callback and emptied on pool threads, so it must be a concurrent
        /// queue.
        /// </summary>
        private readonly ConcurrentQueue<byte[]> receivedMessagesQueue = new ConcurrentQueue<byte[]>();
        /// <summary>
        /// Initial and maximum count of 1 make this a non-blocking gate that lets one drain loop
        /// run at a time.
        /// </summary>
        private readonly Semaphore processMessagesQueueSemaphore = new Semaphore(1, 1);

        /// <summary>
        /// Replaced on every Start; all callbacks read it without locking.
        /// </summary>
        private NamedPipeServerStream stream;
    }
}
