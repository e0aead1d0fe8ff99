using Conector.Middleware.DependencyInjection;
using MelbeVio.ServiceBus.SQLLite.Repository;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging.Log4Net;
using Microsoft.Extensions.Options;
using System;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Service
{
    class Program
    {
        /// <summary>
        /// Duas formas de se rodar o serviço
        /// 1.DEBUG, para debugar direto pelo Visual Studio 
        /// 2.como serviço do windows : sc create "SERVICEBUS.Conector.v3.0.19358.12" binpath= "D:\Arquivos\MelbeVio.ServiceBus.Conector.Apollo.v3.0.19358.12\MelbeVio.ServiceBus.Plugin.Conector.Apollo.Service.exe"
        /// </summary>
        /// <param name="args"></param>
        static void Main(string[] args)
        {
            // Debugar
#if (DEBUG)
            GenericHostBuilder builderGenericHostBuilder = new GenericHostBuilder(args);
            MelbeVio.ServiceBus.Plugin.Apollo.Service.Application application = builderGenericHostBuilder.Init();
            application.Run();
            Console.ReadKey();
#endif
        }
    }
}
