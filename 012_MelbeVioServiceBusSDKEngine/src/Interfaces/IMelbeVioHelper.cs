/*
 * Declares a contract for sending and acknowledging messages, querying queues and consumers, and
 * getting tokens. Most members return plain strings synchronously, while batch acknowledgement,
 * message-data retrieval and queue message counts are asynchronous.
 */
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.Data.Model.Messages.Result;
using MelbeVio.ServiceBus.SDK.Data.Model.Messages;
using MelbeVio.ServiceBus.SDK.Engine.Entity;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelbeVio.ServiceBus.SDK.Engine.Interfaces
{
    public interface IMelbeVioHelper
    {
        string SendMessage(string Body);
        string ConsumerAck(string url, string receiptId);
        /// <summary>
        /// Both consumer checks default their arguments to null, so callers may omit them.
        /// </summary>
        string CheckConsumer(string model = null);
        Queue CheckConsumerBus(string model = null, string sourceApplicationId = null);
        /// <summary>
        /// Acknowledges a whole batch for one queue and engine configuration in a single
        /// asynchronous call.
        /// </summary>
        Task<List<AckMessageResponse>> ConsumerAcks(List<AckMessage> itens, string queueId, MelbeVio.ServiceBus.Data.Model.Configuration.Engine engine);
        Task<BusServiceResultData> GetMessageData(string Url);
        string GetQueueKey(string topicId);
        Queues GetQueueKeyBus(string topicId);
        string RenewToken(int empresa, int revenda);
        string GetNewToken(string User, string Password);
        void CheckAcessIO();
        Task<List<Queue>> GetNumberOfMessagesInQueues(int empresa, int revenda);

        void SetCanonicalModelVersion(string value);
    }
}
