#region using
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.Data.Model.Enumerator;
using MelbeVio.ServiceBus.Data.Model.Factories;
using MelbeVio.ServiceBus.Data.Model.Messages;
using MelbeVio.ServiceBus.Data.Model.Messages.Canonical;
using MelbeVio.ServiceBus.Data.Model.Messages.Result;
using MelbeVio.ServiceBus.Plugin.Generics.Interfaces;
using MelbeVio.ServiceBus.Plugin.Generics.Messages.Base;
using MongoDB.GenericRepository.Context;
using MelbeVio.ServiceBus.SDK.Data.Model.Messages;
using MelbeVio.ServiceBus.SDK.Engine.Entity;
using MelbeVio.ServiceBus.SDK.Engine.Helpers;
using MelbeVio.ServiceBus.SDK.Engine.Http;
using MelbeVio.ServiceBus.SDK.Engine.Interfaces;
using System;
using MelbeVio.ServiceBus.SQLLite.Domain.Interfaces;
using MelbeVio.ServiceBus.SQLLite.Repository.Context;
using MelbeVio.ServiceBus.SQLLite.Repository.Entities;
using Newtonsoft.Json;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Linq.Expressions;
using MongoDB.GenericRepository.Interfaces;
#endregion

namespace MelbeVio.ServiceBus.Plugin.Generics.Messages
{
    /// <summary>
    /// Responsável por consumir as mensagens dos parceiros
    /// </summary>
    public class ConnectorMessageDown : BaseConnectorMessage, IConnectorMessageDown, IDisposable
    {
        #region Propriedades
        /// <summary>
        /// Propriedade MelbeVioHelper
        /// </summary>
        public IMelbeVioHelper MelbeVioHelper { get; private set; }
        /// <summary>
        /// Propriedade List que Armazerna a classe MelbeVioHelper de Todas as Empresias/Revendas
        /// </summary>
        public List<SDK.Engine.Http.MelbeVioHelper> lstMelbeVioHelper { get; set; }
        #endregion
        #region Construtor     
        /// <summary>
        /// Construtor da Classe ConnectorMessageDown
        /// </summary>
        /// <param name="awsHelper">Carrega os dados de conexão com a MelbeVio</param>
        /// <param name="engines">Lista com os possíveis parceiro para a integração</param>
        /// <param name="queue">Carrega os dados para realizar operações na fila</param>
        /// <param name="integrationLog">Faz registro na IntegrationLog</param>
        /// <param name="integration">Faz a manipulação dos dados de entrada e saída</param>
        public ConnectorMessageDown(List<SDK.Engine.Http.MelbeVioHelper> awsHelper, List<Engine> engines, IBusIntegrationQueue queue, IBusIntegrationLog integrationLog, IBusIntegration integration) : base(engines, integrationLog, integration, queue)
        {
            lstMelbeVioHelper = awsHelper;
        }
        #endregion
        #region Métodos Públicos   
        /// <summary>
        /// Método GetJsonID
        /// </summary>
        /// <param name="jsonContent"> Recina o content do item recebido da MelbeVio</param>
        /// <param name="model">Informa o CanonicalModel</param>
        /// <param name="jsonKey">Informa o nome da propriedade a ser localizada</param>
        /// <param name="engine">Informa a engine que está realizando o envio</param>
        /// <returns>Retorna a propriedade da mensagem</returns>
        public string GetJsonID(string jsonContent, CanonicalModel model, string jsonKey, Engine engine)
        {
            // The factory instance only supplies the runtime type that the JSON is read into.
            var entityMessage = CanonicalModelFactory.GetType(model, engine);
            var message = JsonConvert.DeserializeObject(jsonContent, entityMessage.GetType());

            var msg = GetJsonKeyValue((MelbeVio.ServiceBus.Data.Model.Messages.ICanonicalModel)message, jsonKey);

            return msg;
        }
        /// <summary>
        /// Método GetJsonID
        /// </summary>
        /// <param name="entity">Informa a entitidade</param>
        /// <param name="jsonKey">Informa o nome da propriedade a ser localizada</param>
        /// <returns>Retorna a propriedade da mensagem</returns>
        public string GetJsonID(ICanonicalModel entity, string jsonKey)
        {
            var msg = GetJsonKeyValue(entity, jsonKey);
            return msg;
        }
        #endregion
        #region Métodos Assíncronos                 
        /// <summary>
        /// Método MarkAckMessages
        /// </summary>
        /// <param name="messages">Mensagens a serem confimadas (ack)</param>
        /// <param name="queueId">Informar o Id da Fila</param>
        /// <param name="engine">Informa a engine que está realizando o envio</param>
        /// <returns>List<AckMessageResponse> </returns>
        public async Task<List<AckMessageResponse>> MarkAckMessages(List<AckMessage> messages, string queueId, Engine engine)
        {
            //Buca pela empresa/Revenda na lista carregada inicialmente
            MelbeVioHelper = lstMelbeVioHelper.Where(c => c.Empresa == engine.Empresa && c.Revenda == engine.Revenda).FirstOrDefault();
            return await MelbeVioHelper.ConsumerAcks(messages, queueId, engine);
        }
        /// <summary>
        /// Método Get
        /// </summary>
        /// <param name="model">Irá informar o CanonicalModel</param>
        /// <param name="queueId">Irá informar o Id da fila</param>
        /// <param name="engine">Irá informar a Engine que está realizando o retorno</param>
        /// <param name="SourceApplicationId">Informar AplicationId do Parceiro</param>
        public async Task<int> Get(CanonicalModel model, string queueId, Engine engine, string SourceApplicationId = null)
        {
            try
            {
                string urlGet = "";
               
                // Guarda a quantidade de registros a serem buscados na MelbeVio
                var limitToDown = MelbeVio.ServiceBus.Plugin.Generics.Scheduler.RequestRecords;
                // The stored entity name is the tracking table when tracking is set, otherwise the
                // canonical model's name.
                var entity = MelbeVio.ServiceBus.Plugin.Generics.Scheduler.Tracking != null ? MelbeVio.ServiceBus.Plugin.Generics.Scheduler.Tracking.Table : MelbeVio.ServiceBus.Plugin.Generics.Scheduler.CanonicalModel.ToString();

                //Define a url de consumo da MelbeVio
                urlGet = engine.PathAPI + "/queues/" + queueId + "/consume";

                // ParallelOptions - Faz uso de ParallelOptions para deixar a propriedade MaxDegreeOfParallelism setada em um número máximo.
                var po = new ParallelOptions();
                // Limits concurrent consume calls to the core count. On 8 cores, at most 8 run at
                // once.
                po.MaxDegreeOfParallelism = Environment.ProcessorCount;

                var queuesIO = IntegrationQueue.GetNumberOfMessagesInQueues(engine);
                if (queuesIO != null)
                {
                    string name = CanonicalModelFactory.GetName(MelbeVio.ServiceBus.Plugin.Generics.Scheduler.CanonicalModel);
                    // With a SourceApplicationId, only the queue of that producer counts. Without
                    // one, the first queue on the topic is used.
                    var queue = (SourceApplicationId != null) ? queuesIO.FirstOrDefault(s => s != null && s.TopicId == name && s.ProducerApplicationId == SourceApplicationId)
                                                              : queuesIO.FirstOrDefault(s => s != null && s.TopicId == name);
                    // When no queue matches the topic (and producer, if given), limitToDown keeps
                    // RequestRecords, so consume calls are still made.
                    if (queue != null)
                    {
                        // The loop count is the number of consume calls, not a message count.
                        // Example with RequestRecords 50: 20 messages waiting gives 20 calls. 200
                        // waiting with LimitRegisterSend 10 gives 10 calls. 200 waiting with
                        // LimitRegisterSend -1, 0 or 80 gives 50 calls. When no message is
                        // waiting, the count is 0.
                        if (queue.ApproximateNumberOfMessages > 0 && queue.ApproximateNumberOfMessages <= limitToDown)
                            limitToDown = Convert.ToInt32(queue.ApproximateNumberOfMessages);
                        else if (queue.ApproximateNumberOfMessages > 0 && queue.ApproximateNumberOfMessages > limitToDown)
                        {
                            limitToDown = (MelbeVio.ServiceBus.Plugin.Generics.Scheduler.LimitRegisterSend == -1) ? MelbeVio.ServiceBus.Plugin.Generics.Scheduler.RequestRecords
                                                                            : (MelbeVio.ServiceBus.Plugin.Generics.Scheduler.LimitRegisterSend > 0 && MelbeVio.ServiceBus.Plugin.Generics.Scheduler.LimitRegisterSend < MelbeVio.ServiceBus.Plugin.Generics.Scheduler.RequestRecords) ? MelbeVio.ServiceBus.Plugin.Generics.Scheduler.LimitRegisterSend : MelbeVio.ServiceBus.Plugin.Generics.Scheduler.RequestRecords;
                        }
                        else
                            limitToDown = 0;
                    }
                }
                else { 
                    // A null queue list means no consume call is made, and Get returns 0.
                    limitToDown = 0;
                }

                // The duration printed per iteration is measured from the start of Get, so it
                // grows with each iteration.
                TimeSpan dInicial = new TimeSpan(DateTime.Now.Ticks);
                int resultCount = 0;
                //Funcão para realizar buscar as mensagens na MelbeVio via Thread
                try
                {
                    // Wait blocks until every iteration has finished. An exception from any
                    // iteration comes out wrapped in an AggregateException, which the outer catch
                    // logs and rethrows.
                    Task.Run(() => {
                        // Each iteration makes its own consume call and then stores what it got.
                        // So items and logs are written from up to ProcessorCount threads at once,
                        // and the insert calls must tolerate that.
                        Parallel.For(0, limitToDown, po, index =>
                        {
                            try
                            {
                                var resultThread = new System.Collections.Concurrent.ConcurrentBag<MelbeVio.ServiceBus.Data.Model.Messages.Result.Messages>();
                                // Every iteration writes the shared MelbeVioHelper property with
                                // the same lookup. The list must hold a helper for the engine's
                                // Empresa and Revenda; otherwise FirstOrDefault gives null and the
                                // next call throws.
                                MelbeVioHelper = lstMelbeVioHelper.Where(c => c.Empresa == engine.Empresa && c.Revenda == engine.Revenda).FirstOrDefault();
                                var data = Task.Run(() =>
                                {                                  
                                    // GetMessageData is awaited synchronously so the Parallel.For
                                    // body can stay synchronous.
                                    return MelbeVioHelper.GetMessageData(urlGet).Result;
                                }).Result;
                                if (data != null && data.Messages != null && data.Messages.Count() > 0)
                                {
                                    var dt = data.Messages.ToList();
                                    dt.ForEach(item =>
                                     {
                                         resultThread.Add(item);
                                     });
                                    dt = null;
                                }
                                TimeSpan dFinal = new TimeSpan(DateTime.Now.Ticks);
                                double duration = (dFinal - dInicial).TotalSeconds;



                                Console.WriteLine($"baixou mensagens do MelbeVio ConnectorMessageDown.Get(Task.WaitAll)- Entity:{entity} - Url:{urlGet}- TempoTotalExecTotal: {duration} s - TotalRegistro: 1");

                                if (resultThread.Count > 0)
                                {
                                    // Counts iterations that received at least one message, not
                                    // messages. Interlocked keeps the count exact across parallel
                                    // iterations.
                                    System.Threading.Interlocked.Increment(ref resultCount);
                                    // Blocks on the async extraction inside the parallel body.
                                    var (chunkDown, chunkLogDown) = ExtractDataByJsonResult(resultThread.ToList(), model, entity, queueId, engine, SourceApplicationId).Result;                                 

                                    // Items are inserted before their log entries, and each bag is
                                    // only sent when it is not empty.
                                    if (chunkDown.Count > 0)
                                        Integration.InsertIntegrationItens(chunkDown.ToList(), null, engine);

                                    if (chunkLogDown.Count > 0)
                                        IntegrationLog.InsertIntegrationLogItens(chunkLogDown.ToList(), engine);

                                    chunkDown = null;
                                    chunkLogDown = null;
                                }
                            }
                            catch (Exception e1)
                            {
                                throw e1;
                            }
                        });
                    }).Wait();
                }
                catch (Exception e)
                {
                    throw e;
                }
                return resultCount;
            }
            catch (Exception e2)
            {
                // Failures outside the per-message loop are logged with the default direction and
                // no content, then rethrown to the caller.
                IntegrationLog.CreateIntegrationLogItem(default(MessageDirection), model, "", null, e2, engine);
                throw e2;
            }
        }
        #endregion 
        #region Métodos Privados
        /// <summary>
        /// Método GetJsonKeyValue
        /// </summary>
        /// <param name="canonicalModel"> Recebe a entidade da classe CanonicalModel. Ex. Entity.FundamentalMessage</param>
        /// <param name="key">Carrega o nome da chave que será utilizada para localizar a propriedade</param>
        /// <returns>Retorna o nome da propriedade que será utilizada para extrair as informações</returns>
        private string GetJsonKeyValue(ICanonicalModel canonicalModel, string key)
        {
            string value = "";
            try
            {
                // An unknown key gives "" instead of an error.
                var _KeyProperty = GetValueProperty(canonicalModel, key);
                if (!string.IsNullOrEmpty(_KeyProperty))
                    value = (string)canonicalModel.GetType().GetProperty(_KeyProperty).GetValue(canonicalModel, null);
            }
            catch (Exception e)
            {
                throw e;
            }
            return value;
        }
        /// <summary>
        /// Método ExtractData
        /// </summary>
        /// <param name="messages">Mensagens a serem inseridas na base local</param>
        /// <param name="model">Informar o Canonical</param>
        /// <param name="entity">Informar a Entidade a ser inserida na base local</param>
        /// <param name="queueId">Informar o Id da Fila</param>       
        /// <param name="engine">Informa a engine que está realizando a operação</param>
        /// <param name="SourceApplicationId">Informar AplicationId do Parceiro</param>
        /// <returns>ValueTuple<List<BeltaroIntegration>, List<BeltaroIntegrationLog>></returns>
        private async Task<(ConcurrentBag<BeltaroIntegration>, ConcurrentBag<BeltaroIntegrationLog>)> ExtractDataByJsonResult(List<MelbeVio.ServiceBus.Data.Model.Messages.Result.Messages> messages, CanonicalModel model, string entity, string queueId, Engine engine, string SourceApplicationId = null)
        {
            ConcurrentBag<BeltaroIntegration> ListaBeltaroIntegrationItens = new ConcurrentBag<BeltaroIntegration>();
            ConcurrentBag<BeltaroIntegrationLog> ListaBeltaroIntegrationLog = new ConcurrentBag<BeltaroIntegrationLog>();
            
            // A null or empty list becomes empty, and messages without a body are dropped before
            // conversion.
            messages = (messages == null || messages.Count <= 0) ? (messages = new List<MelbeVio.ServiceBus.Data.Model.Messages.Result.Messages>()) : messages.Where(x => x != null && x.Body != null)
                          .ToList();
            var messagesLocal = ConcurrenBagUtil.ToConcurrentBag(messages);
            foreach (MelbeVio.ServiceBus.Data.Model.Messages.Result.Messages message in messagesLocal)
            {
                try
                {
                    var item = GetDataMessage(model, queueId, entity, message, engine, SourceApplicationId);
                    ListaBeltaroIntegrationItens.Add(item);

                    var logItem = IntegrationLog.CreateIntegrationLogObject(item, engine, "", null, SourceApplicationId);
                    // A null log object leaves the item stored without its log entry.
                    if (logItem != null)
                        ListaBeltaroIntegrationLog.Add(logItem);
                }
                catch (Exception e)
                {                   
                    var content = JsonConvert.SerializeObject(message.Body, Formatting.None);
                    IntegrationLog.CreateIntegrationLogItem(default(MessageDirection), model, content, null, e, engine);                   
                }
            }
            return (ListaBeltaroIntegrationItens, ListaBeltaroIntegrationLog);
        }
        /// <summary>
        /// Método GetDataMessage
        /// </summary>
        /// <param name="model">Informa o CanonicialModel</param>
        /// <param name="queueId">Informa o Id da fila MelbeVio</param>
        /// <param name="entity">Informar a Entidade a ser inserida na base local</param>
        /// <param name="message">Conteúdo da mensagem a ser insirido na base local</param>
        /// <param name="engine">Informa a engine que está realizando a operação</param>
        /// <param name="SourceApplicationId">Informar AplicationId do Parceiro</param>
        /// <returns>BeltaroIntegration</returns>
        private BeltaroIntegration GetDataMessage(CanonicalModel model, string queueId, string entity, MelbeVio.ServiceBus.Data.Model.Messages.Result.Messages message, Engine engine, string SourceApplicationId = null)
        {
                var entityMessage = CanonicalModelFactory.GetType(model, engine);
                var content = JsonConvert.SerializeObject(message.Body, Formatting.None); ;
                var MessageId = message.MessageId;
                // Round-trips the body through JSON into the concrete type the factory gives for
                // this model and engine.
                entityMessage = (ICanonicalModel)JsonConvert.DeserializeObject(content, entityMessage.GetType());

                //Busca a Concorrelation
                var correlation = string.Empty;
                var _EmpresaRevenda = string.Empty;
                // Stored content is re-serialized from the typed model, so it holds only what that
                // type maps.
                content = SerializeByDataModel(entityMessage);

              

                //Busca a CorrelationId
                var _correlation = GetJsonKeyValue(entityMessage, Scheduler.KeyJson);
                switch (model)
                {
                    case CanonicalModel.feedback:
                        IEnumerable<BeltaroIntegration> itensDown;
                        switch (engine.IntegrationType.ToLower())
                        {
                            case "linxecommerce":
                            case "linxecommerceomni":
                                correlation = ((FeedbackMessage)entityMessage).ReferenceMessageId;
                                // EntityId is expected to start with "Empresa:Revenda" before the
                                // first '-'. "12:3-ABC" gives "12:3".
                                _EmpresaRevenda = ((FeedbackMessage)entityMessage).EntityId.Split('-')[0];
                                // Without a colon, the company and branch are taken from the
                                // earlier Down item stored under ReferenceMessageId. The aleph
                                // branch below has no such fallback.
                                if (!_EmpresaRevenda.Contains(":"))
                                {
                                    itensDown = GetByMessageID(new string[] { correlation }, CanonicalModelFactory.GetNameByCanonical(((FeedbackMessage)entityMessage).topicIdDescription), MessageDirection.Outbound, engine);
                                    if (itensDown?.Count() > 0)
                                        _EmpresaRevenda = itensDown.FirstOrDefault().Empresa + ":" + itensDown.FirstOrDefault().Revenda;
                                }
                                break;
                            case "e-pecas":
                                correlation = ((FeedbackEPecasMessage)entityMessage).ReferenceMessageId;
                                _EmpresaRevenda = ((FeedbackEPecasMessage)entityMessage).EntityId.Split('-')[0];
                                if (!_EmpresaRevenda.Contains(":"))
                                {
                                    itensDown = GetByMessageID(new string[] { correlation }, CanonicalModelFactory.GetNameByCanonical(((FeedbackEPecasMessage)entityMessage).topicIdDescription), MessageDirection.Outbound, engine);
                                    if (itensDown?.Count() > 0)
                                        _EmpresaRevenda = itensDown.FirstOrDefault().Empresa + ":" + itensDown.FirstOrDefault().Revenda;
                                }
                                break;
                            case "aleph":
                                correlation = ((FeedbackAlephMessage)entityMessage).ReferenceMessageId;
                                _EmpresaRevenda = ((FeedbackAlephMessage)entityMessage).EntityId.Split('-')[0];
                                break;
                            default:
                                correlation = ((FeedbackMessage)entityMessage).ReferenceMessageId;
                                _EmpresaRevenda = ((FeedbackMessage)entityMessage).EntityId.Split('-')[0];
                                if (!_EmpresaRevenda.Contains(":"))
                                {
                                    itensDown = GetByMessageID(new string[] { correlation }, CanonicalModelFactory.GetNameByCanonical(((FeedbackMessage)entityMessage).topicIdDescription), MessageDirection.Outbound, engine);
                                    if (itensDown?.Count() > 0)
                                        _EmpresaRevenda = itensDown.FirstOrDefault().Empresa + ":" + itensDown.FirstOrDefault().Revenda;
                                }
                                break;
                        }

                        break;
                }

                if (model == CanonicalModel.order)
                {
                    switch (engine.IntegrationType.ToLower())
                    {
                        case "linxecommerce":
                        case "linxecommerceomni":
                            // Only the first fulfillment decides the company and branch. "12.3"
                            // becomes "12:3". With no fulfillments the value is empty, and the
                            // fallback in the record below applies.
                            _EmpresaRevenda = ((OrderMessage)entityMessage).Fulfillments?.Length > 0 ? ((OrderMessage)entityMessage).Fulfillments[0].LocationId : string.Empty;
                            _EmpresaRevenda = _EmpresaRevenda.Replace('.', ':');
                            break;
                        case "e-pecas":
                            _EmpresaRevenda = ((OrderEPecasMessage)entityMessage).Fulfillments?.Length > 0 ? ((OrderEPecasMessage)entityMessage).Fulfillments[0].LocationId : string.Empty;
                            _EmpresaRevenda = _EmpresaRevenda.Replace('.', ':');
                            break;
                        case "aleph":
                            _EmpresaRevenda = ((OrderAlephMessage)entityMessage).Fulfillments?.Length > 0 ? ((OrderAlephMessage)entityMessage).Fulfillments[0].LocationId : string.Empty;
                            _EmpresaRevenda = _EmpresaRevenda.Replace('.', ':');
                            break;
                        default:
                            _EmpresaRevenda = ((OrderMessage)entityMessage).Fulfillments?.Length > 0 ? ((OrderMessage)entityMessage).Fulfillments[0].LocationId : string.Empty;
                            _EmpresaRevenda = _EmpresaRevenda.Replace('.', ':');
                            break;
                    }
                }

                if (model == CanonicalModel.fulfillmentStatus)
                {
                switch (engine.IntegrationType.ToLower())
                {
                    case "linxecommerce":
                    case "linxecommerceomni":
                        // A null LocationId becomes empty, so Replace cannot throw and the
                        // fallback applies.
                        _EmpresaRevenda = ((FulfillmentsStatusMessage)entityMessage).LocationId ?? string.Empty;
                        _EmpresaRevenda = _EmpresaRevenda.Replace('.', ':');
                        break;
                    case "e-pecas":
                        _EmpresaRevenda = ((FulfillmentsStatusEPecasMessage)entityMessage).LocationId ?? string.Empty;
                        _EmpresaRevenda = _EmpresaRevenda.Replace('.', ':');
                        break;
                    case "aleph":
                        _EmpresaRevenda = ((FulfillmentsStatusAlephMessage)entityMessage).LocationId ?? string.Empty;
                        _EmpresaRevenda = _EmpresaRevenda.Replace('.', ':');
                        break;
                    default:
                        _EmpresaRevenda = ((FulfillmentsStatusMessage)entityMessage).LocationId ?? string.Empty;
                        _EmpresaRevenda = _EmpresaRevenda.Replace('.', ':');
                        break;
                }
                }
                if (model == CanonicalModel.Accounting)
                {
                    // Accounting messages always belong to the engine that consumed them.
                    _EmpresaRevenda = engine.Empresa + ":" + engine.Revenda;
                }

                // Thrown inside the per-message loop, so every message of the batch is logged as
                // failed rather than Get being aborted.
                if (string.IsNullOrEmpty(queueId)) throw new Exception(string.Format("queueId inválida", queueId));

                var item = new BeltaroIntegration()
                {
                    Id = Guid.NewGuid()
                    ,
                    Empresa = (!string.IsNullOrEmpty(_EmpresaRevenda) && _EmpresaRevenda.ToLower() != "null" && _EmpresaRevenda.Contains(':')) ? GetStringByNumeric(_EmpresaRevenda.Split(':')[0]) : (Engines != null && Engines.Count == 1) ? Engines[0].Empresa : (model == CanonicalModel.orderCancellation) ? engine.Empresa : 0
                    ,
                    Revenda = (!string.IsNullOrEmpty(_EmpresaRevenda) && _EmpresaRevenda.ToLower() != "null" && _EmpresaRevenda.Contains(':')) ? GetStringByNumeric(_EmpresaRevenda.Split(':')[1]) : (Engines != null && Engines.Count == 1) ? Engines[0].Revenda : (model == CanonicalModel.orderCancellation) ? engine.Revenda : 0
                    ,
                    CorrelationId = _correlation
                    ,
                    ChangeVersion = "0"
                    ,
                    MessageId = string.IsNullOrEmpty(correlation) ? MessageId : correlation
                    ,
                    Entity = entity
                    ,
                    Content = content
                    ,
                    Direction = MessageDirection.Inbound
                    ,
                    Status = MessageStatus.Created
                    ,
                    Type = (int)MessageType.message
                    ,
                    Attempt = 1
                    ,
                    DateUtc = DateTime.Now
                    ,
                    Model = model
                    ,
                    GroupKey = null
                    ,
                    ReceiptId = message.ReceiptId
                    ,
                    Parceiro = engine.IntegrationType
                    ,
                    ApplicationId = SourceApplicationId
                };
                return item;
        }
        /// <summary>
        /// Método GetByMessageID
        /// </summary>
        /// <param name="messageIds">Mensagem de entrada</param>
        /// <param name="model">Canonical utilizado</param>
        /// <param name="direction"> Irá informar se e Up ou Down a operação</param>
        /// <param name="engine">Irá informar a Engine que está realizando o retorno</param>
        /// <returns>IEnumerable<BeltaroIntegration></returns>
        private IEnumerable<BeltaroIntegration> GetByMessageID(string[] messageIds, CanonicalModel model, MessageDirection direction, Engine engine)
        {
            // A new Mongo context is opened for every lookup.
            using (var Context = new MongoContext(engine))
            {
                using (var _repo = new RepoBeltaroIntegration(Context, engine))
                {
                    // Blocks on the task before the context and repository are disposed at the end
                    // of the using blocks.
                    var dt = _repo.GetByMessageID(messageIds, model, direction, engine);
                    return dt.Result;
                }
            }
        }
        /// <summary>
        /// Método SerializeByDataModel
        /// </summary>
        /// <param name="canonicalModel">Conteúdo da mensagem</param>
        /// <returns>Json string</returns>
        private string SerializeByDataModel(ICanonicalModel canonicalModel)
        {
            return JsonConvert.SerializeObject(canonicalModel, Formatting.None);
        }
        /// <summary>
        /// Método GetValueProperty
        /// </summary>
        /// <typeparam name="TT">CanonicalModel</typeparam>
        /// <param name="entityMessage">Mensagem de entrada no formato canonical</param>
        /// <param name="propertyName">Nome da Propriedade</param>
        /// <returns>Retona o conteúdo da tropriedade</returns>
        private string GetValueProperty<TT>(TT entityMessage, string propertyName)
        {
            //Recupera a propertyName com o nome do parceiro. Ex.:DocumentKey
            string value = "";
            var props = entityMessage.GetType().GetProperties();
            for (int i = 0; i < props.Count(); i++)
            {
                JsonPropertyAttribute[] prop = (JsonPropertyAttribute[])(props[i]
                    .GetCustomAttributes(typeof(JsonPropertyAttribute), false));

                //Recupera o nome do atributo na entidade
                JsonPropertyAttribute s = prop.FirstOrDefault(attr => attr != null && attr.PropertyName.ToUpper() == propertyName.ToUpper());
                if (prop.Length > 0 && s != null)
                {
                    value = props[i].Name;
                    i = props.Count();
                }
            }
            return value;
        }

        /// <summary>
        /// Método GetStringByNumeric
        /// </summary>
        /// <param name="locationId">String com o conteúdo do locationId</param>
        /// <returns>Retorna um número com o valor numérico que estava informado no local id</returns>
        private int GetStringByNumeric(string locationId)
        {
            int n = 0;
            string valorNumerico = string.Empty;
            int count = 1;
            // Collects only the leading digits and stops at the first non-digit. "0012A" gives 12
            // and "7" gives 7. A part that starts with a non-digit leaves an empty string, and
            // Convert.ToInt32 then throws FormatException. A digit run beyond int.MaxValue throws
            // OverflowException. Both end up in the per-message catch of ExtractDataByJsonResult.
            for (int i = 0; i < locationId.Length; i++)
            {
                int outNumeric = 0;
                string letra = string.Empty;
                if (locationId.Length == 1)
                    letra = locationId.Substring(i, count);
                else
                    letra = locationId.Substring(i, count);
                try
                {
                    if (int.TryParse(letra, out outNumeric))
                    {
                        valorNumerico += outNumeric.ToString();
                    }
                    else
                    {
                        // Pushing i past the end stops the loop without a break.
                        i = locationId.Length + 1;
                    }
                }
                catch
                {
                    if (int.TryParse(valorNumerico, out outNumeric))
                        n = Convert.ToInt32(valorNumerico);
                }

            }
            n = Convert.ToInt32(valorNumerico);
            return n;
        }              
        #endregion
        #region Dispose
        // Flag: Has Dispose already been called?  
        bool disposed = false;

        /// <summary>  
        /// Dispose  
        /// </summary>  
        public void Dispose()
        {
            // Dispose of unmanaged resources.  
            Dispose(true);
            // Suppress finalization.  
            GC.SuppressFinalize(this);
        }

        /// <summary>  
        /// Dispose  
        /// </summary>  
        /// <param name="disposing">Boolean</param>  
        protected virtual void Dispose(bool disposing)
        {
            // There is nothing to release; the flag only makes repeated calls harmless.
            if (disposed)
                return;

            if (disposing)
            {
            }

            disposed = true;
        }
        #endregion Dispose 
    }
}
