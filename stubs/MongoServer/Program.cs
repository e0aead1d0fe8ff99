// Stand-in MongoDB server: console start; the first argument is the port (27017 when none is given).
using System;
using System.Threading;

namespace MongoServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var server = new Server();
            server.Start(args.Length > 0 ? int.Parse(args[0]) : 27017);
            Console.WriteLine($"Stand-in MongoDB server, replica set {Server.ReplicaSetName}, listening on 127.0.0.1:{server.Port}");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
