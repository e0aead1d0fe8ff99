/*
 * Declares a sealed class with no members, so it can be instantiated but offers no operations.
 */
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.SDK.Interfaces.ConnectorMiddleware;
using MelbeVio.ServiceBus.SQLLite.Repository.Entities;
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.Plugin.Conector.Middleware.Factories
{
    public sealed class ConnectorBusinessServiceFactory
    {
    }
}
