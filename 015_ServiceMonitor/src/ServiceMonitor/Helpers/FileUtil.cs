/*
 * Loads a required JSON file from path and binds its Cliente section to a list of ClientModel. The
 * list is bound once, so reloadOnChange does not update it, and a missing section gives null.
 */
using System.Collections.Generic;
using Microsoft.Extensions.Configuration;
using ServiceMonitor.Model;

namespace ServiceMonitor.Helpers
{
    public class FileUtil
    {
        public static List<ClientModel> GetFile(string path, string file)
        {
            var config = new Microsoft.Extensions.Configuration.ConfigurationBuilder()
              .SetBasePath(path)
              .AddJsonFile(file, optional: false, reloadOnChange: true);

            IConfigurationRoot configuration = config.Build();

            List<ClientModel> clienteConfig = configuration.GetSection("Cliente").Get<List<ClientModel>>();

            return clienteConfig;
        }
    }
}
