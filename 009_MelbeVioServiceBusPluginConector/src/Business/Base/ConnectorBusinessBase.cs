/*
 * Moves records between a connector and the service bus for one scheduler's canonical model, and
 * keeps progress and delivery state in the integration store. The download path (DoMessageUp)
 * reads change-tracked records page by page in parallel through an AbstractionFactory built per
 * call. It stores each page as Outbound items, then moves the stored change-tracking version
 * forward. The delivery paths read pending Inbound items and hand them to the connector through
 * SendData; the success and error callbacks update item status and then send acknowledgements to
 * the consumer queues. Send limits live in static LimitRegister lists shared by every instance,
 * keyed by model, Empresa and Revenda, and a static keyed lock makes reads of pending items per
 * model and engine take turns.
 */
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.Data.Model.Enumerator;
using MelbeVio.ServiceBus.SDK.Data.Model;
using MelbeVio.ServiceBus.SDK.Data.Model.Enumerator;
using MelbeVio.ServiceBus.SDK.Data.Model.Messages;
using MelbeVio.ServiceBus.SDK.Data.Model.Others;
using MelbeVio.ServiceBus.SDK.Engine.Entity;
using MelbeVio.ServiceBus.SDK.Interfaces.ConnectorMiddleware;
using MelbeVio.ServiceBus.SQLLite.Domain.Helpers.ConcurrentBag;
using MelbeVio.ServiceBus.SQLLite.Domain.Helpers.WriteFile;
using MelbeVio.ServiceBus.SQLLite.Domain.Interfaces;
using MelbeVio.ServiceBus.SQLLite.Repository.Entities;
using MelbeVio.ServiceBus.SQLLite.Repository.Others;
using MelbeVio.ServiceBus.Plugin.Conector.Middleware.Factories;
using MelbeVio.ServiceBus.Plugin.Conector.Middleware.extensions;
using MelbeVio.ServiceBus.Plugin.Generics.Interfaces;
using Newtonsoft.Json;
using Polly;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace MelbeVio.ServiceBus.Plugin.Conector.Middleware.Business.Base
{
    /// <summary>
    /// Base for connector business classes. A deriving class passes the stores and connector
    /// services in through the constructor and must set Scheduler before calling the protected
    /// download and delivery methods, because this class reads Scheduler everywhere but never
    /// assigns it.
    /// </summary>
    public class ConnectorBusinessBase
    {

        #region propriedades    
        /// <summary>
        /// Keyed async lock shared by all instances. The keys built below join a prefix, the
        /// canonical model, Empresa and Revenda, so only reads for the same model and engine wait
        /// on each other.
        /// </summary>
        private static LockProviderV2<string> LockProvider = new LockProviderV2<string>();
        /// <summary>
        /// Send counters per model, Empresa and Revenda, used by DoMessageDown. Being static, they
        /// carry over across instances and scheduler runs for the life of the process.
        /// </summary>
        public static List<LimitRegister> lstLimitUP = new List<LimitRegister>();
        public static List<LimitRegister> lstLimitDown = new List<LimitRegister>();
        /// <summary>
        /// Counters of the same kind, read and updated here by DoMessageDownDelivery.
        /// </summary>
        public static List<LimitRegister> lstLimitUPDelivery = new List<LimitRegister>();

        /// <summary>
        /// Every configured engine. The callbacks and ack senders find the engine here by the
        /// Empresa and Revenda carried on each item.
        /// </summary>
        protected List<Engine> Engines;

        /// <summary>
        /// Scheduler of the current run. Its CanonicalModel, delivery attempts, repeat time and
        /// record limits steer every path below.
        /// </summary>
        protected Schedulers Scheduler;

        protected IConnectorMessageUp ConnectorMessageUp
        {

            get;
            private set;

        }
        protected IConnectorMessageDown ConnectorMessageDown

        {

            get;
            private set;

        }
        protected IBusIntegration Integration

        {

            get;
            private set;

        }
        protected IBusIntegrationLog IntegrationLog

        {

            get;
            private set;

        }
        protected IBusIntegrationChangeTracking ChangeContextVersion

        {

            get;
            private set;

        }
        protected IConnectorBusinessService ConnectorBusinessService

        {

            get;
            private set;

        }
        protected IConnectorBusinessRepositoryService ConnectorBusinessRepositoryService

        {

            get;
            private set;

        }
        protected IBusProcessLog ProcessLog

        {

            get;
            private set;

        }
        protected IBusIntegrationQueue IntegrationQueue

        {

            get;
            private set;

        }
        protected SchedulerController SchedulerController

        {

            get;
            private set;

        }
        public object AbtractionFactory

        {

            get;
            private set;

        }

        #endregion


        #region construtores
        /// <summary>
        /// Stores each dependency as given. None is checked for null, so a missing one fails only
        /// when a method first uses it.
        /// </summary>
        public ConnectorBusinessBase(IConnectorBusinessRepositoryService connectorBusinessRepositoryService,
                                    IConnectorBusinessService connectorBusinessService,
                                    List<Engine> engines,
                                    IConnectorMessageUp connectorMessageUp,
                                    IConnectorMessageDown connectorMessageDown,
                                    IBusIntegration integration,
                                    IBusIntegrationLog integrationLog,
                                    IBusIntegrationChangeTracking contextVersion,
                                    IBusProcessLog processLog,
                                    IBusIntegrationQueue integrationQueue,
                                    SchedulerController schedulerController)
        {
            ConnectorMessageDown = connectorMessageDown;
            ConnectorMessageUp = connectorMessageUp;
            Engines = engines;
            Integration = integration;
            IntegrationLog = integrationLog;
            ChangeContextVersion = contextVersion;
            ConnectorBusinessService = connectorBusinessService;
            ProcessLog = processLog;
            ConnectorBusinessRepositoryService = connectorBusinessRepositoryService;
            IntegrationQueue = integrationQueue;
            SchedulerController = schedulerController;
        }
        #endregion

        /// <summary>
        /// Both public methods pass straight through to the integration store for the given engine.
        /// </summary>
        public void AtualizaRegistrosDelivering(Engine engine)
        {
            Integration.AtualizaRegistrosDelivering(engine);
        }

        public void CreateIndexes(Engine engine)
        {
            Integration.CreateIndexes(engine);
        }


        #region download

        /// <summary>
        /// Runs one change-tracking download. It takes the stored context for the model, marks it
        /// started, fetches every page in parallel, and moves the stored ChangeVersion up to the
        /// highest version seen. The context's PageNumber lets an interrupted run resume: a failure
        /// saves the context as it stands, and the next run starts Parallel.For at that page.
        /// </summary>
        protected async Task DoMessageUp<T>(T entity, Engine engine) where T : class, new()
        {
            // pageNumber counts pages that returned data, qtdeTotal counts their records, and
            // maxVersion is seeded from the stored version so that only a newer one can replace
            // it.
            int pageNumber = 0;
            long maxVersion = 0;
            int NumberPageInit = 0;
            BeltaroChangeTrackingContext contextVersion = null;
            int qtdeTotal = 0;
            try
            {
                int qtde = 1;

                Guid group = Guid.NewGuid();

                // The returned context holds the stored ChangeVersion, which is the floor for
                // maxVersion, and the PageNumber to resume from.
                contextVersion = ChangeContextVersion.GetNextChangeTrackingVersion(Scheduler.CanonicalModel, engine);


                maxVersion = contextVersion.ChangeVersion;
                // The version is read as DateTime ticks only for this log line.
                Console.WriteLine("####### ContextVersion Valor ChangeVersion= " + contextVersion.ChangeVersion + "  e ChangeVersionDate= " + new DateTime(contextVersion.ChangeVersion).ToShortDateString() + " Entity = " + Scheduler.CanonicalModel.ToString());
                pageNumber = contextVersion.PageNumber;
                // The start date is set, the finish date cleared and the count zeroed, then saved
                // at once. Until a later step sets a finish date, the stored context shows a run
                // in progress.
                contextVersion.ChangeVersionStartDate = DateTime.UtcNow;
                contextVersion.ChangeVersionFinishtDate = null;
                contextVersion.QuantidadeRegistro = 0;
                ChangeContextVersion.UpdateChangeTrackingContext(contextVersion, engine);

                // This first call only asks for totals; its first item carries the record and page
                // counts that size the loop. .Result blocks this method until the totals arrive.
                DataResponse responseTotalRegistro = GetNextPageTotalRegistro<T>(entity, group, contextVersion, engine).Result;

                ParallelOptions po = new ParallelOptions()
                {
                    MaxDegreeOfParallelism = Environment.ProcessorCount
                };

                // Parallel.For's end bound is exclusive, hence the + 1. With paginas = 3 and no
                // saved page, indices 0, 1, 2 and 3 are fetched. With no totals item, only index 0
                // is fetched.
                var NumberPageEntity = responseTotalRegistro.Data.Length > 0 ? (responseTotalRegistro.Data[0].GetTotalRegistroResponse().paginas) + 1 : 1;

                // A saved page above zero resumes from there. With paginas = 3 and a saved
                // PageNumber of 2, only indices 2 and 3 run.
                if (pageNumber > 0)
                    NumberPageInit = pageNumber;

                // A source reported as 0 records on 1 page ends a full load at once: FullLoading
                // for this model is cleared in memory and in settings.json. FirstOrDefault's
                // result is dereferenced, so the engine must list a scheduler for this model.
                if (responseTotalRegistro.Data.Length > 0 && responseTotalRegistro.Data[0].GetTotalRegistroResponse().registros == 0 && responseTotalRegistro.Data[0].GetTotalRegistroResponse().paginas == 1)
                {
                    if (engine.Plugin.Schedulers.Where(x => x.CanonicalModel.Equals(Scheduler.CanonicalModel)).FirstOrDefault().FullLoading == true)
                    {
                        SetSettignsJson(engine, MessageDirection.ChangeTracking);
                    }
                }

                object pageLock = new object();
                // Parallel.For blocks, so it runs inside Task.Run and is awaited. Pages run
                // concurrently, at most one per processor, in no fixed order.
                await Task.Run(() =>
                {
                    Parallel.For(NumberPageInit, NumberPageEntity, po, index =>
                    {
                        DataResponse response = null;
                        try
                        {
                            // Polly retries a failing page up to DeliveryAttempts more times.
                            // Before each retry the handler logs the exception and sleeps
                            // DeliveryRepeatTime, counted here as milliseconds. When a try
                            // succeeds, response holds what Execute returns.
                            response = Policy.Handle<Exception>().Retry(Scheduler.DeliveryAttempts, (exception, retryCount) =>
                            {
                                if (exception != null)
                                {
                                    using (IntegrationLog)
                                    {
                                        IntegrationLog.CreateIntegrationLogItem(MessageDirection.ChangeTracking, Scheduler.CanonicalModel, "", null, exception, engine);
                                    }
                                }
                                Thread.Sleep(TimeSpan.FromMilliseconds(Scheduler.DeliveryRepeatTime));
                                response = GetNextPage<T>(entity, index, group, contextVersion, engine).Result;
                            }).Execute(() =>
                            {
                                return GetNextPage<T>(entity, index, group, contextVersion, engine).Result;
                            });
                        }
                        catch (Exception ex)
                        {
                            // A page that still fails after all retries is written to the console
                            // and rethrown, which stops the download before the version advances.
                            Console.WriteLine("Erro GetNextPage - Ex: " + ex.Message);
                            throw;
                        }

                        lock (pageLock)
                        {
                        // Pages finish in any order, so an empty page can be handled before pages
                        // with data. Both branches save the context, and the last save wins.
                        if (response != null && response.Data != null && response.Data.Length > 0)
                        {
                            // pageNumber, maxVersion, qtdeTotal and contextVersion are shared
                            // across the parallel iterations, so they are updated under pageLock.
                            pageNumber++;

                            // Keeps the largest MaxVersion seen on any page. A null MaxVersion
                            // never passes the comparison.
                            if (maxVersion < response.MaxVersion && response.MaxVersion != null)
                            {
                                maxVersion = (long)response.MaxVersion;
                            }

                            qtde = response.Count;

                            qtdeTotal = qtdeTotal + qtde;

                            // PageNumber becomes the starting page plus the count of pages with
                            // data so far, not the index of the page just read.
                            contextVersion.PageNumber = pageNumber;

                            ChangeContextVersion.UpdateChangeTrackingContext(contextVersion, engine);
                        }
                        else
                        {
                            // An empty page is taken as the end of the data. The saved page resets
                            // to 0, this run's total so far is added to QuantidadeRegistro, and
                            // the finish date is set.
                            qtde = 0;
                            contextVersion.PageNumber = 0;
                            contextVersion.QuantidadeRegistro = contextVersion.QuantidadeRegistro + qtdeTotal;
                            contextVersion.ChangeVersionFinishtDate = DateTime.UtcNow;
                            ChangeContextVersion.UpdateChangeTrackingContext(contextVersion, engine);
                        }
                        }
                    });
                });

                // Example: a stored version of 1000 and a page reporting MaxVersion 1500 move
                // ChangeVersion to 1500. The stored context is read again first, and the version
                // moves only if maxVersion is also above the value stored now; the context is
                // saved either way.
                if (((maxVersion > 0 && maxVersion > contextVersion.ChangeVersion)))
                {
                    var _ChangeContextVersion = ChangeContextVersion.GetNextChangeTrackingVersion(Scheduler.CanonicalModel, engine);
                    if (maxVersion > _ChangeContextVersion.ChangeVersion)
                    {
                        contextVersion.PageNumber = 0;
                        contextVersion.ChangeVersion = maxVersion;
                        // The version doubles as DateTime ticks for ChangeVersionDate.
                        contextVersion.ChangeVersionDate = new DateTime(maxVersion);
                    }
                    ChangeContextVersion.UpdateChangeTrackingContext(contextVersion, engine);
                }


                // After a run that got this far, a pending full load for this model is switched
                // off, both in memory and in settings.json.
                if (engine.Plugin.Schedulers.Where(x => x.CanonicalModel.Equals(Scheduler.CanonicalModel)).FirstOrDefault().FullLoading == true)
                {
                    SetSettignsJson(engine, MessageDirection.ChangeTracking);
                }
                // Without full loading enabled, the saved page resets, so the next run starts at
                // the first page instead of resuming.
                if (engine.EnabledFullLoading == false)
                {
                    contextVersion.PageNumber = 0;
                    ChangeContextVersion.UpdateChangeTrackingContext(contextVersion, engine);
                }
            }
            catch (Exception cex)
            {
                // The context is saved as it stands, which keeps the PageNumber reached so far for
                // the next run to resume from.
                if (contextVersion != null)
                    ChangeContextVersion.UpdateChangeTrackingContext(contextVersion, engine);

                using (IntegrationLog)
                {
                    IntegrationLog.CreateIntegrationLogItem(MessageDirection.ChangeTracking, Scheduler.CanonicalModel, "", null, cex, engine);
                }
                throw cex;
            }

        }


        /// <summary>
        /// Fetches one page of changed records from the connector named by engine.ConnectorName.
        /// Enum.Parse throws when that name is not a ConnectorType member, and the exception goes
        /// to the caller.
        /// </summary>
        private async Task<DataResponse> GetAllChanged<T>(BeltaroChangeTrackingContext changeVersionContext, int pageNumber, Engine engine) where T : class
        {
            try
            {
                AbstractionFactory service = new AbstractionFactory(ConnectorBusinessRepositoryService, ConnectorBusinessService);
                ConnectorType connectorType = (ConnectorType)Enum.Parse(typeof(ConnectorType), engine.ConnectorName);
                return await service.GetData<T>(Scheduler, engine, connectorType, pageNumber, changeVersionContext);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Same lookup as GetAllChanged, but asks the connector only for the record and page totals
        /// that size the download.
        /// </summary>
        private async Task<DataResponse> GetAllTotalRegistros<T>(BeltaroChangeTrackingContext changeVersionContext, Engine engine) where T : class
        {
            try
            {
                AbstractionFactory service = new AbstractionFactory(ConnectorBusinessRepositoryService, ConnectorBusinessService);
                ConnectorType connectorType = (ConnectorType)Enum.Parse(typeof(ConnectorType), engine.ConnectorName);
                return await service.GetDataTotalRegistro<T>(Scheduler, connectorType, changeVersionContext, engine);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads one page and stores its records, under the run's group, as Outbound items that
        /// the delivery step publishes.
        /// </summary>
        private async Task<DataResponse> GetNextPage<T>(T entity, int pageNumber, Guid group, BeltaroChangeTrackingContext contextVersion, Engine engine) where T : class, new()
        {
            try
            {
                // A null or empty page is returned as it is, and DoMessageUp reads that as the end
                // of the data.
                DataResponse response = await GetAllChanged<T>(contextVersion, pageNumber, engine);
                if (response != null && response.Data != null && response.Data.Length > 0)
                {
                    string name = Scheduler.CanonicalModel.ToString();
                    // Each record becomes a change-tracking item (record id, version, JSON)
                    // wrapped in an Outbound item, and the whole page is inserted in one call.
                    Integration.InsertIntegrationItens(response.Data.Select(e => Integration.CreateBeltaroIntegrationOutboundItemObject(
                        Integration.CreateBeltaroIntegrationChangeTrackingItemObject(e.GetRecordId(), e.GetChangeVersion().ToString(), e.ToJson(), Scheduler.CanonicalModel, name, group, engine),
                        "", name, engine)).ToList(), group, engine);
                }
                return response;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Passes the totals request on to GetAllTotalRegistros and lets its exceptions through.
        /// </summary>
        private async Task<DataResponse> GetNextPageTotalRegistro<T>(T entity, Guid group, BeltaroChangeTrackingContext contextVersion, Engine engine) where T : class, new()
        {
            try
            {
                return await GetAllTotalRegistros<T>(contextVersion, engine);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region Delivery

        /// <summary>
        /// Reads Inbound messages of the model in DeliveryRetry status within DeliveryAttempts, as
        /// one page of pageSize items. Every caller in this class passes page 0.
        /// </summary>
        private List<BeltaroIntegration> GetOnlyPendingToProcess(int pageNumber, int pageSize, Engine engine)
        {
            using (Integration)
            {
                return Integration.GetOnlyDataPendingToProcess(Scheduler.CanonicalModel, MessageStatus.DeliveryRetry, MessageType.message, MessageDirection.Inbound, Scheduler.DeliveryAttempts, pageSize, pageNumber, engine).ToList();
            }
        }

        /// <summary>
        /// Fills CorrelationId on each item from its request JSON, using the scheduler's KeyJson
        /// and the engine matching the item's Empresa and Revenda. The items change in place and
        /// the same sequence is returned. An empty list throws ApplicationException, which ends the
        /// callback.
        /// </summary>
        private IEnumerable<ItemResponse> ReadJsonContentToExtractID(IEnumerable<ItemResponse> itens)
        {
            if (!itens.Any())
                throw new ApplicationException("Não existem itens na lista de retorno!");

            foreach (ItemResponse item in itens)
            {
                Engine itemEngine = Engines.Where(x => x.Empresa == item.Empresa && x.Revenda == item.Revenda).FirstOrDefault();
                item.CorrelationId = ConnectorMessageDown.GetJsonID(item.JsonRequest, Scheduler.CanonicalModel, Scheduler.KeyJson, itemEngine);
            }

            return itens;
        }

        /// <summary>
        /// Turns connector results into ResponseItems tied to stored records. The records are
        /// reloaded by id, each is matched to its result by trimmed id, and each gets Delivered or
        /// DeliveryRetry status. The engine comes from the first result, so an empty list fails
        /// here. A record whose step throws is left out of the result without notice, and the
        /// result order is not the input order.
        /// </summary>
        private List<ResponseItem> CastCallbackResultItemToMiddlewareErrorTYpe(IEnumerable<ItemResponse> itens, bool success = false)
        {
            try
            {
                ConcurrentBag<ResponseItem> result = new ConcurrentBag<ResponseItem>();
                ConcurrentBag<BeltaroIntegration> itensDb;
                ItemResponse _itemFirst = itens.FirstOrDefault();
                Engine engine = Engines.Where(x => x.Empresa == _itemFirst.Empresa && x.Revenda == _itemFirst.Revenda).FirstOrDefault();

                using (Integration)
                {
                    itensDb = Integration.GetByID(itens.Select(i => i.Id).ToArray(), engine);
                }

                ParallelOptions po = new ParallelOptions()
                {
                    MaxDegreeOfParallelism = Environment.ProcessorCount
                };

                Parallel.ForEach(itensDb, po, item =>
                {
                    try
                    {
                        // A record with no matching result still yields an item, with empty id,
                        // response and request.
                        ItemResponse itemResponse = itens.FirstOrDefault(i => i.Id.Trim() == item.Id.ToString());
                        item.Status = success ? MessageStatus.Delivered : MessageStatus.DeliveryRetry;

                        ResponseItem responseItem = new ResponseItem();
                        responseItem.Id = itemResponse != null ? itemResponse.Id : "";
                        responseItem.Item = item;
                        responseItem.Response = itemResponse != null ? itemResponse.JsonResponse : "";
                        responseItem.Request = itemResponse != null ? itemResponse.JsonPayload : "";

                        if (!success)
                        {
                            responseItem.Sucess = false;
                            // A failure uses up one attempt. The response text becomes the
                            // exception message, which BuildAckMessage later tries to read as a
                            // JSON error.
                            item.Attempt++;
                            responseItem.Exception = new ApplicationException(responseItem.Response);
                        }
                        else
                        {
                            responseItem.Sucess = true;
                        }

                        result.Add(responseItem);
                    }
                    catch
                    {
                    }
                });

                return result.ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Saves the new status of every item in one ChangeStatus call.
        /// </summary>
        private void ProcessCallbackItens(IEnumerable<ResponseItem> ResponseItens)
        {
            using (Integration)
            {
                Integration.ChangeStatus(ResponseItens.ToList());
            }
        }

        /// <summary>
        /// For these models the correlation id is taken from the request JSON before statuses
        /// change. Other models keep the CorrelationId already on each item.
        /// </summary>
        private List<ResponseItem> BeginProcessingCallbackItens(IEnumerable<ItemResponse> itens, bool success)
        {
            if (Scheduler.CanonicalModel == CanonicalModel.priceKit ||
                Scheduler.CanonicalModel == CanonicalModel.price ||
                Scheduler.CanonicalModel == CanonicalModel.stock ||
                Scheduler.CanonicalModel == CanonicalModel.stockKit ||
                Scheduler.CanonicalModel == CanonicalModel.orderTreatment ||
                Scheduler.CanonicalModel == CanonicalModel.fulfillmentStatus ||
                Scheduler.CanonicalModel == CanonicalModel.orderCancellation ||
                Scheduler.CanonicalModel == CanonicalModel.order)
            {
                itens = ReadJsonContentToExtractID(itens);
            }

            return CastCallbackResultItemToMiddlewareErrorTYpe(itens, success);
        }

        /// <summary>
        /// Handed to the connector as the success hook. The work runs on a pool thread and is not
        /// awaited, so its exceptions never reach the connector.
        /// </summary>
        protected void SuccessCallback(IEnumerable<ItemResponse> itens)
        {
            Task.Run(() =>
            {
                Callback(itens, true);
            });
        }

        protected void ErrorCallback(IEnumerable<ItemResponse> itens)
        {
            Task.Run(() =>
            {
                Callback(itens, false);
            });
        }

        /// <summary>
        /// Order matters here: statuses are saved before the acks are sent, and the ack task is not
        /// awaited.
        /// </summary>
        private void Callback(IEnumerable<ItemResponse> itens, bool success)
        {
            List<ResponseItem> convertedItens = BeginProcessingCallbackItens(itens, success);
            ProcessCallbackItens(convertedItens);
            Task.Run(() => MarkAckMessagesAsync(convertedItens));
        }

        /// <summary>
        /// Same as Callback, but acks go to every bus queue of the model through
        /// MarkAckMessagesBusAsync.
        /// </summary>
        private void CallbackBus(IEnumerable<ItemResponse> itens, bool success)
        {
            List<ResponseItem> convertedItens = BeginProcessingCallbackItens(itens, success);
            ProcessCallbackItens(convertedItens);
            Task.Run(() => MarkAckMessagesBusAsync(convertedItens));
        }

        protected void ErrorCallbackBus(IEnumerable<ItemResponse> itens)
        {
            Task.Run(() =>
            {
                CallbackBus(itens, false);
            });
        }

        protected void SuccessCallbackBus(IEnumerable<ItemResponse> itens)
        {
            Task.Run(() =>
            {
                CallbackBus(itens, true);
            });
        }

        /// <summary>
        /// Builds the ack for one item. On success it carries the connector response as technical
        /// text. On failure it first tries to read the exception message as an
        /// AckErrorMessageApollo JSON; any failure there, including a null result, falls back to a
        /// generic message with the raw text.
        /// </summary>
        private AckMessage BuildAckMessage(ResponseItem item)
        {
            AckMessage ackMessage = new AckMessage();
            ackMessage.receiptId = item.Item.ReceiptId;
            ackMessage.ReferenceMessageId = item.Item.MessageId;
            ackMessage.Model = item.Item.Model;
            ackMessage.Type = item.Sucess ? TypesofAck.SUCCESS : TypesofAck.ERROR;

            FeedbackContent feedback = new FeedbackContent();
            if (item.Sucess)
            {
                feedback.Message = ackMessage.Model == CanonicalModel.order ? "Pedido integrado com sucesso" : "Integrado com sucesso";
                feedback.AdditionalInfo = new AdditionalInfoFeedbackMessage();
                feedback.AdditionalInfo.TechnicalDescription = item.Response;
            }
            else
            {
                try
                {
                    AckErrorMessageApollo error = JsonConvert.DeserializeObject<AckErrorMessageApollo>(item.Exception.Message);
                    feedback.Message = error.errorInformation.ErrorMessage;
                    feedback.AdditionalInfo = new AdditionalInfoFeedbackMessage();
                    feedback.AdditionalInfo.TechnicalDescription = error.errorInformation.TechnicalDescription;
                }
                catch
                {
                    feedback.Message = ackMessage.Model == CanonicalModel.order ? "Erro ao integrar o pedido" : "Erro ao integrar";
                    feedback.AdditionalInfo = new AdditionalInfoFeedbackMessage();
                    feedback.AdditionalInfo.TechnicalDescription = item.Exception.Message.ToString();
                }
            }

            ackMessage.FeedbackContent = feedback;
            ackMessage.EntityId = item.Item.CorrelationId;
            return ackMessage;
        }

        /// <summary>
        /// Sends acks for the given items to the model's consumer queue and records the outcome.
        /// The engine comes from itens[0], so the list must not be empty; with no matching engine
        /// the queue id stays empty. Only items whose MessageId comes back as a ReferenceMessageId
        /// get the status change and a log entry.
        /// </summary>
        private async Task MarkAckMessagesAsync(List<ResponseItem> itens)
        {
            try
            {
                ConcurrentBag<AckMessage> messages = new ConcurrentBag<AckMessage>();
                List<BeltaroIntegrationLog> logs = new List<BeltaroIntegrationLog>();
                Engine engine = null;
                string queueId = "";

                if (itens != null)
                    engine = Engines.Where(x => x.Empresa == itens[0].Item.Empresa && x.Revenda == itens[0].Item.Revenda).FirstOrDefault();

                if (engine != null)
                {
                    using (IntegrationQueue)
                    {
                        queueId = IntegrationQueue.GetConsumerQueueKey(new Canonical_Model()
                        {
                            CanonicalModel = Scheduler.CanonicalModel,
                            CanonicalModelVersion = Scheduler.CanonicalModelVersion,
                            SourceApplicationIds = Scheduler.SourceApplicationIds
                        }, engine);
                    }
                }

                ParallelOptions po = new ParallelOptions()
                {
                    MaxDegreeOfParallelism = Environment.ProcessorCount
                };

                // Acks are built in parallel into a bag, so they go out in no fixed order.
                Parallel.ForEach(itens, po, item =>
                {
                    messages.Add(BuildAckMessage(item));
                });

                List<AckMessageResponse> responseMessages = await ConnectorMessageDown.MarkAckMessages(messages.ToList(), queueId, engine);
                Console.WriteLine(string.Format("MarkAckMessagesAsync - Entity:{0} -Qtd Request:{1} Qtd Response:{2} Empresa: {3} e Revenda: {4}", Scheduler.CanonicalModel.ToString(), messages.Count(), responseMessages.Count, engine.Empresa, engine.Revenda));

                ConcurrentBag<ResponseItem> ItensLocal = ConcurrentBagUtil.ToConcurrentBag(itens);
                ConcurrentBag<AckMessageResponse> responseMessagesLocal = ConcurrentBagUtil.ToConcurrentBag(responseMessages);

                // Items and responses are matched by MessageId, not by position, since neither
                // collection keeps its order.
                List<ResponseItem> itemBeltaro = ItensLocal.Where(x => x != null && responseMessagesLocal.Where(s => s != null && s.AckMessage.ReferenceMessageId == x.Item.MessageId).Any()).ToList();
                Integration.ChangeStatus(itemBeltaro, engine, null);

                List<AckMessageResponse> ackList = responseMessagesLocal.Where(ack => ack != null && ItensLocal.Where(i => i != null && i.Item.MessageId == ack.AckMessage.ReferenceMessageId).Any()).ToList();
                // One log entry per matched item, built with the matching ack responses and saved
                // in a single insert.
                logs.AddRange(IntegrationLog.CreateListIntegrationLogObject(itemBeltaro, engine, ackList, "", null, null));

                using (IntegrationLog)
                {
                    IntegrationLog.InsertIntegrationLogItens(logs, engine);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Same flow as MarkAckMessagesAsync, but for every bus queue of the model. Each queue is
        /// sent a full set of acks for all items.
        /// </summary>
        private async Task MarkAckMessagesBusAsync(List<ResponseItem> itens)
        {
            try
            {
                ConcurrentBag<AckMessage> messages = new ConcurrentBag<AckMessage>();
                List<BeltaroIntegrationLog> logs = new List<BeltaroIntegrationLog>();
                Engine engine = null;
                List<Queue> queueIds = new List<Queue>();

                if (itens != null)
                    engine = Engines.Where(x => x.Empresa == itens[0].Item.Empresa && x.Revenda == itens[0].Item.Revenda).FirstOrDefault();

                if (engine != null)
                {
                    using (IntegrationQueue)
                    {
                        queueIds = IntegrationQueue.GetConsumerQueueKeyBus(new Canonical_Model()
                        {
                            CanonicalModel = Scheduler.CanonicalModel,
                            CanonicalModelVersion = Scheduler.CanonicalModelVersion,
                            SourceApplicationIds = Scheduler.SourceApplicationIds
                        }, engine);
                    }
                }

                ParallelOptions po = new ParallelOptions()
                {
                    MaxDegreeOfParallelism = Environment.ProcessorCount
                };

                List<AckMessageResponse> responseMessages = null;

                // Each queue is sent its own set of ack messages, and the responses from all
                // queues are combined for use below.
                for (int i = 0; i < queueIds.Count; i++)
                {
                    messages = new ConcurrentBag<AckMessage>();
                    Parallel.ForEach(itens, po, item =>
                    {
                        messages.Add(BuildAckMessage(item));
                    });

                    List<AckMessageResponse> queueResponses = await ConnectorMessageDown.MarkAckMessages(messages.ToList(), queueIds[i].QueueId, engine);
                    responseMessages = responseMessages == null ? queueResponses : responseMessages.Concat(queueResponses).ToList();
                    Console.WriteLine(string.Format("MarkAckMessagesBusAsync - Entity:{0} -Qtd Request:{1} Qtd Response:{2} Empresa: {3} e Revenda: {4}", Scheduler.CanonicalModel.ToString(), messages.Count(), queueResponses.Count, engine.Empresa, engine.Revenda));
                }

                ConcurrentBag<ResponseItem> ItensLocal = ConcurrentBagUtil.ToConcurrentBag(itens);
                ConcurrentBag<AckMessageResponse> responseMessagesLocal = ConcurrentBagUtil.ToConcurrentBag(responseMessages);

                List<ResponseItem> itemBeltaro = ItensLocal.Where(x => x != null && responseMessagesLocal.Where(s => s != null && s.AckMessage.ReferenceMessageId == x.Item.MessageId).Any()).ToList();
                Integration.ChangeStatus(itemBeltaro, engine, null);

                List<AckMessageResponse> ackList = responseMessagesLocal.Where(ack => ack != null && ItensLocal.Where(i => i != null && i.Item.MessageId == ack.AckMessage.ReferenceMessageId).Any()).ToList();
                logs.AddRange(IntegrationLog.CreateListIntegrationLogObject(itemBeltaro, engine, ackList, "", null, null));

                using (IntegrationLog)
                {
                    IntegrationLog.InsertIntegrationLogItens(logs, engine);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Pulls messages from the model's consumer queues into the store, then sends pending
        /// Inbound items to the connector within a record limit per time window. Pending items are
        /// read under a lock keyed by model, Empresa and Revenda, so concurrent runs for the same
        /// engine read them one at a time.
        /// </summary>
        protected async Task DoMessageDown(Engine engine, List<Engine> engines)
        {
            // Records the batch size on the engine itself.
            @engine.RegisterNumberDelivery = Scheduler.TotalRecordsToDelivery;
            int qtdeTotal = 0;
            List<Queue> queueIds = new List<Queue>();

            // The two linxecommerce types use the list of bus queues; every other type gets a
            // single consumer queue.
            if (@engine.IntegrationType.ToLower() != "linxecommerce" && @engine.IntegrationType != "linxecommerceomni")
                queueIds = new List<Queue>()
                {
                    new Queue()
                    {
                        QueueId = IntegrationQueue.GetConsumerQueueKey(new Canonical_Model()
                        {
                            CanonicalModel = Scheduler.CanonicalModel,
                            CanonicalModelVersion = Scheduler.CanonicalModelVersion,
                            SourceApplicationIds = Scheduler.SourceApplicationIds
                        }, @engine)
                    }
                };
            else
                queueIds = IntegrationQueue.GetConsumerQueueKeyBus(new Canonical_Model()
                {
                    CanonicalModel = Scheduler.CanonicalModel,
                    CanonicalModelVersion = Scheduler.CanonicalModelVersion,
                    SourceApplicationIds = Scheduler.SourceApplicationIds
                }, @engine);

            try
            {
                // Limit state lives in the static lstLimitUP list. A register with RegisterSend >
                // 0 caps this model and engine at RegisterSend records per window ending at
                // DateNext.
                LimitRegister _limiteRegisto = lstLimitUP.Where(x => x.Entity == Scheduler.CanonicalModel &&
                                                                      x.Empresa == @engine.Empresa &&
                                                                      x.Revenda == @engine.Revenda).FirstOrDefault();

                DateTime DateInic = DateTime.Now;

                if (_limiteRegisto != null && _limiteRegisto.RegisterSend > 0)
                {
                    // Limit reached and window still open: the scheduler controller is only
                    // restarted, and the send below is skipped unless LimitRegisterSend is -1.
                    if (_limiteRegisto.RegisterNow >= _limiteRegisto.RegisterSend && DateInic <= _limiteRegisto.DateNext)
                    {
                        SchedulerController.Stop();
                        SchedulerController.Init();
                    }
                    else
                    {
                        // A closed window starts a new one: RegisterNow resets to 0, and DateNext
                        // moves to now plus DeliveryRepeatTime times 1000 milliseconds, so the
                        // value counts as seconds. Example: DeliveryRepeatTime 60 opens a 60
                        // second window. In an open window, RegisterNow grows by
                        // TotalRecordsToDelivery.
                        _limiteRegisto.RegisterNow = DateInic > _limiteRegisto.DateNext ? 0 : _limiteRegisto.RegisterNow + Scheduler.TotalRecordsToDelivery;
                        _limiteRegisto.DateNext = DateInic > _limiteRegisto.DateNext ? DateTime.Now.AddMilliseconds(Scheduler.DeliveryRepeatTime * 1000) : _limiteRegisto.DateNext;
                        SchedulerController.Stop();
                        SchedulerController.Init();
                    }
                }
                else
                {
                    // First run for this model and engine with a positive limit: a register is
                    // created that already counts TotalRecordsToDelivery as used. With no register
                    // and no positive limit, _limiteRegisto stays null.
                    if (Scheduler.LimitRegisterSend > 0)
                    {
                        var objLimit = new LimitRegister
                        {
                            Empresa = engine.Empresa,
                            Revenda = engine.Revenda,
                            Entity = Scheduler.CanonicalModel,
                            DateNext = DateTime.Now.AddMilliseconds(Scheduler.DeliveryRepeatTime * 1000),
                            RegisterNow = Scheduler.TotalRecordsToDelivery,
                            RegisterSend = Scheduler.LimitRegisterSend,
                        };
                        // Contains uses LimitRegister's equality. When it reports a match, the new
                        // register is neither added nor used, and _limiteRegisto stays null.
                        if (!lstLimitUP.Contains(objLimit))
                        {
                            lstLimitUP.Add(objLimit);
                            _limiteRegisto = objLimit;
                        }
                    }
                }


                // The messages waiting on each queue are stored first; the pending ones are sent below.
                MelbeVio.ServiceBus.Plugin.Generics.Scheduler.Current = Scheduler;
                for (int i = 0; i < queueIds.Count; i++)
                {
                    await ConnectorMessageDown.Get(Scheduler.CanonicalModel, queueIds[i].QueueId, engine, queueIds[i].ProducerApplicationId);

                    // With a register under its limit, pending items are read once per queue and
                    // sent page by page, paged by LimitRegisterSend. Each sent page adds its size
                    // to RegisterNow.
                    if (_limiteRegisto != null && _limiteRegisto.RegisterNow < _limiteRegisto.RegisterSend)
                    {
                        await LockProvider.WaitAsync("GetOnlyPendingToProcess_" + Scheduler.CanonicalModel.ToString() + "_" + engine.Empresa.ToString() + "_" + engine.Revenda.ToString());
                        List<BeltaroIntegration> itensToProcess;
                        try
                        {
                            itensToProcess = GetOnlyPendingToProcess(0, Scheduler.TotalRecordsToDelivery, engine);
                        }
                        catch
                        {
                            // A failed read is treated as nothing pending, and the lock is still
                            // released in finally.
                            itensToProcess = new List<BeltaroIntegration>();
                        }
                        finally
                        {
                            LockProvider.Release("GetOnlyPendingToProcess_" + Scheduler.CanonicalModel.ToString() + "_" + engine.Empresa.ToString() + "_" + engine.Revenda.ToString());
                        }

                        var NumberPages = (itensToProcess != null && itensToProcess.Count > 0) ? itensToProcess.PageCount(Scheduler.LimitRegisterSend) : 0;
                        for (int i1 = 0; i1 < NumberPages; i1++)
                        {
                            var item = itensToProcess.Page(i1, Scheduler.LimitRegisterSend);
                            if (_limiteRegisto.RegisterNow < _limiteRegisto.RegisterSend)
                            {
                                try
                                {
                                    // A page that fails to send is skipped without notice and not
                                    // counted against the limit.
                                    int qtde = await SendData(item, null, engine);
                                    qtdeTotal = qtdeTotal + qtde;
                                    _limiteRegisto.RegisterNow = _limiteRegisto.RegisterNow + (@item != null ? item.Count() : 0);
                                }
                                catch
                                {

                                }

                            }

                            // Once the window has closed the loop stops, which leaves the
                            // remaining pages for a later run.
                            if (_limiteRegisto.DateNext <= DateTime.Now)
                                break;
                        }
                    }
                    else
                    {
                        // LimitRegisterSend of -1 means no limit. All pending items are read and,
                        // for types other than the two linxecommerce ones, sent with Page and
                        // PageCount given 0; a send failure here is rethrown. Any other limit
                        // without a usable register sends nothing.
                        if (Scheduler.LimitRegisterSend == -1)
                        {
                            await LockProvider.WaitAsync("GetOnlyPendingToProcess_" + Scheduler.CanonicalModel.ToString() + "_" + engine.Empresa.ToString() + "_" + engine.Revenda.ToString());
                            List<BeltaroIntegration> itensToProcess;
                            try
                            {
                                itensToProcess = GetOnlyPendingToProcess(0, Scheduler.TotalRecordsToDelivery, engine);
                            }
                            catch
                            {
                                itensToProcess = new List<BeltaroIntegration>();
                            }
                            finally
                            {
                                LockProvider.Release("GetOnlyPendingToProcess_" + Scheduler.CanonicalModel.ToString() + "_" + engine.Empresa.ToString() + "_" + engine.Revenda.ToString());
                            }

                            var NumberPages = (itensToProcess != null && itensToProcess.Count > 0) ? itensToProcess.PageCount(0) : 0;
                            if (engine.IntegrationType.ToLower() != "linxecommerce" && engine.IntegrationType != "linxecommerceomni")
                            {
                                for (int i1 = 0; i1 < NumberPages; i1++)
                                {
                                    var item = itensToProcess.Page(i1, 0);
                                    try
                                    {
                                        int qtde = await SendData(item, null, engine);
                                        qtdeTotal = qtdeTotal + qtde;
                                    }
                                    catch (Exception ex)
                                    {
                                        throw ex;
                                    }
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Any failure, including one from a queue read, is logged as Inbound and rethrown.
                using (IntegrationLog)
                {
                    IntegrationLog.CreateIntegrationLogItem(MessageDirection.Inbound, Scheduler.CanonicalModel, "", null, ex, engine);
                }
                throw ex;
            }
        }

        /// <summary>
        /// Publishes Outbound items to the bus in rounds. Each round claims records with
        /// MarkToDelivery and, when some were claimed, sends every item now in Delivering status.
        /// Rounds go on until a claim returns 0.
        /// </summary>
        protected async Task DoMessageUpDelivery(Engine engine)
        {
            try
            {
                var totalPagesize = Scheduler.TotalRecordsToDelivery;
                var attemps = Scheduler.DeliveryAttempts;
                var pageSize = 0;
                var qtde = 0;

                // Errors inside the loop are swallowed by the inner catch and simply end it, so
                // the outer catch and its Outbound log see only errors raised outside the loop.
                await Task.Run(async () =>
                {
                    try
                    {

                        // pageSize is 0 here, so qtde starts at 1 and the first round runs. For
                        // transacoesapollo the loop also needs pageSize > 0, so with pageSize 0
                        // that type never enters it.
                        qtde = pageSize == 0 ? 1 :  0;

                        while (((@engine.IntegrationType.ToLower() != "transacoesapollo"  && qtde > 0) || (@engine.IntegrationType.ToLower() == "transacoesapollo" && qtde > 0 && pageSize > 0)))
                        {
                            qtde = await Integration.MarkToDelivery(Scheduler.CanonicalModel, attemps, engine, pageSize);
                            // The records just claimed are published to the bus.
                            if (qtde > 0)
                                await ConnectorMessageUp.Send(Integration.GetOnlyDataPendingToProcess(Scheduler.CanonicalModel, MessageStatus.Delivering, MessageType.message | MessageType.feedback, MessageDirection.Outbound, attemps, null, null, engine).ToList(), engine);
                        }
                    }
                    catch { };
                });
            }
            catch (Exception ex)
            {
                using (IntegrationLog)
                {
                    IntegrationLog.CreateIntegrationLogItem(MessageDirection.Outbound, Scheduler.CanonicalModel, "", null, ex, engine);
                }

                throw ex;
            }
        }

        private IEnumerable<BeltaroIntegration> GetBeltaroIntegrationsByMessageId(string messageId, MessageDirection direction, Engine engine)
        {
            using (Integration)
            {
                return Integration.GetByMessageKey(messageId, direction, engine);
            }
        }

        /// <summary>
        /// Reads Delivered items of the given model, direction and type within deliveryAttempts,
        /// with no page number or size.
        /// </summary>
        private IEnumerable<BeltaroIntegration> GetFeedbackMessage(CanonicalModel model, MessageDirection direction, int deliveryAttempts, MessageType messageType, Engine engine)
        {
            using (Integration)
            {
                return Integration.GetOnlyDataPendingToProcess(model, MessageStatus.Delivered, messageType, direction, deliveryAttempts, null, null, engine);
            }
        }

        /// <summary>
        /// Claims pending Inbound items and sends them to the connector in parallel pages, within
        /// the lstLimitUPDelivery window. Although declared async, it blocks on
        /// Task.Run(...).Wait(), so a failure reaches the caller after being logged, wrapped in
        /// AggregateException.
        /// </summary>
        protected async Task DoMessageDownDelivery(Engine engine)
        {
            var qtdeTotal = 0;
            Task.Run(async () =>
            {
                try
                {
                    int qtde = 0;
                    // Half the delivery total when that exceeds 1, otherwise 20. Example: 100
                    // gives 50; 3 gives 3/2 = 1, so the size is 20.
                    int pageSize = Scheduler.TotalRecordsToDelivery / 2 > 1 ? Scheduler.TotalRecordsToDelivery / 2 : 20;
                    List<BeltaroIntegration> itensToProcess;

                    try
                    {
                        await LockProvider.WaitAsync("MarkToDeliveryDownDelivery_" + Scheduler.CanonicalModel.ToString() + "_" + engine.Empresa.ToString() + "_" + engine.Revenda.ToString());
                        // The read is capped by LimitRegisterSend when it is positive, otherwise
                        // by TotalRecordsToDelivery. The items are marked for delivery before the
                        // lock is released, so a run waiting on the same key reads only after the
                        // marking.
                        itensToProcess = GetOnlyPendingToProcess(0, Scheduler.LimitRegisterSend > 0 ? Scheduler.LimitRegisterSend : Scheduler.TotalRecordsToDelivery, engine);
                        if (itensToProcess.Count() > 0)
                            await Integration.MarkToDelivery(itensToProcess);
                    }
                    catch
                    {
                        itensToProcess = new List<BeltaroIntegration>();
                    }
                    finally
                    {
                        LockProvider.Release("MarkToDeliveryDownDelivery_" + Scheduler.CanonicalModel.ToString() + "_" + engine.Empresa.ToString() + "_" + engine.Revenda.ToString());
                    }

                    var NumberPages = (itensToProcess != null && itensToProcess.Count > 0) ? itensToProcess.PageCount(pageSize) : 0;

                    LimitRegister _limiteRegisto = lstLimitUPDelivery.Where(x => x.Entity == Scheduler.CanonicalModel &&
                                                                                  x.Empresa == engine.Empresa &&
                                                                                  x.Revenda == engine.Revenda).FirstOrDefault();

                    DateTime DateInic = DateTime.Now;

                    // An existing register with RegisterSend above -1 counts this batch. In an
                    // open window the number of items read is added to RegisterNow; a closed
                    // window resets it to 0 and opens a new window of DeliveryRepeatTime seconds.
                    if (_limiteRegisto != null && _limiteRegisto.RegisterSend > -1)
                    {
                        _limiteRegisto.RegisterNow = DateInic > _limiteRegisto.DateNext ? 0 : _limiteRegisto.RegisterNow + itensToProcess.Count();
                        _limiteRegisto.DateNext = DateInic > _limiteRegisto.DateNext ? DateTime.Now.AddMilliseconds(Scheduler.DeliveryRepeatTime * 1000) : _limiteRegisto.DateNext;
                    }
                    else
                    {
                        // A new register starts with this batch already counted, and a
                        // LimitRegisterSend of 0 is stored as RegisterSend -1.
                        if (Scheduler.LimitRegisterSend > -1)
                        {
                            var objLimit = new LimitRegister
                            {
                                Empresa = engine.Empresa,
                                Revenda = engine.Revenda,
                                Entity = Scheduler.CanonicalModel,
                                DateNext = DateTime.Now.AddMilliseconds(Scheduler.DeliveryRepeatTime * 1000),
                                RegisterNow = itensToProcess.Count(),
                                RegisterSend = (Scheduler != null && Scheduler.LimitRegisterSend > 0) ? Scheduler.LimitRegisterSend : -1,
                            };
                            if (!lstLimitUPDelivery.Contains(objLimit))
                            {
                                lstLimitUPDelivery.Add(objLimit);
                                _limiteRegisto = objLimit;
                            }
                        }
                    }

                    ParallelOptions po = new ParallelOptions()
                    {
                        MaxDegreeOfParallelism = Environment.ProcessorCount
                    };

                    // Sends one page and blocks on its result. qtde and qtdeTotal are shared by
                    // all pages.
                    Action<int> sendPage = index =>
                    {
                        var item = itensToProcess.Page(index, pageSize);
                        if (item.Count() > 0)
                        {
                            qtde = SendData(item, null, engine).Result;
                            qtdeTotal = qtdeTotal + qtde;
                        }
                    };

                    // Pages are sent when the register is under its limit, or when
                    // LimitRegisterSend is -1, which creates no register. Example: with
                    // LimitRegisterSend 200, a first batch of 150 gives RegisterNow 150 < 200 and
                    // is sent, while a first batch of 200 gives 200 < 200, so it is marked but not
                    // sent in this run.
                    if (_limiteRegisto != null && _limiteRegisto.RegisterNow < _limiteRegisto.RegisterSend)
                    {
                        Parallel.For(0, NumberPages, po, sendPage);
                    }
                    else
                    {
                        if (Scheduler.LimitRegisterSend == -1)
                        {
                            Parallel.For(0, NumberPages, po, sendPage);
                        }
                    }
                }
                catch (Exception ex)
                {
                    using (IntegrationLog)
                    {
                        IntegrationLog.CreateIntegrationLogItem(MessageDirection.Inbound, Scheduler.CanonicalModel, "", null, ex, engine);
                    }
                    Console.WriteLine("Erro no DoMessageDownDelivery");
                    throw ex;
                }
            }).Wait();
        }

        /// <summary>
        /// Turns stored records into ItemResponses that carry the JSON content as the request. A
        /// record that throws while being copied goes to ErrorCallback instead. The work runs in
        /// parallel, so the returned order can differ from the input.
        /// </summary>
        protected List<ItemResponse> GetItensToProcess(IEnumerable<BeltaroIntegration> itensToProcess, Engine engine)
        {
            ConcurrentBag<ItemResponse> itensWithError = new ConcurrentBag<ItemResponse>();
            ConcurrentBag<ItemResponse> itensWithoutError = new ConcurrentBag<ItemResponse>();
            var po = new ParallelOptions()
            {
                MaxDegreeOfParallelism = Environment.ProcessorCount
            };

            Task.Run(() =>
            {
                Parallel.ForEach(itensToProcess, po, item =>
                {
                    try
                    {
                        itensWithoutError.Add(new ItemResponse()
                        {
                            Id = item.Id.ToString(),
                            JsonRequest = item.Content,
                            CorrelationId = item.CorrelationId,
                            Empresa = item.Empresa,
                            Revenda = item.Revenda,
                            ApplicationId = item.ApplicationId
                        });
                    }
                    catch (Exception ex)
                    {
                        itensWithError.Add(new ItemResponse()
                        {
                            Id = item.Id.ToString(),
                            JsonResponse = ex.Message,
                            Sucess = false,
                            CorrelationId = item.CorrelationId,
                            Empresa = item.Empresa,
                            Revenda = item.Revenda,
                            ApplicationId = item.ApplicationId
                        });
                    }
                });
            }).Wait();

            // Failed records are reported through the error path, which is not awaited, and the
            // good ones go back to be sent.
            if (itensWithError.Any())
                ErrorCallback(itensWithError);

            return itensWithoutError.ToList();
        }

        /// <summary>
        /// Sends one page to the connector and returns the count from its response, or 0 for an
        /// empty page. The callbacks passed along decide how acks go out: to one consumer queue, or
        /// to every bus queue for the linxecommerce types.
        /// </summary>
        private async Task<int> SendData(IEnumerable<BeltaroIntegration> itensToProcess, BeltaroChangeTrackingContext contextVersion, Engine engine)
        {
            int qtde = 0;

            try
            {

                if (itensToProcess.Count() > 0)
                {
                    List<ItemResponse> itensWithoutError = GetItensToProcess(itensToProcess, engine);
                    AbstractionFactory service = new AbstractionFactory(ConnectorBusinessRepositoryService, ConnectorBusinessService);
                    ConnectorType connectorType = (ConnectorType)Enum.Parse(typeof(ConnectorType), engine.ConnectorName);
                    DataResponse response;

                    if (engine.IntegrationType.ToLower() != "linxecommerce" && engine.IntegrationType != "linxecommerceomni")
                        response = await service.SendData(itensWithoutError, Scheduler, engine, connectorType, contextVersion, SuccessCallback, ErrorCallback);
                    else
                        response = await service.SendData(itensWithoutError, Scheduler, engine, connectorType, contextVersion, SuccessCallbackBus, ErrorCallbackBus);

                    qtde = response.Count;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Erro no SendData");
                throw ex;
            }

            return qtde;

        }

        protected void VerifyAcessDB(Engine engine)
        {
            Integration.VerifyAcessDB(engine);
        }

        #endregion

        #region Queue

        /// <summary>
        /// Reads consumer queue keys for the given models using the first engine only, so Engines
        /// must not be empty.
        /// </summary>
        public void VerifyQueueIO(List<Canonical_Model> model)
        {
            IntegrationQueue.GetConsumerQueueKeys(model, Engines[0]);
        }

        public List<Queue> GetNumberOfMessagesInQueue(Engine engine)
        {
            return IntegrationQueue.GetNumberOfMessagesInQueues(engine);

        }

        #endregion

        #region extras


        /// <summary>
        /// Counts Outbound messages of the scheduler's model still in DeliveryRetry within its
        /// attempts. The catch sees only exceptions thrown before the task is returned; a task that
        /// faults later reaches the caller without this log.
        /// </summary>
        protected Task<long> GetBaseDataPendingToProcessCount(Schedulers _scheduler, Engine engine)
        {

            try
            {
                var attemps = _scheduler.DeliveryAttempts;
                return Integration.GetOnlyDataPendingToProcessCount(_scheduler.CanonicalModel, MessageStatus.DeliveryRetry, MessageType.message, MessageDirection.Outbound, attemps, engine);

            }
            catch (Exception x)
            {
                using (IntegrationLog)
                {
                    IntegrationLog.CreateIntegrationLogItem(MessageDirection.Outbound, Scheduler.CanonicalModel, "", null, x, engine);
                }
                Console.WriteLine("Erro GetBaseDataPendingToProcessCount");
                throw x;
            }
        }

        /// <summary>
        /// Same count as GetBaseDataPendingToProcessCount, but with no model filter.
        /// </summary>
        protected Task<long> GetFullSchedulersBaseDataPendingToProcessCount(Schedulers _scheduler, Engine engine)
        {

            try
            {
                var attemps = _scheduler.DeliveryAttempts;

                return Integration.GetFullSchedulersOnlyDataPendingToProcessCount(MessageStatus.DeliveryRetry, MessageType.message, MessageDirection.Outbound, attemps, engine);
            }
            catch (Exception x)
            {
                using (IntegrationLog)
                {
                    IntegrationLog.CreateIntegrationLogItem(MessageDirection.Outbound, Scheduler.CanonicalModel, "", null, x, engine);
                }
                Console.WriteLine("Erro GetFullSchedulersBaseDataPendingToProcessCount");

                throw x;
            }
        }

        /// <summary>
        /// Counts Inbound messages of typeModel in Error status. On failure the log uses the
        /// Outbound direction and the current Scheduler's model.
        /// </summary>
        protected Task<long> GetDataTypePendingToProcessCount(Schedulers _scheduler, CanonicalModel typeModel, Engine engine)
        {

            try
            {
                var attemps = _scheduler.DeliveryAttempts;
                return Integration.GetDataTypePendingToProcessCount(MessageStatus.Error, typeModel, MessageType.message, MessageDirection.Inbound, attemps, engine);
            }
            catch (Exception x)
            {
                using (IntegrationLog)
                {
                    IntegrationLog.CreateIntegrationLogItem(MessageDirection.Outbound, Scheduler.CanonicalModel, "", null, x, engine);
                }
                Console.WriteLine("Erro GetDataTypePendingToProcessCount");
                throw x;
            }
        }

        /// <summary>
        /// Turns FullLoading off for the current model in settings.json for every engine matching
        /// this one's Empresa and Revenda, and on the in-memory engine, then writes the file back.
        /// The file is written only after both changes. If any step fails, including a missing
        /// scheduler for the model, it logs the error and returns false.
        /// </summary>
        private bool SetSettignsJson(Engine engine, MessageDirection direction)
        {
            try
            {

                var settingsItens = WriteFileUtil.ReadFile("/settings.json");
                settingsItens.Engines.Where(x => x.Empresa == engine.Empresa && x.Revenda == engine.Revenda).ToList().ForEach(item =>
                {
                    item.Plugin.Schedulers.Where(x => x.CanonicalModel.Equals(Scheduler.CanonicalModel)).ToList().ForEach(schedule =>
                    {
                        schedule.FullLoading = false;
                    });
                });

                engine.Plugin.Schedulers.Where(x => x.CanonicalModel.Equals(Scheduler.CanonicalModel)).FirstOrDefault().FullLoading = false;

                WriteFileUtil.WriteFileSettings(settingsItens, "/settings.json");
                return true;


            }
            catch (Exception ex)
            {
                using (IntegrationLog)
                {
                    IntegrationLog.CreateIntegrationLogItem(direction, Scheduler.CanonicalModel, "", null, ex, engine);
                }
                Console.WriteLine("Erro no DoMessageDownDelivery");
                return false;
            }
        }

        #endregion

    }
}
