/*
 * Calls a remote publishing service over HTTP with JSON bodies, authenticating with a bearer token
 * cached in the static token property that every caller shares. GetToken posts the connector
 * credentials through PostTokenURI, which sends no auth header. PostURI and GetURI fetch a token
 * when none is cached, send the request, and on any non-success status fetch a fresh token and try
 * exactly once more. UploadFile compresses a directory and posts the archive bytes.
 * GetSystemVersion posts a query and turns the reply into a list of FileModel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using ServiceMonitor.Helpers;
using ServiceMonitor.Model;

namespace ServiceMonitor.API
{
    public class PublishApi
    {
        /// <summary>
        /// Process-wide cache of the bearer token. A null token or a null accessToken makes the
        /// next request fetch one first, and any failed request overwrites it with a newly fetched
        /// token.
        /// </summary>
        public static TokenModel token { get; set; }

        /// <summary>
        /// Returns the response body on success, or an empty string when both the first attempt and
        /// the single retry fail. Exceptions from the network or from GetToken propagate to the
        /// caller.
        /// </summary>
        private static async Task<string> PostURI(Uri u, HttpContent c, ClientModel client)
        {
            try
            {
                string retorno = string.Empty;
                using (var httpclient = new HttpClient())
                {
                    httpclient.DefaultRequestHeaders.Accept.Clear();
                    httpclient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    // The token is fetched lazily, so the first call after startup, or after a
                    // token without accessToken, pays for an extra round trip to GetToken.
                    if (token == null || token.accessToken == null)
                    {
                        token = await GetToken(client);
                        httpclient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token.accessToken);
                    }
                    else 
                    {
                        httpclient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token.accessToken);
                    }

                    var response = await httpclient.PostAsync(u, c);

                    if (response.IsSuccessStatusCode)
                    {
                        retorno = await response.Content.ReadAsStringAsync();
                    }
                    else
                    {
                        // Any non-success status leads here, not only an authorization failure, so
                        // a server error also triggers a token refresh and a second post of the
                        // same content.
                        token = await GetToken(client);
                        httpclient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token.accessToken);
                        response = await httpclient.PostAsync(u, c);
                        if (response.IsSuccessStatusCode)
                        {
                            retorno = await response.Content.ReadAsStringAsync();
                        }
                    }
                    return retorno;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Same token-then-retry-once flow as PostURI, but it issues a GET with no body.
        /// </summary>
        private static async Task<string> GetURI(Uri u, ClientModel client)
        {
            try
            {
                string retorno = string.Empty;
                using (var httpclient = new HttpClient())
                {
                    httpclient.DefaultRequestHeaders.Accept.Clear();
                    httpclient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    if (token == null || token.accessToken == null)
                    {
                        token = await GetToken(client);
                        httpclient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token.accessToken);
                    }
                    else
                    {
                        httpclient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token.accessToken);
                    }

                    var response = await httpclient.GetAsync(u);

                    if (response.IsSuccessStatusCode)
                    {
                        retorno = await response.Content.ReadAsStringAsync();
                    }
                    else
                    {
                        token = await GetToken(client);
                        httpclient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token.accessToken);
                        response = await httpclient.GetAsync(u);
                        if (response.IsSuccessStatusCode)
                        {
                            retorno = await response.Content.ReadAsStringAsync();
                        }
                    }
                    return retorno;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends the request without Accept or Authorization headers, since it is used to obtain
        /// the token. A non-success status yields an empty string rather than an exception.
        /// </summary>
        public static async Task<string> PostTokenURI(Uri u, StringContent c)
        {
            try
            {
                string retorno = string.Empty;
                using (var client = new HttpClient())
                {
                    var response = await client.PostAsync(u, c);

                    if (response.IsSuccessStatusCode)
                    {
                        retorno = await response.Content.ReadAsStringAsync();
                    }
                    return retorno;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static async Task<TokenModel> GetToken(ClientModel client)
        {
            Uri u;
            try
            {
                // The endpoint name is appended directly, so PathConectorPublish must already end
                // with a separator; for example, a base ending in "/api/" gives
                // ".../api/GetToken".
                u = new Uri(client.PathConectorPublish + "GetToken");

                StringContent c;
                c = new StringContent(JsonConvert.SerializeObject(new
                {
                    userName = client.ConectorApollo.UserToken,
                    password = client.ConectorApollo.PassWordToken,
                }), Encoding.UTF8, "application/json");

                // The credentials come from the client's ConectorApollo settings, and the whole
                // JSON reply is mapped onto TokenModel.
                return JsonConvert.DeserializeObject<TokenModel>(await PostTokenURI(u, c));
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        public static async Task<object> UploadFile(ClientModel client,string pathDirectory)
        {
            try
            {
                CompressionMethods.Compress(new DirectoryInfo(pathDirectory), pathDirectory);
                // The path is built from the connector name. With pathDirectory "C:\pub" and Nome
                // "X", the code reads "C:\pub\X.zip.gz", so the compressed file must exist there
                // once Compress returns.
                var file = File.ReadAllBytes(pathDirectory + "\\" + client.ConectorApollo.Nome + ".zip.gz");

                var u = new Uri(client.PathConectorPublish + "UploadVersion");
                // The byte array is serialized by Json.NET as a base64 string, so the request body
                // grows by about a third over the file size.
                HttpContent c = new StringContent(JsonConvert.SerializeObject(new
                {
                    empresa = client.Empresa,
                    revenda = client.Revenda,
                    type = 1,
                    name = client.ConectorApollo.Nome,
                    description = client.ConectorApollo.Nome,
                    content = file,
                    extension = "zip"

                }), Encoding.UTF8, "application/json");
                // The result is an untyped Json.NET object built from the reply text, which leaves
                // its shape for the caller to inspect.
                return JsonConvert.DeserializeObject(await PostURI(u, c, client));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The type and limit arguments are passed through unchanged as filters, and sistema is
        /// taken from the connector name. The request goes through PostURI, so the token refresh
        /// and single retry apply.
        /// </summary>
        public static async Task<List<FileModel>> GetSystemVersion(int type,int limit, ClientModel client)
        {
            Uri u;
            try
            {
                u = new Uri(client.PathConectorPublish + "GetSystemVersion");

                HttpContent c;
                c = new StringContent(JsonConvert.SerializeObject(new
                {
                    empresa = client.Empresa,
                    revenda = client.Revenda,
                    sistema = client.ConectorApollo.Nome,
                    type = type,
                    limit = limit
                }), Encoding.UTF8, "application/json");

                return JsonConvert.DeserializeObject<List<FileModel>>(await PostURI(u, c, client));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
