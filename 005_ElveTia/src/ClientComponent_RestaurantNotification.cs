/*
 * Keeps a client SignalR connection to the restaurant-notification hub and turns the hub's pushed
 * payloads into .NET events. Connect builds a fresh HubConnection and proxy through
 * SetupConnection, registers the receive callbacks and starts the connection. When the connection
 * reaches Connected with no SenderId, Connection_StateChanged sends Login automatically. The
 * outgoing commands Login, Logout and Heartbeat all go through PerformCommand, which reconnects
 * first when needed. Every pushed payload reaches OnDataReceived, which reads CommandName, updates
 * SenderId and raises one matching event, running each handler on its owner's thread when the
 * handler's target implements ISynchronizeInvoke.
 */
using Microsoft.AspNet.SignalR.Client;
using Newtonsoft.Json;
using ElveTia.SubscriberPack;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

namespace ElveTia
{
    /// <summary>
    /// A Component subclass, so it can be placed in a designer container and disposed together with
    /// it.
    /// </summary>
    public class ClientComponent_RestaurantNotification : Component
    {
        /// <summary>
        /// Raised only for payloads whose CommandName is "RestaurantNotification". Handlers receive
        /// a RestaurantNotificationArgs built from the typed payload's Message.
        /// </summary>
        public event RestaurantNotificationHandler RestaurantNotification;
        /// <summary>
        /// Copied into the group identifier of every outgoing payload that GetSubscriber builds, so
        /// set it before Connect.
        /// </summary>
        public int RestaurantId { get; set; }
        /// <summary>
        /// Empty means "not logged in". A Connected state change with an empty SenderId triggers an
        /// automatic Login, and any incoming Logout or a new connection resets it to empty.
        /// </summary>
        public string SenderId { get; private set; } = "";
        /// <summary>
        /// The connection URL is this value followed directly by HubMappingAddress, so it should
        /// not end in a slash.
        /// </summary>
        public string HostUrl { get; set; } = "";
        /// <summary>
        /// The constructors set this to "/" followed by the hub name.
        /// </summary>
        public string HubMappingAddress { get; set; } = "";
        public string HubName { get; set; } = "";
        public string NameAsSubscriber { get; set; } = "";
        /// <summary>
        /// Sent both as the subscriber's Guid and as the group identifier's Guid. The group
        /// identifier uses its Guid in Equals and GetHashCode.
        /// </summary>
        public string API_GUID { get; set; } = "";
        /// <summary>
        /// Holds the subscriptions returned by proxy.On. SetupConnection disposes and clears them
        /// before AssignHubMethods adds a new set for the new proxy.
        /// </summary>
        protected List<IDisposable> handlers = new List<IDisposable>();

        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// Both constructors derive HubName and HubMappingAddress from the same hub enum value.
        /// Reassign either property before Connect to point somewhere else.
        /// </summary>
        public ClientComponent_RestaurantNotification()
        {
            InitializeComponent();
            HubName = HubStaticValues.GetHubName(Hubs.RestaurantNotificationServiceHub);
            HubMappingAddress = "/" + HubStaticValues.GetHubName(Hubs.RestaurantNotificationServiceHub);


        }

        public ClientComponent_RestaurantNotification(IContainer container)
        {
            // Adding the component to the container ties its disposal to the container's disposal.
            container.Add(this);

            InitializeComponent();
            HubName = HubStaticValues.GetHubName(Hubs.RestaurantNotificationServiceHub);
            HubMappingAddress = "/" + HubStaticValues.GetHubName(Hubs.RestaurantNotificationServiceHub);


        }


        /// <summary>
        /// Builds a new subscriber from the current property values on each call. A Login sent
        /// right after SetupConnection therefore carries an empty SenderId.
        /// </summary>
        protected Subscriber_RestaurantNotification GetSubscriber()
        {
            Subscriber_RestaurantNotification sub = new Subscriber_RestaurantNotification()
            {
                SenderFriendlyName = NameAsSubscriber,
                SenderId = SenderId,
                Guid = API_GUID,
                SenderLongName = NameAsSubscriber,
                SubscriberGroupIdentifier = new SubscriberGroupIdentifier_RestaurantNotification()
                {
                    RestaurantId = RestaurantId,
                    Guid = API_GUID
                }
            };
            return sub;
        }

        /// <summary>
        /// Registers the same OnDataReceived callback under five client method names. The payload's
        /// CommandName, not the method name the hub called, decides which event fires.
        /// nameof(Login) registers the name "Login", while Login sends "Login2"; OnDataReceived
        /// accepts both.
        /// </summary>
        public virtual void AssignHubMethods(IHubProxy proxy)
        {
            handlers.Add(proxy.On<object>(nameof(RestaurantNotification), message => OnDataReceived(message.ToString())));
            handlers.Add(proxy.On<object>("BroadCastMessage", message => OnDataReceived(message.ToString())));
            handlers.Add(proxy.On<object>(nameof(Heartbeat), message => OnDataReceived(message.ToString())));
                        handlers.Add(proxy.On<object>(nameof(Login), message => OnDataReceived(message.ToString())));
            handlers.Add(proxy.On<object>(nameof(Logout), message => OnDataReceived(message.ToString())));
                     
            
        }





        /// <summary>
        /// A second parse of the same JSON, used only for notification payloads, to reach the typed
        /// Message fields.
        /// </summary>
        private DataFlowStruct_RestaurantNotification GetTypedDataFlowStruct(string json)
        {
            return JsonConvert.DeserializeObject<DataFlowStruct_RestaurantNotification>(json);
        }

        /// <summary>
        /// The untyped parse runs first for every payload, to read CommandName and Subscriber.
        /// </summary>
        private DataFlowStruct GetDataFlowStruct(string json)
        {
            return JsonConvert.DeserializeObject<DataFlowStruct>(json);
        }

        /// <summary>
        /// Example trace for CommandName "Logout": SenderId becomes "", the notification and login
        /// tests fail, and LoggedOut fires. If LoggedOut has no subscribers, MessageReceived fires
        /// instead.
        /// </summary>
        protected virtual void OnDataReceived(string json)
        {
            DataFlowStruct dataFlowStruct = GetDataFlowStruct(json);

            // After this reset, the block that follows still runs, so a Logout payload also
            // reaches the LoggedOut branch.
            if (dataFlowStruct.CommandName == "Logout")
            {
                SenderId = "";
            }
            {
                // "Login2" is the command this class sends, and "Login" is the registered method
                // name. Either one stores the SenderId that the payload carries.
                if (dataFlowStruct.CommandName == "Login2" || dataFlowStruct.CommandName == "Login")
                    SenderId = dataFlowStruct.Subscriber.SenderId;
                // The if/else chain raises at most one event per payload. When the dedicated event
                // has no subscribers, the payload falls through to MessageReceived; for example, a
                // "Login" payload with LoggedIn null raises MessageReceived.
                if (dataFlowStruct.CommandName == nameof(RestaurantNotification) && RestaurantNotification != null)
                {
                    DataFlowStruct_RestaurantNotification dataStr = GetTypedDataFlowStruct(json);
                    // A single args instance is passed to every receiver, so a change that one
                    // handler makes is seen by the handlers after it.
                    RestaurantNotificationArgs receivedArgs = new RestaurantNotificationArgs(dataStr.Message.SenderName, dataStr.Message.ReceiverGroup, dataStr.Message.NotificationMessage, dataStr.Message.ReceiverId);

                    // Each receiver is called separately, and its exceptions are caught and
                    // dropped, so one failing handler does not stop the others.
                    foreach (RestaurantNotificationHandler receiver in RestaurantNotification.GetInvocationList())
                    {
                        var syncInvoke = receiver.Target as System.ComponentModel.ISynchronizeInvoke;
                        try
                        {
                            // A receiver whose target needs marshalling, such as a WinForms
                            // control, runs synchronously on that control's thread through Invoke.
                            // Other receivers run on the SignalR callback thread.
                            if ((syncInvoke != null) && syncInvoke.InvokeRequired)
                            {
                                syncInvoke.Invoke(receiver, new object[] { this, receivedArgs });
                            }
                            else
                            {
                                receiver(this, receivedArgs);
                            }
                        }
                        catch (Exception e)
                        {
                        }
                    }

                }
                else if ((dataFlowStruct.CommandName == "Login" || dataFlowStruct.CommandName == "Login2") && LoggedIn != null)
                {
                    // Each receiver gets a new LoggedInArgs carrying the payload's SenderId, the
                    // value just stored in SenderId.
                    foreach (LoggedInHandler receiver in LoggedIn.GetInvocationList())
                    {
                        var syncInvoke = receiver.Target as System.ComponentModel.ISynchronizeInvoke;
                        try
                        {
                            if ((syncInvoke != null) && syncInvoke.InvokeRequired)
                            {
                                syncInvoke.Invoke(receiver, new object[] { this, new LoggedInArgs(dataFlowStruct.Subscriber.SenderId) });
                            }
                            else
                            {
                                receiver(this, new LoggedInArgs(dataFlowStruct.Subscriber.SenderId));
                            }
                        }
                        catch (Exception e)
                        {
                        }
                    }
                }
                else if (dataFlowStruct.CommandName == "Logout" && LoggedOut != null)
                {
                    // LoggedOut handlers run after SenderId has already been cleared.
                    foreach (LoggedOutHandler receiver in LoggedOut.GetInvocationList())
                    {
                        var syncInvoke = receiver.Target as System.ComponentModel.ISynchronizeInvoke;
                        try
                        {
                            if ((syncInvoke != null) && syncInvoke.InvokeRequired)
                            {
                                syncInvoke.Invoke(receiver, new object[] { this, new LoggedOutArgs() });
                            }
                            else
                            {
                                receiver(this, new LoggedOutArgs());
                            }
                        }
                        catch (Exception e)
                        {
                        }
                    }
                }
                else if (MessageReceived != null)
                {
                    // This catch-all branch receives the untyped DataFlowStruct parsed at the top.
                    // Heartbeat, BroadCastMessage and any unrecognised CommandName end up here.
                    foreach (MessageReceivedHandler receiver in MessageReceived.GetInvocationList())
                    {
                        var syncInvoke = receiver.Target as System.ComponentModel.ISynchronizeInvoke;
                        try
                        {
                            if ((syncInvoke != null) && syncInvoke.InvokeRequired)
                            {
                                syncInvoke.Invoke(receiver, new object[] { this, new MessageReceivedArgs(dataFlowStruct) });
                            }
                            else
                            {
                                receiver(this, new MessageReceivedArgs(dataFlowStruct));
                            }
                        }
                        catch (Exception e)
                        {

                        }
                    }
                }
            }
        }

        
        /// <summary>
        /// Sends "Login2" with a placeholder message: empty strings, the All group and receiver 0.
        /// SenderId is filled in only later, from an incoming Login or Login2 payload.
        /// </summary>
        public async Task Login()
        {
            var commandName = "Login2";
            await PerformCommand(commandName, new DataFlowStruct_RestaurantNotification() { Subscriber = GetSubscriber(), CommandName = commandName, Message = new RestaurantNotificationMessage("", RestaurantNotificationReceiverGroupEnum.All, "", 0), CreationDate = DateTime.Now });
        }


        public event MessageReceivedHandler MessageReceived;
        /// <summary>
        /// Raised from Connection_StateChanged for every state change, after any automatic Login
        /// there has finished.
        /// </summary>
        public event ConnectionStateChangedHandler ConnectionStateChanged;
        






        public event LoggedInHandler LoggedIn;
        public event LoggedOutHandler LoggedOut;


        public int CheckConnectionEveryMillisecond { get; set; }



        /// <summary>
        /// SetupConnection replaces this on every Connect, so a reference kept from earlier points
        /// at the old proxy.
        /// </summary>
        public IHubProxy Proxy { get; set; }
        public HubConnection Connection { get; set; }
        /// <summary>
        /// Throws NullReferenceException until SetupConnection has created Connection, so
        /// PerformCommand connects first while Connection is null.
        /// </summary>
        public ConnectionState ConnectionState => Connection.State;

        /// <summary>
        /// Reconnects whenever the state is not Connected. Connect awaits the start of the
        /// connection before the Invoke below runs. Invoke failures are swallowed.
        /// </summary>
        public async Task PerformCommand(string commandName, DataFlowStruct_RestaurantNotification messageStruct = null)
        {
            // The null test comes first because the ConnectionState property dereferences
            // Connection.
            if ((Connection == null || ConnectionState != ConnectionState.Connected))
                await Connect();
            try
            {

                // When messageStruct is null, the hub method is invoked with no arguments.
                if (messageStruct != null)
                    await Proxy.Invoke(commandName, messageStruct);
                else
                    await Proxy.Invoke(commandName);
            }
            catch
            {

            }
        }



        /// <summary>
        /// If the connection is down, PerformCommand reconnects first, and that new connection also
        /// starts the automatic Login when it reaches Connected.
        /// </summary>
        public async Task Logout()
        {
            var commandName = "Logout";
            await PerformCommand(commandName, new DataFlowStruct_RestaurantNotification() { Subscriber = GetSubscriber(), CommandName = commandName, Message = new RestaurantNotificationMessage("", RestaurantNotificationReceiverGroupEnum.All, "", 0), CreationDate = DateTime.Now });
        }

        /// <summary>
        /// The command name is passed as a literal, which equals commandName2.
        /// </summary>
        public async Task Heartbeat()
        {
            var commandName2 = "Heartbeat";
            await PerformCommand("Heartbeat", new DataFlowStruct_RestaurantNotification() { CommandName = commandName2, Message = new RestaurantNotificationMessage("", RestaurantNotificationReceiverGroupEnum.All, "", 0), Subscriber = GetSubscriber(), CreationDate = System.DateTime.Now });
     
        }


        /// <summary>
        /// If the connection is Connected, StopConnect sends Logout and stops it; any other
        /// existing connection is just stopped. SetupConnection then replaces the connection and
        /// clears SenderId, and Start moves it to Connected, which triggers the automatic Login.
        /// All failures are swallowed, so PerformCommand still goes on to Invoke.
        /// </summary>
        public virtual async Task Connect()
        {
            try
            {
                if (Connection != null)
                    if (Connection.State == ConnectionState.Connected)
                        await StopConnect();
                    else
                        Connection.Stop();
                SetupConnection();
                await Connection.Start();
            }
            catch
            {
            }


        }
        /// <summary>
        /// Logout is sent before Stop so that it travels over the still-open connection. The method
        /// does nothing unless the state is Connected.
        /// </summary>
        public virtual async Task StopConnect()
        {
            if (Connection != null)
                if (Connection.State == ConnectionState.Connected)
                {
                    await Logout();
                    Connection?.Stop();
                }
        }
        /// <summary>
        /// Starts the connection without awaiting it. SetupConnection must have run first, or
        /// Connection is null and this throws.
        /// </summary>
        public virtual void StartConnect()
        {
            Connection.Start();
        }
        public virtual void SetupConnection()
        {
            Connection = new HubConnection(HostUrl + HubMappingAddress, false);
            // Cleared so that reaching Connected on the new connection triggers Login.
            SenderId = "";
            Connection.StateChanged -= Connection_StateChanged;
            Connection.StateChanged += Connection_StateChanged;
            Proxy = Connection.CreateHubProxy(HubName);

            // Disposing these removes the callbacks registered on the previous proxy before the
            // new proxy gets its own.
            foreach (var item in handlers)
            {
                item.Dispose();
            }
            handlers.Clear();
            AssignHubMethods(Proxy);

        }
        /// <summary>
        /// An async void event handler, so Login's exceptions are caught here because they have no
        /// caller to reach.
        /// </summary>
        private async void Connection_StateChanged(StateChange obj)
        {
            // Because SenderId stays set after a successful login, a later Connected state on the
            // same connection does not send Login again.
            if (obj.NewState == ConnectionState.Connected && this.SenderId == "")
            {
                try
                {
                    await Login();
                }
                catch
                {

                }

            }
            if (ConnectionStateChanged != null)
            {
                foreach (ConnectionStateChangedHandler receiver in ConnectionStateChanged.GetInvocationList())
                {
                    var syncInvoke = receiver.Target as System.ComponentModel.ISynchronizeInvoke;
                    try
                    {
                        if ((syncInvoke != null) && syncInvoke.InvokeRequired)
                        {
                            syncInvoke.Invoke(receiver, new object[] { this, new ConnectionStateChangedArgs(obj) });
                        }
                        else
                        {
                            receiver(this, new ConnectionStateChangedArgs(obj));
                        }
                    }
                    catch (Exception e)
                    {

                    }
                }
            }

        }
        /// <summary>
        /// Disposes only the designer container, then the base Component.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
