/*
 * Keeps a SignalR hub connection for order-line list changes of one table and turns incoming hub
 * calls into .NET events. Connect logs out and stops, or else detaches and disposes, the previous
 * connection. SetupConnection then builds a new connection, proxy and handler set, and Start is
 * awaited. On reaching Connected with an empty SenderId, the state handler sends Login3. A Login
 * or Login3 reply stores SenderId, and a Logout reply clears it. OnDataReceived picks at most one
 * event per message by CommandName and raises it per handler, marshalling when needed and
 * swallowing handler exceptions.
 */
using System; 
using System.ComponentModel;
using System.Threading.Tasks;
using Newtonsoft.Json;
using ElveTia.Enums;
using System.Collections.Generic;
using Microsoft.AspNet.SignalR.Client; 
using Microsoft.AspNet.SignalR.Client.Transports;
using System.Runtime.CompilerServices;

namespace ElveTia
{
    public partial class ClientComponent_RestaurantOrderLineListChanged  : Component 
    {
        /// <summary>
        /// Its args carry the table, the changed line id and the ChangeType, all taken from the
        /// typed message.
        /// </summary>
        public event RestaurantOrderLineListChangedHandler RestaurantOrderLineListChanged;

        public ClientComponent_RestaurantOrderLineListChanged()
        { 
            InitializeComponent(); 
            // HubMappingAddress is HubName with a leading slash. It is appended to HostUrl when
            // SetupConnection builds the connection URL.
            HubName = HubStaticValues.GetHubName(Hubs.RestaurantOrderLineListChangeNotifierHub);
            HubMappingAddress = "/" + HubStaticValues.GetHubName(Hubs.RestaurantOrderLineListChangeNotifierHub);  
        } 

        public ClientComponent_RestaurantOrderLineListChanged(IContainer container)
        {
            // Registering with the container lets the container dispose this component along with
            // the others it holds.
            container.Add(this);
            InitializeComponent();
            HubName = HubStaticValues.GetHubName(Hubs.RestaurantOrderLineListChangeNotifierHub);
            HubMappingAddress = "/" + HubStaticValues.GetHubName(Hubs.RestaurantOrderLineListChangeNotifierHub);  
        }

        /// <summary>
        /// Goes into the subscriber group identifier together with API_GUID. That identifier's
        /// Equals and GetHashCode compare both values.
        /// </summary>
        public int TableId { get; set; } 
        /// <summary>
        /// Empty means not logged in; the state handler logs in again only while this is empty, and
        /// Logout or a new connection resets it.
        /// </summary>
        public string SenderId { get; private set; } = ""; 
        /// <summary>
        /// Must be set before Connect, because SetupConnection concatenates it with
        /// HubMappingAddress to form the connection URL.
        /// </summary>
        public string HostUrl { get; set; } = "";
        public string HubMappingAddress { get; set; } = ""; 
        public string HubName { get; set; } = "";
        /// <summary>
        /// Fills both sender name fields of the subscriber.
        /// </summary>
        public string NameAsSubscriber { get; set; } = "";
      
        public string API_GUID { get; set; } = ""; 

        /// <summary>
        /// Holds the subscriptions from proxy.On. SetupConnection disposes and clears them before
        /// new ones are registered.
        /// </summary>
        protected List<IDisposable> handlers = new List<IDisposable>();


        /// <summary>
        /// Reads the properties at call time. Login after a new connection sends an empty SenderId,
        /// and later commands send the id from the Login reply.
        /// </summary>
        protected Subscriber_RestaurantOrderLineListChanged GetSubscriber()
        {
            return new Subscriber_RestaurantOrderLineListChanged()
                                                                { SenderFriendlyName = NameAsSubscriber, 
                                                                  SenderId = SenderId, 
                                                                  Guid = API_GUID, 
                                                                  SenderLongName = NameAsSubscriber, 
                                                                  SubscriberGroupIdentifier = new SubscriberGroupIdentifier_RestaurantOrderLineListChanged()
                                                                                              { TableId = TableId, 
                                                                                                Guid = API_GUID }
                                                                }; 
        }

        /// <summary>
        /// Also receives Login or change messages whose own event has no subscribers. Logout
        /// messages never reach it, with or without LoggedOut subscribers.
        /// </summary>
        public event MessageReceivedHandler MessageReceived;
        public event ConnectionStateChangedHandler ConnectionStateChanged;
        public event LoggedInHandler LoggedIn;
        public event LoggedOutHandler LoggedOut;
         

        /// <summary>
        /// Five hub method names map to the same callback. OnDataReceived routes by the CommandName
        /// inside the JSON, not by the hub method that delivered it.
        /// </summary>
        public virtual void AssignHubMethods(IHubProxy proxy)
        { 
            // ToString on the object argument must give back the JSON text for OnDataReceived to
            // parse.
            handlers.Add(proxy.On<object>("RestaurantOrderLineListChanged", (message) => this.OnDataReceived(message.ToString()))); 
            handlers.Add(proxy.On<object>("BroadCastMessage", (message) => this.OnDataReceived(message.ToString())));  
            handlers.Add(proxy.On<object>("Heartbeat", (message) => this.OnDataReceived(message.ToString())));
            handlers.Add(proxy.On<object>("Login", (message) => this.OnDataReceived(message.ToString()))); 
            handlers.Add(proxy.On<object>("Logout", (message) => this.OnDataReceived(message.ToString()))); 
        }

        /// <summary>
        /// Second parse of the same JSON, done only for change messages that have subscribers.
        /// </summary>
        private DataFlowStruct_RestaurantOrderLineListChanged GetTypedDataFlowStruct(string json)
        { 
            return JsonConvert.DeserializeObject<DataFlowStruct_RestaurantOrderLineListChanged>(json); 
        }

        /// <summary>
        /// Untyped parse used for CommandName and Subscriber, and passed whole to MessageReceived.
        /// </summary>
        private DataFlowStruct GetDataFlowStruct(string json)
        { 
            return JsonConvert.DeserializeObject<DataFlowStruct>(json);
        }

        protected virtual void OnDataReceived(string json)
        {
            // If the JSON cannot be parsed, the exception leaves this method, since no catch
            // surrounds the parse.
            DataFlowStruct message = GetDataFlowStruct(json);

            // Logout with no LoggedOut subscribers only clears SenderId here; otherwise the later
            // Logout branch clears it and raises LoggedOut.
            if (message.CommandName == "Logout" && LoggedOut == null)
            { 
                SenderId = ""; 
            }
            else
            { 
                // Stored before LoggedIn is raised, so handlers already see the new SenderId.
                // Login3 is the command this class sends.
                if (message.CommandName == "Login" || message.CommandName == "Login3")
                    SenderId = message.Subscriber.SenderId;

                // The branches form one else-if chain, giving at most one event per message. A
                // change message with no RestaurantOrderLineListChanged subscribers skips this
                // branch and reaches MessageReceived instead.
                if (message.CommandName == "RestaurantOrderLineListChanged" && RestaurantOrderLineListChanged != null)
                {
                    DataFlowStruct_RestaurantOrderLineListChanged receivedData = GetTypedDataFlowStruct(json); 
                    RestaurantOrderLineListChangedArgs args = new RestaurantOrderLineListChangedArgs(receivedData.Message.TableId,receivedData.Message.ChangedOrderLineId, receivedData.Message.ChangeType);
                    // Delegates are called one at a time, and each one's exceptions are swallowed,
                    // so a failing or marshalled handler does not stop the rest.
                    foreach (RestaurantOrderLineListChangedHandler singleCast in RestaurantOrderLineListChanged.GetInvocationList())
                    {
                        // When the target is an ISynchronizeInvoke that reports InvokeRequired,
                        // such as a Windows Forms control called off its UI thread, the call is
                        // marshalled with Invoke. Invoke waits for the handler to return.
                        System.ComponentModel.ISynchronizeInvoke syncInvoke = singleCast.Target as System.ComponentModel.ISynchronizeInvoke;

                        try
                        {
                            if ((syncInvoke != null) && (syncInvoke.InvokeRequired))
                            {
                                syncInvoke.Invoke(singleCast, new object[] { this, args });
                            }
                            else
                            {
                                singleCast(this, args);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                else if ((message.CommandName == "Login" || message.CommandName == "Login3") && LoggedIn != null)
                {
                    // A fresh LoggedInArgs per handler carries the id from the reply's Subscriber.
                    foreach (LoggedInHandler singleCast in LoggedIn.GetInvocationList())
                    {
                        System.ComponentModel.ISynchronizeInvoke syncInvoke = singleCast.Target as System.ComponentModel.ISynchronizeInvoke;

                        try
                        {
                            if ((syncInvoke != null) && (syncInvoke.InvokeRequired))
                                syncInvoke.Invoke(singleCast, new object[] { this, new LoggedInArgs(message.Subscriber.SenderId) });
                            else
                                singleCast(this, new LoggedInArgs(message.Subscriber.SenderId));
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                else if (message.CommandName == "Logout" && LoggedOut != null)
                {
                    SenderId = "";
                    foreach (LoggedOutHandler singleCast in LoggedOut.GetInvocationList())
                    {
                        System.ComponentModel.ISynchronizeInvoke syncInvoke = singleCast.Target as System.ComponentModel.ISynchronizeInvoke;
                        try
                        {
                            if ((syncInvoke != null) && (syncInvoke.InvokeRequired))
                                syncInvoke.Invoke(singleCast, new object[] { this, new LoggedOutArgs() });
                            else
                                singleCast(this, new LoggedOutArgs());
                        }
                        catch (Exception)
                        {
                        }

                    }
                }
                else if (MessageReceived != null)
                {
                    // Handlers receive the untyped struct and must read CommandName themselves.
                    foreach (MessageReceivedHandler singleCast in MessageReceived.GetInvocationList())
                    {
                        System.ComponentModel.ISynchronizeInvoke syncInvoke = singleCast.Target as System.ComponentModel.ISynchronizeInvoke;

                        try
                        {
                            if ((syncInvoke != null) && (syncInvoke.InvokeRequired))
                            {
                                syncInvoke.Invoke(singleCast, new object[] { this, new MessageReceivedArgs(message) });
                            }
                            else
                            {
                                singleCast(this, new MessageReceivedArgs(message));
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
        }


        public async Task Login()
        { 
            string command_name = "Login3"; 
            await this.PerformCommand(command_name
                                                , new DataFlowStruct_RestaurantOrderLineListChanged()
                                                {
                                                    Subscriber = GetSubscriber(),
                                                    CommandName = command_name,
                                                    Message = new RestaurantOrderLineListChangedMessage(0,0, ChangeType.Unkown ),
                                                    CreationDate = DateTime.Now
                                                }
                                );          
        }

        public int CheckConnectionEveryMillisecond { get; set; } 
        public IHubProxy Proxy { get; set; } 
        public HubConnection Connection { get; set; } 
        /// <summary>
        /// Throws when Connection is null, which is why PerformCommand tests for null before
        /// reading it.
        /// </summary>
        public ConnectionState ConnectionState => this.Connection.State;

        /// <summary>
        /// Connects first when needed and waits for the start to complete; a failed invoke is
        /// silently dropped.
        /// </summary>
        public async Task PerformCommand(string commandName, DataFlowStruct_RestaurantOrderLineListChanged messageStruct = null)
        { 
            // The null test comes first, because ConnectionState would dereference Connection.
            // Connect swallows its failures, so the invoke below can still be attempted on a
            // connection that did not start.
            if (Connection == null || ConnectionState != ConnectionState.Connected)
                await Connect();
            try
            { 
                if(messageStruct==null)
                    await Proxy.Invoke(commandName);
                else
                    await Proxy.Invoke(commandName, messageStruct); 
            }
            catch
            { 
            }
        }
         

        /// <summary>
        /// Leaves SenderId unchanged locally. It is cleared when a Logout message comes back or
        /// when SetupConnection runs.
        /// </summary>
        public async Task Logout()
        {
            string command_name = "Logout";
            await this.PerformCommand(command_name
                                                           , new DataFlowStruct_RestaurantOrderLineListChanged()
                                                           {
                                                               Subscriber = GetSubscriber(),
                                                               CommandName = command_name,
                                                               Message = new RestaurantOrderLineListChangedMessage(0,0, ChangeType.Unkown),
                                                               CreationDate = DateTime.Now
                                                           }
                                           );  
        }

        /// <summary>
        /// A Heartbeat message that comes in has no branch of its own, so it goes to
        /// MessageReceived.
        /// </summary>
        public async Task Heartbeat()
        {
            string commandName = "Heartbeat";
            await this.PerformCommand("Heartbeat", new DataFlowStruct_RestaurantOrderLineListChanged()
            {
                CommandName = commandName,
                Message = new RestaurantOrderLineListChangedMessage(0,0, ChangeType.Unkown),
                Subscriber = GetSubscriber(),
                CreationDate = DateTime.Now
            }); 
        }

        /// <summary>
        /// A live connection is logged out and stopped through StopConnect. Any other existing
        /// connection is detached and disposed here, because SetupConnection in this class
        /// overwrites Connection without touching the old one. Failures, including one in Start,
        /// are swallowed.
        /// </summary>
        public virtual async Task Connect()
        {
            try
            {
                if (Connection != null && Connection.State == ConnectionState.Connected)
                    await this.StopConnect();
                else if (Connection != null)
                {
                    Connection.StateChanged -= Connection_StateChanged;
                    Connection.Dispose();
                }
                
                // Rebuilding resets SenderId, so the Connected transition after Start triggers
                // Login.
                SetupConnection();
                await Connection.Start();
            }
            catch
            {              
            }
        }

        /// <summary>
        /// Acts only on a Connected connection. Logout is sent first, while the link is up, and
        /// then the connection is stopped.
        /// </summary>
        public virtual async Task StopConnect()
        {
            if (Connection != null)
            {
                if (Connection.State == ConnectionState.Connected)
                {
                    await Logout();
                    Connection?.Stop();
                }
            }
        }

        /// <summary>
        /// Returns without waiting for the start to complete. Connection must already be set up.
        /// </summary>
        public virtual void StartConnect()
        {
            Connection.Start();
        }

        /// <summary>
        /// Must precede Start, because the proxy and handler registrations are made here. It
        /// assigns Connection without detaching the previous one; Connect handles that beforehand.
        /// </summary>
        public virtual void SetupConnection()
        {
            // useDefaultUrl: false keeps the URL as given rather than appending the default
            // /signalr path.
            Connection = new HubConnection(HostUrl + HubMappingAddress, useDefaultUrl: false); 
            SenderId = "";

            //subscribe to connection changed, so as to authorize this client for connection. 
            Connection.StateChanged -= Connection_StateChanged;
            Connection.StateChanged += Connection_StateChanged;

            // Each connection gets a new proxy. The old proxy's handlers are disposed below.
            Proxy = Connection.CreateHubProxy(HubName);
             
            // Dispose and clear handlers, 
            foreach (IDisposable handler in handlers)
            {
                handler.Dispose();
            }
            handlers.Clear();

            // Subscribe to the events
            AssignHubMethods(Proxy);
        }

        /// <summary>
        /// This is async void because it is a StateChanged callback. Login errors are caught here
        /// because nothing awaits this method.
        /// </summary>
        private async void Connection_StateChanged(StateChange obj)
        {
            //if the client is connected, get connection authorization
            if (obj.NewState == ConnectionState.Connected)
            {
                // Only an empty SenderId triggers Login. Returning to Connected on the same
                // connection with SenderId still set sends no second login.
                if (SenderId == "")
                {
                    try
                    {
                        await Login();
                    }
                    catch { }
                } 
            }

            // Raised only after any Login above has completed, because that call is awaited first.
            if (ConnectionStateChanged != null)
            {
                foreach (ConnectionStateChangedHandler singleCast in ConnectionStateChanged.GetInvocationList())
                {
                    System.ComponentModel.ISynchronizeInvoke syncInvoke = singleCast.Target as System.ComponentModel.ISynchronizeInvoke;
                    try
                    {
                        if ((syncInvoke != null) && (syncInvoke.InvokeRequired))
                            syncInvoke.Invoke(singleCast, new object[] { this, new ConnectionStateChangedArgs(obj) });
                        else
                            singleCast(this, new ConnectionStateChangedArgs(obj));
                    }
                    catch (Exception)
                    {
                    } 
                }
            }
        }
    }
}
