/*
 * Turns integration events and message items into BeltaroIntegrationLog records and writes them to
 * Mongo through a MongoContext and RepoBeltaroIntegrationLog, which are created and disposed
 * within each save. Record-building calls pick the engine for a record by matching Empresa and
 * Revenda against the Engines list given to the constructor, falling back to a passed engine in
 * some paths. The two CreateIntegrationLogItem paths that take an explicit engine or
 * BeltaroIntegration build and save in one step. CreateIntegrationLogObject and
 * CreateListIntegrationLogObject only build records in memory. InsertIntegrationLogItens persists
 * such prebuilt lists, so a caller can build first and save later.
 */
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.Data.Model.Enumerator;
using MelbeVio.ServiceBus.SDK.Data.Model.Messages;
using MelbeVio.ServiceBus.SQLLite.Domain.Interfaces;
using MelbeVio.ServiceBus.SQLLite.Repository.Context;
using MelbeVio.ServiceBus.SQLLite.Repository.Entities;
using MelbeVio.ServiceBus.SQLLite.Repository.Others;
using MongoDB.GenericRepository.Context;

using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MelbeVio.ServiceBus.SQLLite.Domain
{
    /// <summary>
    /// Builds integration log records and saves them through a per-call Mongo context. The engine's
    /// ActiveBeltaroIntegrationLogErro flag decides what is kept: when true only failed records,
    /// when false every record.
    /// </summary>
    public class BusIntegrationLog : IBusIntegrationLog, IGenericContract, IDisposable
    {
        /// <summary>
        /// Lookup table for engines. Records carrying a nonzero Empresa and Revenda are matched
        /// against it, and the first match wins.
        /// </summary>
        public List<Engine> Engines { get; private set; }
        public BusIntegrationLog(List<Engine> engines)
        {
            Engines = engines;
        }
        public void CreateIntegrationLogItem(MessageDirection direction, CanonicalModel? model, string content, MessageType? type = null, Exception ex = null, Engine engine = null)
        {
            // Forwards to the overload below with an empty JsonResponse, so JsonResult is stored
            // as an empty string.
            CreateIntegrationLogItem(direction, model, content, type, "", ex, engine);
        }

        public void CreateIntegrationLogItem(MessageDirection direction, CanonicalModel? model, string content, MessageType? type = null, string JsonResponse = "", Exception ex = null, Engine engine = null)
        {
            // A fresh context and repository are opened for this one record and disposed when the
            // call ends. SaveChanges is waited on, so the call blocks until the write finishes.
            using (var ctx = new MongoContext(engine))
            {
                using (var repo = new RepoBeltaroIntegrationLog(ctx, engine))
                {
                    var item = new BeltaroIntegrationLog
                    {
                        Id = System.Guid.NewGuid(),
                        Empresa = engine.Empresa,
                        Revenda = engine.Revenda,

                        MessageDirection = (int)direction,
                        MessageDirectionDescription = direction.ToString(),
                        Model = model.HasValue ? model.Value.ToString() : "",
                        Date = DateTime.Now,
                        JsonContent = content,
                        JsonResult = JsonResponse,
                        Parceiro = (engine != null ? engine.IntegrationType : string.Empty)
                    };

                    // MessageType fields stay at their defaults unless a type is given. Because
                    // HasValue is true here, type.ToString() yields the enum member name.
                    if (type.HasValue)
                    {
                        item.MessageType = (int)type.Value;
                        item.MessageTypeDescription = type.ToString();
                    }

                    // Success is set only on failure. A record with no exception keeps the
                    // entity's default Success value, which the flag check below then reads.
                    if (ex != null)
                    {
                        item.Success = false;
                        item.Exception = ex.Message;
                        item.InnerException = ex.InnerException != null ? ex.InnerException.Message : "";
                        // An exception object that was never thrown has a null StackTrace, so an
                        // empty string is stored instead.
                        item.StackTrace = ex.StackTrace != null ? ex.StackTrace.ToString() : "";
                    }

                    // With the flag true, only records marked unsuccessful are written. With it
                    // false, every record is written. For example, flag true and no exception
                    // writes nothing, while flag true plus an exception writes one record.
                    if (engine.ActiveBeltaroIntegrationLogErro == true && item.Success == false)
                    {
                        repo.Add(item, engine);
                        ctx.SaveChanges(engine).Wait();
                    }
                    else if (engine.ActiveBeltaroIntegrationLogErro == false)
                    {
                        repo.Add(item, engine);
                        ctx.SaveChanges(engine).Wait();
                    }
                }
            }
        }

        public void CreateIntegrationLogItem(BeltaroIntegration beltaroIntegrationItem, Exception ex = null)
        {
            // The engine comes from Engines alone, matched on the item's Empresa and Revenda. No
            // fallback engine is available in this overload.
            var currentEngine = Engines.Where(x => x.Empresa == beltaroIntegrationItem.Empresa && x.Revenda == beltaroIntegrationItem.Revenda).FirstOrDefault();
            using (var ctx = new MongoContext(currentEngine))
            {
                using (var repo = new RepoBeltaroIntegrationLog(ctx, currentEngine))
                {

                    var item = new BeltaroIntegrationLog
                    {
                        Id = System.Guid.NewGuid(),
                        ParentIntegrationId = beltaroIntegrationItem.ParentId,
                        IntegrationId = beltaroIntegrationItem.Id,
                        Empresa = currentEngine.Empresa,
                        Revenda = currentEngine.Revenda,

                        MessageDirection = (int)beltaroIntegrationItem.Direction,
                        MessageDirectionDescription = beltaroIntegrationItem.Direction.ToString(),
                        MessageStatus = (int)beltaroIntegrationItem.Status,
                        MessageStatusDescription = beltaroIntegrationItem.Status.ToString(),
                        MessageType = beltaroIntegrationItem.Type,
                        MessageTypeDescription = ((MessageType)beltaroIntegrationItem.Type).ToString(),
                        Model = beltaroIntegrationItem.Model.ToString(),

                        JsonContent = beltaroIntegrationItem.Content,

                        Date = DateTime.Now,
                        MessageId = beltaroIntegrationItem.MessageId,
                        Success = true,
                        ApplicationId = currentEngine.Plugin.Schedulers.Where(x =>
                            x.CanonicalModel.ToString().ToLower() == beltaroIntegrationItem.Entity.ToLower()
                        ).FirstOrDefault()?.ApplicationIds.FirstOrDefault().ApplicationId,

                        Parceiro = (currentEngine != null ? currentEngine.IntegrationType : string.Empty)
                    };

                    // A supplied exception flips Success from the true set above to false and
                    // copies the message, inner message and stack trace.
                    if (ex != null)
                    {
                        item.Success = false;
                        item.Exception = ex.Message;
                        item.InnerException = ex.InnerException != null ? ex.InnerException.Message : "";
                        item.StackTrace = ex.StackTrace != null ? ex.StackTrace.ToString() : "";
                    }

                    // Uses the same keep-only-failures rule as the explicit-engine overload, with
                    // the flag read from the engine found in Engines.
                    if (currentEngine.ActiveBeltaroIntegrationLogErro == true && item.Success == false)
                    {
                        repo.Add(item, currentEngine);
                        ctx.SaveChanges(currentEngine).Wait();
                    }
                    else if (currentEngine.ActiveBeltaroIntegrationLogErro == false)
                    {
                        repo.Add(item, currentEngine);
                        ctx.SaveChanges(currentEngine).Wait();
                    }
                }
            }
        }

        public BeltaroIntegrationLog CreateIntegrationLogObject(BeltaroIntegration beltaroIntegrationItem, Engine engine, string jsonResponse = "", Exception ex = null, string SourceApplicationId = null)
        {
            var currentEngine = engine;
            // The passed engine is replaced only when both Empresa and Revenda are nonzero. For
            // example, Empresa 3 with Revenda 0 keeps the passed engine, while Empresa 3 with
            // Revenda 5 uses the Engines match. If no engine matches, currentEngine becomes null
            // even when one was passed.
            if(beltaroIntegrationItem.Empresa != 0 && beltaroIntegrationItem.Revenda != 0)
                currentEngine = Engines.Where(x => x.Empresa == beltaroIntegrationItem.Empresa && x.Revenda == beltaroIntegrationItem.Revenda).FirstOrDefault();

            // No record is built without an engine, so callers receive null and must check for it.
            if (currentEngine == null)
                return null;

            // Builds the record without saving it. Persisting it is left to the caller, for
            // example through InsertIntegrationLogItens.
            var item = new BeltaroIntegrationLog
            {
                Id = System.Guid.NewGuid(),
                Empresa = currentEngine != null ? currentEngine.Empresa : engine.Empresa,
                Revenda = currentEngine != null ? currentEngine.Revenda : engine.Revenda,
                Parceiro = (currentEngine != null ? currentEngine.IntegrationType : string.Empty),

                ParentIntegrationId = beltaroIntegrationItem.ParentId,
                IntegrationId = beltaroIntegrationItem.Id,

                MessageDirection = (int)beltaroIntegrationItem.Direction,
                MessageDirectionDescription = beltaroIntegrationItem.Direction.ToString(),
                MessageStatus = (int)beltaroIntegrationItem.Status,
                MessageStatusDescription = beltaroIntegrationItem.Status.ToString(),
                MessageType = beltaroIntegrationItem.Type,
                MessageTypeDescription = ((MessageType)beltaroIntegrationItem.Type).ToString(),
                Model = beltaroIntegrationItem.Model.ToString(),

                JsonContent = beltaroIntegrationItem.Content,
                JsonResult = jsonResponse,

                Date = DateTime.Now,
                MessageId = beltaroIntegrationItem.MessageId,
                Success = true,
                ApplicationId = (currentEngine.IntegrationType.ToLower() == "linxecommerce" || currentEngine.IntegrationType.ToLower() == "linxecommerceomni") ? currentEngine.Plugin.Schedulers.Where(x =>
                           x.CanonicalModel.ToString().ToLower() == beltaroIntegrationItem.Entity.ToLower()
                       ).FirstOrDefault().ApplicationIds.FirstOrDefault().ApplicationId : currentEngine.SourceApplicationId
            };

            // Same failure mapping as the save paths, but the record is only returned and no flag
            // filtering happens here.
            if (ex != null)
            {
                item.Success = false; 
                item.Exception = ex.Message;
                item.InnerException = ex.InnerException != null ? ex.InnerException.Message : "";
                item.StackTrace = ex.StackTrace != null ? ex.StackTrace.ToString() : "";
            }

            return item;
        }

        public ConcurrentBag<BeltaroIntegrationLog> CreateListIntegrationLogObject(List<ResponseItem> lstlinxIntegrationItem, Engine engine, IList<AckMessageResponse> ackList, string jsonResponse = "", Exception ex = null, string SourceApplicationId = null)
        {
            // Kept as the fallback engine for items whose Empresa or Revenda is zero.
            var _engineLocal = engine;
            // A ConcurrentBag is used because the loop body below adds from several threads at
            // once. The returned collection does not keep the input order.
            ConcurrentBag<BeltaroIntegrationLog> lstLogs = new ConcurrentBag<BeltaroIntegrationLog>();

            ParallelOptions po = new ParallelOptions();
            // Caps the loop at one worker per logical processor.
            po.MaxDegreeOfParallelism = Environment.ProcessorCount;


            // Waiting on the task blocks the caller until all items have been visited, so the bag
            // is fully populated when it is returned.
            Task.Run(() =>
            {
                Parallel.ForEach(lstlinxIntegrationItem, po, async (ItemlinxIntegrationItem) =>
                {
                    var beltaroIntegrationItem = ItemlinxIntegrationItem.Item;
                    var itemEngine = _engineLocal;
                    // Per-item engine selection follows the same both-nonzero rule as
                    // CreateIntegrationLogObject. A failed lookup leaves itemEngine null, in which
                    // case Empresa and Revenda come from the passed engine and Parceiro is empty.
                    if (beltaroIntegrationItem.Empresa != 0 && beltaroIntegrationItem.Revenda != 0)
                        itemEngine = Engines.Where(x => x.Empresa == beltaroIntegrationItem.Empresa && x.Revenda == beltaroIntegrationItem.Revenda).FirstOrDefault();

                    var item = new BeltaroIntegrationLog
                    {
                        Id = System.Guid.NewGuid(),
                        Empresa = itemEngine != null ? itemEngine.Empresa : engine.Empresa,
                        Revenda = itemEngine != null ? itemEngine.Revenda : engine.Revenda,
                        Parceiro = (itemEngine != null ? itemEngine.IntegrationType : string.Empty),

                        ParentIntegrationId = beltaroIntegrationItem.ParentId,
                        IntegrationId = beltaroIntegrationItem.Id,

                        MessageDirection = (int)beltaroIntegrationItem.Direction,
                        MessageDirectionDescription = beltaroIntegrationItem.Direction.ToString(),
                        MessageStatus = (int)beltaroIntegrationItem.Status,
                        MessageStatusDescription = beltaroIntegrationItem.Status.ToString(),
                        MessageType = beltaroIntegrationItem.Type,
                        MessageTypeDescription = ((MessageType)beltaroIntegrationItem.Type).ToString(),
                        Model = beltaroIntegrationItem.Model.ToString(),

                        JsonContent = beltaroIntegrationItem.Content,
                        JsonResult = !string.IsNullOrEmpty(jsonResponse) ? jsonResponse : ItemlinxIntegrationItem.Response,

                        Date = DateTime.Now,
                        MessageId = beltaroIntegrationItem.MessageId,
                        Success = true,
                        Ack = JsonConvert.SerializeObject(ackList.Where(ack => ack.AckMessage.ReferenceMessageId.Equals(beltaroIntegrationItem.MessageId)).FirstOrDefault()),
                        ApplicationId = beltaroIntegrationItem.ApplicationId
                    };

                    // Either the shared exception or the item's own exception marks the record
                    // failed.
                    if (ex != null || ItemlinxIntegrationItem.Exception != null)
                    {
                        // The item's own exception takes precedence over the shared one. For
                        // example, if both exist, the item's message is recorded.
                        var itemException = ItemlinxIntegrationItem.Exception ?? ex;
                        item.Success = false;
                        item.Exception = itemException.Message;
                        item.InnerException = itemException.InnerException != null ? itemException.InnerException.Message : "";
                        item.StackTrace = itemException.StackTrace != null ? itemException.StackTrace.ToString() : "";
                    }

                    // Every record built here is flagged as an acknowledgement record, whether it
                    // succeeded or failed.
                    item.IsAck = true;
                    // The filter reads the flag from the passed engine, not from itemEngine.
                    // Records dropped here never reach the returned bag.
                    if (engine.ActiveBeltaroIntegrationLogErro == true && item.Success == false)
                        lstLogs.Add(item);
                    else if (engine.ActiveBeltaroIntegrationLogErro == false)
                        lstLogs.Add(item);
                });
            }).Wait();

            return lstLogs;
        }

        public void InsertIntegrationLogItens(List<BeltaroIntegrationLog> beltaroIntegrationLog, Engine engine)
        {
            // A null or empty list is a no-op.
            if (beltaroIntegrationLog == null || beltaroIntegrationLog.Count == 0)
                return;

            // Declared outside the loop, so an item with a zero Empresa or Revenda reuses the
            // engine found for the previous item. If no earlier item found one, it is skipped.
            Engine currentEngine = null;

            foreach (var item in beltaroIntegrationLog)
            {
                if (item.Empresa != 0 && item.Revenda != 0)
                    currentEngine = Engines.Where(x => x.Empresa == item.Empresa && x.Revenda == item.Revenda).FirstOrDefault();

                if (currentEngine != null)
                {
                    // Each item is wrapped in its own one-element list and written through its own
                    // context. A list of N items therefore opens N contexts and performs N saves.
                    var lstlinxIntegrationLog = new List<BeltaroIntegrationLog>();
                    lstlinxIntegrationLog.Add(item);

                    using (var ctx = new MongoContext(currentEngine))
                    {
                        using (var repo = new RepoBeltaroIntegrationLog(ctx, currentEngine))
                        {
                            // The flag and the engine passed to AddMany and SaveChanges come from
                            // the method's engine argument. The context itself is built from the
                            // engine matched for the item.
                            if (engine.ActiveBeltaroIntegrationLogErro == true)
                            {
                                // Reassigning the parameter does not change the foreach, which
                                // keeps enumerating the original list. The Count test sees
                                // failures across the whole list, but only the current item is
                                // added, and only if it failed.
                                beltaroIntegrationLog = beltaroIntegrationLog.Where(x => x.Success == false).ToList();
                                if (beltaroIntegrationLog.Count > 0)
                                {
                                    repo.AddMany(lstlinxIntegrationLog.Where(x => x.Success == false).ToList(), engine);
                                    ctx.SaveChanges(engine).Wait();
                                }
                            }

                            else if (engine.ActiveBeltaroIntegrationLogErro == false)
                            {
                                // With the flag false, the single-item list is saved regardless of
                                // Success.
                                repo.AddMany(lstlinxIntegrationLog, engine);
                                ctx.SaveChanges(engine).Wait();
                            }
                        }

                    }
                }
            }
        }


        /// <summary>
        /// The class holds no context of its own, since each save opens and disposes one, so
        /// disposal only suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
