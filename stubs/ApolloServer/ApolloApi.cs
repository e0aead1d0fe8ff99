// Stand-in for the Apollo ERP HTTP API: auth, token check and the read and write methods, served in-process.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;

namespace ApolloServer
{
    /// <summary>
    /// POST {url}auth with the "secret" header and Basic credentials gives {"token":…}; every
    /// other POST {url}{method} needs a "token" header of an issued token and a body
    /// {"Parametros":{…}}. Errors answer {"errorInformation":{version,errorCode,errorMessage,technicalDescription}}.
    /// </summary>
    public sealed class ApolloApi : IDisposable
    {
        public const string AuthError = "Erro ao autenticar credenciais!";
        public static readonly JsonSerializerOptions Json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        private readonly WebApplication app;
        private readonly string secret, user, password;
        private bool stopped;
        private readonly ConcurrentDictionary<string, bool> tokens = new ConcurrentDictionary<string, bool>();

        public string Url { get; private set; }
        public RecordStore Records { get; private set; }

        private ApolloApi(WebApplication app, RecordStore records, string secret, string user, string password)
        {
            this.app = app;
            Records = records;
            this.secret = secret;
            this.user = user;
            this.password = password;
        }

        /// <summary>
        /// Starts the server on url (port 0 picks a free one; Url tells the one taken) with the
        /// records of recordsFile (none when null) and the credentials that auth accepts.
        /// </summary>
        public static ApolloApi Start(string url, string recordsFile, string secret, string user, string password)
        {
            WebApplicationBuilder builder = WebApplication.CreateEmptyBuilder(new WebApplicationOptions());
            builder.WebHost.UseKestrelCore().UseUrls(url);
            WebApplication app = builder.Build();
            ApolloApi api = new ApolloApi(app, RecordStore.Load(recordsFile), secret, user, password);
            app.Run(api.Handle);
            app.StartAsync().GetAwaiter().GetResult();
            api.Url = app.Urls.First().TrimEnd('/') + "/";
            return api;
        }

        public void Stop()
        {
            if (stopped)
                return;
            stopped = true;
            app.StopAsync().GetAwaiter().GetResult();
            app.DisposeAsync().AsTask().GetAwaiter().GetResult();
        }

        /// <summary>
        /// Blocks until the process is asked to stop (Ctrl+C or SIGTERM).
        /// </summary>
        public void WaitForShutdown()
        {
            app.WaitForShutdown();
        }

        public void Dispose()
        {
            Stop();
        }

        public static string Error(HttpStatusCode code, string message, string detail)
        {
            JsonObject info = new JsonObject
            {
                ["version"] = "1.0",
                ["errorCode"] = ((int)code).ToString(),
                ["errorMessage"] = message,
                ["technicalDescription"] = detail
            };
            return new JsonObject { ["errorInformation"] = info }.ToJsonString(Json);
        }

        private async Task Handle(HttpContext context)
        {
            HttpStatusCode status = HttpStatusCode.OK;
            string reply;
            string method = context.Request.Path.Value.Trim('/');
            if (!HttpMethods.IsPost(context.Request.Method))
            {
                status = HttpStatusCode.MethodNotAllowed;
                reply = Error(status, "Método HTTP não suportado", context.Request.Method);
            }
            else if (method.Equals("auth", StringComparison.OrdinalIgnoreCase))
            {
                if (Authorized(context.Request))
                {
                    string token = Guid.NewGuid().ToString("N");
                    tokens[token] = true;
                    reply = new JsonObject { ["token"] = token }.ToJsonString(Json);
                }
                else
                {
                    status = HttpStatusCode.Unauthorized;
                    reply = Error(status, AuthError, "secret ou usuário e senha inválidos");
                }
            }
            else if (!tokens.ContainsKey(context.Request.Headers["token"].ToString()))
            {
                status = HttpStatusCode.Unauthorized;
                reply = Error(status, AuthError, "token inválido ou ausente");
            }
            else
            {
                JsonObject parametros = null;
                try
                {
                    using (StreamReader reader = new StreamReader(context.Request.Body, Encoding.UTF8))
                        parametros = JsonNode.Parse(await reader.ReadToEndAsync())?["Parametros"] as JsonObject;
                }
                catch (JsonException)
                {
                }
                MethodDef def = MethodDef.Find(method);
                if (parametros == null)
                {
                    status = HttpStatusCode.BadRequest;
                    reply = Error(status, "Corpo sem Parametros", method);
                }
                else if (def == null)
                {
                    status = HttpStatusCode.NotFound;
                    reply = Error(status, "Método não encontrado", method);
                }
                else
                {
                    reply = def.IsRead(method) ? Records.Read(def, parametros) : Records.Write(def, parametros, out status);
                }
            }
            context.Response.StatusCode = (int)status;
            context.Response.ContentType = "application/json; charset=utf-8";
            await context.Response.WriteAsync(reply);
        }

        private bool Authorized(HttpRequest request)
        {
            string header = request.Headers["Authorization"].ToString();
            if (request.Headers["secret"].ToString() != secret || !header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
                return false;
            try
            {
                string pair = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim()));
                return pair == user + ":" + password;
            }
            catch (FormatException)
            {
                return false;
            }
        }
    }
}
