// A stand-in for the product's backend (websocket + HTTP WUP service), used by DalraTra.NetworkServer
// in the main client (Voco) and by tests/Voco.Tests/BackendTests.cs. Start: VocoServer <port> [<update package> <its version>]
using System;
using System.Threading;

namespace VocoServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 5700;
            using var server = new Server();
            server.LogFunc = Console.WriteLine;
            server.Start(port);
            if (args.Length > 2)
            {
                server.SetUpdatePackage(args[1], args[2]);
            }
            Console.WriteLine($"VocoServer on ws://127.0.0.1:{port}/ and http://127.0.0.1:{port}/ (Ctrl+C stops)");
            var stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            stop.Wait();
            return 0;
        }
    }
}
