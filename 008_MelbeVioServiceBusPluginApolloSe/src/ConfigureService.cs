/*
 * Sets up a Topshelf host for ServiceWS. Topshelf builds one ServiceWS, calls Start with an empty
 * argument array when the service starts and Stop when it stops, and installs it under the local
 * system account with the given name and description.
 */
using MelbeVio.ServiceBus.Plugin.Apollo.Entities.Model;
using MelbeVio.ServiceBus.Plugin.Apollo.Service;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Log4Net;
using Microsoft.Extensions.Options;
using Topshelf;
using Topshelf.Runtime;
using Topshelf.ServiceConfigurators;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Service
{
	public class ConfigureService
	{
		internal static void Configure()
		{
			// HostFactory.Run runs the host and returns only when the host exits.
			HostFactory.Run(configure =>
			{
				configure.Service<ServiceWS>(service =>
				{
					service.ConstructUsing(s => new ServiceWS());
					service.WhenStarted(s => s.Start(new string[0]));
					service.WhenStopped(s => s.Stop());
				});
				configure.RunAsLocalSystem();
				configure.SetServiceName("MeuServicoWindowsComTopshelf");
				configure.SetDisplayName("MeuServicoWindowsComTopshelf");
				configure.SetDescription("Meu serviço Windows com Topshelf");
			});
		}
	}
}
