/*
 * Subscribes one client to entity-list change notifications on a SignalR hub and raises .NET
 * events for what the hub sends. Connect stops any earlier connection. SetupConnection then builds
 * a new HubConnection and Proxy, clears SenderId and registers the callbacks, and the connection
 * starts; a Connected state with an empty SenderId sends Login2. Every callback hands raw JSON to
 * OnDataReceived, which sets or clears SenderId and raises EntityListChanged, LoggedIn, LoggedOut
 * or MessageReceived. Failures while connecting or invoking are caught inside Connect and
 * PerformCommand, so commands complete without throwing.
 */
using Microsoft.AspNet.SignalR.Client;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

namespace ElveTia
{
    public class ClientComponent_EntityListChanged : System.ComponentModel.Component
    {

        #region  Public properties
        /// <summary>
        /// GetSubscriber reads this each time a command is sent, so it goes into the group
        /// identifier of the next Login2, Logout or Heartbeat.
        /// </summary>
        public string EntityName { get; set; } = "";
        /// <summary>
        /// Empty until a Login or Login2 reply sets it. A Logout reply and SetupConnection clear
        /// it, and an empty value makes the next Connected state send Login2.
        /// </summary>
        public string SenderId { get; private set; } = "";
        public string HostUrl { get; set; } = "";
        public string HubMappingAddress { get; set; } = "";
        public string HubName { get; set; } = "";
        public string NameAsSubscriber { get; set; } = "";
        public string API_GUID { get; set; } = "";
        #endregion

        private IContainer components = null;

        /// <summary>
        /// Defaults the hub name to "EntityListChangeNotifierHub" and the mapping address to
        /// "/EntityListChangeNotifierHub". Change them before Connect to reach another hub.
        /// </summary>
        public ClientComponent_EntityListChanged()
        {
            InitializeComponent();
            this.HubName = HubStaticValues.GetHubName(Hubs.EntityListChangeNotifierHub); ;
            this.HubMappingAddress = "/" + HubStaticValues.GetHubName(Hubs.EntityListChangeNotifierHub); ;
        }

        /// <summary>
        /// Adds itself to the container first, so disposing the container disposes this component.
        /// </summary>
        public ClientComponent_EntityListChanged(IContainer container)
        {
            container.Add(this);
            InitializeComponent();

            this.HubName = HubStaticValues.GetHubName(Hubs.EntityListChangeNotifierHub); ;
            this.HubMappingAddress = "/" + HubStaticValues.GetHubName(Hubs.EntityListChangeNotifierHub); ;
        }
        /// <summary>
        /// Handlers get EventArgs.Empty, with no data about which entities changed.
        /// </summary>
        public event EventHandler EntityListChanged;
        /// <summary>
        /// Holds the subscriptions returned by proxy.On. SetupConnection disposes and clears them
        /// before the new proxy's callbacks are registered.
        /// </summary>
        protected List<IDisposable> handlers = new List<IDisposable>();

        /// <summary>
        /// Builds a fresh subscriber on each call. Its group identifier pairs EntityName with
        /// API_GUID, the two values that SubscriberGroupIdentifier_EntityListChanged compares in
        /// Equals.
        /// </summary>
        protected Subscriber_EntityListChanged GetSubscriber()
        {
            return new Subscriber_EntityListChanged
            {

                SenderFriendlyName = NameAsSubscriber,
                SenderId = this.SenderId,
                Guid = API_GUID,
                SenderLongName = this.NameAsSubscriber,
                SubscriberGroupIdentifier = new SubscriberGroupIdentifier_EntityListChanged { EntityName = this.EntityName, Guid = this.API_GUID }

            };
        }

        #region Handle Methods
        /// <summary>
        /// Each callback passes the argument's ToString text on unparsed. OnDataReceived does the
        /// parsing, so it can parse the same text a second time into the typed envelope.
        /// </summary>
        public virtual void AssignHubMethods(IHubProxy proxy)
        {
            handlers.Add(proxy.On<object>("EntityListChanged", message => OnDataReceived(message.ToString())));
            handlers.Add(proxy.On<object>("BroadCastMessage", message => OnDataReceived(message.ToString())));
            handlers.Add(proxy.On<object>("Heartbeat", message => OnDataReceived(message.ToString())));
            handlers.Add(proxy.On<object>("Login", message => OnDataReceived(message.ToString())));
            handlers.Add(proxy.On<object>("Logout", message => OnDataReceived(message.ToString())));

        }
        /// <summary>
        /// Parses with the typed envelope, whose Subscriber is a Subscriber_EntityListChanged.
        /// </summary>
        private DataFlowStruct_EntityListChanged GetTypedDataFlowStruct(string json)
        {
            return JsonConvert.DeserializeObject<DataFlowStruct_EntityListChanged>(json);
        }
        private DataFlowStruct GetDataFlowStruct(string json)
        {
            return JsonConvert.DeserializeObject<DataFlowStruct>(json);
        }
        /// <summary>
        /// The JSON is parsed once as a plain DataFlowStruct to read CommandName. It is parsed
        /// again with the typed envelope only when an EntityListChanged message has handlers.
        /// </summary>
        protected virtual void OnDataReceived(string json)
        {
            var receivedData = GetDataFlowStruct(json);
            //Handle login false states
            if (receivedData.CommandName == "Logout")

                this.SenderId = "";
            {
                // Both the Login reply and the Login2 reply carry the SenderId assigned by the
                // server.
                if (receivedData.CommandName == "Login" || receivedData.CommandName == "Login2")
                    this.SenderId = receivedData.Subscriber.SenderId;

                // An EntityListChanged message with no handlers does not stop here. It falls
                // through the later tests and reaches MessageReceived if that event has handlers.
                if (receivedData.CommandName == "EntityListChanged" && EntityListChanged != null)
                {
                    var receivedData2 = GetTypedDataFlowStruct(json);
                    foreach (EventHandler subscriber in EntityListChanged.GetInvocationList())
                    {
                        ISynchronizeInvoke syncInvoke = subscriber.Target as ISynchronizeInvoke;
                        try
                        {
                            if (syncInvoke != null && syncInvoke.InvokeRequired)
                                syncInvoke.Invoke(subscriber, new object[] { this, EventArgs.Empty });
                            else
                                subscriber(this, EventArgs.Empty);
                        }
                        catch (Exception)
                        {
                            // Subscriber is no more listening ...
                            System.Diagnostics.Debug.WriteLine("Entity List Changed handler unhandled");
                        }

                    }
                }

                else
                   if ((receivedData.CommandName.StartsWith("Login") || receivedData.CommandName == "Login2") && LoggedIn != null)
                {
                    // Entered, when LoggedIn has handlers, for any command name that begins with
                    // Login, such as Login and Login2. SenderId above is set only for those two
                    // exact names.
                    foreach (LoggedInHandler subscriber in LoggedIn.GetInvocationList())
                    {
                        ISynchronizeInvoke syncInvoke = subscriber.Target as ISynchronizeInvoke;
                        try
                        {
                            if (syncInvoke != null && syncInvoke.InvokeRequired)
                                syncInvoke.Invoke(subscriber, new object[] { this, new LoggedInArgs(receivedData.Subscriber.SenderId) });
                            else
                                subscriber(this, new LoggedInArgs(receivedData.Subscriber.SenderId));
                        }
                        catch (Exception)
                        {
                            // Subscriber is no more listening ...
                            System.Diagnostics.Debug.WriteLine("Logged in handler unhandled");
                        }
                    }


                }

                else
                     if (receivedData.CommandName == "Logout" && LoggedOut != null)
                {
                    // Reached after a "Logout" reply has cleared SenderId.
                    foreach (LoggedOutHandler subscriber in LoggedOut.GetInvocationList())
                    {
                        ISynchronizeInvoke syncInvoke = subscriber.Target as ISynchronizeInvoke;
                        try
                        {
                            if (syncInvoke != null && syncInvoke.InvokeRequired)
                                syncInvoke.Invoke(subscriber, new object[] { this, new LoggedOutArgs() });
                            else
                                subscriber(this, new LoggedOutArgs());
                        }
                        catch (Exception)
                        {
                            // Subscriber is no more listening ...
                            System.Diagnostics.Debug.WriteLine("Logged out handler unhandled");
                        }
                    }

                }
                else
                    if (MessageReceived != null)
                {
                    // Reached for Heartbeat and BroadCastMessage callbacks, and for Login, Logout
                    // or EntityListChanged messages whose own event has no handlers.
                    foreach (MessageReceivedHandler subscriber in MessageReceived.GetInvocationList())
                    {
                        ISynchronizeInvoke syncInvoke = subscriber.Target as ISynchronizeInvoke;
                        try
                        {
                            if (syncInvoke != null && syncInvoke.InvokeRequired)
                                syncInvoke.Invoke(subscriber, new object[] { this, new MessageReceivedArgs(receivedData)});
                            else
                                subscriber(this, new MessageReceivedArgs(receivedData));
                        }
                        catch (Exception)
                        {
                            // Subscriber is no more listening ...
                            System.Diagnostics.Debug.WriteLine("Message Received handler unhandled");
                        }
                    }
                }
            }
        }
        #endregion

        #region methods
        /// <summary>
        /// Sends the command Login2 with the entity-scoped subscriber. SenderId is set only when
        /// the server's reply arrives in OnDataReceived.
        /// </summary>
        public async Task Login()
        {
            string commandName = "Login2";
            await PerformCommand(commandName, new DataFlowStruct_EntityListChanged
            {
                Subscriber = GetSubscriber(),
                CommandName = commandName,
                Message = commandName,
                CreationDate = DateTime.Now

            });

        }

        public event MessageReceivedHandler MessageReceived;
        public event ConnectionStateChangedHandler ConnectionStateChanged;
        public event LoggedInHandler LoggedIn;
        public event LoggedOutHandler LoggedOut;

        public int CheckConnectionEveryMillisecond { get; set; }

        public IHubProxy Proxy { get; set; }
        public HubConnection Connection { get; set; }
        public ConnectionState ConnectionState
        {
            get
            {
                return Connection?.State ?? ConnectionState.Disconnected;
            }

        }

        /// <summary>
        /// Connect catches its own exceptions and the invoke's are caught here, so this always
        /// completes normally. A failed connect or send looks the same to the caller as a sent
        /// command.
        /// </summary>
        public async Task PerformCommand(string commandName, DataFlowStruct_EntityListChanged messageStruct = null)
        {
            if (ConnectionState != ConnectionState.Connected)
                await Connect();
            try
            {

                if (messageStruct == null)
                    await Proxy.Invoke(commandName);
                else
                    await Proxy.Invoke(commandName, messageStruct);

            }
            catch 
            {
            }


        }

        /// <summary>
        /// SenderId is cleared when the server's Logout reply arrives, not when this call returns.
        /// </summary>
        public async Task Logout()
        {
            string commandName = "Logout";
            await PerformCommand(commandName, new DataFlowStruct_EntityListChanged
            {



                Subscriber = this.GetSubscriber(),
                CommandName = commandName,
                Message = commandName,
                CreationDate = DateTime.Now

            });

        }

        /// <summary>
        /// The reply comes back as a Heartbeat callback and reaches MessageReceived if that event
        /// has handlers.
        /// </summary>
        public async Task Heartbeat()
        {
            string commandName = "Heartbeat";
            await PerformCommand(commandName, new DataFlowStruct_EntityListChanged
            {
                CommandName = commandName,
                Message = commandName,
                Subscriber = this.GetSubscriber(),
                CreationDate = DateTime.Now
            });

        }
        /// <summary>
        /// Always replaces the connection, stopping any current one first because SetupConnection
        /// overwrites Connection. An exception from stopping, setting up or starting is dropped,
        /// and ConnectionState then shows whether the connection came up.
        /// </summary>
        public virtual async Task Connect()
        {
            try
            {


                if (Connection != null)
                    await StopConnect();

                SetupConnection();
                await Connection.Start();
            }
            catch 
            {
            }
         
            

        }


        public virtual async Task StopConnect()
        {
            // Logout goes through PerformCommand, which calls Connect when the connection is not
            // connected, so it is sent only over a connected one.
            if (Connection?.State == ConnectionState.Connected)
                await Logout();
            Connection?.Stop();
        }

        /// <summary>
        /// Starts the connection without awaiting it. SetupConnection must have run first;
        /// otherwise Connection is null and this throws NullReferenceException.
        /// </summary>
        public virtual void StartConnect()
        {
            Connection.Start();
        }
        public virtual void SetupConnection()
        {
            // Passing false for useDefaultUrl keeps the URL exactly as given, without the default
            // /signalr path appended.
            Connection = new HubConnection(HostUrl + HubMappingAddress, false);
            // Cleared so that the Connected state of this new connection sends Login2.
            SenderId = "";
            // Removing the handler before adding it leaves exactly one subscription of this
            // handler.
            Connection.StateChanged -= Connection_StateChanged;
            Connection.StateChanged += Connection_StateChanged;
            Proxy = Connection.CreateHubProxy(this.HubName);
            // Old subscriptions are disposed before AssignHubMethods adds callbacks for the new
            // proxy.
            foreach (var handler in handlers)
            {
                handler.Dispose();

            }
            handlers.Clear();
            this.AssignHubMethods(Proxy);

        }

        /// <summary>
        /// This is async void, so nothing awaits it. Login2 goes out only while SenderId is empty;
        /// when Reconnecting returns to Connected, SenderId still holds its value, so no new login
        /// is sent.
        /// </summary>
        private async void Connection_StateChanged(StateChange obj)
        {
            if (obj.NewState == ConnectionState.Connected && this.SenderId == "")
            {
                try { await Login(); }
                catch {

                    
                }
            }

            // Raised for every state change, once any Login attempt above has finished.
            if (ConnectionStateChanged != null)
            {
                // Each handler is called on its own, so one that throws does not stop the others.
                // Invoke blocks until the handler has run on its target's thread.
                foreach (ConnectionStateChangedHandler subscriber in ConnectionStateChanged.GetInvocationList())
                {
                    ISynchronizeInvoke syncInvoke = subscriber.Target as ISynchronizeInvoke;
                    try
                    {
                        if (syncInvoke != null && syncInvoke.InvokeRequired)
                            syncInvoke.Invoke(subscriber, new object[] { this, new ConnectionStateChangedArgs(obj) });
                        else
                            subscriber(this, new ConnectionStateChangedArgs(obj));
                    }
                    catch (Exception)
                    {
                        // Subscriber is no more listening ...
                        System.Diagnostics.Debug.WriteLine("ConnectionStateChanged unhandled");
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Disposes the container created by InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }

    }
}
