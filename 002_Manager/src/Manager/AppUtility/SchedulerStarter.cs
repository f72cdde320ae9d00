using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Manager.Util;

namespace Manager.AppUtility
{
    /// <summary>
    /// Runs the scheduler program (SchedulerEngine.exe beside this program) on the projects folder,
    /// so it brings Data\Scheduler.db in line with the project files there. One run at a time: a
    /// run holds sem until the program has exited.
    /// </summary>
    public class SchedulerStarter : IDisposable
    {
        public static readonly SemaphoreSlim sem = new SemaphoreSlim(1, 1);

        public static event EventHandler Started;
        public static event EventHandler Finished;

        private const string SchedulerEngineFileName = "SchedulerEngine.exe";

        /// <summary>
        /// Returns at once; the run waits for an earlier one to end, and Started and Finished are
        /// raised on a pool thread.
        /// </summary>
        public void StartScheduler()
        {
            string folder = CommonData.GetDefaultFolder();
            Task.Run(() => Run(folder));
        }

        private void Run(string folder)
        {
            sem.Wait();
            try
            {
                Started?.Invoke(this, EventArgs.Empty);
                var info = new ProcessStartInfo(Path.Combine(Application.StartupPath, SchedulerEngineFileName))
                {
                    Arguments = "\"" + folder + "\"",
                    UseShellExecute = false,
                    CreateNoWindow = true
                };
                using (var process = Process.Start(info))
                {
                    process.WaitForExit();
                }
            }
            catch (Exception ex)
            {
                MLogger.WriteError("SchedulerStarter: " + ex.Message, false);
            }
            finally
            {
                sem.Release();
                Finished?.Invoke(this, EventArgs.Empty);
            }
        }

        public void Dispose()
        {
        }
    }
}
