using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.Data.Model.Enumerator;
using MelbeVio.ServiceBus.SDK.Data.Model.Messages;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelbeVio.ServiceBus.Plugin.Generics.Interfaces
{
    /// <summary>
    /// Reads the partners' messages from the bus into the local base and acknowledges them.
    /// </summary>
    public interface IConnectorMessageDown
    {
        string GetJsonID(string jsonContent, CanonicalModel model, string jsonKey, Engine engine);

        Task<List<AckMessageResponse>> MarkAckMessages(List<AckMessage> messages, string queueId, Engine engine);

        Task<int> Get(CanonicalModel model, string queueId, Engine engine, string SourceApplicationId = null);
    }
}
