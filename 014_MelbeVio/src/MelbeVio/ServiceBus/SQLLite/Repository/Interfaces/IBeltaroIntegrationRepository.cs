/*
 * Declares the repository contract for BeltaroIntegration records: changing a record's status,
 * looking records up by message, correlation or record IDs, marking them for delivery or retry,
 * and counting records pending processing by model, status, type, direction and attempt count.
 * Every member takes the Engine to run against.
 */
using MelbeVio.ServiceBus.SQLLite.Repository.Entities;
using ServiceStack;
using System.Collections.Generic;
using System;
using MelbeVio.ServiceBus.Data.Model.Enumerator;
using MelbeVio.ServiceBus.Data.Model.Configuration;
using System.Threading.Tasks;

namespace MelbeVio.ServiceBus.SQLLite.Repository.Interfaces
{
    public interface IBeltaroIntegrationRepository
    { 
        /// <summary>
        /// Both the exception and the engine have null defaults, so callers may pass only the
        /// record.
        /// </summary>
        void ChangeStatus(BeltaroIntegration data, Exception Ex = null, Engine engine = null);
        Task<IEnumerable<BeltaroIntegration>> GetByMessageId(string messageId, MessageDirection direction, Engine engine);
        Task<bool> MarkToDelivery(IEnumerable<BeltaroIntegration> itens, Engine engine);
        void MarkToDeliveryRetry(Engine engine);        
        Task<IEnumerable<BeltaroIntegration>> GetByCorrelationID(string[] correlationID, Engine engine);
        Task<IEnumerable<BeltaroIntegration>> GetByIDs(IEnumerable<string> ID, Engine engine);
        /// <summary>
        /// The three counting members return a long and differ only in which canonical-model
        /// filter, if any, they receive.
        /// </summary>
        Task<long> GetOnlyDataPendingToProcessCount(CanonicalModel model, MessageStatus status, MessageType type, int direction, int attemps, Engine engine);
        Task<long> GetFullSchedulersOnlyDataPendingToProcessCount(MessageStatus status, MessageType type, int direction, int attemps, Engine engine);
        Task<long> GetDataTypePendingToProcessCount(MessageStatus status, CanonicalModel typeModel, MessageType type, int direction, int attemps, Engine engine);
    }
}
