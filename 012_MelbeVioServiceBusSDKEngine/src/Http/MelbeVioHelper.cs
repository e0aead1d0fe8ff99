/*
 * Calls the service bus HTTP API to get tokens, publish, subscribe, list queues, fetch messages
 * and acknowledge receipts. Every authorized request passes through SetRequestDefaultHeaders,
 * which takes a bearer token from a cache keyed by Empresa/Revenda and calls RenewToken to fetch
 * one when none is cached. A 401 reply triggers one renewal and one retry of the same request.
 * Each request creates its own HttpClient with the configured timeout. The public synchronous
 * methods block on the private async ones through .Result.
 */
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.Data.Model.Messages.Result;
using MelbeVio.ServiceBus.SDK.Data.Model;
using MelbeVio.ServiceBus.SDK.Data.Model.Configuration;
using MelbeVio.ServiceBus.SDK.Data.Model.Messages;
using MelbeVio.ServiceBus.Data.Model.Enumerator;
using MelbeVio.ServiceBus.Data.Model.Factories;
using MelbeVio.ServiceBus.SDK.Data.Model.Others;
using MelbeVio.ServiceBus.SDK.Engine.Helpers;
using MelbeVio.ServiceBus.SDK.Engine.Interfaces;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Entity = MelbeVio.ServiceBus.SDK.Engine.Entity;


namespace MelbeVio.ServiceBus.SDK.Engine.Http
{
    /// <summary>
    /// Wraps the bus HTTP API for one Empresa/Revenda pair; tokens are cached per pair in
    /// lstEngineToken, which RenewToken replaces whole under _tokenLock.
    /// </summary>
    public class MelbeVioHelper : IMelbeVioHelper
    {
        /// <summary>
        /// Static, so every instance shares it: the key built in GetNumberOfMessagesInQueues
        /// serializes callers across all helpers that use the same empresa/revenda.
        /// </summary>
        private static LockProviderV2<string> LockProvider = new LockProviderV2<string>();
        /// <summary>
        /// Base address for every endpoint URL, e.g. "{_pathAPI}/token".
        /// </summary>
        private string _pathAPI;
        public string _applicationId { get; set; }
        /// <summary>
        /// Per-request timeout in seconds; every request method falls back to 60 when it is null.
        /// </summary>
        private int? _HttpRequestTimeOut;
        /// <summary>
        /// Producer id put in subscribe bodies when no other producer is given.
        /// </summary>
        public string _sourceApplicationId;
        /// <summary>
        /// Seconds sent as visibilityTimeout when GetMessageData fetches messages; the constructor
        /// turns 0 into 150.
        /// </summary>
        private int _visibilityTimeout { get; set; }
        /// <summary>
        /// Topic used by SendMessage, and by CheckConsumer and CheckConsumerBus when they get no
        /// model string.
        /// </summary>
        public CanonicalModel Model { get; set; }
        /// <summary>
        /// Appended straight after the topic name in publish and subscribe URLs, with no separator.
        /// </summary>
        public string CanonicalModelVersion { get; set; }
        /// <summary>
        /// Credentials for every token request, whichever Empresa/Revenda the token is cached
        /// under.
        /// </summary>
        public string UserAPI { get; set; }
        public string PasswordAPI { get; set; }
        /// <summary>
        /// Empresa/Revenda choose which cached token the request methods send.
        /// </summary>
        public int Empresa { get; set; }
        public int Revenda { get; set; }
        /// <summary>
        /// Token cache that RenewToken keeps at one entry per Empresa/Revenda pair. It is read
        /// without the lock, which works because writers only ever swap in a complete new list.
        /// </summary>
        private List<EngineToken> lstEngineToken = new List<EngineToken>();
        /// <summary>
        /// Only RenewToken takes this lock, so concurrent renewals do not lose each other's
        /// entries.
        /// </summary>
        private readonly object _tokenLock = new object();


        #region[Constructors]
        //Desenvolvido para aceitar o Objeto em Arquivo de Configuração
        public MelbeVioHelper(MelbeVio.ServiceBus.Data.Model.Configuration.Engine engine)
        {
            // A zero visibility timeout becomes 150, and the value is also written back into the
            // caller's engine object.
            if (engine.VisibilityTimeout == 0)
                engine.VisibilityTimeout = Convert.ToInt32(150);
            _pathAPI = engine.PathAPI;
            _applicationId = engine.ApplicationId;
            _sourceApplicationId = engine.SourceApplicationId;
            _HttpRequestTimeOut = engine.HttpRequestTimeOut;
            _visibilityTimeout = engine.VisibilityTimeout;
            PasswordAPI = engine.PasswordAPI;
            UserAPI = engine.UserAPI;
            Empresa = engine.Empresa;
            Revenda = engine.Revenda;            
        }
        #endregion
        #region[Private Methods]
        /// <summary>
        /// Posts a JSON body with the cached bearer token. On 401 it renews the token once and
        /// posts the same content again, then returns the body text whatever the final status is.
        /// </summary>
        private async Task<string> Send(string Url, string Body)
        {
            try
            {
                using (var http = new HttpClient())
                {
                    // new TimeSpan(0,0,s): a null timeout gives 60 seconds, a timeout of 30 gives
                    // 30 seconds.
                    http.Timeout = new TimeSpan(0, 0, ((_HttpRequestTimeOut.HasValue) ? _HttpRequestTimeOut.Value : 60));
                    SetRequestDefaultHeaders(http);
                    StringContent contentString = SetRequestContent(Body);
                    var response = await http.PostAsync(Url, contentString);
                    if (response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        // RenewToken replaces the cached entry, so the lookup below finds the
                        // fresh token.
                        RenewToken(Empresa, Revenda);
                        EngineToken s = lstEngineToken.Where(x => x.Empresa == Empresa && x.Revenda == Revenda).FirstOrDefault();
                        http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", s.Token);
                        response = await http.PostAsync(Url, contentString);
                    }
                    // No status check here: error bodies go back to callers, which look for a
                    // "message" key.
                    var contents = await response.Content.ReadAsStringAsync();
                    return contents;
                }

            }
            catch (TaskCanceledException ex)
            {
                // Cancellation, including an HttpClient timeout, is unwrapped so callers see the
                // inner exception when there is one.
                if (ex.InnerException != null)
                    throw ex.InnerException;
                else
                    throw ex;
            }
            catch (OperationCanceledException ex)
            {
                if (ex.InnerException != null)
                    throw ex.InnerException;
                else
                    throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Same flow as Send, but it also tags the content with a producerApplicationId header
        /// carrying this application's own id.
        /// </summary>
        private async Task<string> RegisterConsumer(string Url, string Body)
        {
            using (var http = new HttpClient())
            {
                http.Timeout = new TimeSpan(0, 0, ((_HttpRequestTimeOut.HasValue) ? _HttpRequestTimeOut.Value : 60));
                SetRequestDefaultHeaders(http);
                StringContent contentString = SetRequestContent(Body);
                contentString.Headers.Add("producerApplicationId", _applicationId);
                var response = await http.PostAsync(Url, contentString);
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    RenewToken(Empresa, Revenda);
                    EngineToken s = lstEngineToken.Where(x => x.Empresa == Empresa && x.Revenda == Revenda).FirstOrDefault();
                    http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", s.Token);
                    response = await http.PostAsync(Url, contentString);
                }
                var contents = await response.Content.ReadAsStringAsync();
                return contents;
            }
        }
        /// <summary>
        /// Calls the token endpoint without a bearer header, since this call is what obtains one.
        /// </summary>
        private async Task<string> SendWithoutToken(string Url, string User, string Password)
        {
            using (var http = new HttpClient())
            {
                http.Timeout = new TimeSpan(0, 0, ((_HttpRequestTimeOut.HasValue) ? _HttpRequestTimeOut.Value : 60));
                http.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                var TokenRequest = new TokenRequest()
                {
                    username = User
                ,
                    password = Password
                };
                // System.Text.Json with null options uses its default settings, so property names
                // go out as declared on TokenRequest.
                HttpContent http_Content = new StringContent(System.Text.Json.JsonSerializer.Serialize(TokenRequest, (JsonSerializerOptions)null));
                http_Content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                var response = await http.PostAsync(Url, http_Content);
                var contents = await response.Content.ReadAsStringAsync();
                return contents;
            }
        }
        /// <summary>
        /// GET with the same token and single 401 retry as Send. Unlike Send,
        /// EnsureSuccessStatusCode throws HttpRequestException for any other non-success status.
        /// </summary>
        private async Task<string> Get(string Url)
        {
            using (var http = new HttpClient())
            {
                http.Timeout = new TimeSpan(0, 0, ((_HttpRequestTimeOut.HasValue) ? _HttpRequestTimeOut.Value : 60));
                SetRequestDefaultHeaders(http);
                var response = await http.GetAsync(Url);
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    RenewToken(Empresa, Revenda);
                    EngineToken s = lstEngineToken.Where(x => x.Empresa == Empresa && x.Revenda == Revenda).FirstOrDefault();
                    http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", s.Token);
                    response = await http.GetAsync(Url);
                }
                response.EnsureSuccessStatusCode();
                var contents = await response.Content.ReadAsStringAsync();
                return contents;
            }
        }
        /// <summary>
        /// Makes sure a token exists for this instance's Empresa/Revenda, fetching one when the
        /// cache is empty or lacks the pair, then sets it as the Bearer header.
        /// </summary>
        private void SetRequestDefaultHeaders(HttpClient httpClient)
        {
            httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            EngineToken s;
            // Both branches end the same way: read the cache, renewing first when the pair has no
            // token.
            if (lstEngineToken.Count > 0)
            {
                s = lstEngineToken.Where(x => x.Empresa == Empresa && x.Revenda == Revenda).FirstOrDefault();
                if (s == null)
                {
                    RenewToken(Empresa, Revenda);
                    s = lstEngineToken.Where(x => x.Empresa == Empresa && x.Revenda == Revenda).FirstOrDefault();
                }
            }
            else
            {
                RenewToken(Empresa, Revenda);
                s = lstEngineToken.Where(x => x.Empresa == Empresa && x.Revenda == Revenda).FirstOrDefault();
            }
            httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", s.Token);
        }

        /// <summary>
        /// Resetting ContentType leaves plain application/json with no charset parameter, while the
        /// body stays UTF-8 encoded.
        /// </summary>
        private static StringContent SetRequestContent(string Body)
        {
            StringContent contentString = new StringContent(Body, Encoding.UTF8, "application/json");
            contentString.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            return contentString;
        }

        #endregion

        #region[Methods]
        /// <summary>
        /// Checks the credentials by requesting a token, without caching it; an empty token throws.
        /// </summary>
        public void CheckAcessIO()
        {
            var token = GetNewToken(UserAPI, PasswordAPI);
            if (string.IsNullOrEmpty(token))
            {
                throw new Exception("Erro ao buscar o token");
            }
        }
        /// <summary>
        /// Publishes a message, blocking on Send, and returns the messageId from the response.
        /// </summary>
        public string SendMessage(string Body)
        {
            try
            {
                string Model = CanonicalModelFactory.GetName(this.Model);
                // For example, if GetName yields "Order" and the version is "V2", the URL is
                // "{_pathAPI}/topics/OrderV2/applications/{appId}/publish".
                string pathAPI = $"{_pathAPI}/topics/{Model}" + CanonicalModelVersion + $"/applications/{_applicationId}/publish";
                var res = Send(pathAPI, Body).Result;
                var r = JsonConvert.DeserializeObject<Dictionary<string, string>>(res);
                // Any "message" key counts as an error and is thrown with that text; a reply with
                // neither key throws KeyNotFoundException below.
                if (r.ContainsKey("message"))
                    throw new Exception(r["message"]);
                return r["messageId"].ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Fetches messages from a queue URL by posting the visibility timeout, and logs the
        /// elapsed seconds to the console.
        /// </summary>
        public async Task<MelbeVio.ServiceBus.Data.Model.Messages.Result.BusServiceResultData> GetMessageData(string Url)
        {
            TimeSpan dInicial = new TimeSpan(DateTime.Now.Ticks);
            // With the default of 150 the body is {"visibilityTimeout": 150 }.
            var resultData = Send(Url, "{\"visibilityTimeout\": " + _visibilityTimeout.ToString() + " }");
            MelbeVio.ServiceBus.Data.Model.Messages.Result.BusServiceResultData result = new MelbeVio.ServiceBus.Data.Model.Messages.Result.BusServiceResultData();
            // The exact empty reply {"messages":{}} is not deserialized, so a fresh default result
            // is returned.
            if (resultData.Result != "{\"messages\":{}}")
                result = JsonConvert.DeserializeObject<MelbeVio.ServiceBus.Data.Model.Messages.Result.BusServiceResultData>(resultData.Result);
            TimeSpan d1 = new TimeSpan(DateTime.Now.Ticks);
            double TempoS1 = (d1 - dInicial).TotalSeconds;
            Console.WriteLine(string.Format("baixou 1 mensagen do MelbeVio MelbeVioHelper.GetMessageData -TempoTotalExecTotal: {0} s ", TempoS1.ToString()));
            return result;
        }
        /// <summary>
        /// Subscribes to a topic for the configured producer and returns the queue id. The topic is
        /// the model string, or Model.ToString() when that is null or empty, followed by
        /// CanonicalModelVersion.
        /// </summary>
        public string CheckConsumer(string model = null)
        {
            string pathAPI = $"{_pathAPI}/topics/" + (!string.IsNullOrEmpty(model) ? model : Model.ToString()) + CanonicalModelVersion + $"/applications/{_applicationId}/subscribe";
            var resultData = RegisterConsumer(pathAPI, "{\"producerApplicationId\":\"" + _sourceApplicationId + "\"}");
            var r = JsonConvert.DeserializeObject<Dictionary<string, string>>(resultData.Result);
            // A reply with both message and queueId still counts as success; a reply with neither
            // throws KeyNotFoundException at the return.
            if (r.ContainsKey("message") && !(r.ContainsKey("queueId")))
                throw new Exception(r["message"]);
            return r["queueId"];
        }

        /// <summary>
        /// Subscribes this application to the messages of the given producer (the engine's partner
        /// when null), so the queue is one of those GetQueueKeyBus lists.
        /// </summary>
        public Entity.Queue CheckConsumerBus(string model = null, string sourceApplicationId = null)
        {
            var Queues = new List<Entity.Queue>();
            var pathAPI = $"{_pathAPI}/topics/" + (!string.IsNullOrEmpty(model) ? model : Model.ToString()) + CanonicalModelVersion + $"/applications/{_applicationId}/subscribe";

            // An explicit sourceApplicationId takes precedence over the configured one.
            var resultData = RegisterConsumer(pathAPI, "{\"producerApplicationId\":\"" + (sourceApplicationId ?? _sourceApplicationId) + "\"}");
            var r = JsonConvert.DeserializeObject<Dictionary<string, string>>(resultData.Result);
            if (r.ContainsKey("message") && !(r.ContainsKey("queueId")))
                throw new Exception(r["message"]);
            // TopicId takes the model argument as passed. A missing approximateNumberOfMessages
            // key throws KeyNotFoundException, while a null value becomes 0 through
            // Convert.ToInt64.
            return new Entity.Queue
            {
                QueueId = r["queueId"],
                ProducerApplicationId = r["producerApplicationId"],
                ApproximateNumberOfMessages = Convert.ToInt64(r["approximateNumberOfMessages"]),
                TopicId = model
            };
        }

        /// <summary>
        /// Lists the application's queues and returns the id of the first non-null queue on the
        /// given topic, or "" when none matches or the body deserializes to null.
        /// </summary>
        public string GetQueueKey(string topicId)
        {
            string pathAPI = $"{_pathAPI}/applications/{_applicationId}/queues";
            var resultData = Get(pathAPI);
            var r = JsonConvert.DeserializeObject<Entity.AplicationQueues>(resultData.Result);
            if (r != null)
            {
                var queueItem = r.Queues.FirstOrDefault(s => s != null && s.TopicId == topicId);
                if (queueItem != null)
                    return queueItem.QueueId;
            }
            return "";
        }
        /// <summary>
        /// Returns the queue listing and allowed topics as the API sends them, or an empty Queues
        /// object with null lists when the body deserializes to null.
        /// </summary>
        public Entity.Queues GetQueueKeyBus(string topicId)
        {
            var queuesItem = new Entity.Queues();
            string pathAPI = $"{_pathAPI}/applications/{_applicationId}/queues";
            var resultData = Get(pathAPI);
            var r = JsonConvert.DeserializeObject<Entity.Queues>(resultData.Result);
            if (r != null)
            {
                queuesItem = r;
            }
            return queuesItem;
        }

        /// <summary>
        /// Fetches the queue listing while holding a lock keyed on the given empresa/revenda, e.g.
        /// "GetNumberOfMessagesInQueues_1_2" for 1 and 2. The key only affects locking; the request
        /// uses this instance's application and token.
        /// </summary>
        public Task<List<MelbeVio.ServiceBus.SDK.Engine.Entity.Queue>> GetNumberOfMessagesInQueues(int empresa, int revenda)
        {
            try
            {
                LockProvider.Wait("GetNumberOfMessagesInQueues_" + empresa.ToString() + "_" + revenda.ToString());

                string url = $"{_pathAPI}/applications/{_applicationId}/queues";
                // .Result blocks until the request finishes, so the lock is released only after
                // the fetch, and the task returned is already complete.
                return Task.Run(async () =>
                {
                    MelbeVio.ServiceBus.SDK.Engine.Entity.AplicationQueues producers = null;
                    var response = await Get(url);
                    if (response != null)
                        producers =
                            JsonConvert.DeserializeObject<MelbeVio.ServiceBus.SDK.Engine.Entity.AplicationQueues>(
                                response);
                    if (producers != null)
                    {
                        // Queues can still be null here if the body had no "queues" field.
                        return Task.FromResult(producers.Queues);
                    }
                    else
                    {
                        return Task.FromResult(new List<MelbeVio.ServiceBus.SDK.Engine.Entity.Queue>());
                    }

                }).Result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Runs on both success and failure, so a failed fetch does not keep the key
                // locked.
                LockProvider.Release("GetNumberOfMessagesInQueues_" + empresa.ToString() + "_" + revenda.ToString());
            }
        }
        /// <summary>
        /// Acknowledges receipts on one queue in parallel and records an AckMessageResponse for
        /// each item as it finishes. The engine argument is used only in the log line.
        /// </summary>
        public async Task<List<MelbeVio.ServiceBus.SDK.Data.Model.Messages.AckMessageResponse>> ConsumerAcks(List<MelbeVio.ServiceBus.SDK.Data.Model.Messages.AckMessage> itens, string queueId, MelbeVio.ServiceBus.Data.Model.Configuration.Engine engine)
        {
            var mensagens = new System.Collections.Concurrent.ConcurrentBag<MelbeVio.ServiceBus.SDK.Data.Model.Messages.AckMessageResponse>();
            string urlACK = $"{_pathAPI}/queues/{queueId}/receipts/ack";
            ParallelOptions po = new ParallelOptions();
            
            po.MaxDegreeOfParallelism =
            Environment.ProcessorCount;
            var BagItens = itens.ToConcurrentBag();
            Parallel.ForEach(BagItens, po,
                    async (item) =>
                    {
                        try
                        {
                            TimeSpan dInicialBeltaro = new TimeSpan(DateTime.Now.Ticks);
                            string response = await SendAck(urlACK, item);
                            TimeSpan TimeMelbeVio = new TimeSpan(DateTime.Now.Ticks);
                            double TempoSMelbeVio = (TimeMelbeVio - dInicialBeltaro).TotalMilliseconds;
                            // An ack counts as successful only when the reply contains
                            // {"messages":{; any other reply is stored as a failure whose
                            // exception carries the reply text.
                            if ((response != "{\"messages\":{}}" || response != "{}") && response.Contains("{\"messages\":{"))
                            {
                                MelbeVio.ServiceBus.Data.Model.Messages.Result.BusServiceResultData result = JsonConvert.DeserializeObject<MelbeVio.ServiceBus.Data.Model.Messages.Result.BusServiceResultData>(response);
                                mensagens.Add(new AckMessageResponse() { AckMessage = item, Response = response, Success = true });
                            }
                            else
                            {
                                mensagens.Add(new AckMessageResponse() { AckMessage = item, Response = response, Success = false, Exception = new Exception(response) });
                            }
                            Console.WriteLine(string.Format("Enviado com Sucesso Ack MelbeVio - Entity:{0} - ReferenceMessageId:{1} - Empresa:{2} - Revenda:{3} - TempoExec: {4} mm - ThreadId: {5}",
                                                item.Model.ToString(), item.ReferenceMessageId, engine.Empresa, engine.Revenda, TempoSMelbeVio,
                                                                       System.Threading.Thread.CurrentThread.ManagedThreadId));
                        }
                        catch (Exception ex)
                        {
                            // An exception such as a timeout from Send is recorded against its
                            // item instead of stopping the other acks.
                            mensagens.Add(new AckMessageResponse() { AckMessage = item, Success = false, Exception = ex });
                        }
                    });
               return mensagens.ToList();
        }

        /// <summary>
        /// Builds the ack body for one item and posts it, blocking on Send.
        /// </summary>
        private async Task<string> SendAck(string urlACK, AckMessage item)
        {
            string bodyParameter = "";
            // A SimpleMessage ack sends only receiptId and ReferenceMessageId; every other model
            // serializes the whole AckMessage.
            if (item.Model == CanonicalModel.SimpleMessage)
            {
                AckSimpleMessage ack = new AckSimpleMessage() { receiptId = item.receiptId, ReferenceMessageId = item.ReferenceMessageId };
                bodyParameter = JsonConvert.SerializeObject(ack);
            }
            else
            {
                bodyParameter = JsonConvert.SerializeObject(item);
            }
            var resultData = Send(urlACK,
                      bodyParameter);
            return resultData.Result;
        }

        /// <summary>
        /// Acknowledges one receipt at a URL the caller supplies and returns the Message field of
        /// the reply.
        /// </summary>
        public string ConsumerAck(string url, string receiptId)
        {
            try
            {
                AckRequest<string> AckData = new AckRequest<string>(receiptId);
                string body = JsonConvert.SerializeObject(AckData);
                var resultDataAck = Send(url, body);
                BusServiceResultData result = new BusServiceResultData();
                if (resultDataAck.Result != "{\"messages\":{}}" || resultDataAck.Result != "{}")
                    result = JsonConvert.DeserializeObject<MelbeVio.ServiceBus.Data.Model.Messages.Result.BusServiceResultData>(resultDataAck.Result);

                return result.Message;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Posts the credentials to {_pathAPI}/token and returns the "token" field; a reply without
        /// that field throws KeyNotFoundException.
        /// </summary>
        public string GetNewToken(string User, string Password)
        {
            try
            {
                string pathAPI = $"{_pathAPI}/token";
                var resultData = SendWithoutToken(pathAPI, User, Password);
                var r = JsonConvert.DeserializeObject<Dictionary<string, string>>(resultData.Result);
                return r["token"].ToString();
            }
            catch (TaskCanceledException ex)
            {
                if (ex.InnerException != null)
                    throw ex.InnerException;
                else
                    throw ex;
            }
            catch (OperationCanceledException ex)
            {
                if (ex.InnerException != null)
                    throw ex.InnerException;
                else
                    throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Fetches a token with UserAPI/PasswordAPI, stores it under the given empresa/revenda and
        /// returns it.
        /// </summary>
        public string RenewToken(int empresa, int revenda)
        {
            // The network call happens outside the lock, so concurrent renewals each fetch their
            // own token and the last one to take the lock owns the cache entry.
            var token = GetNewToken(UserAPI, PasswordAPI);
            try
            {
                lock (_tokenLock)
                {
                    // Changes are made on a copy that then replaces the list, so readers never
                    // enumerate a list while it is being modified.
                    var lstTokens = lstEngineToken == null ? new List<EngineToken>() : new List<EngineToken>(lstEngineToken);

                    // A missing pair is added. An existing entry is replaced by a new object
                    // instead of being edited, so a thread still holding the old token object sees
                    // an unchanged value.
                    if (lstTokens.Where(x => x.Empresa == empresa && x.Revenda == revenda).ToList().Count() == 0)
                    {
                        lstTokens.Add(new MelbeVio.ServiceBus.SDK.Data.Model.Configuration.EngineToken()
                        {
                            Empresa = empresa,
                            Revenda =  revenda,
                            Token = token
                        });
                    }
                    else
                    {
                        MelbeVio.ServiceBus.SDK.Data.Model.Configuration.EngineToken s = new MelbeVio.ServiceBus.SDK.Data.Model.Configuration.EngineToken()
                        {
                            Empresa = empresa,
                            Revenda = revenda,
                            Token = token
                        };
                        var t = lstTokens.Where(x => x.Empresa == empresa && x.Revenda == revenda).FirstOrDefault();
                        lstTokens.Remove(t);
                        lstTokens.Add(s);
                    }
                    // Publishing the finished copy in one assignment is what lets
                    // SetRequestDefaultHeaders and the retry lookups read the list without
                    // locking.
                    lstEngineToken = lstTokens;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
            }

            return token;
        }

        /// <summary>
        /// Sets the suffix appended to topic names in publish and subscribe URLs.
        /// </summary>
        public void SetCanonicalModelVersion(string value)
        {
            this.CanonicalModelVersion = value;
        }
        
        #endregion
    }
}
