// Stand-in for a measuring instrument: the command line.
using System;
using System.Threading;

namespace InstrumentStandIn
{
    public static class Program
    {
        /// <summary>
        /// InstrumentStandIn.exe DATA_FOLDER [--port N]: answers on 127.0.0.1:N (default 5335, the
        /// program's Ethernet default).
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: InstrumentStandIn.exe DATA_FOLDER [--port N]");
                return 2;
            }
            int port = 5335;
            int portIndex = Array.IndexOf(args, "--port");
            if (portIndex >= 0) port = int.Parse(args[portIndex + 1]);
            using (var server = new InstrumentServer(InstrumentData.Load(args[0])))
            {
                server.StartTcp(port);
                Console.WriteLine("tcp 127.0.0.1:" + server.Port);
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
