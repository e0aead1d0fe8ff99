/*
 * Connects the service bus to an HTTP API. It logs in with Basic credentials to get a token, reads
 * pages of records for a canonical model, and sends records back with one POST each. Settings are
 * chosen by company and reseller (Empresa/Revenda) on the first Init call and then kept for the
 * instance. Tokens sit in a static list that every instance shares, keyed by the same pair. Reads
 * run Get, CreateParamsGET, PostMessage, then ToObject and GetMaxChangeVersion on a model from
 * EntityFactory. Writes run Send, BindMessage, ExecuteSendMessage and CreateParamsPost, and the
 * model-specific methods are found by reflection through their names.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.Data.Model.Engine;
using MelbeVio.ServiceBus.ExternalServices.Api.Helpers.Json;
using MelbeVio.ServiceBus.ExternalServices.Api.Services.Apollo.Factories;
using MelbeVio.ServiceBus.Plugin.Apollo.Entities;
using MelbeVio.ServiceBus.SDK.Data.Model;
using MelbeVio.ServiceBus.SDK.Data.Model.Configuration;
using MelbeVio.ServiceBus.SDK.Interfaces.ConnectorMiddleware;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Polly;
using Exception = System.Exception;

namespace MelbeVio.ServiceBus.ExternalServices.Api.Services.Apollo
{
    /// <summary>
    /// Each instance stays bound to one client configuration once Init has picked it, while the
    /// client list and the token cache are static and shared across instances.
    /// </summary>
    public class ApolloService : IConnectorBusinessService, IConnectorBusiness, IDisposable
        {
        /// <summary>
        /// Copied from the chosen client's Api settings by Init; these stay null until Init finds a
        /// matching client, so any call that reads them first needs a successful Init.
        /// </summary>
        string EndPoint;
        string User;
        string Password;
        string Secret;
        /// <summary>
        /// Token cache shared by every instance, with at most one entry per Empresa/Revenda pair as
        /// kept by GetToken; GetToken updates it under a lock, and PostMessage and
        /// ExecuteSendMessage read it.
        /// </summary>
        private static List<EngineToken> lstEngineToken=new List<EngineToken>();
        /// <summary>
        /// Absolute base address used by CreateUri; it is null until Init succeeds, and then
        /// CreateUri falls back to the bare endpoint string.
        /// </summary>
        public Uri UriBase { get; private set; }
        private EnumTranslations EnumTranslations { get; set; }
        public static List<ClientConfiguration> Clients { get; private set; }
        public ClientConfiguration Client { get; private set; }

        static LockProviderV2<string> LockProvider = new LockProviderV2<string>();

        /// <summary>
        /// Each construction replaces the static Clients list for all instances, so the latest list
        /// passed in is the one every later Init searches.
        /// </summary>
        public ApolloService(List<ClientConfiguration> clients, EnumTranslations enumTranslations)
        {
            Clients = clients;
            EnumTranslations = enumTranslations;
        }

        /// <summary>
        /// Runs only while Client is null, so the first matching call fixes the configuration and
        /// later calls with another Empresa/Revenda leave it unchanged. The defaults of 0/0 match
        /// only a client configured with those values. If nothing matches, every field stays unset.
        /// </summary>
        private void Init(int empresa = 0, int revenda = 0)
        {
            if (Client == null)
            {
                {
                    // The first configuration whose Empresa and Revenda both match wins, and any
                    // duplicates after it are ignored.
                    var client = Clients.Where(x => x.ClientConfig.Empresa == empresa && x.ClientConfig.Revenda == revenda).FirstOrDefault();
                    if (client != null)
                    {
                        Client = client;
                        UriBase = new Uri(Client.Api.BaseUrl);
                        EndPoint = Client.Api.BaseUrl;
                        User = Client.Api.User;
                        Password = Client.Api.Pass;
                        Secret = Client.Api.Secret;
                    }
                }
            }
        }
        /// <summary>
        /// Posts an empty JSON object to the auth endpoint and caches the returned token under the
        /// given Empresa/Revenda. An empty or HTML body leads to a recursive retry. A JSON body
        /// without a "token" key returns an empty string at once, with no retry.
        /// </summary>
        public string GetToken(int retry=1, int empresa = 0, int revenda = 0)
        {
            Init(empresa,revenda);
            int MaxRetryApiToken = 3;
            string token = "";
            // CreateUri joins the base URL and "auth" with no separator, so the configured base
            // URL must end with a slash for this to form a separate path segment.
            Uri UriEndpoint = CreateUri("auth");
            // Inside this block, Client means the local HttpClient and hides the configuration
            // property, which is why the timeout line reads this.Client.
            using (HttpClient Client = new HttpClient())
            {
                var authToken = Encoding.UTF8.GetBytes($"{User}:{Password}");
                // The timeout is HttpRequestTimeOut in seconds, or 60 seconds when it is not set;
                // the TimeSpan is built from hours, minutes and seconds.
                Client.Timeout = new TimeSpan(0, 0, this.Client.Api.HttpRequestTimeOut.HasValue ? this.Client.Api.HttpRequestTimeOut.Value : 60);
                Client.DefaultRequestHeaders.Add("secret", Secret);
                Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                Client.DefaultRequestHeaders.Add("cache-control", "no-cache");
                Client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(authToken));
                var content = new StringContent("{}", Encoding.UTF8, "application/json");
                var result = Client.PostAsync(UriEndpoint, content).Result;
                string resultContent = result.Content.ReadAsStringAsync().Result;
                // An HTML page, such as a server error page, counts as no token, so the check
                // below skips parsing and the retry path runs.
                if (resultContent.ToLower().Contains("<html>"))  token = "";
                else token = resultContent;
                if (!string.IsNullOrEmpty(token))
                {
                    var responseData = JsonConvert.DeserializeObject<JObject>(resultContent);
                    var tokenString = string.Empty;
                    if (responseData.ContainsKey("token"))
                    {
                        tokenString = responseData.GetValue("token").Value<string>();
                        // The lock guards the read-then-add, so two callers on this instance
                        // cannot add two entries for the same pair; the lock object is the
                        // instance and not the static list.
                        lock (this)
                        {
                            if (lstEngineToken == null) lstEngineToken = new List<EngineToken>();
                            var _engineToken = lstEngineToken.Where(x => x.Empresa == empresa && x.Revenda == revenda).FirstOrDefault();
                            if (_engineToken == null)
                            {
                                lstEngineToken.Add(new EngineToken() { Empresa = empresa, Revenda=revenda,
                                    Token = tokenString
                                });
                            }
                            else
                            {
                                _engineToken.Token = tokenString;
                            }
                        }
                    }
                    else
                    {
                        token = "";
                    }
                    // Returns from inside the using block whenever the body was non-empty JSON, so
                    // the retry below runs only for empty or HTML responses.
                    return tokenString;
                }
            }
            // Retry counts up from 1. For example, a first call fails and calls with 2, then 3,
            // then 4; at 4 the test 4 <= 3 fails, so at most four auth requests are made before an
            // empty string is returned.
            if (String.IsNullOrEmpty(token) && retry <= MaxRetryApiToken)
                token = GetToken(retry+1, empresa, revenda);
            return token;
        }

        #region INSERT/UPDATE New  Controller
        /// <summary>
        /// Reads one page of a model's records changed since ChangeVersion. This method does not
        /// call Init, so Client and EndPoint must already be set by GetToken,
        /// GeApolloApiTotalRegistro or a send on this instance.
        /// </summary>
        public async Task<SDK.Data.Model.Others.DataResponse> Get(
          Data.Model.Enumerator.CanonicalModel model,
          int pageNumber,
          int pageSize,
          long ChangeVersion,
          Data.Model.Configuration.Engine engine
        )
        {
            try
            {
                // ChangeVersion is read as DateTime ticks. Here the time of day is cut to midnight
                // only when the ticks give DateTime.MinValue; other values go out with their full
                // time.
                DateTime dateChangeVersion = new DateTime(ChangeVersion);
                if (model != Data.Model.Enumerator.CanonicalModel.fulfillmentStatus &&
                    model != Data.Model.Enumerator.CanonicalModel.orderCancellation &&
                       !(dateChangeVersion > DateTime.MinValue))
                {
                    dateChangeVersion = new DateTime(dateChangeVersion.Year, dateChangeVersion.Month, dateChangeVersion.Day, 0, 0, 0);
                }

                // Item1 of the factory tuple is the read path, and ExecuteSendMessage uses Item2
                // for writes. Inserting at EndPoint.Length is plain appending.
                string uri = EndPoint.Insert(EndPoint.Length, ApiMethodFactory.Get(model).Item1);
                Uri UriBase = CreateUri(uri);
                string Params = CreateParamsGET(pageNumber, pageSize, dateChangeVersion, model);
                var content = new StringContent(Params, Encoding.UTF8, "application/json");

                using (HttpClient client = new HttpClient())
                {
                    client.Timeout = new TimeSpan(0, 0, this.Client.Api.HttpRequestTimeOut.HasValue ? this.Client.Api.HttpRequestTimeOut.Value : 60);
                    // PostMessage sends the stored token for this engine's Empresa/Revenda, and it
                    // returns an empty string when no token is cached for that pair.
                    string res = await PostMessage(UriBase, content, client, 1, engine);
                    // The API reports failures inside a 200 body, so any body mentioning
                    // errorInformation, in any case, is raised as an exception naming the model.
                    if (res.ToLower().Contains("errorinformation")) throw new Exception("Não foi possível recuperar a lista de " + model.ToString() + " erro:" + res);

                    // EntityFactory gives a model instance for this model and engine, and ToObject
                    // and GetMaxVersion call that instance's own methods by reflection.
                    IEntity instance = EntityFactory.GetModel(model, engine);
                    IEntity[] entities = ToObject(model, instance, res, engine);
                    // MaxVersion stays null for an empty page, so the caller can tell that no
                    // newer version was seen.
                    long? maxVersion = null;
                    if (entities.Length > 0)
                    {
                        maxVersion = GetMaxVersion(instance, entities);
                    }
                    SDK.Data.Model.Others.DataResponse response = new SDK.Data.Model.Others.DataResponse();
                    response.Data = entities;
                    Console.WriteLine(string.Format("ApolloService.GET - ChangeVersion= {0}  e ChangeVersionDate= {1} Entity = {2} TotalRegistro: {3}  PageNumber: {4}",
                          ChangeVersion, new DateTime(ChangeVersion).ToShortDateString(), model.ToString(), entities.Count(), pageNumber));
                    response.MaxVersion = maxVersion;
                    return response;
                }
            }
            catch (TaskCanceledException e)
            {
                // A timeout or cancellation is rethrown as its inner exception when one exists, so
                // callers see the underlying cause.
                if (e.InnerException != null) throw e.InnerException;
                throw e;
            }
            catch (HttpRequestException e)
            {
                throw e;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }




        /// <summary>
        /// Calls Init first, then asks for records with page number -1 and the given page size, and
        /// returns only the entities, without MaxVersion or logging.
        /// </summary>
        public async Task<SDK.Data.Model.Others.DataResponse> GeApolloApiTotalRegistro(
          Data.Model.Enumerator.CanonicalModel model,
          int pageSize,
          long ChangeVersion, Data.Model.Configuration.Engine engine
        )
        {
            Init(engine.Empresa, engine.Revenda);
            try
            {
                DateTime dateChangeVersion = new DateTime(ChangeVersion);
                // Unlike Get, the condition here truncates any date after MinValue to midnight, so
                // a version at 14:30 of a day is sent as 00:00 of that same day, except for
                // fulfilment status and cancellation.
                if (model != Data.Model.Enumerator.CanonicalModel.fulfillmentStatus &&
                    model != Data.Model.Enumerator.CanonicalModel.orderCancellation &&
                       dateChangeVersion > DateTime.MinValue)
                {
                    dateChangeVersion = new DateTime(dateChangeVersion.Year, dateChangeVersion.Month, dateChangeVersion.Day, 0, 0, 0);
                }

                string uri = EndPoint.Insert(EndPoint.Length, ApiMethodFactory.Get(model).Item1);
                Uri UriBase = CreateUri(uri);
                string Params = CreateParamsGET(-1, pageSize, dateChangeVersion, model);
                var content = new StringContent(Params, Encoding.UTF8, "application/json");

                using (HttpClient client = new HttpClient())
                {
                    client.Timeout = new TimeSpan(0, 0, this.Client.Api.HttpRequestTimeOut.HasValue ? this.Client.Api.HttpRequestTimeOut.Value : 60);
                    string res = await PostMessage(UriBase, content, client, 1, engine);
                    // Here only an HTML body is treated as failure; a JSON errorInformation body
                    // goes on to ToObject.
                    if (res.ToLower().Contains("<html>")) throw new Exception("Não foi possível recuperar a lista de " + model.ToString() + " erro:" + res);

                    IEntity instance = EntityFactory.GetModel(model, engine);
                    IEntity[] entities = ToObject(model, instance, res, engine);

                    SDK.Data.Model.Others.DataResponse response = new SDK.Data.Model.Others.DataResponse();
                    response.Data = entities;
                    return response;
                }
            }
            catch (TaskCanceledException e)
            {
                if (e.InnerException != null) throw e.InnerException;
                throw e;
            }
            catch (HttpRequestException e)
            {
                throw e;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Posts with the cached token for the engine's pair and wraps the call in a Polly policy
        /// set for three retries on any exception. When the server rejects the token, it fetches a
        /// new one and calls itself again, up to a limit.
        /// </summary>
        private async Task<string> PostMessage(Uri UriBase, StringContent content, HttpClient client, int attempt, Data.Model.Configuration.Engine engine)
        {
            string ret = "";
            // No token is requested when the pair has no entry; the method then returns an empty
            // string without posting.
            var _Token = lstEngineToken != null ? lstEngineToken.Where(x => x.Empresa == engine.Empresa && x.Revenda == engine.Revenda).FirstOrDefault() : null;
            if (_Token != null)
            {
                ret = await Policy.Handle<Exception>()
                    .Retry(3)
                    .Execute(async () =>
                {
                    // GetToken(1) uses the default Empresa/Revenda of 0/0, so a new token is also
                    // cached under the 0/0 entry, and the returned value is written into this
                    // engine's entry here.
                    if (string.IsNullOrEmpty(_Token.Token)) _Token.Token = GetToken(1);
                    // The header is removed before it is added because the same HttpClient is
                    // reused across retries and recursive calls, and adding "token" twice would
                    // send both values.
                    client.DefaultRequestHeaders.Remove("token");
                    client.DefaultRequestHeaders.Add("token", _Token.Token);
                    HttpResponseMessage result = await client.PostAsync(UriBase, content);
                    string resu = await result.Content.ReadAsStringAsync();
                    // The API signals a bad token either with 401 or with this message in the
                    // body, so both lead to re-authentication.
                    if (result.StatusCode == HttpStatusCode.Unauthorized || resu.ToLower().Contains("erro ao autenticar credenciais"))
                    {
                        _Token.Token = GetToken(1);

                        // attempt is compared and then increased. Starting at 1: 1<3 recurses with
                        // 2, then 2<3 recurses with 3, then 3<3 stops, so at most three posts are
                        // made along this path before the last body is returned.
                        if (attempt++ < 3)
                        {
                            return await PostMessage(UriBase, content, client, attempt++, engine);
                        }
                    }

                    return resu;
                });
            }
            return ret;
        }
        /// <summary>
        /// Calls the model's Bind(entity, EnumTranslations) through reflection. If the model has no
        /// Bind method, the deserialized object is cast to IEntity as it is. GetMethod by name
        /// throws AmbiguousMatchException if Bind is overloaded.
        /// </summary>
        private IEntity Bind(IEntity instance, object entity)
        {
            MethodInfo method = instance.GetType().GetMethod("Bind");
            if (method != null)
            {
                IEntity entityRet = (IEntity)method.Invoke(instance, new object[] { entity, EnumTranslations });
                return entityRet;
            }
            else return (IEntity)entity;
        }
        /// <summary>
        /// The model type must declare ToObject(string, ClientConfiguration, Engine) returning
        /// IEntity[], and the raw response body is passed to it unparsed.
        /// </summary>
        private IEntity[] ToObject(Data.Model.Enumerator.CanonicalModel model, IEntity instance, string res, Data.Model.Configuration.Engine engine)
        {
            MethodInfo method = instance.GetType().GetMethod("ToObject");
            if (method == null) throw new ApplicationException("Erro ao executar o metodo:ToObject");
            IEntity[] entities = (IEntity[])method.Invoke(instance, new object[] { res, Client, engine });
            return entities;
        }
        /// <summary>
        /// The model's GetMaxChangeVersion gets the entities as a List and must return a boxed
        /// long, or the unboxing cast fails.
        /// </summary>
        private long GetMaxVersion(IEntity instance, IEntity[] entities)
        {
            MethodInfo method = instance.GetType().GetMethod("GetMaxChangeVersion");
            if (method == null) throw new ApplicationException("Erro ao executar o metodo:GetMaxChangeVersion");
            long version = (long)method.Invoke(instance, new object[] { entities.ToList() });
            return version;
        }
        /// <summary>
        /// A null endpoint becomes an empty string. An endpoint containing "http" is treated as
        /// absolute and resolved against UriBase, which leaves it unchanged. Any other endpoint is
        /// appended directly to the base string.
        /// </summary>
        private Uri CreateUri(string endPoint)
        {
            string _endPoint = endPoint ?? "";

            if (_endPoint.Contains("http")) return new Uri(UriBase, _endPoint);
            return new Uri(UriBase?.ToString() + _endPoint);

        }
        /// <summary>
        /// Builds the body {"Parametros":{...}} from the client's Empresa, Revenda and
        /// IntegrationType, the paging values and updatedAfter. Some models get extra filters.
        /// </summary>
        private string CreateParamsGET(int pageNumber, int pageSize, DateTime changeVersion, Data.Model.Enumerator.CanonicalModel model)
        {
            bool kit = false;

            RequestParams Request = new RequestParams();
            Params p = new Params();
            p.Empresa = this.Client.ClientConfig.Empresa;
            p.Revenda = this.Client.ClientConfig.Revenda;
            p.IntegrationType = this.Client.ClientConfig.IntegrationType;
            p.PageNumber = pageNumber;
            p.PageSize = pageSize;
            p.updatedAfter = changeVersion;
            Request.Parametros = p;
            // Any model whose enum name contains "Kit" adds "kits": true to the parameters.
            if (model.ToString().Contains("Kit"))
            {
                kit = true;
            }
            JObject obj = new JObject();
            obj = JObject.FromObject(Request);
            JObject jobj = (JObject)obj["Parametros"];
            if (jobj != null)
            {
                // Fulfilment status asks for orders in PICKING, CHECKED, INVOICED or PICKUP_READY,
                // and cancellation asks only for CANCELED; other models get no status filter. For
                // example, orderCancellation yields {"Parametros":{...,"status":["CANCELED"]}}.
                switch (model)
                {
                    case Data.Model.Enumerator.CanonicalModel.fulfillmentStatus:
                        jobj.Add("status", JArray.Parse("['PICKING','CHECKED','INVOICED','PICKUP_READY']"));
                        break;
                    case Data.Model.Enumerator.CanonicalModel.orderCancellation:
                        jobj.Add("status", JArray.Parse("['CANCELED']"));
                        break;
                  
                }
            }
            if (kit) jobj.Add("kits", true);
            return obj.ToString(Formatting.None);

          
        }
        /// <summary>
        /// Wraps one entity's JSON inside Parametros under a property name chosen per model.
        /// Fulfilment status and cancellation share "fulfillmentStatus", and other models use the
        /// factory name.
        /// </summary>
        private string CreateParamsPost(string entity, Data.Model.Enumerator.CanonicalModel model)
        {
            try
            {
                string _PropertyModel = "";
                switch (model)
                {
                    case Data.Model.Enumerator.CanonicalModel.fulfillmentStatus:
                    case Data.Model.Enumerator.CanonicalModel.orderCancellation:
                        _PropertyModel = "fulfillmentStatus";
                        break;
                    case Data.Model.Enumerator.CanonicalModel.orderPaymentStatus:
                        _PropertyModel = "orderPayment";
                        break;
                    case Data.Model.Enumerator.CanonicalModel.orderTreatment:
                        _PropertyModel = "orderTreatment";
                        break;
                    default:
                        _PropertyModel = Data.Model.Factories.CanonicalModelFactory.GetName(model);
                            break;
                }
               
                JObject obj = new JObject();
                RequestParams Request = new RequestParams();
                Params p = new Params();
                // Payment status and order treatment are sent with Empresa and Revenda set to
                // null, and every other model carries the client's values. Paging and updatedAfter
                // are always null for posts.
                if (model != Data.Model.Enumerator.CanonicalModel.orderPaymentStatus && model != Data.Model.Enumerator.CanonicalModel.orderTreatment)
                {
                    p.Empresa = this.Client.ClientConfig.Empresa;
                    p.Revenda = this.Client.ClientConfig.Revenda;
                }
                else
                {
                    p.Empresa = null;
                    p.Revenda = null;
                }
                p.IntegrationType = this.Client.ClientConfig.IntegrationType;
                p.PageNumber = null;
                p.PageSize = null;
                p.updatedAfter = null;
                Request.Parametros = p;
                obj = JObject.FromObject(Request);
                // JObject.Parse needs the entity to be a single JSON object; a JSON array or
                // invalid text throws, and that exception reaches the caller.
                if (entity != null)
                {
                    JObject jobj = (JObject)obj["Parametros"];
                    if (jobj != null)
                        jobj.Add(_PropertyModel, JObject.Parse(entity));
                }
                return obj.ToString(Formatting.None);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        /// <summary>
        /// Deserializes each queued message into the model type, binds it, and posts it. Results
        /// are sorted into success and error bags, the matching callback gets each non-empty bag,
        /// and the response returns the total count.
        /// </summary>
        public async Task<SDK.Data.Model.Others.DataResponse> Send(
            List<SDK.Data.Model.Others.ItemResponse> messageData,
            Data.Model.Enumerator.CanonicalModel model,
            Action<IEnumerable<SDK.Data.Model.Others.ItemResponse>> sucessCallback,
            Action<IEnumerable<SDK.Data.Model.Others.ItemResponse>> errorCallback,
            Data.Model.Configuration.Engine engine,
            long changeVersionContext = 0
          )
        {
            // ConcurrentBag is used because the parallel branch adds from several threads at once;
            // bag order is not list order.
            ConcurrentBag<SDK.Data.Model.Others.ItemResponse> itens = new ConcurrentBag<SDK.Data.Model.Others.ItemResponse>();
            ConcurrentBag<SDK.Data.Model.Others.ItemResponse> itenswithError = new ConcurrentBag<MelbeVio.ServiceBus.SDK.Data.Model.Others.ItemResponse>();

            // The message type comes from EntityFactory for this model and engine, and every
            // JsonRequest is deserialized into it.
            Type type = EntityFactory.Get(model, engine);
            // The work runs on the thread pool and is awaited with .Result, so Send blocks its
            // caller until the delegate returns.
            SDK.Data.Model.Others.DataResponse response = Task.Run(async () =>
            {
                #region command

                // Fulfilment statuses are sent one at a time, in list order. Other models go
                // through Parallel.For, limited to the processor count.
                if (model == Data.Model.Enumerator.CanonicalModel.fulfillmentStatus)
                {
                    for(int i=0;i<messageData.Count;i++) 
                    {
                        string json = "";
                        DateTime dInicio = DateTime.Now;
                        TimeSpan dIni = new TimeSpan(dInicio.Ticks);
                        double _timeexec = 0;
                        double _durationtimeexec = 0;
                        try
                        {
                            var dbInsert = JsonConvert.DeserializeObject(messageData[i].JsonRequest, type);
                            var __entity = await BindMessage(model, dbInsert, engine);

                            json = JsonConvert.SerializeObject(__entity);
                            var dIniExec = new TimeSpan(DateTime.Now.Ticks);

                            var responseData = ExecuteSendMessage(json, model, messageData[i]).Result;
                            var dFimExec = new TimeSpan(DateTime.Now.Ticks);
                            _timeexec = (dFimExec - dIniExec).TotalMilliseconds;
                            if (!responseData.Sucess)
                            {
                                itenswithError.Add(responseData);
                            }
                            else
                            {
                                itens.Add(responseData);
                            }
                        }
                        catch (Exception e)
                        {
                            // Any failure in deserializing, binding or sending becomes an error
                            // item that keeps the message Id and the Empresa/Revenda. json holds
                            // the bound payload if serialization got that far, and otherwise stays
                            // empty.
                            itenswithError.Add(new SDK.Data.Model.Others.ItemResponse { JsonResponse = e.Message, JsonRequest = json, JsonPayload = "", Sucess = false, Id = messageData[i].Id, Empresa = messageData[i].Empresa, Revenda = messageData[i].Revenda });
                        }
                        var d2 = new TimeSpan(DateTime.Now.Ticks);
                        _durationtimeexec = (d2 - dIni).TotalSeconds;
                    }
                }

                #endregion
                else
                {
                    // Concurrency is capped at the processor count; each index reads its own
                    // message and shares only the two bags.
                    var _parallelOptions = new ParallelOptions { MaxDegreeOfParallelism = Environment.ProcessorCount };
                    Parallel.For(0, messageData.Count, _parallelOptions, async i =>
                    {
                        string json = "";
                        DateTime dInicio = DateTime.Now;
                        TimeSpan dIni = new TimeSpan(dInicio.Ticks);
                        double _timeexec = 0;
                        double _durationtimeexec = 0;
                        try
                        {
                            var dbInsert = JsonConvert.DeserializeObject(messageData[i].JsonRequest, type);
                            var __entity = await BindMessage(model, dbInsert, engine);
                            json = JsonConvert.SerializeObject(__entity);
                            var dIniExec = new TimeSpan(DateTime.Now.Ticks);
                            var data = messageData[i];
                            var responseData = ExecuteSendMessage(json, model, data).Result;
                            var dFimExec = new TimeSpan(DateTime.Now.Ticks);
                            _timeexec = (dFimExec - dIniExec).TotalMilliseconds;
                            if (!responseData.Sucess)
                            {
                                itenswithError.Add(responseData);
                            }
                            else
                            {
                                itens.Add(responseData);
                            }
                        }
                        catch (Exception e)
                        {
                            itenswithError.Add(new SDK.Data.Model.Others.ItemResponse { JsonResponse = e.Message, JsonRequest = json, JsonPayload = "", Sucess = false, Id = messageData[i].Id, Empresa = messageData[i].Empresa, Revenda = messageData[i].Revenda });
                        }
                        var d2 = new TimeSpan(DateTime.Now.Ticks);
                        _durationtimeexec = (d2 - dIni).TotalSeconds;
                    });
                }
                double _timesucesscallback = 0;
                var d1 = new TimeSpan(DateTime.Now.Ticks);
                // Each callback runs only when its bag has items, so an empty batch calls neither.
                if(itens.Count>0) sucessCallback(itens);
                if (itenswithError.Count > 0) errorCallback(itenswithError);
                var d2s = new TimeSpan(DateTime.Now.Ticks);
                _timesucesscallback = (d2s - d1).TotalMilliseconds;

                 // Count is the number of items placed in either bag; Data and MaxVersion are not
                 // set.
                 return new SDK.Data.Model.Others.DataResponse  { Count= itens.Count + itenswithError.Count } ;

            }).Result;
            return response;
        }

        /// <summary>
        /// Sends one bound entity to the model's write endpoint with a token for the item's
        /// Empresa/Revenda. It re-authenticates once if the body reports bad credentials, and marks
        /// the item failed when the body has an errorInformation property.
        /// </summary>
        private async Task<SDK.Data.Model.Others.ItemResponse> ExecuteSendMessage(string messageData, Data.Model.Enumerator.CanonicalModel model, SDK.Data.Model.Others.ItemResponse _ItemResponse)
        {
            TimeSpan dInicial = new TimeSpan(DateTime.Now.Ticks);
            // Init picks a configuration only on the first call, so later items with another
            // Empresa/Revenda still use the first client's EndPoint and credentials.
            Init(_ItemResponse.Empresa, _ItemResponse.Revenda);
            string jsonEntity = CreateParamsPost(messageData, model);
            var content = new StringContent(jsonEntity, Encoding.UTF8, "application/json");
            string uri = EndPoint.Insert(EndPoint.Length, ApiMethodFactory.Get(model).Item2);
            
            try
            {
                using (HttpClient Client = new HttpClient())
                {
                    // When no token is cached for the item's pair, one is fetched for that pair
                    // and the lookup is repeated.
                    var _token = lstEngineToken != null ? lstEngineToken.Where(x => x.Empresa == _ItemResponse.Empresa && x.Revenda == _ItemResponse.Revenda).FirstOrDefault() : null;
                    if (_token == null)
                    {
                        GetToken(1, _ItemResponse.Empresa, _ItemResponse.Revenda);
                        _token = lstEngineToken != null ? lstEngineToken.Where(x => x.Empresa == _ItemResponse.Empresa && x.Revenda == _ItemResponse.Revenda).FirstOrDefault() : null;
                    }
                                 // An entry with an empty token gets a new one through
                                 // GetToken(1), which uses the 0/0 defaults, and the result is
                                 // stored on this entry.
                                 if (string.IsNullOrEmpty(_token.Token)) _token.Token = GetToken(1);
                    Client.DefaultRequestHeaders.Add("token", _token.Token);
                    var result = await Client.PostAsync(uri, content);

                    string resp =  await result.Content.ReadAsStringAsync();

                    // Only this exact message triggers one re-authentication and one resend of the
                    // same content; a second rejection goes through to the errorInformation check.
                    if (resp.Contains("Erro ao autenticar credenciais!"))
                    {
                        _token.Token = GetToken(1);
                        Client.DefaultRequestHeaders.Remove("token");
                        Client.DefaultRequestHeaders.Add("token", _token.Token);
                        result = await Client.PostAsync(uri, content);

                        resp = await result.Content.ReadAsStringAsync();
                    }

                    // Success is decided from the body, not the HTTP status: a body that has
                    // errorInformation fails, and any other body counts as sent.
                    if (JsonUtil.GetPropertyJson(resp, "errorInformation"))
                    {

                        TimeSpan d2 = new TimeSpan(DateTime.Now.Ticks);
                        var TempoS = (d2 - dInicial).TotalSeconds;
                        Console.WriteLine("Erro ao enviar in {0} para Apollo Api - Endpoint:{1} - TempoExec:{2} s - ID:{3} # JsonRequest:{4} #", model.ToString(), uri, TempoS,
                            _ItemResponse.Id,
                            messageData);

                        // The error result keeps the raw response, the bound entity JSON and the
                        // full Parametros payload, so the error callback can record all three.
                        return new SDK.Data.Model.Others.ItemResponse { JsonResponse = resp, JsonRequest = messageData, JsonPayload = jsonEntity, Sucess = false, Id = _ItemResponse.Id, Empresa = _ItemResponse.Empresa, Revenda = _ItemResponse.Revenda };
                    }
                    TimeSpan d1 = new TimeSpan(DateTime.Now.Ticks);
                    var TempoS1 = (d1 - dInicial).TotalSeconds;
                    Console.WriteLine("enviou in {0} para Apollo Api -  Endpoint:{1} - TempoExec:{2} s", model.ToString(), uri, TempoS1);

                    return new SDK.Data.Model.Others.ItemResponse { JsonResponse = resp, JsonRequest = messageData, JsonPayload = jsonEntity, Sucess = true, Id = _ItemResponse.Id, Empresa = _ItemResponse.Empresa, Revenda = _ItemResponse.Revenda };
                        
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged with their stack trace and rethrown; Send's catch then
                // turns them into error items.
                Console.WriteLine(string.Format("Erro ExecuteSendMessage ApolloApi:{0} , StackTrace: {1}", ex.Message, ex.StackTrace));

                throw ex;
            }
        }
        bool _disposible = false;
        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Only sets the disposed flag; the instance releases nothing else, since each HttpClient
        /// is disposed by its own using block.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposible)
            {
                _disposible = true;
            }
        }
        /// <summary>
        /// Gets a model instance for the model and engine and hands the object to Bind. No await is
        /// involved, so the returned task is already complete.
        /// </summary>
        public async Task<IEntity> BindMessage(Data.Model.Enumerator.CanonicalModel model, object entity, Data.Model.Configuration.Engine engine)
        {

            IEntity instance = EntityFactory.GetModel(model, engine);
            IEntity entityRet = Bind(instance, entity);
            return entityRet;
        }

       
    }
}
