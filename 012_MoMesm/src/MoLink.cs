/*
 * Starts a separate UI host program and talks to it over a named pipe. Appx starts it through the
 * "ion-mo:" protocol and FileSystem starts it from a given executable; both build the same command
 * line with BuildProcessStartArguments. The process and pipe fields are static, so every MoLink
 * instance shares one UI host process, one standalone process and one pipe. Open starts the host
 * with a pipe id and then connects to \\.\pipe\mo\<id>. Send writes UTF-8 text to that pipe, and
 * each non-empty frame that arrives is decoded as UTF-8 and raised through MessageReceived. Show
 * starts a standalone instance with no pipe and brings its window to the front.
 */
using Ion.Tools.Common;
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace Mo.Mesm
{
    public abstract class MoLink : IDisposable
    {
        /// <summary>
        /// The whole command line is appended to the protocol prefix, so the arguments travel
        /// inside one URI string instead of being set in Arguments.
        /// </summary>
        public class Appx : MoLink
        {
            private static readonly string protocolName = "ion-mo:";
            protected override ProcessStartInfo GenerateProcessStartInfo(string pipeNumber, CultureInfo culture, string path = null)
            {
                var arguments = BuildProcessStartArguments(pipeNumber, path, culture);
                return new ProcessStartInfo(protocolName + arguments);
            }

            /// <summary>
            /// A URI that is not already an ms-appinstaller one is first downloaded to a temporary
            /// folder and the local file is started instead. The returned process is not the one
            /// Process.Start produced: it is the most recently started process named AppInstaller,
            /// or null if none is running.
            /// </summary>
            public static async Task<Process> LaunchInstaller(Uri appInstaller)
            {
                var source = appInstaller.AbsoluteUri;
                if (!source.StartsWith("ms-appinstaller"))
                {
                    source = await DownloadAppInstaller(source);
                }
                Process.Start(new ProcessStartInfo(source));
                return Process.GetProcessesByName("AppInstaller").OrderByDescending(p => p.StartTime).FirstOrDefault();
            }

            public static bool IsAppxPackageInstalled()
            {
                RegistryKey repository = Registry.CurrentUser.OpenSubKey(@"Software\Classes\Local Settings\Software\Microsoft\Windows\CurrentVersion\AppModel\Repository\Packages");
                // True when any package key name begins with this fixed prefix.
                return repository.GetSubKeyNames().Any(n => n.StartsWith("8c300fdb-00d4-40fb-8126-cf2dbc7c4f9d"));
            }

            private static async Task<string> DownloadAppInstaller(string source)
            {
                var tempDir = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(Path.GetTempFileName()));
                // Retries until the generated folder name is not in use, so each download gets its
                // own folder.
                while (Directory.Exists(tempDir))
                {
                    tempDir = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(Path.GetTempFileName()));
                }
                Directory.CreateDirectory(tempDir);
                var appInstallerFile = Path.Combine(tempDir, source.Split('/').Last());
                using (var client = new HttpClient())
                {
                    var response = await client.GetAsync(source);
                    var data = await response.Content.ReadAsByteArrayAsync();
                    File.WriteAllBytes(appInstallerFile, data);
                }
                return appInstallerFile;
            }
        }

        public class FileSystem : MoLink
        {
            private readonly string executablePath;
            public FileSystem(string executablePath)
            {
                // Rejects a path with no file behind it, so a FileSystem link always has an
                // executable that existed when it was built.
                if (!File.Exists(executablePath)) throw new ArgumentException("MoLink.FileSystem: Executable not found");
                this.executablePath = executablePath;
            }

            protected override ProcessStartInfo GenerateProcessStartInfo(string pipeNumber, CultureInfo culture, string path = null)
            {
                var arguments = BuildProcessStartArguments(pipeNumber, path, culture);
                var info = new ProcessStartInfo(executablePath)
                {
                    Arguments = arguments
                };
                return info;
            }
        }

        /// <summary>
        /// These three are static, so a second MoLink reuses whatever host, standalone process and
        /// pipe the first one created.
        /// </summary>
        private static Process uiHostProcess;
        private static NamedPipeClient pipe;
        private static Process standaloneAppProcess;

        /// <summary>
        /// Public delegate field raised with each decoded pipe message; MoView subscribes to it.
        /// </summary>
        public EventHandler<string> MessageReceived;

        /// <summary>
        /// Extra arguments appended, unquoted and in order, after the built ones.
        /// </summary>
        public string[] Args { get; set; } = null;

        protected abstract ProcessStartInfo GenerateProcessStartInfo(string pipeId, CultureInfo culture, string path = null);

        internal static NamedPipeClient Pipe { get => pipe; set => pipe = value; }

        protected MoLink() { }

        /// <summary>
        /// Reuses the standalone process while it is still running and starts a new one only when
        /// there is none or it has exited. A null pipe id makes the arguments carry the current
        /// process id and defaultPath instead of --pipe.
        /// </summary>
        public Process Show(string defaultPath, CultureInfo culture)
        {
            if (standaloneAppProcess == null || standaloneAppProcess.HasExited)
            {
                standaloneAppProcess = Process.Start(GenerateProcessStartInfo(null, culture, defaultPath));
            }
            WindowHelper.BrintToFront(standaloneAppProcess);
            return standaloneAppProcess;
        }

        internal async Task<Process> Open(CultureInfo culture, string pipe = null)
        {
            // While the host is still running, the existing process is returned and the pipe is
            // not reconnected.
            if (uiHostProcess == null || uiHostProcess.HasExited)
            {
                // Without an explicit pipe name, the current process id becomes the pipe id, so
                // the host is started with --pipe <our pid>.
                string pipeNumber = String.IsNullOrEmpty(pipe) ?
                    Process.GetCurrentProcess().Id.ToString() : pipe;
                uiHostProcess = Process.Start(GenerateProcessStartInfo(pipeNumber, culture, null));
                await ConnectPipe(pipeNumber);
                return uiHostProcess;
            }
            return uiHostProcess;
        }

        internal Task Send(string message)
        {
            // With no connected pipe the message is dropped and the returned task is already
            // complete.
            if (pipe == null || !pipe.IsConnected) return Task.CompletedTask;
            return pipe.Send(Encoding.UTF8.GetBytes(message));
        }

        /// <summary>
        /// For example, pipe id "1234" with culture en-US and no Args gives "--featureSet
        /// AutosequenceEditor --pipe 1234 --culture en-US". With no pipe id, it gives "--processId
        /// &lt;pid&gt; --defaultPath "&lt;path&gt;"" in place of --pipe, and a null path becomes
        /// --defaultPath "".
        /// </summary>
        protected virtual string BuildProcessStartArguments(string pipeId, string path, CultureInfo culture)
        {
            var args = new System.Collections.Generic.List<string>();
            args.Add("--featureSet AutosequenceEditor");
            if (!string.IsNullOrEmpty(pipeId))
                args.Add($"--pipe {pipeId}");
            else
            {
                args.Add($"--processId {Process.GetCurrentProcess().Id}");
                args.Add($"--defaultPath \"{path}\"");
            }
            args.Add($"--culture {culture.Name}");
            if (Args != null)
            {
                if (Args.Length > 0) args.AddRange(Args);
            }
            return string.Join(" ", args);
        }

        private async Task ConnectPipe(string pipeNumber)
        {
            // The old pipe is disconnected and its handler detached first, so only the new pipe
            // raises MessageReceived.
            DisconnectPipe();
            pipe = new NamedPipeClient(@"\\.\pipe\mo\" + pipeNumber);
            pipe.MessageReceived += Pipe_MessageReceived;
            await pipe.Connect();
        }

        private void DisconnectPipe()
        {
            if (pipe != null)
            {
                pipe.MessageReceived -= Pipe_MessageReceived;
                pipe.Disconnect();
            }
        }

        private void Pipe_MessageReceived(object sender, byte[] data)
        {
            // Empty frames are ignored and never reach subscribers.
            if (data.Length == 0) return;
            string message = Encoding.UTF8.GetString(data);
            MessageReceived?.Invoke(this, message);
        }

        /// <summary>
        /// Only the pipe is disconnected; the started processes are left running.
        /// </summary>
        void IDisposable.Dispose()
        {
            DisconnectPipe();
        }
    }
}
