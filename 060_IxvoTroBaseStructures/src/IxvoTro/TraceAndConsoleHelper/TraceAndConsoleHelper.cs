using System;
using System.Diagnostics;

namespace IxvoTro.TraceAndConsoleHelper
{
    /// <summary>
    /// Writes a formatted line to the trace listeners and to the console.
    /// </summary>
    public static class TraceAndConsoleHelper
    {
        public static void TraceWriteLine(string format, params object[] args)
        {
            string line = args == null || args.Length == 0 ? format : string.Format(format, args);
            Trace.WriteLine(line);
            Console.WriteLine(line);
        }
    }
}
