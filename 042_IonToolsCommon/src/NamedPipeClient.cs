/*
 * Client end of a local named pipe that exchanges byte-array messages. Connect opens the pipe in
 * message mode and starts a chain of asynchronous reads, where each callback issues the next read.
 * Finished messages go into a concurrent queue, and a thread-pool worker drains it, raising
 * MessageReceived once per message. Send connects on demand before writing, and Disconnect
 * disposes the stream under a lock.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using System.Security.Principal;

namespace Ion.Tools.Common
{
    public class NamedPipeClient
    {
        public bool IsConnected => stream?.IsConnected ?? false;

        public event EventHandler<byte[]> MessageReceived;

        private readonly int bufferSize;
        private readonly string pipeName;
        private NamedPipeClientStream stream;
        private readonly ConcurrentQueue<byte[]> receivedMessagesQueue = new ConcurrentQueue<byte[]>();
        /// <summary>
        /// Held by whichever worker is draining the queue, so messages are delivered one at a time
        /// and in arrival order.
        /// </summary>
        private readonly Semaphore processReceivedMessagesQueueSemaphore = new Semaphore(1, 1);

        public NamedPipeClient(string pipeName)
        {
            this.pipeName = pipeName;
            this.bufferSize = NamedPipeServer.BufferSize;
        }

        public async Task<bool> Connect(int timeout = -1)
        {
            if (IsConnected && (stream?.IsConnected ?? false))
            {
                return true;
            }

            try
            {
                // A fresh stream is created whenever the current one is not connected. A timeout
                // of -1 waits indefinitely.
                if (!IsConnected)
                {
                    stream = CreateClientStream();
                }

                await stream.ConnectAsync(timeout);

                if (stream.IsConnected)
                {
                    // Message mode makes reads report IsMessageComplete, which the read callback
                    // uses to split messages.
                    stream.ReadMode = PipeTransmissionMode.Message;
                    BeginReadMessage();
                }
            }
            catch(TimeoutException) { }
            catch (IOException) { }
            catch (Exception e)
            {
                TraceError(e.Message);
            }

            // Timeouts and I/O errors are swallowed without tracing, so a false result is the only
            // sign of failure.
            return IsConnected;
        }

        public void Disconnect()
        {
            lock (this)
            {
                stream?.Dispose();
            }
        }

        public async Task Send(byte[] message)
        {
            try
            {
                if (message == null) return;

                // Each send waits at most 100 ms for a connection; if none is made, it returns
                // without writing.
                if (!await Connect(100)) return;

                await stream.WriteAsync(message, 0, message.Length);
            }
            catch (IOException)
            {
                TraceError("Pipe not available.");
            }
            catch (Exception e)
            {
                TraceError(e.Message);
            }
        }

        private NamedPipeClientStream CreateClientStream()
        {
            return new NamedPipeClientStream(".",
                    this.pipeName,
                    PipeDirection.InOut,
                    PipeOptions.Asynchronous,
                    TokenImpersonationLevel.None);
        }

        private void BeginReadMessage()
        {
            if (!IsConnected)
                throw new InvalidOperationException("Client not connected.");

            try
            {
                var state = new NamedPipeReadState(bufferSize);
                stream.BeginRead(state.Buffer, 0, bufferSize, BeginReadCallback, state);
            }
            catch (IOException) { }
        }

        private void BeginReadCallback(IAsyncResult result)
        {
            try
            {
                if (!result.IsCompleted) return;

                if (IsConnected)
                {
                    var bytesCount = stream.EndRead(result);
                    var state = (NamedPipeReadState)result.AsyncState;

                    var messageData = state.Flush(bytesCount);

                    // A message is queued and a new state started only once the pipe reports it
                    // complete. Otherwise the same state is reused, so the next read appends to
                    // it. Example: with a 4-byte buffer and a 6-byte message, the first callback
                    // gets 4 bytes with the message incomplete, and the second adds 2 and
                    // completes it.
                    if (stream.IsConnected && stream.IsMessageComplete)
                    {
                        if (messageData != null)
                        {
                            receivedMessagesQueue.Enqueue(messageData);
                        }

                        // A worker is scheduled even when nothing was queued; it returns at once
                        // if the queue is empty.
                        ThreadPool.QueueUserWorkItem(ProcessReceivedMessages);

                        state = new NamedPipeReadState(bufferSize);
                    }

                    if (IsConnected)
                    {
                        stream.BeginRead(state.Buffer, 0, state.BufferSize, BeginReadCallback, state);
                    }
                }
            }
            catch (IOException) { }
        }

        private void ProcessReceivedMessages(object state)
        {
            // WaitOne(0) does not block, so if another worker is already draining, this one exits.
            // The outer loop re-checks the queue after release. A message enqueued after the inner
            // loop ends but before the release is therefore still delivered by the current worker.
            while (!receivedMessagesQueue.IsEmpty && processReceivedMessagesQueueSemaphore.WaitOne(0))
            {
                try
                {
                    byte[] message;

                    while (receivedMessagesQueue.TryDequeue(out message))
                    {
                        OnMessageReceived(message);
                    }
                }
                finally
                {
                    processReceivedMessagesQueueSemaphore.Release();
                }
            }
        }

        private void OnMessageReceived(object messageObject)
        {
            try
            {
                // Empty messages are not raised. Handler exceptions are traced rather than thrown
                // on the thread-pool thread.
                if (!(messageObject is byte[] message)) return;
                if (message.Length == 0) return;

                MessageReceived?.Invoke(this, message);
            }
            catch (Exception e)
            {
                TraceError(e.Message);
            }
        }

        private void TraceInformation(string message, [CallerMemberName] string member = null)
        {
            Trace.TraceInformation($"PipeClient.Client.{member}[{GetHashCode()}]: {message}");
        }

        /// <summary>
        /// Prefixes the calling member's name and this instance's hash code, so trace lines from
        /// several clients can be told apart.
        /// </summary>
        private void TraceError(string message, [CallerMemberName] string member = null)
        {
            Trace.TraceError($"PipeClient.Client.{member}[{GetHashCode()}]: {message}");
        }
    }
}
