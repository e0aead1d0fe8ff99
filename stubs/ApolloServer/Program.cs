// Stand-in for the Apollo ERP HTTP API: console start of the in-process server in ApolloApi.
using System;
using System.IO;
using System.Linq;
using Microsoft.Extensions.Configuration;

namespace ApolloServer
{
    public class Program
    {
        /// <summary>
        /// Settings come from ApolloServer.appsettings.json beside the program, then the command
        /// line (--urls, --Apollo:Secret=, --Apollo:User=, --Apollo:Password=, --records). A lone
        /// first argument that is not an option names the records file too.
        /// </summary>
        public static void Main(string[] args)
        {
            string records = args.Length > 0 && !args[0].StartsWith("-") ? args[0] : null;
            IConfiguration config = new ConfigurationBuilder()
                .AddJsonFile(Path.Combine(AppContext.BaseDirectory, "ApolloServer.appsettings.json"), true)
                .AddCommandLine(records != null ? args.Skip(1).ToArray() : args)
                .Build();
            records = config["records"] ?? records ?? config["Apollo:Records"];
            if (string.IsNullOrEmpty(records))
                records = null;
            string url = config["urls"] ?? "http://127.0.0.1:5082/";

            using (ApolloApi api = ApolloApi.Start(url, records,
                config["Apollo:Secret"] ?? "apollo-secret", config["Apollo:User"] ?? "apollo", config["Apollo:Password"] ?? "apollo"))
            {
                Console.WriteLine("Apollo ERP stand-in listening on {0} ({1} records from {2})", api.Url, api.Records.Count, records ?? "no file");
                api.WaitForShutdown();
            }
        }
    }
}
