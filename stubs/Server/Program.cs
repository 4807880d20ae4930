// Stand-in for the product's web server (not available): keeps what the program posts and gives it back; grants no licence or purchase.
using System;
using System.Threading;

namespace StandIn.Server
{
    /// <summary>
    /// dotnet run --project stubs/Server [-- [--port] PORT] [--app-version VERSION]
    /// Listens on http://localhost:PORT (59513 by default) until Ctrl+C or the process is ended.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = StandInServer.DefaultPort;
            string appVersion = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--app-version" && i + 1 < args.Length)
                    appVersion = args[++i];
                else if (args[i] == "--port" && i + 1 < args.Length)
                    port = int.Parse(args[++i]);
                else if (int.TryParse(args[i], out int value))
                    port = value;
                else
                {
                    Console.Error.WriteLine("usage: Server [--port] PORT [--app-version VERSION]");
                    return 2;
                }
            }

            var server = new StandInServer { AppVersion = appVersion };
            server.Start(port);
            Console.WriteLine("Stand-in web server listening on " + server.BaseUrl + " (in memory; grants no licence or purchase)");

            var stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                stop.Set();
            };
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => stop.Set();
            stop.Wait();
            server.Stop();
            return 0;
        }
    }
}
