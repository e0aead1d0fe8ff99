/*
 * Declares the storage contract for bus integration messages. It covers paged and counted queries
 * for pending messages by model, status, type, direction and attempt count, and lookups by message
 * key, correlation IDs and IDs. It also covers status updates, bulk insert, claiming messages for
 * delivery, and builders for change-tracking, outbound, inbound and feedback message objects.
 * Implementations are disposable and also satisfy IGenericContract.
 */
using MelbeVio.ServiceBus.Data.Model;
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.Data.Model.Enumerator;
using MelbeVio.ServiceBus.SQLLite.Repository.Entities;
using MelbeVio.ServiceBus.SQLLite.Repository.Others;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelbeVio.ServiceBus.SQLLite.Domain.Interfaces
{
    /// <summary>
    /// Acesso ao banco de dados Mongo
    /// </summary>
    public interface IBusIntegration : IGenericContract, IDisposable
    {
        void CreateIndexes(Engine engine);
        BeltaroIntegration CreateBusFeedbackIntegrationItem(BeltaroIntegration beltaroIntegrationBase, MessageDirection direction, string content, Engine engine);
        /// <summary>
        /// Paging is optional here, and this is the only member whose engine parameter defaults to
        /// null.
        /// </summary>
        IEnumerable<BeltaroIntegration> GetOnlyDataPendingToProcess(CanonicalModel model, MessageStatus status, MessageType type, MessageDirection direction, int attemps, int? pageSize = null, int? page = null, Engine engine = null);
        Task<long> GetOnlyDataPendingToProcessCount(CanonicalModel model, MessageStatus status, MessageType type, MessageDirection direction, int attemps, Engine engine);
        /// <summary>
        /// Unlike the count above, this one takes no model filter.
        /// </summary>
        Task<long> GetFullSchedulersOnlyDataPendingToProcessCount(MessageStatus status, MessageType type, MessageDirection direction, int attemps, Engine engine);
        Task<long> GetDataTypePendingToProcessCount(MessageStatus status, CanonicalModel typeModel, MessageType type, MessageDirection direction, int attemps, Engine engine);
        IEnumerable<BeltaroIntegration> GetByMessageKey(string messageKey, MessageDirection direction, Engine engine);
        IEnumerable<BeltaroIntegration> GetByCorrelationID(string[] correlationID, Engine engine);
        /// <summary>
        /// Results come in a ConcurrentBag, which keeps no order, so they need not follow the order
        /// of the given IDs.
        /// </summary>
        ConcurrentBag<BeltaroIntegration> GetByID(IEnumerable<string> ID, Engine engine);
        /// <summary>
        /// There are four ChangeStatus overloads: one entity with an optional exception, response
        /// items with an engine, response items without one, and entity–exception pairs.
        /// </summary>
        void ChangeStatus(BeltaroIntegration data, Engine engine, Exception Ex = null);
        void ChangeStatus(List<ResponseItem> data, Engine engine, Exception Ex = null);
        void ChangeStatus(List<ResponseItem> itens);
        void ChangeStatus(IEnumerable<KeyValuePair<BeltaroIntegration, ApplicationException>> error);
        List<BeltaroIntegration> InsertIntegrationItens(List<BeltaroIntegration> beltaroIntegration, Guid? guid, Engine engine);
        /// <summary>
        /// This overload takes explicit items and returns success, while the one below claims
        /// messages by model and returns a count.
        /// </summary>
        Task<bool> MarkToDelivery(List<BeltaroIntegration> itens);
        /// <summary>
        /// Claims up to size pending outbound messages of the model (all of them when size is 0)
        /// and returns how many it claimed, so a caller can repeat until it returns 0.
        /// </summary>
        Task<int> MarkToDelivery(CanonicalModel model, int attemps, Engine engine, int size);
        BeltaroIntegration CreateBeltaroIntegrationChangeTrackingItemObject(string recordId, string changeVersion, string content, CanonicalModel model, string entity, Guid? group, Engine engine);
        BeltaroIntegration CreateBeltaroIntegrationOutboundItemObject(BeltaroIntegration refItem, string url, string entity, Engine engine);
        BeltaroIntegration CreateBeltaroIntegrationInboundItemObject(string recordId, string changeVersion, string content, CanonicalModel model, string entity, string messageId, Guid? groupKey);
        void AtualizaRegistrosDelivering(Engine engine);
        void VerifyAcessDB(Engine engine);
    }
}
