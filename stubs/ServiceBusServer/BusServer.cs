// Stand-in for the service bus HTTP API: the HTTP host, its routes and its bearer tokens.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace ServiceBusServer
{
    /// <summary>
    /// Settings (servicebus.json beside the program, then the command line): Urls, Username, Password,
    /// TokenLifetimeSeconds, DefaultVisibilityTimeout, and AllowedTopics: for each application, the
    /// topics it may consume, [{TopicId, ProducerApplicationId}].
    /// </summary>
    public sealed class BusServer : IDisposable
    {
        private const string NoMessages = "{\"messages\":{}}";
        private readonly WebApplication app;
        private readonly Bus bus;
        private readonly ConcurrentDictionary<string, DateTime> tokens = new ConcurrentDictionary<string, DateTime>();
        private readonly string username;
        private readonly string password;
        private readonly int tokenLifetime;
        private readonly int defaultVisibilityTimeout;

        public string Url { get; }

        /// <summary>
        /// Starts in-process; a url with port 0 takes a free port, which Url then holds.
        /// </summary>
        public static BusServer Start(string url, string username, string password, params (string ApplicationId, string TopicId, string ProducerApplicationId)[] allowedTopics)
        {
            return new BusServer(new[] { "--Urls=" + url, "--Username=" + username, "--Password=" + password }.Concat(allowedTopics.SelectMany((grant, i) => new[] {
                $"--AllowedTopics:{grant.ApplicationId}:{i}:TopicId={grant.TopicId}", $"--AllowedTopics:{grant.ApplicationId}:{i}:ProducerApplicationId={grant.ProducerApplicationId}" })).ToArray());
        }

        public static BusServer Start(params string[] args)
        {
            return new BusServer(args);
        }

        private BusServer(string[] args)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
            builder.Configuration.Sources.Clear();
            builder.Configuration.AddJsonFile(Path.Combine(AppContext.BaseDirectory, "servicebus.json"), optional: true).AddCommandLine(args);
            builder.Logging.ClearProviders();
            var config = builder.Configuration;
            builder.WebHost.UseUrls(config["Urls"] ?? "http://127.0.0.1:5081");
            username = config["Username"] ?? "bus";
            password = config["Password"] ?? "bus";
            tokenLifetime = int.TryParse(config["TokenLifetimeSeconds"], out var seconds) ? seconds : 3600;
            defaultVisibilityTimeout = int.TryParse(config["DefaultVisibilityTimeout"], out seconds) ? seconds : 30;
            bus = new Bus(config.GetSection("AllowedTopics").GetChildren().SelectMany(application => application.GetChildren()
                .Select(grant => (application.Key, (grant["TopicId"], grant["ProducerApplicationId"])))).ToLookup(g => g.Key, g => g.Item2));

            app = builder.Build();
            app.Use(async (context, next) =>
            {
                if (context.Request.Path != "/token" && !Authorized(context.Request))
                {
                    await Results.Json(new { message = "Unauthorized" }, statusCode: 401).ExecuteAsync(context);
                    return;
                }
                await next();
            });
            app.MapPost("/token", Token);
            app.MapPost("/topics/{topicId}/applications/{applicationId}/publish", Publish);
            app.MapPost("/topics/{topicId}/applications/{applicationId}/subscribe", Subscribe);
            app.MapGet("/applications/{applicationId}/queues", Queues);
            app.MapPost("/queues/{queueId}/consume", Consume);
            app.MapPost("/queues/{queueId}/receipts/ack", Ack);
            app.StartAsync().GetAwaiter().GetResult();
            Url = app.Urls.First();
        }

        public void WaitForShutdown()
        {
            app.WaitForShutdown();
        }

        public void Stop()
        {
            app.StopAsync().GetAwaiter().GetResult();
        }

        public void Dispose()
        {
            Stop();
            ((IDisposable)app).Dispose();
        }

        private bool Authorized(HttpRequest request)
        {
            var header = request.Headers.Authorization.ToString();
            return header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase)
                && tokens.TryGetValue(header.Substring(7).Trim(), out var expires) && expires > DateTime.UtcNow;
        }

        private async Task<IResult> Token(HttpRequest request)
        {
            var body = await ReadJson(request) as JsonObject;
            if (Text(body, "username") != username || Text(body, "password") != password)
                return Error("Invalid username or password", 401);
            var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(32));
            tokens[token] = DateTime.UtcNow.AddSeconds(tokenLifetime);
            return Results.Json(new { token });
        }

        private async Task<IResult> Publish(string topicId, string applicationId, HttpRequest request)
        {
            var body = await ReadJson(request);
            if (body == null)
                return Error("The message body must be JSON", 400);
            return Results.Json(new { messageId = bus.Publish(topicId, applicationId, body) });
        }

        /// <summary>
        /// The producer comes from the body, else from the producerApplicationId header.
        /// </summary>
        private async Task<IResult> Subscribe(string topicId, string applicationId, HttpRequest request)
        {
            var producer = Text(await ReadJson(request) as JsonObject, "producerApplicationId");
            if (string.IsNullOrEmpty(producer))
                producer = request.Headers["producerApplicationId"].ToString();
            var queue = bus.Subscribe(topicId, applicationId, producer);
            return Results.Json(new { queueId = queue.Id, producerApplicationId = queue.ProducerApplicationId, approximateNumberOfMessages = bus.Waiting(queue) });
        }

        private IResult Queues(string applicationId)
        {
            var queues = bus.QueuesOf(applicationId).Select(q => new
            {
                producerApplicationId = q.ProducerApplicationId,
                queueId = q.Id,
                topicId = q.TopicId,
                approximateNumberOfMessages = bus.Waiting(q)
            });
            var allowedTopics = bus.AllowedTopics(applicationId).Select(t => new { topicId = t.TopicId, producerApplicationId = t.ProducerApplicationId });
            return Results.Json(new { queues, allowedTopics });
        }

        /// <summary>
        /// Body {"visibilityTimeout": seconds, "maxNumberOfMessages": n}, both optional; one message unless told more.
        /// </summary>
        private async Task<IResult> Consume(string queueId, HttpRequest request)
        {
            var body = await ReadJson(request) as JsonObject;
            var messages = bus.Consume(queueId, Number(body, "visibilityTimeout") ?? defaultVisibilityTimeout, Number(body, "maxNumberOfMessages") ?? 1);
            if (messages == null)
                return Error("Queue not found", 404);
            if (messages.Count == 0)
                return Results.Text(NoMessages, "application/json");
            var list = new JsonArray(messages.Select(m => (JsonNode)new JsonObject { ["messageId"] = m.Id, ["receiptId"] = m.ReceiptId, ["body"] = m.Body }).ToArray());
            return Results.Text(new JsonObject { ["messages"] = list }.ToJsonString(), "application/json");
        }

        private async Task<IResult> Ack(string queueId, HttpRequest request)
        {
            var body = await ReadJson(request) as JsonObject;
            var error = bus.Ack(queueId, Text(body, "receiptId"));
            if (error != null)
                return Error(error, error == "Queue not found" ? 404 : 400);
            return Results.Text(NoMessages, "application/json");
        }

        private static IResult Error(string message, int status)
        {
            return Results.Json(new { message }, statusCode: status);
        }

        private static async Task<JsonNode> ReadJson(HttpRequest request)
        {
            try
            {
                using (var reader = new StreamReader(request.Body))
                    return JsonNode.Parse(await reader.ReadToEndAsync(), new JsonNodeOptions { PropertyNameCaseInsensitive = true });
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static string Text(JsonObject body, string name)
        {
            return body != null && body.TryGetPropertyValue(name, out var value) && value is JsonValue text && text.TryGetValue(out string result) ? result : null;
        }

        private static int? Number(JsonObject body, string name)
        {
            return body != null && body.TryGetPropertyValue(name, out var value) && value is JsonValue number && number.TryGetValue(out int result) ? result : null;
        }
    }
}
