/*
 * Takes a folder path from the first command-line argument and starts one thread that reconciles
 * the file catalogue with that folder, printing the message of any exception that escapes.
 */
using SchedulerDataLayer;
using System;
using System.IO;
using System.Threading;

namespace SchedulerEngine
{
    internal class Program
    {
        private static string FileArgument = "";

        private static void Main( string[] args )
        {
            FileArgument = args[0];
            for ( int i = 1; i <= 1; i++ )
            {
                // Starts one thread that runs the full three-step sync on the folder.
                new Thread(new ThreadStart(SchedulerEngineStart)).Start();
            }
        }

        private static void SchedulerEngineStart()
        {
            try
            {
                using ( var schedulerEngine = new SchedulerEngine(new FileInfo(FileArgument).FullName) )
                {
                    // Must run first, since it fills the set of catalogued paths the disk pass
                    // skips; DeleteAll then purges rows flagged Deleted='1'.
                    schedulerEngine.CheckFilesFromTabel();
                    schedulerEngine.CheckFileFromDisk();
                    schedulerEngine.DeleteAll();
                }
            }
            catch ( Exception ex )
            {
                Console.WriteLine(ex.Message);
            }
        }
    }
}
