// Stand-in for the SignalR 2 hub server that the ElveTia client components connect to.
// Speaks the SignalR 2 protocol of Microsoft.AspNet.SignalR.Client 2.4.2 (negotiate, connect, start,
// send, abort, ping) over the serverSentEvents transport. Each hub is its own endpoint at /<HubName>.
// Login* puts the caller in its group (API_GUID plus EntityName, RestaurantId or TableId), assigns its
// SenderId, answers it through the client method "Login" and returns the group's subscriber list;
// Logout goes to the whole group and takes the caller out of it; every other method (Heartbeat,
// BroadCastMessage, the hub's change event) is relayed to the other subscribers of the group.
using System.Collections.Concurrent;
using System.Text.Json.Nodes;
using System.Threading.Channels;
using Microsoft.AspNetCore.WebUtilities;

namespace SignalRHub
{
    public static class HubServer
    {
        /// <summary>Each hub with the methods of its own besides Login, Logout, Heartbeat and BroadCastMessage.</summary>
        private static readonly Dictionary<string, string[]> hubs = new(StringComparer.OrdinalIgnoreCase)
        {
            ["BaseHub"] = new string[0],
            ["EntityListChangeNotifierHub"] = new[] { "Login2", "EntityListChanged" },
            ["RestaurantOrderLineListChangeNotifierHub"] = new[] { "Login3", "RestaurantOrderLineListChanged" },
            ["RestaurantOpenTableCountChangeNotifierHub"] = new[] { "Login4", "RestaurantOpenTableCountChanged" },
            ["RestaurantOpenTableDeliveryStatusChangeNotifierHub"] = new[] { "Login5", "RestaurantOpenTableDeliveryStatusChanged" },
            ["RestaurantNotificationServiceHub"] = new[] { "Login2", "RestaurantNotification" },
        };
        private static readonly string[] baseMethods = { "Login", "Logout", "Heartbeat", "BroadCastMessage" };

        public static IEnumerable<string> HubNames => hubs.Keys;

        private sealed class HubClient
        {
            public string Id = "";
            public string Hub = "";
            public string Group;
            public JsonNode Subscriber;
            public readonly Channel<string> Outbox = Channel.CreateUnbounded<string>();
        }

        private static readonly ConcurrentDictionary<string, HubClient> clients = new();
        private static long cursor;

        public static WebApplication Build(string url)
        {
            var builder = WebApplication.CreateSlimBuilder();
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.WebHost.UseUrls(url);
            var app = builder.Build();

            app.MapGet("/{hub}/negotiate", (string hub, HttpContext ctx) =>
            {
                if (!hubs.ContainsKey(hub))
                    return Results.NotFound();
                var client = new HubClient { Id = Guid.NewGuid().ToString(), Hub = hub };
                clients[client.Id] = client;
                // ConnectionToken here is the bare connection id, where a SignalR 2 server sends a
                // protected token that differs from ConnectionId.
                return Results.Text(new JsonObject
                {
                    ["Url"] = "/" + hub,
                    ["ConnectionToken"] = client.Id,
                    ["ConnectionId"] = client.Id,
                    ["KeepAliveTimeout"] = null,
                    ["DisconnectTimeout"] = 30.0,
                    ["ConnectionTimeout"] = 110.0,
                    ["TryWebSockets"] = false,
                    ["ProtocolVersion"] = (string)ctx.Request.Query["clientProtocol"] ?? "1.5",
                    ["TransportConnectTimeout"] = 5.0,
                    ["LongPollDelay"] = 0.0,
                }.ToJsonString(), "application/json");
            });

            // The messageId and groupsToken that the client sends on connect and reconnect are
            // ignored here, while SignalR 2 uses them to resume the message stream and restore
            // groups; messages not yet read still wait in the client's outbox.
            app.MapGet("/{hub}/connect", Connect);
            app.MapGet("/{hub}/reconnect", Connect);
            // This route answers any request without checking the connection token, which a
            // SignalR 2 server validates before it starts a connection.
            app.MapGet("/{hub}/start", () => Results.Text("{\"Response\":\"started\"}", "application/json"));
            app.MapGet("/{hub}/ping", () => Results.Text("{\"Response\":\"pong\"}", "application/json"));

            app.MapPost("/{hub}/abort", (HttpContext ctx) =>
            {
                if (clients.TryRemove(Token(ctx), out var client))
                    client.Outbox.Writer.TryComplete();
                return Results.Text("");
            });

            app.MapPost("/{hub}/send", async (string hub, HttpContext ctx) =>
            {
                if (!clients.TryGetValue(Token(ctx), out var caller))
                    return Results.NotFound();
                // The client posts "data=<invocation>" form-encoded but without a Content-Type.
                var body = await new StreamReader(ctx.Request.Body).ReadToEndAsync();
                var invocation = JsonNode.Parse(QueryHelpers.ParseQuery(body)["data"].ToString());
                var method = (string)invocation["M"];
                var reply = new JsonObject { ["I"] = invocation["I"]?.DeepClone() };
                if (!baseMethods.Contains(method) && !hubs[caller.Hub].Contains(method))
                {
                    reply["E"] = "'" + method + "' method could not be resolved.";
                    return Results.Text(reply.ToJsonString(), "application/json");
                }
                var result = Invoke(caller, method, invocation["A"]?[0]);
                if (result != null)
                    reply["R"] = result;
                return Results.Text(reply.ToJsonString(), "application/json");
            });

            return app;
        }

        private static string Token(HttpContext ctx) => ctx.Request.Query["connectionToken"].ToString();

        /// <summary>The serverSentEvents stream on which a client receives its hub calls.</summary>
        private static async Task Connect(HttpContext ctx)
        {
            if (!clients.TryGetValue(Token(ctx), out var client))
            {
                ctx.Response.StatusCode = 404;
                return;
            }
            ctx.Response.ContentType = "text/event-stream";
            await ctx.Response.WriteAsync("data: initialized\n\n");
            await ctx.Response.WriteAsync("data: {\"C\":\"" + Interlocked.Increment(ref cursor) + "\",\"S\":1,\"M\":[]}\n\n");
            await ctx.Response.Body.FlushAsync();
            try
            {
                await foreach (var message in client.Outbox.Reader.ReadAllAsync(ctx.RequestAborted))
                {
                    await ctx.Response.WriteAsync("data: " + message + "\n\n");
                    await ctx.Response.Body.FlushAsync();
                }
            }
            catch (OperationCanceledException)
            {
            }
        }

        private static JsonNode Invoke(HubClient caller, string method, JsonNode payload)
        {
            var subscriber = payload?["Subscriber"];
            if (method.StartsWith("Login", StringComparison.Ordinal))
            {
                if (subscriber == null)
                    return null;
                subscriber["SenderId"] = caller.Id;
                caller.Subscriber = subscriber.DeepClone();
                caller.Group = GroupOf(caller.Hub, subscriber);
                payload["HubActDate"] = DateTime.Now;
                Call(caller, "Login", payload);
                return new JsonArray(GroupMembers(caller.Hub, caller.Group).Select(c => c.Subscriber.DeepClone()).ToArray());
            }

            var group = subscriber?["SubscriberGroupIdentifier"] != null ? GroupOf(caller.Hub, subscriber) : caller.Group;
            if (group == null)
                return null;
            if (payload != null)
                payload["HubActDate"] = DateTime.Now;
            if (method == "Logout")
            {
                foreach (var member in GroupMembers(caller.Hub, group))
                    Call(member, "Logout", payload);
                caller.Group = null;
                caller.Subscriber = null;
                return null;
            }
            foreach (var member in GroupMembers(caller.Hub, group).Where(c => c != caller))
                Call(member, method, payload);
            return null;
        }

        private static IEnumerable<HubClient> GroupMembers(string hub, string group) =>
            clients.Values.Where(c => c.Group == group && string.Equals(c.Hub, hub, StringComparison.OrdinalIgnoreCase)).ToList();

        /// <summary>API_GUID plus whatever else the group identifier holds (EntityName, RestaurantId or TableId).</summary>
        private static string GroupOf(string hub, JsonNode subscriber)
        {
            var identifier = subscriber["SubscriberGroupIdentifier"] as JsonObject;
            if (identifier == null)
                return hub.ToLowerInvariant() + "|" + (string)subscriber["Guid"];
            return hub.ToLowerInvariant() + "|" + string.Join("|", identifier.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => p.Key + "=" + p.Value?.ToJsonString()));
        }

        private static void Call(HubClient client, string method, JsonNode payload)
        {
            var message = new JsonObject
            {
                ["C"] = Interlocked.Increment(ref cursor).ToString(),
                ["M"] = new JsonArray(new JsonObject
                {
                    ["H"] = client.Hub,
                    ["M"] = method,
                    ["A"] = new JsonArray(payload?.DeepClone()),
                }),
            };
            client.Outbox.Writer.TryWrite(message.ToJsonString());
        }
    }
}
