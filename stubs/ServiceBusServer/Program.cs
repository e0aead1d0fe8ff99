// Stand-in for the service bus HTTP API: console start of the server.
using System;

namespace ServiceBusServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            using (var server = BusServer.Start(args))
            {
                Console.WriteLine("Service bus stand-in listening on " + server.Url);
                server.WaitForShutdown();
            }
        }
    }
}
