// The start's part for the stand-in web server: the program talks to it on this machine (URILibrary.useLocal).
using System;
using System.Net.Sockets;
using StandIn.Server;

namespace Player
{
    public static class ServerStart
    {
        /// <summary>Starts the stand-in on localhost:59513 unless something already listens there.</summary>
        public static StandInServer StartIfFree()
        {
            try
            {
                using (var probe = new TcpClient())
                {
                    probe.Connect("localhost", StandInServer.DefaultPort);
                    Console.WriteLine("Using the web server already listening on localhost:" + StandInServer.DefaultPort);
                    return null;
                }
            }
            catch (SocketException)
            {
            }
            var server = new StandInServer();
            server.Start(StandInServer.DefaultPort);
            Console.WriteLine("Stand-in web server listening on " + server.BaseUrl);
            return server;
        }
    }
}
