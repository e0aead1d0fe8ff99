using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.SQLLite.Repository.Entities;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelbeVio.ServiceBus.Plugin.Generics.Interfaces
{
    /// <summary>
    /// Publishes the records of the local base to the bus, each to its model's topic.
    /// </summary>
    public interface IConnectorMessageUp
    {
        Task<int> Send(List<BeltaroIntegration> items, Engine engine);
    }
}
