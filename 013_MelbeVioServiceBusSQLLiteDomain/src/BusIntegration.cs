/*
 * Manages integration message records stored in MongoDB, with one store per Engine configuration
 * keyed by Empresa and Revenda. Every method opens its own short-lived MongoContext and builds a
 * RepoBeltaroIntegration on it, sometimes with a RepoBeltaroIntegrationLog as well. It then runs a
 * query, or queues writes and commits them with SaveChanges before the context is disposed. The
 * pending-message queries and MarkToDelivery claim outbound work, and the ChangeStatus overloads
 * save a new status and may append a log record depending on ActiveBeltaroIntegrationLogErro.
 * InsertIntegrationItens stores items one at a time after FindDuplicates removes those already
 * present. Write failures that arrive as AggregateException go to the injected IBusIntegrationLog,
 * and the Engines list given at construction is the only state shared between calls.
 */
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.Data.Model.Enumerator;
using MelbeVio.ServiceBus.SQLLite.Domain.Helpers.ConcurrentBag;
using MelbeVio.ServiceBus.SQLLite.Domain.Helpers.Json;
using MelbeVio.ServiceBus.SQLLite.Domain.Interfaces;
using MelbeVio.ServiceBus.SQLLite.Repository.Context;
using MelbeVio.ServiceBus.SQLLite.Repository.Entities;
using MongoDB.Driver;
using MongoDB.GenericRepository.Context;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelbeVio.ServiceBus.SQLLite.Repository.Others;

namespace MelbeVio.ServiceBus.SQLLite.Domain
{
    /// <summary>
    /// Stateless apart from the two constructor arguments, so each public method stands alone. The
    /// caller must pass an Engine, or the method finds one in Engines from the first item's Empresa
    /// and Revenda.
    /// </summary>
    public class BusIntegration : IBusIntegration, IGenericContract, IDisposable
    {
        /// <summary>
        /// Receives the AggregateException failures caught by the write methods. Every use sits
        /// inside a using block, so Dispose is called on this shared instance after each logged
        /// failure.
        /// </summary>
        private readonly IBusIntegrationLog IntegrationLog;

        /// <summary>
        /// Lookup table of store configurations. MarkToDelivery(List), ChangeStatus(List) and
        /// InsertIntegrationItens pick the first entry whose Empresa and Revenda both match an
        /// item. FirstOrDefault yields null when none match.
        /// </summary>
        public List<Engine> Engines { get; private set; }

        /// <summary>
        /// Both references are kept as given. The list is not copied, so later changes the caller
        /// makes to it are seen here.
        /// </summary>
        public BusIntegration(List<Engine> engines, IBusIntegrationLog integrationLog)
        {
            this.IntegrationLog = integrationLog;
            this.Engines = engines;
        }

        /// <summary>
        /// Passes the engine's TtlIndexesExpirationHours to MongoContext.CreateIndexes. The context
        /// is disposed right after, so nothing stays open.
        /// </summary>
        public void CreateIndexes(Engine engine)
        {
            using (MongoContext context = new MongoContext(engine))
            {
                context.CreateIndexes(engine.TtlIndexesExpirationHours, engine);
            }
        }

        /// <summary>
        /// Consumidos pelo serviço, obtém um conjunto dados a enviar para o Beltaro Commerce.
        /// </summary>
        /// <param name="model">Canonico</param>
        /// <param name="status">Status</param>
        /// <param name="type">Tipo</param>
        /// <param name="direction">Direção</param>
        /// <param name="attemps">Número de tentativas</param>
        /// <param name="pageSize">Itens paginados</param>
        /// <param name="page">Página</param>
        /// <returns>Lista de objetos de referência ao banco de dados</returns>
        public IEnumerable<BeltaroIntegration> GetOnlyDataPendingToProcess(CanonicalModel model, MessageStatus status, MessageType type, MessageDirection direction, int attemps, int? pageSize = null, int? page = null, Engine engine = null)
        {
            // The catch only rethrows, so every failure reaches the caller.
            try
            {
                // The repository is built on this context, so both share one connection and are
                // disposed together in reverse order.
                using (var contextMongoDB = new MongoContext(engine))
                using (var context = new RepoBeltaroIntegration(contextMongoDB, engine))
                {
                    // The repository takes the direction as an int, hence the cast. The call
                    // returns a task whose Result is read below, which blocks this thread until
                    // the query finishes.
                    var result = context.GetOnlyDataPendingToProcess(model, status, type, (int)direction, attemps, pageSize, page, engine);

                    // Writes a diagnostic line to the console only when rows were found. Count()
                    // runs over the result once for the test and once more for the message.
                    if (result != null && result.Result != null && result.Result.Count() > 0)
                        Console.WriteLine(String.Format("GetOnlyDataPendingToProcess - Entity:{0} - MessageStatus:{1} - MessageType:{2} - MessageDirection:{3} -  Total registro:{4}", model.ToString(), status.ToString(), type.ToString(), direction.ToString(), result.Result.Count()));

                    return result.Result;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Consumidos pelo serviço, obtém um conjunto dados a enviar para o Beltaro Commerce.
        /// </summary>
        /// <param name="model">Canonico</param>
        /// <param name="status">Status</param>
        /// <param name="type">Tipo</param>
        /// <param name="direction">Direção</param>
        /// <param name="attemps">Número de tentativas</param>
        /// <param name="engine">Configurações</param>
        /// <returns>Total de registros pendentes</returns>
        public async Task<long> GetOnlyDataPendingToProcessCount(CanonicalModel model, MessageStatus status, MessageType type, MessageDirection direction, int attemps, MelbeVio.ServiceBus.Data.Model.Configuration.Engine engine)
        {
            try
            {
                // Same pattern as above, but awaited, so the calling thread is not blocked while
                // the count runs.
                using (MongoContext context = new MongoContext(engine))
                using (RepoBeltaroIntegration repoBeltaroIntegration = new RepoBeltaroIntegration(context, engine))
                {
                    // Only the number of matching records is returned, so it suits polling without
                    // loading documents.
                    var result = await repoBeltaroIntegration.GetOnlyDataPendingToProcessCount(model, status, type, (int)direction, attemps, engine);
                    return result;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Unlike GetOnlyDataPendingToProcessCount, no CanonicalModel is passed, so the count
        /// covers every model for the given status, type, direction and attempt limit.
        /// </summary>
        public async Task<long> GetFullSchedulersOnlyDataPendingToProcessCount(MessageStatus status, MessageType type, MessageDirection direction, int attemps, MelbeVio.ServiceBus.Data.Model.Configuration.Engine engine)
        {
            try
            {
                using (MongoContext context = new MongoContext(engine))
                using (RepoBeltaroIntegration repoBeltaroIntegration = new RepoBeltaroIntegration(context, engine))
                {
                    var result = await repoBeltaroIntegration.GetFullSchedulersOnlyDataPendingToProcessCount(status, type, (int)direction, attemps, engine);
                    return result;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Counts pending records of one CanonicalModel. Note that the status comes first in this
        /// signature, before the model.
        /// </summary>
        public async Task<long> GetDataTypePendingToProcessCount(MessageStatus status, CanonicalModel typeModel, MessageType type, MessageDirection direction, int attemps, MelbeVio.ServiceBus.Data.Model.Configuration.Engine engine)
        {
            try
            {
                using (MongoContext context = new MongoContext(engine))
                using (RepoBeltaroIntegration repoBeltaroIntegration = new RepoBeltaroIntegration(context, engine))
                {
                    var result = await repoBeltaroIntegration.GetDataTypePendingToProcessCount(status, typeModel, type, (int)direction, attemps, engine);
                    return result;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Claims a batch of records for delivery. Empty or null input does nothing and still
        /// returns true.
        /// </summary>
        public async Task<bool> MarkToDelivery(List<BeltaroIntegration> itens)
        {
            if (itens != null && itens.Count > 0)
            {
                // The store is chosen from the first item only, so every item in the list must
                // belong to that same Empresa and Revenda.
                var engine = this.Engines.Where(x => x.Empresa == itens[0].Empresa && x.Revenda == itens[0].Revenda).FirstOrDefault();

                using (var contextMongoDB = new MongoContext(engine))
                using (var db = new RepoBeltaroIntegration(contextMongoDB, engine))
                {
                    try
                    {
                        // The repository queues the change and SaveChanges commits it. Wait()
                        // reports any failure wrapped in an AggregateException, which the catch
                        // below handles. An exception thrown through await is not wrapped this
                        // way, so it is not caught here and reaches the caller.
                        await db.MarkToDelivery(itens, engine);
                        contextMongoDB.SaveChanges(engine).Wait();
                    }
                    catch (AggregateException ex)
                    {
                        // Only the first item is recorded in the log, with an empty response, even
                        // when the whole batch failed.
                        var x = itens.First();
                        using (this.IntegrationLog)
                        {
                            this.IntegrationLog.CreateIntegrationLogItem(x.Direction, x.Model, x.Content, (MessageType)x.Type, "", ex, engine);
                        }
                    }
                }
            }

            // True on every path, including empty input and a logged failure, so the result does
            // not show success.
            return true;
        }

        /// <summary>
        /// Reads the oldest pending outbound messages of the model (Created or DeliveryRetry, with
        /// fewer attempts than attemps), at most size of them unless size is 0, and claims them
        /// through MarkToDelivery.
        /// </summary>
        public async Task<int> MarkToDelivery(CanonicalModel model, int attemps, MelbeVio.ServiceBus.Data.Model.Configuration.Engine engine, int size)
        {
            // The flags are OR-combined so either status and either type match. Example: size 0
            // becomes a null page size, which means no limit; size 50 reads at most 50 records.
            // The page is always null, so the first page is read.
            var itens = GetOnlyDataPendingToProcess(model, MessageStatus.Created | MessageStatus.DeliveryRetry, MessageType.message | MessageType.feedback, MessageDirection.Outbound, attemps, size > 0 ? size : null, null, engine).ToList();
            if (itens.Count > 0)
                await MarkToDelivery(itens);
            // Returns how many records were read, whether or not marking them succeeded.
            return itens.Count;
        }

        /// <summary>
        /// Wraps each pair into a ResponseItem so the list overload can do the work. Request and
        /// Response are left unset, so the log rows get no JSON.
        /// </summary>
        public void ChangeStatus(IEnumerable<KeyValuePair<BeltaroIntegration, ApplicationException>> error)
        {
            List<ResponseItem> items = new List<ResponseItem>();

            foreach (var item in error)
            {
                items.Add(new ResponseItem() { Item = item.Key, Exception = item.Value });
            }

            ChangeStatus(items);
        }

        /// <summary>
        /// Saves each item's current Status and logs it, with one SaveChanges for the whole batch.
        /// The caller must set the new status on the items beforehand.
        /// </summary>
        public void ChangeStatus(List<ResponseItem> itens)
        {
            if (itens != null && itens.Count > 0)
            {
                // The store is resolved from the first item, so the list must not mix stores.
                var engine = this.Engines.Where(x => x.Empresa == itens[0].Item.Empresa && x.Revenda == itens[0].Item.Revenda).FirstOrDefault();
                using (var contextMongoDB = new MongoContext(engine))
                using (var db = new RepoBeltaroIntegration(contextMongoDB, engine))
                {
                    // The log repository shares the same context, so the single SaveChanges below
                    // commits both the updates and the log rows together.
                    using (var dbLog = new RepoBeltaroIntegrationLog(contextMongoDB, engine))
                    {
                        foreach (var item in itens)
                        {
                            var data = item.Item;

                            // Each item has its own try, so an AggregateException on one item is
                            // logged and the loop moves on to the next.
                            try
                            {
                                // Queues the update. Nothing is written until SaveChanges.
                                db.Update(data, engine);

                                // Success and Exception come from the item's exception. If it is
                                // null, Success is true and Exception is null. If its message is
                                // "ok" in any case, the result is the same. Any other message
                                // gives Success false and stores the full exception text. Example:
                                // an exception with message "Timeout" gives false plus its
                                // ToString().
                                BeltaroIntegrationLog log = new BeltaroIntegrationLog()
                                {
                                    Id = Guid.NewGuid(),
                                    IntegrationId = data.Id,
                                    ParentIntegrationId = data.ParentId,
                                    Empresa = engine.Empresa,
                                    Revenda = engine.Revenda,
                                    Parceiro = engine != null ? engine.IntegrationType : String.Empty,
                                    MessageDirection = (int)data.Direction,
                                    MessageStatus = (int)data.Status,
                                    MessageType = data.Type,
                                    MessageStatusDescription = data.Status.ToString(),
                                    MessageTypeDescription = ((MessageType)data.Type).ToString(),
                                    MessageDirectionDescription = data.Direction.ToString(),
                                    Model = data.Model.ToString(),
                                    JsonResult = item.Response,
                                    JsonContent = item.Request,
                                    Date = DateTime.Now,
                                    Success = (item.Exception != null ? (item.Exception.Message.ToUpper() == "OK" ? 1 : 0) : 1) == 1 ? true : false,
                                    Exception = item.Exception != null ? (item.Exception.Message.ToUpper() == "OK" ? null : item.Exception.ToString()) : null,
                                    ApplicationId = data.ApplicationId
                                };

                                // When ActiveBeltaroIntegrationLogErro is true, only failures are
                                // logged. When it is false, every change is logged. When it is
                                // null, nothing is logged.
                                if (engine.ActiveBeltaroIntegrationLogErro != null && engine.ActiveBeltaroIntegrationLogErro == true && !log.Success)
                                    dbLog.Add(log, engine);
                                else
                                {
                                    // Reached when the flag is null, or it is true and the item
                                    // succeeded. Only a false flag logs here, so a successful item
                                    // is logged only when the flag is false.
                                    if (engine.ActiveBeltaroIntegrationLogErro != null && engine.ActiveBeltaroIntegrationLogErro == false)
                                        dbLog.Add(log, engine);
                                }
                            }
                            catch (AggregateException ex)
                            {
                                using (this.IntegrationLog)
                                {
                                    this.IntegrationLog.CreateIntegrationLogItem(data.Direction, data.Model, data.Content, (MessageType)data.Type, item.Response, ex, engine);
                                }
                            }
                        }
                    }
                    // Outside the per-item try, so a failure while committing the batch is not
                    // passed to IntegrationLog and reaches the caller.
                    contextMongoDB.SaveChanges(engine).Wait();
                }
            }
        }

        /// <summary>
        /// Atualiza os itens para o status de ERRO.
        /// </summary>
        /// <param name="data">Itens a atualizar para erro</param>
        ///<param name="Ex">Ex</param>
        public void ChangeStatus(List<ResponseItem> data, MelbeVio.ServiceBus.Data.Model.Configuration.Engine engine, Exception Ex = null)
        {
            // Parallelism is capped at the processor count. Example: on 8 cores, at most 8 items
            // are processed at once.
            var cpuCount = Environment.ProcessorCount;
            var options = new ParallelOptions { MaxDegreeOfParallelism = cpuCount };

            // Each item gets its own context and repositories, because a context is never shared
            // between the parallel bodies. The commit happens per item, so one failure does not
            // undo the others.
            Parallel.ForEach(data, options, itemBeltaro =>
            {
                using (var contextMongoDB = new MongoContext(engine))
                using (var db = new RepoBeltaroIntegration(contextMongoDB, engine))
                using (var dbLog = new RepoBeltaroIntegrationLog(contextMongoDB, engine))
                {
                    try
                    {
                        // Sets both flags on the caller's objects before the update, so the caller
                        // sees the change after the call.
                        itemBeltaro.Item.StatusSendApollo = true;
                        itemBeltaro.Item.StatusSendMelbeVio = true;

                        db.Update(itemBeltaro.Item, engine);

                        // Success and Exception come from the shared Ex, so every item in the call
                        // gets the same outcome. The JSON fields come from the stored Content and
                        // the item's Response.
                        BeltaroIntegrationLog log = new BeltaroIntegrationLog()
                        {
                            Id = Guid.NewGuid(),
                            Empresa = engine.Empresa,
                            Revenda = engine.Revenda,
                            Parceiro = engine != null ? engine.IntegrationType : String.Empty,                            
                            IntegrationId = itemBeltaro.Item.Id,
                            ParentIntegrationId = itemBeltaro.Item.ParentId,
                            MessageDirection = (int)itemBeltaro.Item.Direction,
                            MessageStatus = (int)itemBeltaro.Item.Status,
                            MessageType = itemBeltaro.Item.Type,
                            MessageStatusDescription = itemBeltaro.Item.Status.ToString(),
                            MessageTypeDescription = ((MessageType)itemBeltaro.Item.Type).ToString(),
                            MessageDirectionDescription = itemBeltaro.Item.Direction.ToString(),
                            Model = itemBeltaro.Item.Model.ToString(),
                            Date = DateTime.Now,
                            Success = (Ex != null ? (Ex.Message.ToUpper() == "OK" ? 1 : 0) : 1) == 1 ? true : false,
                            Exception = Ex != null ? (Ex.Message.ToUpper() == "OK" ? null : Ex.ToString()) : null,
                            JsonContent = itemBeltaro.Item.Content,
                            JsonResult = itemBeltaro.Response
                        };

                        // Same logging rule as the list overload: a true flag logs only failures,
                        // a false flag logs everything, and null logs nothing.
                        if (engine.ActiveBeltaroIntegrationLogErro != null && engine.ActiveBeltaroIntegrationLogErro == true && !log.Success)
                            dbLog.Add(log, engine);
                        else
                        {
                            if (engine.ActiveBeltaroIntegrationLogErro != null && engine.ActiveBeltaroIntegrationLogErro == false)
                                dbLog.Add(log, engine);
                        }

                        // Commits this item's update and log row before its context is disposed.
                        contextMongoDB.SaveChanges(engine).Wait();
                    }
                    catch (AggregateException ex)
                    {
                        using (this.IntegrationLog)
                        {
                            this.IntegrationLog.CreateIntegrationLogItem(itemBeltaro.Item.Direction, itemBeltaro.Item.Model, itemBeltaro.Item.Content, (MessageType)itemBeltaro.Item.Type, "", ex, engine);
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Single-item form of the same update and log, committed with one SaveChanges in the try.
        /// </summary>
        public void ChangeStatus(BeltaroIntegration data, MelbeVio.ServiceBus.Data.Model.Configuration.Engine engine, Exception Ex = null)
        {
            using (var contextMongoDB = new MongoContext(engine))
            using (var db = new RepoBeltaroIntegration(contextMongoDB, engine))
            using (var dbLog = new RepoBeltaroIntegrationLog(contextMongoDB, engine))
            {
                try
                {
                    db.Update(data, engine);

                    // For outbound data, ApplicationId comes from the first scheduler whose
                    // CanonicalModel matches data.Model, compared case-insensitively, and then its
                    // first ApplicationIds entry. A missing scheduler or an empty list gives "".
                    // Inbound data always gets "".
                    var log = new BeltaroIntegrationLog()
                    {
                        Id = Guid.NewGuid(),
                        Empresa = engine.Empresa,
                        Revenda = engine.Revenda,
                        Parceiro = engine != null ? engine.IntegrationType : String.Empty,
                        IntegrationId = data.Id,
                        ParentIntegrationId = data.ParentId,
                        MessageDirection = (int)data.Direction,
                        MessageStatus = (int)data.Status,
                        MessageType = data.Type,
                        MessageStatusDescription = data.Status.ToString(),
                        MessageTypeDescription = ((MessageType)data.Type).ToString(),
                        MessageDirectionDescription = data.Direction.ToString(),
                        Model = data.Model.ToString(),
                        Date = DateTime.Now,
                        Success = (Ex != null ? (Ex.Message.ToUpper() == "OK" ? 1 : 0) : 1) == 1 ? true : false,
                        Exception = Ex != null ? (Ex.Message.ToUpper() == "OK" ? null : Ex.ToString()) : null,
                        JsonContent = data.Content,
                        ApplicationId = data.Direction == MessageDirection.Outbound ? engine.Plugin.Schedulers.Where(x => x.CanonicalModel.ToString().ToLower() == data.Model.ToString().ToLower()).FirstOrDefault()?.ApplicationIds.FirstOrDefault()?.ApplicationId ?? "" : ""
                    };

                    // A true flag logs only failures, a false flag logs every change, and null
                    // logs nothing.
                    if (engine.ActiveBeltaroIntegrationLogErro != null && engine.ActiveBeltaroIntegrationLogErro == true && !log.Success)
                        dbLog.Add(log, engine);
                    else
                    {
                        if (engine.ActiveBeltaroIntegrationLogErro != null && engine.ActiveBeltaroIntegrationLogErro == false)
                            dbLog.Add(log, engine);
                    }

                    // Commits inside the try, so a failed commit that arrives as
                    // AggregateException is logged rather than thrown.
                    contextMongoDB.SaveChanges(engine).Wait();
                }
                catch (AggregateException ex)
                {
                    using (this.IntegrationLog)
                    {
                        this.IntegrationLog.CreateIntegrationLogItem(data.Direction, data.Model, data.Content, (MessageType)data.Type, "", ex, engine);
                    }
                }
            }
        }

        /// <summary>
        /// Cria a resposta do Webhook
        /// </summary>
        /// <param name="beltaroIntegrationBase">BeltaroIntegration </param>
        /// <param name="direction">Direção</param>
        /// <param name="content">Conteúdo Json</param>
        /// <returns>BeltaroIntegration</returns>
        public BeltaroIntegration CreateBusFeedbackIntegrationItem(BeltaroIntegration beltaroIntegrationBase, MessageDirection direction, string content, MelbeVio.ServiceBus.Data.Model.Configuration.Engine engine)
        {
            // The feedback item is linked to its source through ParentId and keeps the source's
            // CorrelationId and MessageId. It starts as Created with ChangeVersion "0".
            var newBeltaroIntegration = new BeltaroIntegration()
            {
                ParentId = beltaroIntegrationBase.Id,
                Id = Guid.NewGuid(),
                Empresa = engine.Empresa,
                Revenda = engine.Revenda,
                CorrelationId = beltaroIntegrationBase.CorrelationId,
                ChangeVersion = "0",
                Entity = CanonicalModel.feedback.ToString(),
                MessageId = beltaroIntegrationBase.MessageId,
                Content = content,
                Direction = direction,
                Status = MessageStatus.Created,
                Type = (int)MessageType.feedback,
                DateUtc = DateTime.Now,
                Model = CanonicalModel.feedback
            };

            // The item is only built here, not stored. Parceiro is not set, and DateUtc is filled
            // from DateTime.Now, the local clock.
            return newBeltaroIntegration;
        }

        /// <summary>
        /// Cria um item de integração a ser enviado para o destino Outbound.
        /// </summary>
        /// <returns>Item formado</returns>
        public BeltaroIntegration CreateBeltaroIntegrationOutboundItemObject(BeltaroIntegration refItem, string url, string entity, MelbeVio.ServiceBus.Data.Model.Configuration.Engine engine)
        {
            // Copies identity and payload from refItem, and ParentId links back to it. The new
            // item starts as an outbound message in Created status. A scheduler whose
            // CanonicalModel matches refItem.Entity, case-insensitively, must exist and have at
            // least one ApplicationIds entry, because each FirstOrDefault result is dereferenced.
            var itemBeltaroIntegration = new BeltaroIntegration()
            {
                Id = Guid.NewGuid(),
                Empresa = engine.Empresa,
                Revenda = engine.Revenda,
                Parceiro = engine.IntegrationType,
                ParentId = refItem.Id,
                CorrelationId = refItem.CorrelationId,
                ChangeVersion = refItem.ChangeVersion,
                Entity = entity,
                Content = refItem.Content,
                Direction = MessageDirection.Outbound,
                Status = MessageStatus.Created,
                Type = (int)MessageType.message,
                DateUtc = DateTime.Now,
                Model = refItem.Model,
                GroupKey = refItem.GroupKey,
                ApplicationId = engine.Plugin.Schedulers.Where(x => x.CanonicalModel.ToString().ToLower() == refItem.Entity.ToLower()).FirstOrDefault().ApplicationIds.FirstOrDefault().ApplicationId
            };

            return itemBeltaroIntegration;
        }

        /// <summary>
        /// Cria um item de integração a ser enviado para o destino Outbound para módulo ChangeTracking.
        /// </summary>
        /// <returns>Item formado</returns>
        public BeltaroIntegration CreateBeltaroIntegrationChangeTrackingItemObject(string recordId, string changeVersion, string content, CanonicalModel model, string entity, Guid? groupKey, MelbeVio.ServiceBus.Data.Model.Configuration.Engine engine)
        {
            // Built with the default MessageDirection, Type 0 and Attempt 1. The record id becomes
            // CorrelationId, which is what FindDuplicates uses for non-inbound items. No MessageId
            // or ParentId is set.
            var itemBeltaroIntegration = new BeltaroIntegration()
            {
                Id = Guid.NewGuid(),
                Empresa = engine.Empresa,
                Revenda = engine.Revenda,
                CorrelationId = recordId,
                ChangeVersion = changeVersion,
                Entity = entity,
                Content = content,
                Direction = default(MessageDirection),
                Status = MessageStatus.Created,
                Type = 0,
                Attempt = 1,
                DateUtc = DateTime.Now,
                Model = model,
                GroupKey = groupKey
            };

            return itemBeltaroIntegration;
        }

        /// <summary>
        /// Cria um item de integração a ser enviado 
        /// </summary>
        /// <returns>Item formado</returns>
        public BeltaroIntegration CreateBeltaroIntegrationInboundItemObject(string recordId, string changeVersion, string content, CanonicalModel model, string entity, string messageId, Guid? groupKey)
        {
            // Empresa and Revenda are not set and keep their defaults. For such items
            // InsertIntegrationItens does not look up a store and uses the engine it already
            // holds. MessageId is what FindDuplicates matches on for inbound items.
            var itemBeltaroIntegration = new BeltaroIntegration()
            {
                Id = Guid.NewGuid(),
                CorrelationId = recordId,
                ChangeVersion = changeVersion,
                MessageId = messageId,
                Entity = entity,
                Content = content,
                Direction = MessageDirection.Inbound,
                Status = MessageStatus.Created,
                Type = (int)MessageType.message,
                Attempt = 1,
                DateUtc = DateTime.Now,
                Model = model,
                GroupKey = groupKey
            };

            return itemBeltaroIntegration;
        }

        /// <summary>
        /// Returns records already stored that duplicate the incoming ones. Inbound items are
        /// matched by MessageId. Other directions are matched by CorrelationId plus a comparison of
        /// the content. The Entity and Direction of the first item apply to the whole batch.
        /// </summary>
        public List<BeltaroIntegration> FindDuplicates(IEnumerable<BeltaroIntegration> itens, Guid? guid, MelbeVio.ServiceBus.Data.Model.Configuration.Engine engine)
        {
            IEnumerable<string> ids;
            var cpuCount = Environment.ProcessorCount;
            var options = new ParallelOptions { MaxDegreeOfParallelism = cpuCount };
            // Matches are gathered in a ConcurrentBag and returned as a new List. The result may
            // hold the same stored record more than once when several incoming items match it.
            var response = new ConcurrentBag<BeltaroIntegration>();

            using (var contextMongoDB = new MongoContext(engine))
            using (var db = new RepoBeltaroIntegration(contextMongoDB, engine))
            {
                try
                {
                    //Procura duplicados antes de incluir, verificando correlation e type 

                    var Model = itens.First().Entity;
                    var direction = itens.First().Direction;

                    if (itens != null && itens.Count() > 0 && itens.FirstOrDefault().Direction == MessageDirection.Inbound)
                    {
                        // Lazy query that runs again each time ids is used: once for Count and
                        // once per Contains inside the filters below. It keeps only items with a
                        // MessageId and Type equal to 1.
                        ids = itens.Where(s => s.MessageId != null && s.Type == 1).Select(s => s.MessageId);

                        // With no MessageIds there is nothing to compare, so an empty list is
                        // returned.
                        if (ids.Count() == 0)
                        {
                            return new List<BeltaroIntegration>();
                        }

                        // Feedback items are matched on MessageId and ReceiptId together. This
                        // lets two feedbacks with the same MessageId but different receipts both
                        // be kept.
                        if(Model.ToUpper() == CanonicalModel.feedback.ToString().ToUpper())
                        {
                            // Only incoming items with an empty or null CorrelationId take part in
                            // the pairing. Each keeps its ReceiptId and MessageId.
                            var itensIds = itens.Where(s => (s.CorrelationId == null || s.CorrelationId == "") && s.Direction == direction && s.Type == (int)MessageType.message && ids.Contains(s.MessageId))
                                                .Select(s => new { ReceiptId = s.ReceiptId, MessageId = s.MessageId }).ToList();

                            // The query is limited to this engine's Empresa and Revenda and to
                            // message-type records. The result is loaded into memory with ToList
                            // for the pairing loop.
                            var collection = contextMongoDB.GetCollection<BeltaroIntegration>(typeof(BeltaroIntegration).Name, engine).Find(x =>
                                                                                                                        x.Entity.ToUpper() == Model.ToUpper() &&
                                                                                                                        ids.Contains(x.MessageId) &&
                                                                                                                        x.Type == (int)MessageType.message &&
                                                                                                                        (int)x.Direction == (int)direction &&
                                                                                                                        x.Empresa == engine.Empresa &&
                                                                                                                        x.Revenda == engine.Revenda).ToList();

                            // For each incoming pair, adds the newest stored record by DateUtc
                            // with the same MessageId and ReceiptId. Each pair adds at most one
                            // record.
                            for (int i = 0; i < itensIds.Count; i++)
                            {
                                var itemFind = collection.Where(c => c.MessageId.Equals(itensIds[i].MessageId) && c.ReceiptId.Equals(itensIds[i].ReceiptId))
                                                         .OrderByDescending(t => t.DateUtc).FirstOrDefault();

                                if (itemFind != null)
                                    response.Add(itemFind);
                            }
                        }
                        else
                        {
                            // For other inbound entities, every stored record with a matching
                            // MessageId, entity and direction counts. No Empresa, Revenda or Type
                            // filter is applied here.
                            var itensFind = contextMongoDB.GetCollection<BeltaroIntegration>(typeof(BeltaroIntegration).Name, engine).Find(x =>
                                                                                                                        ids.Contains(x.MessageId) &&
                                                                                                                        x.Entity.ToUpper() == Model.ToUpper() &&
                                                                                                                        (int)x.Direction == (int)direction);

                            foreach (var item in itensFind.ToList())
                            {
                                response.Add(item);
                            }
                        }

                        return response.ToList();
                    }
                    else
                    {
                        // Non-inbound path: ids are the CorrelationIds of message-type items with
                        // the batch direction.
                        ids = itens.Where(s => s != null && s.CorrelationId != null && s.Direction == direction && s.Type == (int)MessageType.message && s != null)
                            .Select(s => s.CorrelationId);

                        // Keeps each CorrelationId together with its Content for the content
                        // comparison below.
                        var listItensIds = itens.Where(s => s != null && s.CorrelationId != null && s.Direction == direction && s.Type == (int)MessageType.message)
                                                .Select(s => new { ContentCorrelation = s.CorrelationId, Content = s.Content }).ToList();

                        // Either list being empty means there is nothing to compare.
                        if (ids.Count()==0 || listItensIds.Count() == 0)
                        {
                            return new List<BeltaroIntegration>();
                        }
                        else
                        {
                            // Loads the stored message records for these CorrelationIds, limited
                            // to this engine's store, entity and direction.
                            var collection = contextMongoDB.GetCollection<BeltaroIntegration>(typeof(BeltaroIntegration).Name, engine).Find(x =>
                                                                                                                        x.Entity.ToUpper() == Model.ToUpper() &&
                                                                                                                        ids.Contains(x.CorrelationId) &&
                                                                                                                        x.Type == (int)MessageType.message &&
                                                                                                                        (int)x.Direction == (int)direction &&
                                                                                                                        x.Empresa == engine.Empresa &&
                                                                                                                        x.Revenda == engine.Revenda).ToList();
                            for (int i = 0; i < listItensIds.Count(); i++)
                            {
                                var currentItem = new BeltaroIntegration();

                                // For the TYPE_MOVIMENTO entity, with an integration type that is
                                // not null and not one of the two excluded values, only the newest
                                // stored record is compared. The three date fields are removed
                                // from both sides before the comparison.
                                if ((Model.ToUpper()).Equals((Data.Model.Enumerator.CanonicalModel.TYPE_MOVIMENTO).ToString().ToUpper()) && engine.IntegrationType != "linxecommerce" && engine.IntegrationType != "linxecommerceomni" && engine.IntegrationType != null)
                                {
                                    var itemRecovery = collection.Where(c => c != null && c.CorrelationId.Equals(listItensIds[i].ContentCorrelation)).OrderByDescending(t => t.DateUtc).FirstOrDefault();

                                    if (itemRecovery != null)
                                    {
                                        // With those properties removed, a record that differs
                                        // only in those dates still counts as a duplicate.
                                        string oldObjectWithoutDateLastPurchase = JsonUtil.RemovePropertyJson(itemRecovery.Content, new string[] { "dateLastPurchase", "dateLastSale", "updatedAt" });
                                        string currentItemWithoutDateLastPurchase = JsonUtil.RemovePropertyJson(listItensIds[i].Content, new string[] { "dateLastPurchase", "dateLastSale", "updatedAt" });

                                        // The record counts only when its CorrelationId and its
                                        // trimmed content both match. Otherwise nothing is added.
                                        currentItem = itemRecovery.CorrelationId.Equals(listItensIds[i].ContentCorrelation) && oldObjectWithoutDateLastPurchase.Equals(currentItemWithoutDateLastPurchase) == true ? itemRecovery : null;

                                        if (currentItem != null)
                                            response.Add(currentItem);
                                    }
                                }
                                else
                                {
                                    var _updateAtItem = JsonUtil.GetPropertyJsonValue(listItensIds[i].Content, "updatedAt");
                                    // The incoming updatedAt value decides how strict the content
                                    // check below is.
                                    var updateAtDate = Convert.ToDateTime(JsonUtil.GetPropertyJsonValue(listItensIds[i].Content, "updatedAt"));

                                    // Both hour and minute must be nonzero for an exact match to
                                    // be required. Example: 14:30 requires identical Content;
                                    // 14:00 or 00:00 compares the content with updatedAt removed
                                    // from both sides.
                                    if (updateAtDate.Hour != 0 && updateAtDate.Minute != 0)
                                    {
                                        // Exact comparison: same CorrelationId and byte-for-byte
                                        // identical Content, newest by DateUtc.
                                        currentItem = collection.Where(c => c != null && c.CorrelationId == listItensIds[i].ContentCorrelation && c.Content == listItensIds[i].Content)
                                                                .OrderByDescending(t => t.DateUtc).FirstOrDefault();
                                    }
                                    else
                                    {
                                        // Relaxed comparison: the content counts as equal when it
                                        // matches after updatedAt is removed from both stored and
                                        // incoming JSON.
                                        currentItem = collection.Where(c => c != null && c.CorrelationId == listItensIds[i].ContentCorrelation &&
                                                        JsonUtil.RemovePropertyJson(c.Content, new string[] { "updatedAt" }) ==
                                                        JsonUtil.RemovePropertyJson(listItensIds[i].Content, new string[] { "updatedAt" }))
                                                        .OrderByDescending(t => t.DateUtc).FirstOrDefault();
                                    }

                                    if (currentItem != null)
                                        response.Add(currentItem);
                                }
                            }

                            // Matches from every incoming item are returned together.
                            return response.ToList();
                        }
                    }
                }
                catch (MongoException ex)
                {
                    // Only MongoException is wrapped. Other exceptions, including ones from JSON
                    // handling, pass through unchanged.
                    throw new Exception($"MongoDB - FindDuplicateds", ex);
                }
            }
        }

        /// <summary>
        /// Insere os dados no banco de dados
        /// </summary>
        /// <param name="beltaroIntegration">Modelo do tipo BeltaroIntegration</param> 
        /// <returns>Lista recebida</returns>
        public List<BeltaroIntegration> InsertIntegrationItens(List<BeltaroIntegration> beltaroIntegration, Guid? guid, MelbeVio.ServiceBus.Data.Model.Configuration.Engine engine)
        {
            // Starts with the engine passed in. The loop below may replace it, and a replacement
            // carries over to later items.
            var _engineLocal = engine;

            // Null or empty input returns a new empty list, not the argument.
            if (beltaroIntegration == null || beltaroIntegration.Count == 0)
                return new List<BeltaroIntegration>();

            // Each item is checked and inserted alone, with its own context. An item with nonzero
            // Empresa and Revenda switches to the matching engine, or to null if none matches. An
            // item with a zero in either keeps the engine left by the previous item. Example: item
            // one (5, 2) selects that store, and item two (0, 0) is then written to store (5, 2)
            // as well.
            foreach (var item in beltaroIntegration)
            {
                //Muda o objeto se mudar a loja
                if(item.Empresa != 0 && item.Revenda != 0)
                    _engineLocal = Engines.Where(x => x.Empresa == item.Empresa && x.Revenda == item.Revenda).FirstOrDefault();

                List<BeltaroIntegration> beltaroIntegrationValidate = new List<BeltaroIntegration>();

                // A one-element list, so FindDuplicates and AddMany see exactly this item.
                beltaroIntegrationValidate.Add(item);

                // With no engine the item is skipped without any log entry.
                if (_engineLocal != null)
                {
                    using (var context = new MongoContext(_engineLocal))
                    using (var repoBeltaro = new RepoBeltaroIntegration(context, _engineLocal))
                    {
                        try
                        {
                            //Procura por duplicados afim de identificar qual delas é a correta
                            List<BeltaroIntegration> duplicates = new List<BeltaroIntegration>();

                            if (beltaroIntegrationValidate.Count > 0)
                                duplicates = this.FindDuplicates(beltaroIntegrationValidate, guid, _engineLocal);

                            // When duplicates exist, only the items not matched are inserted.
                            if (duplicates.Count > 0)
                            {
                                var Model = duplicates.First().Entity;
                                if (beltaroIntegrationValidate != null && beltaroIntegrationValidate.Count() > 0 && beltaroIntegrationValidate.FirstOrDefault().Direction == MessageDirection.Inbound)
                                {
                                    // Receives the whole input list rather than the one-item list,
                                    // so every item in the call is passed with these duplicates.
                                    AtualizaRegistrosReceiptId(duplicates, beltaroIntegration, _engineLocal);

                                    // itensRemover is a lazy query over
                                    // beltaroIntegrationValidate. It must be evaluated before the
                                    // RemoveAll below removes the items it selects, or the
                                    // ParentId pass finds nothing.
                                    var itensRemover = beltaroIntegrationValidate.Where(s => s != null && duplicates.Where(x => x != null && x.MessageId != null).Select(d => d.MessageId).Contains(s.MessageId));
                                    beltaroIntegrationValidate.RemoveAll(s => s != null && duplicates.Where(x => x != null && x.MessageId != null).Select(d => d.MessageId).Contains(s.MessageId));
                                    beltaroIntegrationValidate.RemoveAll(s => s != null && itensRemover.Where(x => x != null && x.ParentId != null).Select(d => d.ParentId).Contains(s.Id));
                                }
                                else
                                {
                                    // Non-inbound items are matched to duplicates by CorrelationId
                                    // instead of MessageId, as in FindDuplicates.
                                    var itensRemover = beltaroIntegrationValidate.Where(s => s != null && duplicates.Where(x => x != null && x.CorrelationId != null).Select(d => d.CorrelationId).Contains(s.CorrelationId));
                                    beltaroIntegrationValidate.RemoveAll(s => s != null && duplicates.Where(x => x != null && x.CorrelationId != null).Select(d => d.CorrelationId).Contains(s.CorrelationId));
                                    beltaroIntegrationValidate.RemoveAll(s => s != null && itensRemover.Where(x => x != null && x.ParentId != null).Select(d => d.ParentId).Contains(s.Id));
                                }

                                // The remaining item is inserted only if the duplicate filtering
                                // left it in the list.
                                if (beltaroIntegrationValidate.Count() > 0)
                                {
                                    // AddMany queues the insert and SaveChanges commits it. Wait()
                                    // turns commit failures into an AggregateException, which is
                                    // caught below.
                                    repoBeltaro.AddMany(beltaroIntegrationValidate, _engineLocal);
                                    context.SaveChanges(_engineLocal).Wait();
                                }
                            }
                            //Realiza a inserção
                            else if (beltaroIntegrationValidate.Count() > 0)
                            {
                                repoBeltaro.AddMany(beltaroIntegrationValidate, _engineLocal);
                                context.SaveChanges(_engineLocal).Wait();
                            }
                        }
                        catch (AggregateException ex)
                        {
                            // Logged with empty content. The direction, model and type come from
                            // the first entry of the one-item list.
                            using (this.IntegrationLog)
                            {
                                this.IntegrationLog.CreateIntegrationLogItem(beltaroIntegrationValidate[0].Direction, beltaroIntegrationValidate[0].Model, "",
                                        (MessageType)beltaroIntegrationValidate[0].Type, ex, _engineLocal);
                            }
                        }
                    }
                }
            }
            // Returns the input list unchanged, including items skipped as duplicates or for lack
            // of an engine, so the caller cannot tell from it which items were stored.
            return beltaroIntegration;
        }

        /// <summary>
        /// Consumidos pelo serviço, obtém um conjunto dados a enviar para o Beltaro Commerce ref ao aplicativo informado
        /// </summary>
        /// <param name="messageKey">Messege_Key</param>
        /// <param name="direction">Direção</param>
        /// <returns>Lista de objetos de referência ao banco de dados</returns>
        public IEnumerable<BeltaroIntegration> GetByMessageKey(string messageKey, MelbeVio.ServiceBus.Data.Model.Enumerator.MessageDirection direction, MelbeVio.ServiceBus.Data.Model.Configuration.Engine engine)
        {
            using (var contextMongoDB = new MongoContext(engine))
            using (var db = new RepoBeltaroIntegration(contextMongoDB, engine))
            {
                // The message key is looked up as a MessageId, and Result blocks until the query
                // finishes.
                var result = db.GetByMessageId(messageKey, direction, engine);
                return result.Result;
            }
        }

        /// <summary>
        /// Consumidos pelo serviço, obtém um conjunto dados a enviar para o Beltaro Commerce ref ao aplicativo informado
        /// </summary>
        /// <param name="correlationID">Colleção com os itens chave de pesquisa</param>
        /// <returns>Lista de objetos de referência ao banco de dados</returns>
        public IEnumerable<BeltaroIntegration> GetByCorrelationID(string[] correlationID, MelbeVio.ServiceBus.Data.Model.Configuration.Engine engine)
        {
            using (var contextMongoDB = new MongoContext(engine))
            using (var db = new RepoBeltaroIntegration(contextMongoDB, engine))
            {
                // All given CorrelationIds are looked up in one repository call, and Result blocks
                // until it completes.
                var result = db.GetByCorrelationID(correlationID, engine);
                return result.Result;
            }
        }

        /// <summary>
        /// Busca orientada a ID 
        /// </summary>
        public ConcurrentBag<BeltaroIntegration> GetByID(IEnumerable<string> ID, MelbeVio.ServiceBus.Data.Model.Configuration.Engine engine)
        {
            using (var contextMongoDB = new MongoContext(engine))
            using (var db = new RepoBeltaroIntegration(contextMongoDB, engine))
            {
                // The loaded records are copied into a ConcurrentBag so callers can add to or read
                // from it across threads.
                var result = db.GetByIDs(ID, engine);
                return result.Result.ToConcurrentBag();
            }
        }

        public void AtualizaRegistrosDelivering(MelbeVio.ServiceBus.Data.Model.Configuration.Engine engine)
        {
            using (var contextMongoDB = new MongoContext(engine))
            using (var db = new RepoBeltaroIntegration(contextMongoDB, engine))
            {
                try
                {
                    // Resets records left in delivery so they can be retried. An
                    // AggregateException is logged against the fixed APOLLO_ID model, because no
                    // item is available here.
                    db.MarkToDeliveryRetry(engine);
                }
                catch (AggregateException ex)
                {
                    using (this.IntegrationLog)
                    {
                        this.IntegrationLog.CreateIntegrationLogItem(MessageDirection.Outbound, CanonicalModel.APOLLO_ID, "", MessageType.message, ex, engine);
                    }
                }
            }
        }

        public void AtualizaRegistrosReceiptId(List<BeltaroIntegration> DuplicationItens, List<BeltaroIntegration> itens, MelbeVio.ServiceBus.Data.Model.Configuration.Engine engine)
        {
            using (var contextMongoDB = new MongoContext(engine))
            using (var db = new RepoBeltaroIntegration(contextMongoDB, engine))
            {
                try
                {
                    // Applies ReceiptId changes from the duplicates to the given items, then
                    // commits. Only the first item goes to the log if this fails.
                    db.AtualizaRegistrosReceiptId(DuplicationItens, itens, engine);
                    contextMongoDB.SaveChanges(engine).Wait();
                }
                catch (AggregateException ex)
                {
                    var x = itens.First();
                    using (this.IntegrationLog)
                    {
                        this.IntegrationLog.CreateIntegrationLogItem(x.Direction, x.Model, x.Content, (MessageType)x.Type, "", ex, engine);
                    }
                }
            }
        }

        public void VerifyAcessDB(MelbeVio.ServiceBus.Data.Model.Configuration.Engine engine)
        {
            using (var contextMongoDB = new MongoContext(engine))
            using (var db = new RepoBeltaroIntegration(contextMongoDB, engine))
            {
                // Looks up a freshly generated MessageId that should match nothing. The result is
                // discarded, because the point is to force a round trip so that connection or
                // access failures surface as exceptions.
                var s = db.GetByMessageId(Guid.NewGuid().ToString(), MessageDirection.Outbound, engine).Result;
            }
        }

        public void Dispose()
        {
            // Only suppresses finalization. Nothing is released, and IntegrationLog is not
            // disposed here.
            GC.SuppressFinalize(this);
        }
    }
}
