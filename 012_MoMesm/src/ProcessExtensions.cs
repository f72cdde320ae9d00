/*
 * Polls a process's MainWindowHandle every 100 ms on a thread-pool task and returns it once it is
 * non-zero, or returns zero when the timeout passes.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace Mo.Mesm
{
    public static class ProcessExtensions
    {
        internal static Task<IntPtr> GetWindowHandle(this Process process, int timeoutInMilliseconds)
        {
            return Task.Run(() =>
            {
                DateTime start = DateTime.Now;
                IntPtr handle = process.MainWindowHandle;
                while (handle.Equals(IntPtr.Zero))
                {
                    Thread.Sleep(100);
                    handle = process.MainWindowHandle;
                    // The time limit is checked after each sleep and read. With a 250 ms limit,
                    // reads happen at about 0, 100, 200 and 300 ms before the loop gives up.
                    if (DateTime.Now.Subtract(start).TotalMilliseconds >= timeoutInMilliseconds) break;
                }
                return handle;
            });
        }
    }
}
