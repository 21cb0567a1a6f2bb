/*
 * Keeps a client SignalR connection to the open-table-count hub and turns pushed payloads into
 * .NET events. Connect replaces the connection and proxy through SetupConnection, re-registers the
 * receive callbacks and starts it. Reaching Connected with no SenderId makes
 * Connection_StateChanged send Login, whose command name here is "Login4". Outgoing commands pass
 * through PerformCommand, which reconnects first when needed. OnDataReceived reads each payload's
 * CommandName, updates SenderId and raises one event, marshalling handlers onto their owner's
 * thread when needed.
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
    /// A Component subclass, so a designer container can own it and dispose it.
    /// </summary>
    public class ClientComponent_RestaurantOpenTableCountChanged : Component
    {
        /// <summary>
        /// Raised only for payloads whose CommandName is "RestaurantOpenTableCountChanged".
        /// Handlers get the TableId and ChangeType from the typed Message.
        /// </summary>
        public event RestaurantOpenTableCountChangedHandler RestaurantOpenTableCountChanged;
        /// <summary>
        /// Copied into the group identifier of each outgoing payload that GetSubscriber builds.
        /// </summary>
        public int RestaurantId { get; set; }
        /// <summary>
        /// Empty means "not logged in". A Connected state change with an empty SenderId triggers an
        /// automatic Login, and any incoming Logout or a new connection resets it to empty.
        /// </summary>
        public string SenderId { get; private set; } = "";
        /// <summary>
        /// SetupConnection appends HubMappingAddress directly to this to form the connection URL.
        /// </summary>
        public string HostUrl { get; set; } = "";
        public string HubMappingAddress { get; set; } = "";
        public string HubName { get; set; } = "";
        public string NameAsSubscriber { get; set; } = "";
        /// <summary>
        /// Used as the Guid of both the subscriber and its group identifier. The group identifier's
        /// Equals and GetHashCode depend on it.
        /// </summary>
        public string API_GUID { get; set; } = "";
        /// <summary>
        /// Subscriptions from proxy.On. They are disposed and cleared on every SetupConnection
        /// before AssignHubMethods registers new ones.
        /// </summary>
        protected List<IDisposable> handlers = new List<IDisposable>();

        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// HubName and HubMappingAddress both come from the open-table-count hub enum value; the
        /// mapping address gets a leading "/".
        /// </summary>
        public ClientComponent_RestaurantOpenTableCountChanged()
        {
            InitializeComponent();
            HubName = HubStaticValues.GetHubName(Hubs.RestaurantOpenTableCountChangeNotifierHub);
            HubMappingAddress = "/" + HubStaticValues.GetHubName(Hubs.RestaurantOpenTableCountChangeNotifierHub);


        }

        public ClientComponent_RestaurantOpenTableCountChanged(IContainer container)
        {
            // Registering with the container makes the container dispose this component.
            container.Add(this);

            InitializeComponent();
            HubName = HubStaticValues.GetHubName(Hubs.RestaurantOpenTableCountChangeNotifierHub);
            HubMappingAddress = "/" + HubStaticValues.GetHubName(Hubs.RestaurantOpenTableCountChangeNotifierHub);


        }


        /// <summary>
        /// The ?? operators turn a null NameAsSubscriber into "", so both name fields are never
        /// null. SenderId is sent as it is, which is empty after a new connection.
        /// </summary>
        protected Subscriber_RestaurantOpenTableCountChanged GetSubscriber()
        {
            Subscriber_RestaurantOpenTableCountChanged sub = new Subscriber_RestaurantOpenTableCountChanged()
            {
                SenderFriendlyName = NameAsSubscriber??"",
                SenderId = SenderId,
                Guid = API_GUID,  
                SenderLongName = NameAsSubscriber??"",
                SubscriberGroupIdentifier = new SubscriberGroupIdentifier_RestaurantOpenTableCountChanged()
                {
                    RestaurantId = RestaurantId,
                    Guid = API_GUID
                }
            };
            return sub;
        }

        /// <summary>
        /// Five method names share one callback. Routing happens later on the payload's
        /// CommandName, so "Login" here and the "Login4" command meet in the same place.
        /// </summary>
        public virtual void AssignHubMethods(IHubProxy proxy)
        {
            handlers.Add(proxy.On<object>(nameof(RestaurantOpenTableCountChanged), message => OnDataReceived(message.ToString())));
            handlers.Add(proxy.On<object>("BroadCastMessage", message => OnDataReceived(message.ToString())));
            handlers.Add(proxy.On<object>(nameof(Heartbeat), message => OnDataReceived(message.ToString())));
                        handlers.Add(proxy.On<object>(nameof(Login), message => OnDataReceived(message.ToString())));
            handlers.Add(proxy.On<object>(nameof(Logout), message => OnDataReceived(message.ToString())));
                     
            
        }





        /// <summary>
        /// Typed re-parse of the same JSON, done only for count-change payloads.
        /// </summary>
        private DataFlowStruct_RestaurantOpenTableCountChanged GetTypedDataFlowStruct(string json)
        {
            return JsonConvert.DeserializeObject<DataFlowStruct_RestaurantOpenTableCountChanged>(json);
        }

        /// <summary>
        /// First, untyped parse of every payload, used to read CommandName and Subscriber.
        /// </summary>
        private DataFlowStruct GetDataFlowStruct(string json)
        {
            return JsonConvert.DeserializeObject<DataFlowStruct>(json);
        }

        /// <summary>
        /// Example trace for CommandName "Login4" with LoggedIn subscribed: SenderId takes the
        /// payload's value and LoggedIn fires. With LoggedIn empty, MessageReceived fires instead.
        /// </summary>
        protected virtual void OnDataReceived(string json)
        {
            DataFlowStruct dataFlowStruct = GetDataFlowStruct(json);
            // After this reset, execution continues into the block that follows, so a Logout
            // payload reaches the LoggedOut branch too.
            if (dataFlowStruct.CommandName == "Logout")
            {
                SenderId = "";
            }
            {
                // Accepts both "Login" and "Login4"; "Login4" is what this class sends.
                if (dataFlowStruct.CommandName == "Login" || dataFlowStruct.CommandName == "Login4")
                    SenderId = dataFlowStruct.Subscriber.SenderId;
                // At most one event is raised per payload. A count-change payload with no
                // RestaurantOpenTableCountChanged subscribers falls through to MessageReceived.
                if (dataFlowStruct.CommandName == nameof(RestaurantOpenTableCountChanged) && RestaurantOpenTableCountChanged != null)
                {

                    DataFlowStruct_RestaurantOpenTableCountChanged dataStr = GetTypedDataFlowStruct(json);
                    // Built once and shared by all receivers. Its setters are private, so handlers
                    // cannot change it for one another.
                    RestaurantOpenTableCountChangedArgs receivedArgs = new RestaurantOpenTableCountChangedArgs(
                        dataStr.Message.TableId
                    , dataStr.Message.ChangeType);

                    // Every receiver is invoked on its own, and its exception is swallowed, so the
                    // receivers after it still run.
                    foreach (RestaurantOpenTableCountChangedHandler receiver in RestaurantOpenTableCountChanged.GetInvocationList())
                    {
                        var syncInvoke = receiver.Target as System.ComponentModel.ISynchronizeInvoke;
                        try
                        {
                            // When the receiver's target is an ISynchronizeInvoke that reports
                            // InvokeRequired, the call is marshalled and waits for completion on
                            // that thread.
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
                else if ((dataFlowStruct.CommandName == "Login" || dataFlowStruct.CommandName == "Login4") && LoggedIn != null)
                {
                    // Each receiver gets a new LoggedInArgs holding the SenderId just stored.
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
                    // LoggedOut runs after SenderId has been cleared above.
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
                    // Catch-all for Heartbeat, BroadCastMessage, unknown commands and dedicated
                    // events that have no subscribers. It passes the untyped DataFlowStruct.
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
        /// Sends "Login4" with a placeholder message of table 0 and ChangeType.Unkown. SenderId
        /// arrives later in an incoming Login or Login4 payload.
        /// </summary>
        public async Task Login()
        {
            var commandName = "Login4";
            await PerformCommand(commandName, new DataFlowStruct_RestaurantOpenTableCountChanged() { Subscriber = GetSubscriber(), CommandName = commandName, Message = new RestaurantOpenTableCountChangedMessage(0, ChangeType.Unkown), CreationDate = DateTime.Now });
        }


        public event MessageReceivedHandler MessageReceived;
        /// <summary>
        /// Raised for every connection state change, after any automatic Login has been awaited.
        /// </summary>
        public event ConnectionStateChangedHandler ConnectionStateChanged;
        






        public event LoggedInHandler LoggedIn;
        public event LoggedOutHandler LoggedOut;


        public int CheckConnectionEveryMillisecond { get; set; }



        /// <summary>
        /// Replaced on each SetupConnection, so references kept earlier go stale.
        /// </summary>
        public IHubProxy Proxy { get; set; }
        public HubConnection Connection { get; set; }
        /// <summary>
        /// Dereferences Connection, so reading it before SetupConnection throws
        /// NullReferenceException.
        /// </summary>
        public ConnectionState ConnectionState => Connection.State;

        /// <summary>
        /// Reconnects whenever the state is not Connected. Connect awaits the start of the
        /// connection before the Invoke below runs. Invoke failures are swallowed.
        /// </summary>
        public async Task PerformCommand(string commandName, DataFlowStruct_RestaurantOpenTableCountChanged messageStruct = null)
        {
            // Connection is tested for null first so that ConnectionState is only read when a
            // connection exists.
            if ((Connection == null || ConnectionState != ConnectionState.Connected))
                await Connect();
            try
            {

                // With no messageStruct, the hub method is invoked with no arguments.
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
        /// If the connection is down, PerformCommand first reconnects, and that starts the
        /// automatic Login before this Logout is invoked.
        /// </summary>
        public async Task Logout()
        {
            var commandName = "Logout";
            await PerformCommand(commandName, new DataFlowStruct_RestaurantOpenTableCountChanged() { Subscriber = GetSubscriber(), CommandName = commandName, Message = new RestaurantOpenTableCountChangedMessage(0, ChangeType.Unkown), CreationDate = DateTime.Now });
        }

        /// <summary>
        /// The literal "Heartbeat" equals commandName2, so the command and the payload's
        /// CommandName match.
        /// </summary>
        public async Task Heartbeat()
        {
            var commandName2 = "Heartbeat";
            await PerformCommand("Heartbeat", new DataFlowStruct_RestaurantOpenTableCountChanged() { CommandName = commandName2, Message = new RestaurantOpenTableCountChangedMessage(0, ChangeType.Unkown), Subscriber = GetSubscriber(), CreationDate = System.DateTime.Now });
     
        }


        /// <summary>
        /// Only a Connected connection is stopped here, through StopConnect, which sends Logout
        /// first. SetupConnection then unhooks and disposes any previous connection, creates a new
        /// one and clears SenderId. Start reaching Connected triggers Login, and failures are
        /// swallowed.
        /// </summary>
        public virtual async Task Connect()
        {
            try
            {
                if (Connection != null)
                    if (Connection.State == ConnectionState.Connected)
                        await StopConnect();
                SetupConnection();
                await Connection.Start();
            }
            catch
            {
            }


        }
        /// <summary>
        /// Does nothing unless the state is Connected. Logout goes out before Stop, while the
        /// connection is still open.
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
        /// Starts the connection without awaiting it. Connection must already exist, or this throws
        /// NullReferenceException.
        /// </summary>
        public virtual void StartConnect()
        {
            Connection.Start();
        }
        public virtual void SetupConnection()
        {
            // The old connection's StateChanged handler is removed before disposal, so its late
            // state changes cannot raise events on this component.
            if (Connection != null)
            {
                Connection.StateChanged -= Connection_StateChanged;
                Connection.Dispose();
            }
            // With useDefaultUrl false, the URL is used exactly as HostUrl plus HubMappingAddress,
            // with no "/signalr" appended.
            Connection = new HubConnection(HostUrl + HubMappingAddress, false);
            // An empty SenderId makes the coming Connected state trigger Login.
            SenderId = "";
            Connection.StateChanged -= Connection_StateChanged;
            Connection.StateChanged += Connection_StateChanged;
            Proxy = Connection.CreateHubProxy(HubName);

            // Disposes the old proxy's subscriptions so that only the new proxy's callbacks
            // remain.
            foreach (var item in handlers)
            {
                item.Dispose();
            }
            handlers.Clear();
            AssignHubMethods(Proxy);

        }
        /// <summary>
        /// An async void event handler, so Login exceptions are caught here because there is no
        /// caller to reach.
        /// </summary>
        private async void Connection_StateChanged(StateChange obj)
        {
            // A SenderId that is already set suppresses Login on a later Connected state of the
            // same connection.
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
            // Forwarded for every state change, including the one that just triggered Login.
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
