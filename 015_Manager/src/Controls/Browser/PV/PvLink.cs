/*
 * Launches the external explorer process and talks to it over a named pipe. The process and the
 * pipe are static, so all PvLink instances share one launched process and one connection. Open and
 * OpenEdit start a process only when none is alive, then connect to \\.\pipe\pvdb\ plus an id and
 * send a greeting. Subclasses supply the command line through BuildProcessStartArguments. Incoming
 * bytes are decoded as UTF-8 and raised through MessageReceived, and most methods log any
 * exception before rethrowing it.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Ion.PvDb.Core.Models;
using Ion.Tools.Common;
using Manager.Util;

namespace Manager.Controls.Browser.PV
{
    public enum PvDbLaunchMode
    {
        AddPvModule,
        EditPvModule
    }

    public abstract class PvLink : IDisposable
    {
        #region Static properties
        /// <summary>
        /// Shared by all instances and replaced with a new client on every connect.
        /// </summary>
        private static NamedPipeClient pipe;

        /// <summary>
        /// The process started by the last Open or OpenEdit; while it is non-null and has not
        /// exited, both methods skip launching.
        /// </summary>
        private static Process standaloneAppProcess;

        internal static NamedPipeClient Pipe
        {
            get => pipe;
            set => pipe = value;
        }
        #endregion
        
        /// <summary>
        /// A public field, so subscribers attach with += directly; it is raised with the decoded
        /// message text.
        /// </summary>
        public EventHandler<string> MessageReceived;

        protected abstract string BuildProcessStartArguments(string pipeId, string publicDbPath, string password, CultureInfo culture);

        internal PvLink()
        {
        }
        
        /// <summary>
        /// If the stored process is still running, returns it without touching the pipe. An empty
        /// pipe id falls back to the current process id, so process 4321 connects to
        /// \\.\pipe\pvdb\4321. Returns null if the pipe does not connect, but the started process
        /// stays stored, so the next call does not launch it again.
        /// </summary>
        internal async Task<Process> Open(string pipe, string path = null, string publicDbPath = null, string password = null, CultureInfo culture = null)
        {
            try
            {
                if (standaloneAppProcess == null || standaloneAppProcess.HasExited)
                {
                    var pipeNumber = string.IsNullOrEmpty(pipe) ? Process.GetCurrentProcess().Id.ToString() : pipe;
                    // The process is started before connecting, and ConnectPipe waits up to 5
                    // seconds for the pipe to become available.
                    standaloneAppProcess = Process.Start(GenerateProcessStartInfo(pipeNumber, path, publicDbPath, password, culture));

                    MLogger.WriteTrace($"PvLink: connecting pipe {pipeNumber}");

                    if (!await ConnectPipe(pipeNumber))
                    {
                        MLogger.WriteTrace($"PvLink: connecting pipe FAILED");
                        return null;
                    }
                }

                return standaloneAppProcess;
            }
            catch (Exception)
            {
                MLogger.WriteError("PvLink: Exception logged at Open();", true);
                throw;
            }
        }

        /// <summary>
        /// Launches and connects the same way as Open, then sends the module as JSON after the
        /// pv-module query prefix. If the process is already running, nothing is sent and the
        /// module is ignored.
        /// </summary>
        internal async Task<Process> OpenEdit(string pipe, PvModule module, string path = null, string publicDbPath = null, string password = null, CultureInfo culture = null)
        {
            try
            {
                if (standaloneAppProcess == null || standaloneAppProcess.HasExited)
                {
                    var pipeNumber = string.IsNullOrEmpty(pipe) ? Process.GetCurrentProcess().Id.ToString() : pipe;
                    standaloneAppProcess = Process.Start(GenerateProcessStartInfo(pipeNumber, path, publicDbPath, password, culture));

                    MLogger.WriteTrace($"PvLink: connecting pipe {pipeNumber}");

                    if (!await ConnectPipe(pipeNumber))
                    {
                        MLogger.WriteTrace($"PvLink: connecting pipe FAILED");
                        return null;
                    }

                    var moduleString = JsonSerializer.Serialize(module);

                    await Send("pv-module?pv-module=" + moduleString);
                }

                return standaloneAppProcess;
            }
            catch (Exception)
            {
                MLogger.WriteError("PvLink: Exception logged at OpenEdit();", true);
                throw;
            }
        }

        /// <summary>
        /// Matches processes by name, so it also counts instances that this class did not start.
        /// </summary>
        internal bool IsRunning()
        {
            MLogger.WriteTrace("PvLink: Checking if PvDb Explorer is running...");
            var processes = Process.GetProcessesByName("Ion.PvDbGui");
            return processes.Length > 0;
        }

        /// <summary>
        /// The subclass builds the arguments first; path becomes the executable that is started.
        /// </summary>
        protected ProcessStartInfo GenerateProcessStartInfo(string pipeNumber, string path, string publicDbPath = null, string password = null, CultureInfo culture = null)
        {
            string arguments = BuildProcessStartArguments(pipeNumber, publicDbPath, password, culture);
            MLogger.WriteTrace($"PvLink: Starting PvDb Explorer:\nPath: {path}");

            return new ProcessStartInfo(path)
            {
                Arguments = arguments
            };
        }

        /// <summary>
        /// Disconnects the pipe but leaves its MessageReceived subscription in place, unlike
        /// DisconnectPipe. The stored process is cleared only when a process with the checked name
        /// is running. Process.Close releases this object's handle and does not end the other
        /// program.
        /// </summary>
        public void CloseProcess()
        {
            try
            {
                MLogger.WriteTrace("PvLink: Closing process...");
                pipe?.Disconnect();

                if (IsRunning() && standaloneAppProcess != null)
                {
                    if (!standaloneAppProcess.HasExited)
                    {
                        standaloneAppProcess.Close();
                    }

                    standaloneAppProcess = null;
                }
            }
            catch (Exception)
            {
                MLogger.WriteError("PvLink: Exception logged at CloseProcess();", true);
                throw;
            }
        }

        /// <summary>
        /// Returns a completed task when no pipe is connected, so the message is dropped without an
        /// error. The text is sent as UTF-8 bytes.
        /// </summary>
        internal Task Send(string message)
        {
            try
            {
                if (pipe == null || !pipe.IsConnected)
                {
                    return Task.CompletedTask;
                }

                return pipe.Send(Encoding.UTF8.GetBytes(message));
            }
            catch (Exception)
            {
                MLogger.WriteError("PvLink: Exception logged at Send();", true);
                throw;
            }
        }

        /// <summary>
        /// Empty payloads, empty decoded text and the literal text NULL are ignored; everything
        /// else goes to MessageReceived.
        /// </summary>
        private void Pipe_MessageReceived(object sender, byte[] data)
        {
            try
            {
                if (data.Length == 0)
                {
                    return;
                }

                string message = Encoding.UTF8.GetString(data);

                if (string.IsNullOrEmpty(message) || message.Equals("NULL"))
                {
                    return;
                }

                MessageReceived?.Invoke(this, message);
            }
            catch (Exception)
            {
                MLogger.WriteError("PvLink: Exception logged at Pipe_MessageReceived();", true);
                throw;
            }
        }

        /// <summary>
        /// Unsubscribes before disconnecting so the old pipe can no longer raise messages into this
        /// instance. The pipe field keeps pointing at the disconnected client.
        /// </summary>
        private void DisconnectPipe()
        {
            try
            {
                MLogger.WriteTrace($"PvLink: Disconnecting pipe initialized...");

                if (pipe != null)
                {
                    MLogger.WriteTrace($"PvLink: Unsubscribing pipe from handlers.");
                    pipe.MessageReceived -= Pipe_MessageReceived;
                    MLogger.WriteTrace($"PvLink: Calling pipe.Disconnect().");
                    pipe.Disconnect();
                }

                MLogger.WriteTrace($"PvLink: Disconnecting pipe ended...");
            }
            catch (Exception)
            {
                MLogger.WriteError("PvLink: Exception logged at Pipe_MessageReceived();", true);
                throw;
            }
        }

        /// <summary>
        /// Tears down the previous shared pipe first, then creates a new client. Removing the
        /// handler before adding it keeps it attached only once.
        /// </summary>
        private async Task<bool> ConnectPipe(string pipeNumber)
        {
            try
            {
                DisconnectPipe();
                pipe = new NamedPipeClient(@"\\.\pipe\pvdb\" + pipeNumber);
                pipe.MessageReceived -= Pipe_MessageReceived;
                pipe.MessageReceived += Pipe_MessageReceived;

                // A timeout is only logged; IsConnected below decides the return value.
                if (!await pipe.Connect(5000))
                {
                    MLogger.WriteError("Ion.PvDb pipe connection timeout...", true);
                }

                if (pipe.IsConnected)
                {
                    MLogger.WriteTrace($"PvLink: Pipe is connected. Sending hello!");
                    // The greeting is the first message sent on every new connection.
                    await pipe.Send(Encoding.UTF8.GetBytes("HELLO!"));
                    return true;
                }
                else
                {
                    MLogger.WriteTrace($"PvLink: Pipe was not connected.");
                    return false;
                }
            }
            catch (Exception)
            {
                MLogger.WriteError("PvLink: Exception logged at ConnectPipe();", true);
                throw;
            }
        }

        /// <summary>
        /// Explicit implementation, so Dispose is reachable only through IDisposable, for example
        /// in a using block. It disconnects the shared pipe but leaves the process running.
        /// </summary>
        void IDisposable.Dispose()
        {
            try
            {
                DisconnectPipe();
            }
            catch (Exception)
            {
                MLogger.WriteError("PvLink: Exception logged at Dispose();", true);
                throw;
            }
        }
    }
}
