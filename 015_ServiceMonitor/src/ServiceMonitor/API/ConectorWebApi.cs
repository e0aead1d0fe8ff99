/*
 * Sends JSON requests for a ClientModel to a connector web API and deserializes the replies with
 * Newtonsoft.Json. Each endpoint method except GetToken appends its endpoint name to
 * PathConectorWebApi and usually serializes a few client fields as the body. It then hands the
 * request to PostURI, or to GetURI for the one GET endpoint. Those two helpers attach a bearer
 * token from the static token property, fetching one through GetToken and PostTokenURI when
 * needed, and on any non-success status they fetch a fresh token and retry once. The token is
 * shared by every call and every client, and exceptions are caught only to be rethrown to the
 * caller.
 */
using Newtonsoft.Json;
using ServiceMonitor.Enum.Model;
using ServiceMonitor.Model;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace ServiceMonitor.API
{
    public class ConectorWebApi
    {
        /// <summary>
        /// Last token returned by GetToken, shared across all calls and clients; it is null until
        /// the first request and is overwritten whenever a helper fetches a new one.
        /// </summary>
        public static TokenModel token { get; set; }

        /// <summary>
        /// Posts c to u with a bearer token and returns the reply body. If the first attempt and
        /// the single retry both return a non-success status, it returns an empty string, while
        /// network errors and GetToken failures surface as exceptions.
        /// </summary>
        private static async Task<string> PostURI(Uri u, HttpContent c, ClientModel client)
        {
            try
            {
                var response = string.Empty;
                // A fresh HttpClient per call means the headers set below apply only to this
                // request and are discarded with it.
                using (var httpClient = new HttpClient())
                {
                    httpClient.DefaultRequestHeaders.Accept.Clear();
                    httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                    // Reuses the cached token only if it was issued for this client: a token for
                    // Empresa 1, Revenda 2 is replaced when the client has Empresa 1, Revenda 3 or
                    // another connector name. The compared values come from the token reply, since
                    // GetToken sends only user and password.
                    if (token == null || (token == null && token.accessToken == null || 
                        (token != null && (token.Empresa != client.Empresa || token.Revenda != client.Revenda || token.ConectorApolloName != client.ConectorApollo.Nome))))
                    {
                        token = await GetToken(client);
                        httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token.accessToken);
                    }
                    else 
                    {
                        httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token.accessToken);
                    }

                    var httpResponse = await httpClient.PostAsync(u, c);

                    // The body is read only on success; the body of an error reply is dropped.
                    if (httpResponse.IsSuccessStatusCode)
                    {
                        response = await httpResponse.Content.ReadAsStringAsync();
                    }
                    else 
                    {
                        // Any non-success status, not just an authorization failure, is taken as a
                        // stale token: a new one replaces the shared token and the same content is
                        // posted once more, and a second failure leaves response empty.
                        token = await GetToken(client);
                        // Replacing only the Authorization header on the same client keeps the
                        // Accept header set above for the retry.
                        httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token.accessToken);
                        httpResponse = await httpClient.PostAsync(u, c);

                        if (httpResponse.IsSuccessStatusCode)
                        {
                            response = await httpResponse.Content.ReadAsStringAsync();
                        }
                    }
                    return response;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// GET counterpart of PostURI with the same single retry, except that it reuses any cached
        /// token without checking its Empresa, Revenda or connector name.
        /// </summary>
        private static async Task<string> GetURI(Uri u, ClientModel client)
        {
            try
            {
                var response = string.Empty;
                using (var httpClient = new HttpClient())
                {
                    httpClient.DefaultRequestHeaders.Accept.Clear();
                    httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                    if (token == null || (token == null && token.accessToken == null))
                    {
                        token = await GetToken(client);
                        httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token.accessToken);
                    }
                    else 
                    {
                        httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token.accessToken);
                    }

                    var httpResponse = await httpClient.GetAsync(u);

                    if (httpResponse.IsSuccessStatusCode)
                    {
                        response = await httpResponse.Content.ReadAsStringAsync();
                    }
                    else
                    {
                        token = await GetToken(client);
                        httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token.accessToken);
                        httpResponse = await httpClient.GetAsync(u);

                        if (httpResponse.IsSuccessStatusCode)
                        {
                            response = await httpResponse.Content.ReadAsStringAsync();
                        }
                    }
                    return response;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// GetToken calls this to obtain the token, so it sets no Authorization or Accept header
        /// and does not retry; a non-success status returns an empty string instead of throwing.
        /// </summary>
        public static async Task<string> PostTokenURI(Uri u, StringContent c)
        {
            try
            {
                var response = string.Empty;
                using (var httpClient = new HttpClient())
                {
                    var httpResponse = await httpClient.PostAsync(u, c);

                    if (httpResponse.IsSuccessStatusCode)
                    {
                        response = await httpResponse.Content.ReadAsStringAsync();
                    }
                    return response;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Posts {"user","password"} from ConectorApollo to base + "GetToken" and deserializes
        /// the reply as TokenModel.
        /// </summary>
        public static async Task<TokenModel> GetToken(ClientModel client)
        {
            try
            {
                // Endpoint URLs are built by plain concatenation, so PathConectorWebApi must end
                // with its separator: a base of 'api/' gives 'api/GetToken', while 'api' gives
                // 'apiGetToken'.
                Uri u = new Uri(client.PathConectorWebApi + "GetToken");
                var dict = new Dictionary<string, string>();

                dict.Add("user", client.ConectorApollo.UserToken);
                dict.Add("password", client.ConectorApollo.PassWordToken);

                var e2 = new StringContent(JsonConvert.SerializeObject(dict), Encoding.UTF8, "application/json");

                var response = PostTokenURI(u,e2);

                return JsonConvert.DeserializeObject<TokenModel>(await response);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Sends canonicalType and limit together with the client's Empresa, Revenda and connector
        /// name, and deserializes the reply as a list of BeltaroIntegration.
        /// </summary>
        public static async Task<List<BeltaroIntegration>> GetBeltaroIntegration(int canonicalType, int limit, ClientModel client)
        {
            try
            {
                Uri u = new Uri(client.PathConectorWebApi + "GetBeltaroIntegration");

                // Object values let canonical, empresa, revenda and limit serialize as JSON
                // numbers, so a limit of 50 goes out as 50, not as the string "50".
                var dict = new Dictionary<string, object>();
                dict.Add("canonical", canonicalType);
                dict.Add("empresa", client.Empresa);
                dict.Add("revenda", client.Revenda);
                dict.Add("conectorApolloName", client.ConectorApollo.Nome);
                dict.Add("limit", limit);


                HttpContent c = new StringContent(JsonConvert.SerializeObject(dict), Encoding.UTF8, "application/json");

                // PostURI starts here and is awaited inside the deserialize call, so after a
                // failed retry JsonConvert receives the empty string that PostURI returns.
                var response = PostURI(u, c, client);

                return JsonConvert.DeserializeObject<List<BeltaroIntegration>>(await response);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Sends only empresa, revenda and conectorApolloName, and reads back the CheckList.
        /// </summary>
        public static async Task<Monitor_connector.Entities.CheckList> GetServiceMonitor(ClientModel client)
        {
            try
            {
                Uri u = new Uri(client.PathConectorWebApi + "GetServiceMonitor");
                var dict = new Dictionary<string, object>();

                dict.Add("empresa", client.Empresa);
                dict.Add("revenda", client.Revenda);
                dict.Add("conectorApolloName", client.ConectorApollo.Nome);

                HttpContent c = new StringContent(JsonConvert.SerializeObject(dict), Encoding.UTF8, "application/json");

                var response = PostURI(u, c, client);

                return JsonConvert.DeserializeObject<Monitor_connector.Entities.CheckList>(await response);
            }
            catch (Exception e)
            {
                throw e;
            }
        }              
        /// <summary>
        /// Sends the connector name and its service folder; unlike the other service calls, which
        /// read a bare JSON boolean, this one reads enabledInstall from a SetInstallServiceResponse
        /// object.
        /// </summary>
        public static async Task<bool> SetInstallService(ClientModel client)
        {
            try
            {
                Uri u = new Uri(client.PathConectorWebApi + "SetInstallService");
                var dict = new Dictionary<string, string>();

                dict.Add("conectorApolloName", client.ConectorApollo.Nome);
                dict.Add("folderService", client.ConectorApollo.Path);


                HttpContent c = new StringContent(JsonConvert.SerializeObject(dict), Encoding.UTF8, "application/json");
                var response = PostURI(u, c, client);

                return JsonConvert.DeserializeObject<SetInstallServiceResponse>(await response).enabledInstall;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Sends the same two fields as SetInstallService but expects a bare JSON boolean in reply.
        /// </summary>
        public static async Task<bool> SetRemoveService(ClientModel client)
        {
            try
            {
                Uri u = new Uri(client.PathConectorWebApi + "SetRemoveService");
                var dict = new Dictionary<string, string>();

                dict.Add("conectorApolloName", client.ConectorApollo.Nome);
                dict.Add("folderService", client.ConectorApollo.Path);

                HttpContent c = new StringContent(JsonConvert.SerializeObject(dict), Encoding.UTF8, "application/json");
                var response = PostURI(u, c, client);

                return JsonConvert.DeserializeObject<bool>(await response);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        public static async Task<bool> SetStartService(ClientModel client)
        {
            try
            {
                Uri u = new Uri(client.PathConectorWebApi + "SetStartService");
                var dict = new Dictionary<string, string>();

                // The start, stop and running calls send the connector name under serviceName,
                // while install, remove, installed and verify calls use conectorApolloName.
                dict.Add("serviceName", client.ConectorApollo.Nome);


                HttpContent c = new StringContent(JsonConvert.SerializeObject(dict), Encoding.UTF8, "application/json");
                var response = PostURI(u, c, client);

                return JsonConvert.DeserializeObject<bool>(await response);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        public static async Task<bool> SetStopService(ClientModel client)
        {
            try
            {
                Uri u = new Uri(client.PathConectorWebApi + "SetStopService");
                var dict = new Dictionary<string, object>();

                dict.Add("serviceName", client.ConectorApollo.Nome);


                HttpContent c = new StringContent(JsonConvert.SerializeObject(dict), Encoding.UTF8, "application/json");
                var response = PostURI(u, c, client);

                return JsonConvert.DeserializeObject<bool>(await response);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        public static async Task<bool> GetServiceInstalled(ClientModel client)
        {
            try
            {
                Uri u = new Uri(client.PathConectorWebApi + "GetServiceInstalled");
                var dict = new Dictionary<string, string>();

                dict.Add("conectorApolloName", client.ConectorApollo.Nome);


                HttpContent c = new StringContent(JsonConvert.SerializeObject(dict), Encoding.UTF8, "application/json");
                var response = PostURI(u, c, client);

                return JsonConvert.DeserializeObject<bool>(await response);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        public static async Task<bool> GetServiceRunning(ClientModel client)
        {
            try
            {
                Uri u = new Uri(client.PathConectorWebApi + "GetServiceRunning");
                var dict = new Dictionary<string, string>();

                dict.Add("serviceName", client.ConectorApollo.Nome);


                HttpContent c = new StringContent(JsonConvert.SerializeObject(dict), Encoding.UTF8, "application/json");
                var response = PostURI(u, c, client);

                return JsonConvert.DeserializeObject<bool>(await response);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public static async Task<bool> SetStartMonitorService(ClientModel client)
        {
            try
            {
                Uri u = new Uri(client.PathConectorWebApi + "SetStartMonitorService");
                // The monitor-service calls post no body: PostAsync with null content sends a POST
                // without content, so only the URL and the bearer token reach the server.
                HttpContent c = null;
                var response = PostURI(u, c, client);

                return JsonConvert.DeserializeObject<bool>(await response);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        public static async Task<bool> SetStopMonitorService(ClientModel client)
        {
            try
            {
                Uri u = new Uri(client.PathConectorWebApi + "SetStopMonitorService");
                HttpContent c = null;
                var response = PostURI(u, c, client);

                return JsonConvert.DeserializeObject<bool>(await response);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        public static async Task<bool> SetAddVerifMonitorService(ClientModel client)
        {
            try
            {
                Uri u = new Uri(client.PathConectorWebApi + "SetAddVerifMonitorService");
                var c = null as HttpContent;
                
                var response = PostURI(u, c, client);
                return JsonConvert.DeserializeObject<bool>(await response);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        public static async Task<bool> SetRemoveVerifMonitorService(ClientModel client)
        {
            try
            {
                Uri u = new Uri(client.PathConectorWebApi + "SetRemoveVerifMonitorService");
                var c = null as HttpContent;

                var response = PostURI(u, c, client);
                return JsonConvert.DeserializeObject<bool>(await response);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// This is the only call sent through GetURI, so it has no body and its cached token is not
        /// matched against this client.
        /// </summary>
        public static async Task<bool> GetStartJobMonitorService(ClientModel client)
        {
            try
            {
                Uri u = new Uri(client.PathConectorWebApi + "GetStartJobMonitorService");

                var response = GetURI(u, client);
                return JsonConvert.DeserializeObject<bool>(await response);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        public static async Task<GetVerifServiceResponse> GetVerifService(ClientModel client)
        {
            try
            {
                Uri u = new Uri(client.PathConectorWebApi + "GetVerifService");
                var dict = new Dictionary<string, string>();

                dict.Add("conectorApolloName", client.ConectorApollo.Nome);


                HttpContent c = new StringContent(JsonConvert.SerializeObject(dict), Encoding.UTF8, "application/json");
                var r = PostURI(u, c, client);

                // Status is a ServiceControllerStatus enum, which Newtonsoft.Json reads from
                // either its numeric value or its member name.
                return JsonConvert.DeserializeObject<GetVerifServiceResponse>(await r);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
