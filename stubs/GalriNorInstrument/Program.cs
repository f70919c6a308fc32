// Stand-in instrument (not the device): runs the server until Enter is pressed (for ever without a console).
// Usage: GalriNorInstrumentStandIn.exe [port (8181)] [state.json]
using System;

namespace GalriNorInstrumentStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var port = args.Length > 0 ? int.Parse(args[0]) : 8181;
            var state = args.Length > 1 ? InstrumentServer.LoadState(args[1]) : null;
            using (var server = new InstrumentServer(port, state))
            {
                server.Start();
                server.StartDiscovery();
                Console.WriteLine($"GalriNor stand-in on ws://127.0.0.1:{server.Port}; Enter stops it.");
                if (Console.ReadLine() == null)
                    System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            }
        }
    }
}
