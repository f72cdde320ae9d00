/*
 * Hosts the UI host program's window inside a WinForms control and turns pipe messages into .NET
 * events. Init binds a MoLink, opens the host, and watches for the host to exit so it can run
 * HandleCrash. Requests go out as query strings tagged with this control's random host id. Each
 * reply is parsed into commands, and only those with no host id or this control's id are queued.
 * ProcessCommands drains the queue on the thread pool, one drain at a time. It reparents the
 * received window into the form, clears it when the host reports a close, and raises the matching
 * event for each other command.
 */
using Mo.Interop;
using System;
using System.Collections.Concurrent;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Mo.Mesm
{
    public class MoView : UserControl
    {
        public event EventHandler Closed;
        public event EventHandler<string> DataReceived;
        public event EventHandler<string> InstrumentDataReceived;
        public event EventHandler<(string port, int speed)> SerialConnectionChanged;
        public event EventHandler<string> EthernetConnectionChanged;
        public event EventHandler<string> FileSaved;

        /// <summary>
        /// Random per control, written as 32 hex digits with no hyphens; it tags outgoing window
        /// requests and filters incoming commands, so several controls sharing one link each handle
        /// only their own replies.
        /// </summary>
        private readonly string hostId = Guid.NewGuid().ToString("N");
        private readonly string queryStringBase;
        private MoLink link = null;
        private IntPtr windowHandle = IntPtr.Zero;
        /// <summary>
        /// Single-slot semaphore that lets only one ProcessCommands drain run at a time.
        /// </summary>
        private readonly Semaphore processCommandsSemaphore = new Semaphore(1, 1);
        private readonly ConcurrentQueue<(string command, NameValueCollection args)> commandsQueue = new ConcurrentQueue<(string, NameValueCollection)>();
        private CultureInfo culture;

        [DllImport("user32.dll", SetLastError = true)]
        static extern long SetParent(IntPtr hWndChild, IntPtr hWndNewParent);
        [DllImport("User32.dll")]
        static extern bool MoveWindow(IntPtr handle, int x, int y, int width, int height, bool redraw);

        public Utility Utility { get; } = new Utility();

        public MoView()
        {
            queryStringBase = $"host={hostId}";
            InitializeComponent();
        }

        public async Task Init(MoLink link, CultureInfo culture)
        {
            // Init may run only once per control; a second call throws before anything is
            // subscribed or started.
            if (this.link != null) throw new InvalidOperationException("Control already initialized.");
            this.link = link ?? throw new ArgumentNullException(nameof(link));
            this.culture = culture;
            this.link.MessageReceived += MessageReceived;
            var uiHostProcess = await this.link.Open(culture);
            // A null process means no exit watcher is attached.
            if (uiHostProcess == null) return;
            // WaitForExit blocks a task thread until the host ends; the continuation then runs
            // HandleCrash whether the host crashed or exited normally.
            Task processExitTask = Task.Factory.StartNew(() => uiHostProcess.WaitForExit());
            processExitTask.ContinueWith(t => { _ = HandleCrash(); });
        }

        /// <summary>
        /// True only between a "window/handle" command and a successful close or HandleCrash.
        /// </summary>
        public bool IsOpen() => windowHandle != IntPtr.Zero;

        public async Task Open(string queryString)
        {
            CheckControlInitialized();
            // Calling Open on the link again restarts the host if it has exited since Init.
            await link.Open(culture);
            // The caller's queryString is appended as is after "host=<id>&".
            await link.Send("window/show?" + queryStringBase + "&" + queryString);
        }

        public async Task Close()
        {
            CheckControlInitialized();
            // With no embedded window, Closed is raised at once. Otherwise a close request is
            // sent, and Closed is raised later, when a "window/close" reply with success=true
            // arrives.
            if (windowHandle == IntPtr.Zero)
            {
                Closed?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                await link.Send($"window/close?{queryStringBase}&handle={windowHandle}");
            }
        }

        public async Task HandleCrash()
        {
            // Clearing the handle first makes the Close call below take the direct branch and
            // raise Closed without sending anything.
            windowHandle = IntPtr.Zero;
            // Waits until the shared static pipe reports it is no longer connected, then
            // disconnects it.
            SpinWait.SpinUntil(() => !MoLink.Pipe.IsConnected);
            MoLink.Pipe.Disconnect();
            await Close();
        }

        public Task RequestData()
        {
            CheckControlInitialized();
            // The handle goes out as its decimal value, which is 0 when no window is embedded.
            return link.Send($"window/request-data?{queryStringBase}&handle={windowHandle}");
        }

        public Task RequestInstrumentData()
        {
            CheckControlInitialized();
            return link.Send($"window/request-instrument-data?{queryStringBase}&handle={windowHandle}");
        }

        public Task ShareSerialConnection(string port, int speed)
        {
            // Unlike the window requests, the connection messages carry no host id.
            return link.Send($"serial-connection?port={port}&speed={speed}");
        }

        public Task ShareEthernetConnection(string address)
        {
            return link.Send($"ethernet-connection?address={address}");
        }

        private void MessageReceived(object sender, string message)
        {
            // Each parsed command is a name paired with its query arguments.
            var commands = Command.Parse(message).ToList();
            if (commands.Count > 0)
            {
                foreach (var command in commands.Where(c => c.Item2["host"] == null || c.Item2["host"].Equals(hostId)))
                    commandsQueue.Enqueue(command);
                // A work item is queued even when every command was filtered out; it then finds
                // the queue empty and returns.
                ThreadPool.QueueUserWorkItem(ProcessCommands);
            }
        }

        private void ProcessCommands(object state)
        {
            // Non-blocking try; if another drain holds the semaphore, this one returns and that
            // drain or its follow-up handles the new items.
            if (!processCommandsSemaphore.WaitOne(0)) return;

            try
            {
                while (commandsQueue.TryDequeue(out (string type, NameValueCollection args) command))
                {
                    switch (command.type)
                    {
                        case "window/handle":
                            // A handle that arrives before the control has its own window handle
                            // is discarded.
                            if (IsHandleCreated)
                            {
                                // Invoke runs the reparenting on the UI thread, where ParentForm
                                // and the control's bounds are read.
                                Invoke(new Action(() =>
                                {
                                    windowHandle = new IntPtr(Convert.ToInt64(command.args["value"]));
                                    // The window is parented to the form, not to this control, and
                                    // then placed at this control's Left and Top, which are
                                    // relative to the control's container.
                                    SetParent(windowHandle, ParentForm.Handle);
                                    MoveWindow();
                                }));
                            }
                            break;
                        case "window/close":
                            // The success value is compared to "true" without regard to case; any
                            // other value leaves the handle set and raises no Closed.
                            if (string.Compare("true", command.args["success"].ToLower(), StringComparison.OrdinalIgnoreCase) != 0) break;
                            windowHandle = IntPtr.Zero;
                            Closed?.Invoke(this, EventArgs.Empty);
                            break;
                        case "file/saved":
                            // Values arrive URL-encoded and are decoded before subscribers see
                            // them.
                            var path = Utility.UrlDecode(command.args["path"]);
                            FileSaved?.Invoke(this, path);
                            break;
                        case "data":
                            var data = Utility.UrlDecode(command.args["value"]);
                            DataReceived?.Invoke(this, data);
                            break;
                        case "instrument":
                            var instrumentData = Utility.UrlDecode(command.args["value"]);
                            InstrumentDataReceived?.Invoke(this, instrumentData);
                            break;
                        case "serial-connection":
                            var port = command.args["port"];
                            // For example, port=COM3&speed=9600 raises ("COM3", 9600), while a
                            // missing port or a non-numeric speed raises nothing.
                            if (!string.IsNullOrEmpty(port)
                                && int.TryParse(command.args["speed"], out var speed))
                                SerialConnectionChanged?.Invoke(this, (port, speed));
                            break;
                        case "ethernet-connection":
                            var address = command.args["address"];
                            if (!string.IsNullOrEmpty(address))
                                EthernetConnectionChanged?.Invoke(this, address);
                            break;
                    }
                }
            }
            finally
            {
                processCommandsSemaphore.Release();
                // After releasing, the queue is checked again. An item enqueued while this drain
                // was finishing had its work item turned away by WaitOne, and it would otherwise
                // wait for the next message.
                if (!commandsQueue.IsEmpty) ThreadPool.QueueUserWorkItem(ProcessCommands);
            }
        }

        private void MoveWindow()
        {
            // Does nothing until a window has been embedded; it runs on every resize to keep the
            // hosted window matched to the control.
            if (windowHandle != IntPtr.Zero)
            {
                MoveWindow(windowHandle, Left, Top, Width, Height, true);
            }
        }

        private void MoView_Resize(object sender, EventArgs e) => MoveWindow();

        private void CheckControlInitialized()
        {
            if (link == null) throw new InvalidOperationException("Control not initialized. Call Init method first.");
        }

        #region WinForms Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components = null;

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // MoView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "MoView";
            this.Resize += new System.EventHandler(this.MoView_Resize);
            this.ResumeLayout(false);
        }

        #endregion WinForms Designer
    }
}
