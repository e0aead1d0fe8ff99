/*
 * Resolves consumer queue keys for canonical models, scoped to the Empresa and Revenda carried by
 * an Engine, and records them in a Mongo-backed store of BeltaroIntegrationQueue items. Lookups
 * first query the store through RepoBeltaroIntegrationQueue. On a miss they ask the MelbeVioHelper
 * whose Empresa and Revenda match the engine, then write a new record so later lookups find it in
 * the store. Each store operation opens its own MongoContext and repository and disposes them
 * before returning. The MelbeVio property is reassigned by every method that picks a helper, so it
 * holds the helper chosen by the most recent such call on this instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Driver;
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.SQLLite.Domain.Interfaces;
using MongoDB.GenericRepository.Context;
using MelbeVio.ServiceBus.SQLLite.Repository.Context;
using MongoDB.GenericRepository.Interfaces;
using MelbeVio.ServiceBus.SQLLite.Repository.Entities;
using MelbeVio.ServiceBus.Data.Model.Enumerator;
using MelbeVio.ServiceBus.Data.Model.Factories;
using MelbeVio.ServiceBus.SDK.Engine.Http;
using MelbeVio.ServiceBus.SDK.Data.Model;
using MelbeVio.ServiceBus.SQLLite.Domain.Helpers.Sha256Hash;
using MelbeVio.ServiceBus.SDK.Engine.Entity;



namespace MelbeVio.ServiceBus.SQLLite.Domain
{
    public class BusIntegrationQueue : IBusIntegrationQueue
    {

        readonly IBusIntegrationLog IntegrationLog;

        public List<Engine> Engines { get; private set; }

        /// <summary>
        /// Searched by Empresa and Revenda. If no helper matches, FirstOrDefault yields null and
        /// the member call that follows throws NullReferenceException.
        /// </summary>
        public List<MelbeVioHelper> lstMelbeVio { get; set; }
        /// <summary>
        /// Set as a side effect by GetNumberOfMessagesInQueues, GetQueueKeyByIO and
        /// GetQueueKeyByIOBus to the helper each of them selected.
        /// </summary>
        public MelbeVioHelper MelbeVio { get; set; }

        /// <summary>
        /// Stores the passed references, so the lists are shared with the caller, not copied.
        /// </summary>
        public BusIntegrationQueue(List<MelbeVioHelper> melbeVio, List<Engine> engines, IBusIntegrationLog integrationLog)
        {
            IntegrationLog = integrationLog;
            lstMelbeVio = melbeVio;
            Engines = engines;

        }
        /// <summary>
        /// Returns true when the repository finds a record whose Model field equals the model's
        /// name. Only the field name and that value are passed, so any narrowing by engine depends
        /// on the repository.
        /// </summary>
        public bool ConsumerSignQueue(CanonicalModel model, Engine engine)
        {
            using (var mongoContext = new MongoContext(engine))
            using (var repo = new RepoBeltaroIntegrationQueue(mongoContext, engine))
            {
                var res = repo.GetByName("Model", model.ToString(), engine);

                return res != null;
            }
        }
        /// <summary>
        /// Writes a record with Empresa, Revenda, Model, QueueKey and the UTC date, but no
        /// ApplicationId. A call with exactly three arguments binds to this overload, because C#
        /// prefers the candidate that needs no default parameter.
        /// </summary>
        public BeltaroIntegrationQueue CreateIntegrationQueueItem(CanonicalModel model, string queueKey, Engine engine)
        {
            try
            {
                using (var mongoContext = new MongoContext(engine))
                using (var repo = new RepoBeltaroIntegrationQueue(mongoContext, engine))
                {
                    Random rnd = new Random();
                    double randomNum = 0;
                    randomNum = rnd.NextDouble();
                    var HashId = global::MelbeVio.ServiceBus.SQLLite.Domain.Helpers.Sha256Hash.Sha256Hash.ComputeSha256Hash(engine.Empresa + "_" + engine.Revenda + "_" + engine.IntegrationType + "_" + model + "_" + queueKey + "_" + DateTime.UtcNow + "_" + randomNum + "_" + Guid.NewGuid());
                    var BeltaroIntegrationQueueItem = new BeltaroIntegrationQueue
                    {
                        Empresa = engine.Empresa,
                        Revenda = engine.Revenda,
                        Model = model.ToString(),
                        QueueKey = queueKey,
                        Date = DateTime.UtcNow
                    };
                    try
                    {
                        repo.Add(BeltaroIntegrationQueueItem, engine);
                        // SaveChanges returns a Task, and Wait blocks on it. Wait wraps a failure
                        // in AggregateException, which is the only type the catch below handles.
                        mongoContext.SaveChanges(engine).Wait();
                    }
                    catch (AggregateException ex)
                    {
                        using (IntegrationLog)
                        {
                            // The log entry always uses Producer and CanonicalModel.All_Models,
                            // whatever model was being saved.
                            IntegrationLog.CreateIntegrationLogItem(MessageDirection.Producer, CanonicalModel.All_Models, "", MessageType.message, ex, engine);
                        }
                    }
                    // The item is returned even when saving failed, so a returned item does not
                    // prove it was stored.
                    return BeltaroIntegrationQueueItem;
                }

            }
            finally
            {
            }
        }

        /// <summary>
        /// Same as the overload above, but also stores SourceApplicationId as ApplicationId.
        /// GetQueueKeyByIOBus uses this overload to tag records with the producer application.
        /// </summary>
        public BeltaroIntegrationQueue CreateIntegrationQueueItem(CanonicalModel model, string queueKey, Engine engine, string SourceApplicationId = null)
        {
            try
            {
                using (var mongoContext = new MongoContext(engine))
                using (var repo = new RepoBeltaroIntegrationQueue(mongoContext, engine))
                {
                    Random rnd = new Random();
                    double randomNum = 0;
                    randomNum = rnd.NextDouble();
                    var HashId = global::MelbeVio.ServiceBus.SQLLite.Domain.Helpers.Sha256Hash.Sha256Hash.ComputeSha256Hash(engine.Empresa + "_" + engine.Revenda + "_"  + model + "_" + queueKey  + "_" + SourceApplicationId + "_"  + DateTime.UtcNow + "_" + randomNum + "_" + Guid.NewGuid());
                    var BeltaroIntegrationQueueItem = new BeltaroIntegrationQueue
                    {
                        Empresa = engine.Empresa,
                        Revenda = engine.Revenda,
                        Model = model.ToString(),
                        QueueKey = queueKey,
                        Date = DateTime.UtcNow,
                        ApplicationId = SourceApplicationId
                    };
                    try
                    {
                        repo.Add(BeltaroIntegrationQueueItem, engine);
                        mongoContext.SaveChanges(engine).Wait();
                    }
                    catch (AggregateException ex)
                    {
                        using (IntegrationLog)
                        {
                            IntegrationLog.CreateIntegrationLogItem(MessageDirection.Producer, CanonicalModel.All_Models, "", MessageType.message, ex, engine);
                        }
                    }
                    return BeltaroIntegrationQueueItem;
                }

            }
            finally
            {
            }
        }
        private static readonly LockProviderV2<string> LockProvider = new LockProviderV2<string>();


        /// <summary>
        /// Picks the engine's helper and blocks on its asynchronous count with Result.
        /// </summary>
        public List<Queue> GetNumberOfMessagesInQueues(Engine engine)
        {
            MelbeVio = lstMelbeVio.Where(c => c.Empresa == engine.Empresa && c.Revenda == engine.Revenda).FirstOrDefault();
            return MelbeVio.GetNumberOfMessagesInQueues(engine.Empresa, engine.Revenda).Result;
        }
        /// <summary>
        /// Runs one batch query for all requested model names, then resolves each model in memory.
        /// A store miss falls through to GetQueueKeyByIO, which also writes a record.
        /// </summary>
        public Dictionary<string, string> GetConsumerQueueKeys(List<Canonical_Model> models, Engine engine)
        {
            try
            {
                using (var mongoContext = new MongoContext(engine))
                using (var repo = new RepoBeltaroIntegrationQueue(mongoContext, engine))
                {
                    Dictionary<string, string> keyValuePairs = new Dictionary<string, string>();
                    BeltaroIntegrationQueue Queue = null;

                    List<BeltaroIntegrationQueue> LstQueue = repo.GetByNames("Model", models.Select(s => s.CanonicalModel.ToString()).ToList(), engine).Result.ToList();
                    foreach (var item in models)
                    {
                        string queueKey = "";
                        try
                        {
                            // Matches Empresa and Revenda exactly and Model case-insensitively.
                            // When several records match, the last one in the returned order wins.
                            Queue = LstQueue.LastOrDefault(s => s != null && s.Empresa == engine.Empresa && s.Revenda == engine.Revenda && s.Model.ToLower() == item.CanonicalModel.ToString().ToLower());
                            if (Queue != null)
                                queueKey = Queue.QueueKey;
                            else
                                queueKey = GetQueueKeyByIO(item, engine);

                        }
                        catch (Exception e)
                        {
                            // An error does not stop the loop; the model's value becomes the
                            // message plus a suffix, e.g. "Timeout" becomes "Timeout - ERROR".
                            queueKey = e.Message + " - ERROR";

                        }
                        finally
                        {
                            // Runs whether or not an exception occurred. If the same
                            // CanonicalModel appears twice in models, Dictionary.Add throws
                            // ArgumentException here, which ends the method.
                            keyValuePairs.Add(item.CanonicalModel.ToString(), queueKey);
                        }
                    }
                    return keyValuePairs;
                }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Any exception from GetQueueKeyByIOBus leaves the empty Queues created here as the
        /// result.
        /// </summary>
        public Queues GetConsumerQueueKeysBus(Engine engine)
        {
            Queues queues = new Queues();
            try
            {
                queues = GetQueueKeyByIOBus(engine);
            }
            catch (Exception)
            {
            }
            finally
            {
            }
            return queues;
        }
        /// <summary>
        /// Resolves one queue per source application id. A store hit is mapped to a Queue. A miss
        /// asks the bus for that application id, which may register and store new consumers, then
        /// keeps only entries whose lower-cased TopicId equals the name returned by
        /// CanonicalModelFactory.GetName.
        /// </summary>
        public List<Queue> GetConsumerQueueKeyBus(Canonical_Model model, Engine engine)
        {
            try
            {
                using (var mongoContext = new MongoContext(engine))
                using (var repo = new RepoBeltaroIntegrationQueue(mongoContext, engine))
                {

                    BeltaroIntegrationQueue Queue = null;
                    string queueKey = string.Empty;
                    // Fields and Values pair up by position, so both lists must be built in the
                    // same order.
                    var Fields = new List<string>();
                    Fields.Add("Model");
                    Fields.Add("Empresa");
                    Fields.Add("Revenda");
                    Fields.Add("ApplicationId");


                    var allQueues = new List<Queue>();
                    // An empty SourceApplicationIds list returns an empty result without touching
                    // the bus.
                    for (int i = 0; i < model.SourceApplicationIds.Count; i++)
                    {
                        var Values = new List<string>();
                        Values.Add(model.CanonicalModel.ToString());
                        Values.Add(engine.Empresa.ToString());
                        Values.Add(engine.Revenda.ToString());
                        Values.Add(model.SourceApplicationIds[i].SourceApplicationId);

                        // Result blocks on the query. When several records match all four fields,
                        // LastOrDefault takes the last.
                        Queue = repo.GetByName(Fields, Values, engine).Result.LastOrDefault();
                        if (Queue != null)
                        {
                            queueKey = Queue.QueueKey;
                            allQueues.Add(new Queue()
                            {
                                TopicId = Queue.Model,
                                QueueId = Queue.QueueKey,
                                ProducerApplicationId = Queue.ApplicationId
                            });
                        }
                        else {
                            //busca fila dos que estão na api
                            //Filtrar apenas os topicos que eu preciso
                            var queues = GetQueueKeyByIOBus(engine, model.SourceApplicationIds[i].SourceApplicationId);
                            if (queues != null && queues.queues != null && queues.queues.Count > 0)
                                allQueues.AddRange(queues.queues.Where(c => c.TopicId.ToLower() == CanonicalModelFactory.GetName(model.CanonicalModel)).ToList());
                            
                        }
                     
                    }
                    return allQueues;
                }
            }
            finally
            {
            }
        }
        /// <summary>
        /// Looks up by Model, Empresa and Revenda, ignoring ApplicationId. On a miss,
        /// GetQueueKeyByIO stores the key it obtains, so a repeated call is answered from the
        /// store.
        /// </summary>
        public string GetConsumerQueueKey(Canonical_Model model, Engine engine)
        {
            try
            {
                using (var mongoContext = new MongoContext(engine))
                using (var repo = new RepoBeltaroIntegrationQueue(mongoContext, engine))
                {
                    BeltaroIntegrationQueue Queue = null;
                    string queueKey = string.Empty;
                    var Fields = new List<string>();
                    Fields.Add("Model");
                    Fields.Add("Empresa");
                    Fields.Add("Revenda");
                    var Values = new List<string>();
                    Values.Add(model.CanonicalModel.ToString());
                    Values.Add(engine.Empresa.ToString());
                    Values.Add(engine.Revenda.ToString());
                    Queue = repo.GetByName(Fields, Values, engine).Result.LastOrDefault();
                    if (Queue != null)
                        queueKey = Queue.QueueKey;
                    else
                        queueKey = GetQueueKeyByIO(model, engine);
                    return queueKey;
                }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Asks the engine's helper for the key of the model's name. If that is empty, it sets the
        /// model version and calls CheckConsumer. Whatever key results is stored through the
        /// three-argument overload, without an ApplicationId.
        /// </summary>
        private string GetQueueKeyByIO(Canonical_Model model, Engine engine)
        {
            string keyQueue;
            var name = CanonicalModelFactory.GetName(model.CanonicalModel);
            MelbeVio = lstMelbeVio.Where(c => c.Empresa == engine.Empresa && c.Revenda == engine.Revenda).FirstOrDefault();
            keyQueue = MelbeVio.GetQueueKey(name);
            // The check is against string.Empty only, so a null key skips CheckConsumer and is
            // stored as null.
            if (keyQueue == string.Empty)
            {
                MelbeVio.SetCanonicalModelVersion(model.CanonicalModelVersion);
                keyQueue = MelbeVio.CheckConsumer(name);
            }
            CreateIntegrationQueueItem(model.CanonicalModel, keyQueue, engine);
            return keyQueue;
        }
        /// <summary>
        /// Fetches the bus's queue list, then reconciles each allowed topic against the store. If
        /// neither the store nor the bus list has a queue, a consumer is registered, stored and
        /// appended. If only the bus list has one, its key is stored. If both have one, nothing
        /// changes.
        /// </summary>
        private Queues GetQueueKeyByIOBus(Engine engine, string sourceApplicationId = null)
        {
            string model = "";
            Queues queues = new Queues();
            MelbeVio = lstMelbeVio.Where(c => c.Empresa == engine.Empresa && c.Revenda == engine.Revenda).FirstOrDefault();

            try
            {
                queues = MelbeVio.GetQueueKeyBus("");
                // A null allowedTopics throws here; the catch below then returns the list as
                // fetched.
                if (queues != null && queues.allowedTopics.Count > 0)
                {
                    using (var mongoContext = new MongoContext(engine))
                    using (var repo = new RepoBeltaroIntegrationQueue(mongoContext, engine))
                    {

                        foreach (var item in queues.allowedTopics)
                        {


                            {
                                // The query runs again for every allowed topic, and its names come
                                // from queues.queues. Entries appended by earlier iterations
                                // therefore widen later queries.
                                List<BeltaroIntegrationQueue> Queue = repo.GetByNames("Model", queues.queues.Select(s => CanonicalModelFactory.GetNameByCanonical(s.TopicId.ToString()).ToString()).ToList(), engine).Result.ToList();
                                BeltaroIntegrationQueue Queuex = null;

                                Queue DadosEngine = null;

                                var canonicalModelName = CanonicalModelFactory.GetNameByCanonical(item.topicId);
                                // The comparison ignores case. Canonical_Web is matched by topic
                                // alone, while every other topic must also match
                                // producerApplicationId.
                                if (item.topicId.ToLower() != CanonicalModel.Canonical_Web.ToString().ToLower())
                                {
                                    Queuex = Queue.Where(x => x.Model == canonicalModelName.ToString() && x.ApplicationId == item.producerApplicationId).FirstOrDefault();
                                    DadosEngine = queues.queues.Where(x => x.TopicId == item.topicId && x.ProducerApplicationId == item.producerApplicationId).FirstOrDefault();
                                }
                                else
                                {
                                    Queuex = Queue.Where(x => x.Model == canonicalModelName.ToString()).FirstOrDefault();
                                    DadosEngine = queues.queues.Where(x => x.TopicId == item.topicId).FirstOrDefault();
                                }
                                if (Queuex == null && DadosEngine == null)
                                {
                                    // Clears the model version before registering, so
                                    // CheckConsumerBus runs with an empty version.
                                    MelbeVio.SetCanonicalModelVersion("");
                                    var ConsumerbusResponse = MelbeVio.CheckConsumerBus(item.topicId, sourceApplicationId);
                                    // The caller's sourceApplicationId goes to CheckConsumerBus,
                                    // while the stored record and the appended Queue carry the
                                    // topic's producerApplicationId.
                                    CreateIntegrationQueueItem(canonicalModelName, ConsumerbusResponse.QueueId, engine, item.producerApplicationId);
                                    queues.queues.Add(new Queue()
                                    {
                                        TopicId = item.topicId,
                                        QueueId = ConsumerbusResponse.QueueId,
                                        ProducerApplicationId = item.producerApplicationId
                                    });
                                }
                                else
                                {

                                    // Only the case where the store lacks a record but the bus
                                    // already lists the queue writes anything here.
                                    if (Queuex == null && DadosEngine != null)
                                    {
                                        string queueKey = DadosEngine.QueueId;
                                        CreateIntegrationQueueItem(canonicalModelName, queueKey, engine, item.producerApplicationId);
                                    }
                                }
                            }
                        }

                    }
                }
                else
                {

                }
            }
            catch (Exception)
            {

            }
            // Returns the bus list as fetched, plus the consumers registered above, which are also
            // saved to the store. Exceptions are swallowed, and whatever was assigned before the
            // failure is returned.
            return queues;
        }

        /// <summary>
        /// Releases nothing itself, because every MongoContext and repository is disposed inside
        /// the call that opened it.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
