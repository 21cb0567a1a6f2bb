/*
 * Integration tests for the SignalR client components, run against the hub that HubFixture shares
 * across the class. Most tests connect two or more components with the same API GUID and group key
 * (entity name, table or restaurant) and log each one in. One component then sends a command
 * through PerformCommand, and the test awaits the matching event on another. Events become
 * awaitable values through Next: a handler feeds its callback, and the test awaits the other item
 * with Within. Further tests cover logout, reconnecting, a hub that refuses calls, and a server
 * that is not there.
 */
using System.Net;
using System.Net.Sockets;
using ElveTia.Enums;
using ElveTia.SubscriberPack;
using Microsoft.AspNet.SignalR.Client;
using Microsoft.AspNetCore.Builder;
using Xunit;
using static ElveTia.Tests.HubFixture;

namespace ElveTia.Tests
{
    public class LiveRefreshTests : IClassFixture<HubFixture>
    {
        private readonly HubFixture hub;
        /// <summary>
        /// xUnit builds a new class instance for each test, so each test gets its own GUID and its
        /// subscriber groups stay apart from other tests' on the shared hub.
        /// </summary>
        private readonly string apiGuid = Guid.NewGuid().ToString();

        public LiveRefreshTests(HubFixture hub)
        {
            this.hub = hub;
        }

        /// <summary>
        /// The LoggedIn handler is attached before connect runs, so a login raised while connecting
        /// is not missed. connect can be any call that connects, such as Connect or Heartbeat.
        /// </summary>
        private static async Task LogIn(Func<Task> connect, Action<LoggedInHandler> subscribe)
        {
            var (loggedIn, onLoggedIn) = Next<string>();
            subscribe((s, e) => onLoggedIn(e.SenderId));
            await connect();
            // A login must deliver a non-empty sender id.
            Assert.NotEqual("", await Within(loggedIn));
        }

        private async Task<ClientComponent_EntityListChanged> EntityList(string entityName)
        {
            // Set up as the managers of 027 do.
            var component = new ClientComponent_EntityListChanged
            {
                HostUrl = hub.HostUrl,
                API_GUID = apiGuid,
                EntityName = entityName,
                HubMappingAddress = "/" + HubStaticValues.GetHubName(Hubs.EntityListChanged),
                HubName = HubStaticValues.GetHubName(Hubs.EntityListChanged),
                NameAsSubscriber = "Manager_" + entityName,
            };
            // The component is returned only after it has logged in, so the caller can send or
            // listen at once.
            await LogIn(component.Connect, h => component.LoggedIn += h);
            return component;
        }

        [Fact]
        public async Task Entity_list_change_reaches_the_other_subscriber_of_that_entity_only()
        {
            // Two Customer subscribers and one Product subscriber: of these, only viewer may
            // receive the editor's change.
            var editor = await EntityList("Customer");
            var viewer = await EntityList("Customer");
            var productViewer = await EntityList("Product");
            var (changed, onChanged) = Next<object>();
            viewer.EntityListChanged += (s, e) => onChanged(s);
            var wrongListChanged = false;
            productViewer.EntityListChanged += (s, e) => wrongListChanged = true;
            // The editor's own handler also counts as wrong, so the sender must not get its own
            // change back.
            editor.EntityListChanged += (s, e) => wrongListChanged = true;

            await editor.PerformCommand("EntityListChanged", new DataFlowStruct_EntityListChanged
            {
                Subscriber = new Subscriber_EntityListChanged { SenderId = editor.SenderId, Guid = apiGuid, SubscriberGroupIdentifier = new SubscriberGroupIdentifier_EntityListChanged { EntityName = "Customer", Guid = apiGuid } },
                CommandName = "EntityListChanged",
                Message = "EntityListChanged",
                CreationDate = DateTime.Now,
            });

            // The handler passes on the event's sender, the receiving component, whose EntityName
            // must be Customer.
            Assert.Equal("Customer", ((ClientComponent_EntityListChanged)await Within(changed)).EntityName);
            // An unwanted event cannot be awaited, so the test waits a second for any stray
            // delivery to arrive before checking the flag.
            await Task.Delay(1000);
            Assert.False(wrongListChanged);
        }

        [Fact]
        public async Task Order_line_change_reaches_the_other_subscriber_of_the_table()
        {
            // Both components join table 7 under this test's GUID; waiter sends and kitchen
            // listens.
            var waiter = new ClientComponent_RestaurantOrderLineListChanged { HostUrl = hub.HostUrl, API_GUID = apiGuid, TableId = 7 };
            var kitchen = new ClientComponent_RestaurantOrderLineListChanged { HostUrl = hub.HostUrl, API_GUID = apiGuid, TableId = 7 };
            await LogIn(waiter.Connect, h => waiter.LoggedIn += h);
            await LogIn(kitchen.Connect, h => kitchen.LoggedIn += h);
            var (changed, onChanged) = Next<RestaurantOrderLineListChangedArgs>();
            kitchen.RestaurantOrderLineListChanged += (s, e) => onChanged(e);

            await waiter.PerformCommand("RestaurantOrderLineListChanged", new DataFlowStruct_RestaurantOrderLineListChanged
            {
                Subscriber = new Subscriber_RestaurantOrderLineListChanged { SenderId = waiter.SenderId, Guid = apiGuid, SubscriberGroupIdentifier = new SubscriberGroupIdentifier_RestaurantOrderLineListChanged { TableId = 7, Guid = apiGuid } },
                CommandName = "RestaurantOrderLineListChanged",
                Message = new RestaurantOrderLineListChangedMessage(7, 42, ChangeType.Add),
                CreationDate = DateTime.Now,
            });

            var args = await Within(changed);
            // The three values given to the message constructor must come back unchanged in the
            // event args.
            Assert.Equal((7, 42, ChangeType.Add), (args.TableId, args.ChangedOrderLineId, args.ChangeType));
        }

        [Fact]
        public async Task Order_line_change_reaches_a_subscriber_that_connected_again_and_comes_from_one_not_yet_connected()
        {
            var kitchen = new ClientComponent_RestaurantOrderLineListChanged { HostUrl = hub.HostUrl, API_GUID = apiGuid, TableId = 8 };
            await LogIn(kitchen.Connect, h => kitchen.LoggedIn += h);
            // The connection drops without a Logout; connecting again must log in again.
            kitchen.Connection.Stop();
            // LogIn attaches a new handler with its own signal, so only a login raised by this
            // second connect can satisfy it.
            await LogIn(kitchen.Connect, h => kitchen.LoggedIn += h);
            var (changed, onChanged) = Next<RestaurantOrderLineListChangedArgs>();
            kitchen.RestaurantOrderLineListChanged += (s, e) => onChanged(e);

            // The waiter never connected: PerformCommand connects first and then sends.
            var waiter = new ClientComponent_RestaurantOrderLineListChanged { HostUrl = hub.HostUrl, API_GUID = apiGuid, TableId = 8 };
            // No SenderId is set, because the waiter has none until PerformCommand connects it.
            await waiter.PerformCommand("RestaurantOrderLineListChanged", new DataFlowStruct_RestaurantOrderLineListChanged
            {
                Subscriber = new Subscriber_RestaurantOrderLineListChanged { Guid = apiGuid, SubscriberGroupIdentifier = new SubscriberGroupIdentifier_RestaurantOrderLineListChanged { TableId = 8, Guid = apiGuid } },
                CommandName = "RestaurantOrderLineListChanged",
                Message = new RestaurantOrderLineListChangedMessage(8, 43, ChangeType.Edit),
                CreationDate = DateTime.Now,
            });

            // Kitchen receiving the change shows that it is back in table 8's group after
            // reconnecting.
            var args = await Within(changed);
            Assert.Equal((8, 43, ChangeType.Edit), (args.TableId, args.ChangedOrderLineId, args.ChangeType));
        }

        [Fact]
        public async Task Logout_raises_LoggedOut()
        {
            var component = await EntityList("Supplier");
            var (loggedOut, onLoggedOut) = Next<bool>();
            component.LoggedOut += (s, e) => onLoggedOut(true);

            await component.Logout();

            Assert.True(await Within(loggedOut));
            // After Logout the component's SenderId is the empty string again.
            Assert.Equal("", component.SenderId);
        }

        [Fact]
        public async Task Open_table_count_change_reaches_the_other_subscriber_of_the_restaurant()
        {
            // till and floor both join restaurant 3; the message carries table 5 and a Delete.
            var till = new ClientComponent_RestaurantOpenTableCountChanged { HostUrl = hub.HostUrl, API_GUID = apiGuid, RestaurantId = 3 };
            var floor = new ClientComponent_RestaurantOpenTableCountChanged { HostUrl = hub.HostUrl, API_GUID = apiGuid, RestaurantId = 3 };
            await LogIn(till.Connect, h => till.LoggedIn += h);
            await LogIn(floor.Connect, h => floor.LoggedIn += h);
            var (changed, onChanged) = Next<RestaurantOpenTableCountChangedArgs>();
            floor.RestaurantOpenTableCountChanged += (s, e) => onChanged(e);

            await till.PerformCommand("RestaurantOpenTableCountChanged", new DataFlowStruct_RestaurantOpenTableCountChanged
            {
                Subscriber = new Subscriber_RestaurantOpenTableCountChanged { SenderId = till.SenderId, Guid = apiGuid, SubscriberGroupIdentifier = new SubscriberGroupIdentifier_RestaurantOpenTableCountChanged { RestaurantId = 3, Guid = apiGuid } },
                CommandName = "RestaurantOpenTableCountChanged",
                Message = new RestaurantOpenTableCountChangedMessage(5, ChangeType.Delete),
                CreationDate = DateTime.Now,
            });

            var args = await Within(changed);
            // Only the table id and the change type are compared against the message.
            Assert.Equal((5, ChangeType.Delete), (args.TableId, args.ChangeType));
        }

        [Fact]
        public async Task Delivery_status_change_reaches_the_other_subscriber_of_the_restaurant()
        {
            var kitchen = new ClientComponent_RestaurantOpenTableDeliveryStatusChanged { HostUrl = hub.HostUrl, API_GUID = apiGuid, RestaurantId = 3 };
            var waiter = new ClientComponent_RestaurantOpenTableDeliveryStatusChanged { HostUrl = hub.HostUrl, API_GUID = apiGuid, RestaurantId = 3 };
            await LogIn(kitchen.Connect, h => kitchen.LoggedIn += h);
            await LogIn(waiter.Connect, h => waiter.LoggedIn += h);
            var (changed, onChanged) = Next<RestaurantOpenTableDeliveryStatusChangedArgs>();
            waiter.RestaurantOpenTableDeliveryStatusChanged += (s, e) => onChanged(e);

            await kitchen.PerformCommand("RestaurantOpenTableDeliveryStatusChanged", new DataFlowStruct_RestaurantOpenTableDeliveryStatusChanged
            {
                Subscriber = new Subscriber_RestaurantOpenTableDeliveryStatusChanged { SenderId = kitchen.SenderId, Guid = apiGuid, SubscriberGroupIdentifier = new SubscriberGroupIdentifier_RestaurantOpenTableDeliveryStatusChanged { RestaurantId = 3, Guid = apiGuid } },
                CommandName = "RestaurantOpenTableDeliveryStatusChanged",
                Message = new RestaurantOpenTableDeliveryStatusChangedMessage(5, FoodDeliveryStatus.Preparing, FoodDeliveryStatus.Ready),
                CreationDate = DateTime.Now,
            });

            var args = await Within(changed);
            // Both the status before the change and the status after it must arrive, in that
            // order.
            Assert.Equal((5, FoodDeliveryStatus.Preparing, FoodDeliveryStatus.Ready), (args.TableId, args.PreDeliveryStatus, args.PostDeliveryStatus));
        }

        [Fact]
        public async Task Notification_reaches_the_other_subscriber_of_the_restaurant()
        {
            var manager = new ClientComponent_RestaurantNotification { HostUrl = hub.HostUrl, API_GUID = apiGuid, RestaurantId = 3 };
            var waiter = new ClientComponent_RestaurantNotification { HostUrl = hub.HostUrl, API_GUID = apiGuid, RestaurantId = 3 };
            await LogIn(manager.Connect, h => manager.LoggedIn += h);
            await LogIn(waiter.Connect, h => waiter.LoggedIn += h);
            var (notified, onNotified) = Next<RestaurantNotificationArgs>();
            waiter.RestaurantNotification += (s, e) => onNotified(e);

            await manager.PerformCommand("RestaurantNotification", new DataFlowStruct_RestaurantNotification
            {
                Subscriber = new Subscriber_RestaurantNotification { SenderId = manager.SenderId, Guid = apiGuid, SubscriberGroupIdentifier = new SubscriberGroupIdentifier_RestaurantNotification { RestaurantId = 3, Guid = apiGuid } },
                CommandName = "RestaurantNotification",
                Message = new RestaurantNotificationMessage("Manager", RestaurantNotificationReceiverGroupEnum.All, "Table 5 waits"),
                CreationDate = DateTime.Now,
            });

            var args = await Within(notified);
            // The receiver group All is sent but not checked; only the sender name and the text
            // are compared.
            Assert.Equal(("Manager", "Table 5 waits"), (args.SenderName, args.NotificationMessage));
        }

        [Fact]
        public async Task Base_component_connects_on_its_first_command()
        {
            var component = new ClientComponent_Base { HostUrl = hub.HostUrl, API_GUID = apiGuid };
            // Heartbeat serves as the connect action, so a component that has never connected must
            // connect and log in on that first call.
            await LogIn(component.Heartbeat, h => component.LoggedIn += h);
            Assert.Equal(ConnectionState.Connected, component.ConnectionState);
        }

        [Fact]
        public async Task Base_component_whose_automatic_login_fails_still_reports_connected()
        {
            // A hub that refuses every call: the login sent on reaching Connected fails.
            var refusing = SignalRHub.HubServer.Build("http://127.0.0.1:0");
            // Requests whose path ends in /send get status 500 and go no further. All other
            // requests pass on to the hub, so connecting still succeeds.
            refusing.Use(async (ctx, next) =>
            {
                if (ctx.Request.Path.Value.EndsWith("/send")) ctx.Response.StatusCode = 500;
                else await next();
            });
            await refusing.StartAsync();
            try
            {
                var component = new ClientComponent_Base { HostUrl = refusing.Urls.First(), API_GUID = apiGuid };
                var (up, onUp) = Next<bool>();
                // Only the change to Connected is signalled; other state changes are ignored.
                component.ConnectionStateChanged += (s, e) => { if (e.StateChangeObj.NewState == ConnectionState.Connected) onUp(true); };

                await component.Connect();

                // Reaching Connected shows that the failed login does not stop the connection, and
                // SenderId stays empty because no login answer came.
                Assert.True(await Within(up));
                Assert.Equal("", component.SenderId);
                // The client connection is stopped before the server is disposed in the finally
                // block.
                component.Connection.Stop();
            }
            finally
            {
                // Disposing in finally stops the extra server even when an assertion above fails.
                await refusing.DisposeAsync();
            }
        }

        [Fact]
        public async Task Without_a_server_the_state_event_reports_disconnected_and_calls_return()
        {
            // Listening on port 0 gets a free port from the system. Stopping the listener at once
            // leaves nothing listening on that port for the component to reach.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var component = new ClientComponent_EntityListChanged { HostUrl = "http://127.0.0.1:" + port, API_GUID = apiGuid, EntityName = "Customer" };
            var (down, onDown) = Next<ConnectionState>();
            // The handler reports the state the connection left, not the new one, so the test can
            // see where the failure happened.
            component.ConnectionStateChanged += (s, e) => { if (e.StateChangeObj.NewState == ConnectionState.Disconnected) onDown(e.StateChangeObj.OldState); };

            await component.Connect();
            // The connection went from Connecting straight to Disconnected without ever being
            // connected.
            Assert.Equal(ConnectionState.Connecting, await Within(down));
            // Logout on a connection that is not connected reconnects first (Connect -> StopConnect).
            await Within(component.Logout().ContinueWith(t => true));
            // ContinueWith(t => true) above completes whether Logout succeeded or threw, so Within
            // checks only that the call returned. SenderId must still be empty.
            Assert.Equal("", component.SenderId);
        }
    }
}
