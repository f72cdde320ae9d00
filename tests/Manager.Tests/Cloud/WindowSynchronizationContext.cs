using System.Threading;
using System.Windows.Forms;

namespace Manager.Tests.Cloud
{
    /// <summary>
    /// Runs what is posted on the thread of the given window, as the program's own context does on
    /// its one UI thread. Mono's WindowsFormsSynchronizationContext posts to the thread that first
    /// used that class, which in a full test run is another test's thread whose messages no one
    /// handles, so an awaited continuation never runs.
    /// </summary>
    public sealed class WindowSynchronizationContext : SynchronizationContext
    {
        private readonly Control window;

        public WindowSynchronizationContext(Control window)
        {
            this.window = window;
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            window.BeginInvoke(d, state);
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            window.Invoke(d, state);
        }
    }
}
