/*
 * Declares four contracts for a bus layer: writing integration logs, looking up consumer queues
 * and their message counts, recording process logs, and committing work. Most members take a
 * Data.Model.Configuration.Engine argument. IBusIntegrationLog and IBusIntegrationQueue extend
 * both IGenericContract and IDisposable, IBusProcessLog extends only IGenericContract, and
 * IUnitOfWork extends only IDisposable.
 */
using System;
using System.Collections.Concurrent;

namespace MelbeVio.ServiceBus.SQLLite.Domain.Interfaces
{
    public interface IBusIntegrationLog : IGenericContract, IDisposable

    {
        void CreateIntegrationLogItem(Repository.Entities.BeltaroIntegration beltaroIntegrationItem, Exception ex = null);
        /// <summary>
        /// The overload here and the next one differ at the fifth argument: an Exception passed
        /// positionally there selects this one, and a string selects the next one as JsonResponse.
        /// </summary>
        void CreateIntegrationLogItem(Data.Model.Enumerator.MessageDirection direction, Data.Model.Enumerator.CanonicalModel? model, string content, Data.Model.Enumerator.MessageType? type = null, Exception ex = null, Data.Model.Configuration.Engine engine = null);
        void CreateIntegrationLogItem(Data.Model.Enumerator.MessageDirection direction, Data.Model.Enumerator.CanonicalModel? model, string content, Data.Model.Enumerator.MessageType? type = null, string JsonResponse = "", Exception ex = null, Data.Model.Configuration.Engine engine = null);
        /// <summary>
        /// Returns the log entity instead of void, and its type matches the list element that
        /// InsertIntegrationLogItens accepts.
        /// </summary>
        Repository.Entities.BeltaroIntegrationLog CreateIntegrationLogObject(Repository.Entities.BeltaroIntegration beltaroIntegrationItem, Data.Model.Configuration.Engine engine, string jsonResponse = "", Exception ex = null, string SourceApplicationId = null);
        /// <summary>
        /// Returns a ConcurrentBag, so it must be copied into a List before being passed to
        /// InsertIntegrationLogItens.
        /// </summary>
        ConcurrentBag<Repository.Entities.BeltaroIntegrationLog> CreateListIntegrationLogObject(System.Collections.Generic.List<Repository.Others.ResponseItem> lstlinxIntegrationItem, Data.Model.Configuration.Engine engine, System.Collections.Generic.IList<SDK.Data.Model.Messages.AckMessageResponse> ack, string jsonResponse = "", Exception ex = null, string SourceApplicationId = null);
        void InsertIntegrationLogItens(System.Collections.Generic.List<Repository.Entities.BeltaroIntegrationLog> beltaroIntegrationLog, Data.Model.Configuration.Engine engine);
    }
    
    public interface IBusIntegrationQueue : IGenericContract, IDisposable
    {
        bool ConsumerSignQueue(Data.Model.Enumerator.CanonicalModel model, Data.Model.Configuration.Engine engine);
        /// <summary>
        /// Takes a single model and returns one string key, while GetConsumerQueueKeys takes a list
        /// of models and returns a string-to-string dictionary.
        /// </summary>
        string GetConsumerQueueKey(Data.Model.Enumerator.Canonical_Model model, Data.Model.Configuration.Engine engine);
        SDK.Engine.Entity.Queues GetConsumerQueueKeysBus(Data.Model.Configuration.Engine engine);
        Repository.Entities.BeltaroIntegrationQueue CreateIntegrationQueueItem(Data.Model.Enumerator.CanonicalModel model, string queueKey, Data.Model.Configuration.Engine engine, string SourceApplicationId=null);
        System.Collections.Generic.Dictionary<string, string> GetConsumerQueueKeys(System.Collections.Generic.List<Data.Model.Enumerator.Canonical_Model> model, Data.Model.Configuration.Engine engine);
        /// <summary>
        /// Returns a list of Queue entities, whereas GetConsumerQueueKeysBus returns a single
        /// Queues value.
        /// </summary>
        System.Collections.Generic.List<SDK.Engine.Entity.Queue> GetNumberOfMessagesInQueues(Data.Model.Configuration.Engine engine);
        System.Collections.Generic.List<SDK.Engine.Entity.Queue> GetConsumerQueueKeyBus(Data.Model.Enumerator.Canonical_Model model, Data.Model.Configuration.Engine engine);
    }
    
    public interface IBusProcessLog : IGenericContract
    {
        Repository.Entities.ProcessLog CreateProcessLog(Data.Model.Enumerator.MessageDirection messageDirection, Data.Model.Enumerator.CanonicalModel model, int messageBusinessOperation, Guid group, string data, Data.Model.Configuration.Engine engine);
        /// <summary>
        /// Takes a ProcessLog, such as one returned by CreateProcessLog, together with an obs
        /// string, and returns a ProcessLog.
        /// </summary>
        Repository.Entities.ProcessLog FinishProcessLog(Repository.Entities.ProcessLog log, string obs, Data.Model.Configuration.Engine engine);
    }
    
    public interface IUnitOfWork : IDisposable
    {
        /// <summary>
        /// Asynchronous, so the bool result is available only once the returned task completes.
        /// </summary>
        System.Threading.Tasks.Task<bool> Commit(Data.Model.Configuration.Engine engine);
    }
}
