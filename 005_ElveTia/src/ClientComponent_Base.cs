/*
 * Keeps a SignalR hub connection for one client, logs it in, and turns hub callbacks into .NET
 * events. Connect stops any earlier connection. SetupConnection then builds a new HubConnection
 * and Proxy, clears SenderId and re-registers the callbacks, and the connection starts. When the
 * state turns Connected while SenderId is empty, Connection_StateChanged sends Login. Each
 * callback is parsed into a DataFlowStruct and routed by OnDataReceived, which updates SenderId
 * and raises LoggedIn, LoggedOut or MessageReceived on the handler's own thread when its target
 * needs invoking.
 */
using Microsoft.AspNet.SignalR.Client;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

namespace ElveTia
{
    public class ClientComponent_Base : System.ComponentModel.Component
    {

        #region  Public properties
        /// <summary>
        /// Empty means not logged in; only a Login reply from the server sets it, and a Logout reply
        /// or a new connection clears it.
        /// </summary>
        public string SenderId { get; private set; } = "";
        public int CheckConnectionEveryMillisecond { get; set; }
        /// <summary>
        /// This is joined directly to HubMappingAddress to form the connection URL, and that
        /// address starts with a slash, so a HostUrl that ends in a slash gives a doubled slash
        /// before the hub name.
        /// </summary>
        public string HostUrl { get; set; } = "";
        public string HubMappingAddress { get; set; } = "";
        public string HubName { get; set; } = "";
        public string NameAsSubscriber { get; set; } = "";
        /// <summary>
        /// Sent as the subscriber's Guid in every Login, Logout and Heartbeat payload that
        /// GetSubscriber builds.
        /// </summary>
        public string API_GUID { get; set; } = "";
        public IHubProxy Proxy { get; set; }
        public HubConnection Connection { get; set; }
        public ConnectionState ConnectionState
        {
            get
            {
                // Disconnected until SetupConnection has created a connection.
                return Connection?.State ?? ConnectionState.Disconnected;
            }

        }

        #endregion

        /// <summary>
        /// Points at the base hub by default, so the hub name becomes "BaseHub" and the mapping
        /// address "/BaseHub". Change these before Connect to reach another hub.
        /// </summary>
        public ClientComponent_Base()
        {
            InitializeComponent();
            this.HubName = HubStaticValues.GetHubName(Hubs.BaseHub);
            this.HubMappingAddress = "/" + HubStaticValues.GetHubName(Hubs.BaseHub);
        }

        /// <summary>
        /// Adds itself to the container first, so disposing the container disposes this component
        /// too. The hub defaults match the parameterless constructor.
        /// </summary>
        public ClientComponent_Base(IContainer container)
        {
            container.Add(this);
            InitializeComponent();

            this.HubName = HubStaticValues.GetHubName(Hubs.BaseHub);
            this.HubMappingAddress = "/" + HubStaticValues.GetHubName(Hubs.BaseHub);
        }
        public event MessageReceivedHandler MessageReceived;
        public event ConnectionStateChangedHandler ConnectionStateChanged;
        public event LoggedInHandler LoggedIn;
        public event LoggedOutHandler LoggedOut;

        /// <summary>
        /// Holds the subscriptions returned by proxy.On. SetupConnection disposes and clears them
        /// before registering new ones, so no callback from an earlier proxy stays attached.
        /// </summary>
        protected List<IDisposable> handlers = new List<IDisposable>();

        private IContainer components = null;

        #region methods
        /// <summary>
        /// Reconnecting here goes through Connect, which also replaces Connection and Proxy and
        /// clears SenderId. With no payload, the hub method is invoked with no arguments. Any
        /// exception from connecting or invoking reaches the caller.
        /// </summary>
        public async Task PerformCommand(string commandName, DataFlowStruct messageStruct = null)
        {
            // Connect awaits the start of the connection before the invoke below runs.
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

                // Rethrows unchanged, so the caller sees the original invoke failure with its
                // stack trace.
                throw;
            }


        }

        /// <summary>
        /// Sends the current subscriber. SenderId is set, and LoggedIn raised, by the server's
        /// Login callback in OnDataReceived, not by this call's completion.
        /// </summary>
        public async Task Login()
        {
        

            string commandName = "Login";
            await PerformCommand(commandName, new DataFlowStruct
            {
                Subscriber = (Subscriber)GetSubscriber(),
                CommandName = commandName,
                Message = commandName,
                CreationDate = DateTime.Now

            });

        }
        /// <summary>
        /// SenderId is cleared only when the server's Logout callback arrives in OnDataReceived,
        /// not when this call returns.
        /// </summary>
        public async Task Logout()
        {
            string commandName = "Logout";
            await PerformCommand(commandName, new DataFlowStruct
            {



                Subscriber = (Subscriber)GetSubscriber(),
                CommandName = commandName,
                Message = commandName,
                CreationDate = DateTime.Now

            });

        }

        /// <summary>
        /// Builds a fresh subscriber from the current properties on each call. Callers cast the
        /// result to Subscriber, so an override must return a Subscriber or a subclass, or the cast
        /// throws InvalidCastException.
        /// </summary>
        protected virtual ISubscriber GetSubscriber()
        {
            return new Subscriber
            {

                SenderFriendlyName = NameAsSubscriber,
                SenderId = this.SenderId,
                Guid = API_GUID,
                SenderLongName = this.NameAsSubscriber,
                SubscriberGroupIdentifier = new BaseSubscriberGroupIdentifier()

            };
        }

        /// <summary>
        /// The server's Heartbeat callback has no branch of its own in OnDataReceived, so it
        /// reaches MessageReceived.
        /// </summary>
        public async Task Heartbeat()
        {
            string commandName = "Heartbeat";
            await PerformCommand(commandName, new DataFlowStruct
            {
                CommandName = commandName,
                Message = commandName,
                Subscriber = (Subscriber)GetSubscriber(),
                CreationDate = DateTime.Now
            });

        }
        /// <summary>
        /// Always builds a new connection, even when the current one is connected. StopConnect must
        /// run before SetupConnection, because SetupConnection overwrites Connection and the old
        /// connection could then no longer be logged out or stopped.
        /// </summary>
        public virtual async Task Connect()
        {

            if (Connection != null)
                await StopConnect();

            SetupConnection();
            await Connection.Start();
        }
        public virtual async Task StopConnect()
        {
            // Logout goes through PerformCommand, which calls Connect when the connection is not
            // connected, so it is sent only over a connected one.
            if (Connection?.State == ConnectionState.Connected)
                await Logout();
            // The null check covers the case where Connect has never run.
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
            // Cleared so that the coming Connected state passes the empty-SenderId test and sends
            // Login.
            SenderId = "";
            // Removing the handler before adding it keeps it subscribed once. On a new connection
            // object, the removal does nothing.
            Connection.StateChanged -= Connection_StateChanged;
            Connection.StateChanged += Connection_StateChanged;
            Proxy = Connection.CreateHubProxy(this.HubName);
            foreach (var handler in handlers)
            {
                handler.Dispose();

            }
            handlers.Clear();
            this.AssignHubMethods(Proxy);

        }

        /// <summary>
        /// Every server method is routed the same way: the argument is turned back into text with
        /// ToString and parsed as a DataFlowStruct. An override should keep adding to handlers so
        /// that SetupConnection can dispose the subscriptions.
        /// </summary>
        public virtual void AssignHubMethods(IHubProxy proxy)
        {

            handlers.Add(proxy.On<object>("BroadCastMessage", message => OnDataReceived(this.GetDataFlowStruct(message.ToString()))));


            handlers.Add(proxy.On<object>("Heartbeat", message => OnDataReceived(this.GetDataFlowStruct(message.ToString()))));

            handlers.Add(proxy.On<object>("Login", message => OnDataReceived(this.GetDataFlowStruct(message.ToString()))));
            handlers.Add(proxy.On<object>("Logout", message => OnDataReceived(this.GetDataFlowStruct(message.ToString()))));


        }

        /// <summary>
        /// A parse exception is thrown inside the SignalR callback, so none of the methods here
        /// sees it.
        /// </summary>
        private DataFlowStruct GetDataFlowStruct(string json)
        {
            var msgStruct =
                        JsonConvert.DeserializeObject<DataFlowStruct>(json);

            return msgStruct;
        }

        /// <summary>
        /// async void: an exception from Login is caught here, since nothing awaits this method; a
        /// failed login raises no LoggedIn and leaves SenderId empty until the next Connected.
        /// </summary>
        private async void Connection_StateChanged(StateChange obj)
        {

            // Only an empty SenderId triggers Login. When Reconnecting returns to Connected,
            // SenderId still holds the value from the earlier login, so no second Login is sent.
            if (obj.NewState == ConnectionState.Connected && this.SenderId == "")
            {
                try
                {
                    await Login();
                }
                catch (Exception)
                {
                    // Not logged in: SenderId stays empty and LoggedIn is not raised.
                }
            }

            // Raised for every state change, after any Login attempt above has finished or failed.
            if (ConnectionStateChanged != null)
            {
                // Each handler is called separately, so one that throws does not stop the rest.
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

        /// <summary>
        /// Logout clears SenderId here and then goes on to the LoggedOut branch below, which raises
        /// LoggedOut.
        /// </summary>
        protected virtual void OnDataReceived(DataFlowStruct receivedData)
        {
            //Handle login false states
            
            if (receivedData.CommandName == "Logout")
                { 
                this.SenderId = "";
            }
            {
                if (receivedData.CommandName == "Login")

                    this.SenderId = receivedData.Subscriber.SenderId;

                //here senderid is set by server so root client is getting a senderId

                if (receivedData.CommandName == "Login" && LoggedIn != null)
                {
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
                    // Reached for Heartbeat and BroadCastMessage callbacks. Login and Logout
                    // replies also land here when LoggedIn or LoggedOut has no handlers, since
                    // each earlier test includes that event's null check.
                    foreach (MessageReceivedHandler subscriber in MessageReceived.GetInvocationList())
                    {
                        ISynchronizeInvoke syncInvoke = subscriber.Target as ISynchronizeInvoke;
                        try
                        {
                            if (syncInvoke != null && syncInvoke.InvokeRequired)
                                syncInvoke.Invoke(subscriber, new object[] { this, new MessageReceivedArgs(receivedData) });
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
