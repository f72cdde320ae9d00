using System;
using System.Threading;
using System.Windows.Forms;

namespace Manager.Tests.Cloud
{
    /// <summary>
    /// Runs what is posted on the thread that installed it, as the program's own context does on its
    /// one UI thread, while the waits of the test handle that thread's messages. Mono's
    /// WindowsFormsSynchronizationContext posts to the thread that first used that class, which in
    /// a full test run is another test's thread whose messages no one handles, so an awaited
    /// continuation never runs; and each control made while it may install itself puts it back,
    /// so it is kept from doing so until this context is disposed.
    /// </summary>
    public sealed class WindowSynchronizationContext : SynchronizationContext, IDisposable
    {
        private readonly Control target = new Control();
        private readonly SynchronizationContext previous = Current;

        public WindowSynchronizationContext()
        {
            WindowsFormsSynchronizationContext.AutoInstall = false;
            target.CreateControl();
            SetSynchronizationContext(this);
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            // A continuation that finishes after the test (a late network failure) runs on the
            // thread pool, as the control it would post to is gone.
            try
            {
                target.BeginInvoke(d, state);
            }
            catch (InvalidOperationException)
            {
                base.Post(d, state);
            }
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            target.Invoke(d, state);
        }

        public void Dispose()
        {
            SetSynchronizationContext(previous);
            WindowsFormsSynchronizationContext.AutoInstall = true;
            target.Dispose();
        }
    }
}
