/*
 * Contract for a SignalR client component: it connects to HostUrl by HubName, exposes its
 * HubConnection and IHubProxy, declares a MessageReceived event, and offers connect, stop,
 * heartbeat and command calls as Tasks.
 */
using Microsoft.AspNet.SignalR.Client;

namespace ElveTia
{
    public interface IHubClientComponent
    {
        string HostUrl { get; set; }
        string HubName { get; set; }
        string NameAsSubscriber { get; set; }
        int CheckConnectionEveryMilisecond { get; set; }
        IHubProxy Proxy { get; set; }
        HubConnection Connection { get; set; }
        /// <summary>
        /// Only readable here, while Connection and Proxy can be replaced through their setters.
        /// </summary>
        ConnectionState ConnectionState { get; }
        event MessageReceivedHandler MessageReceived;

        string API_GUID { get; set; }


        /// <summary>
        /// Because message defaults to null, a command can be sent with no data.
        /// </summary>
        Task PerformCommand(string commandName, DataFlowStruct message = null);
        Task Heartbeat();
        Task Connect();
        Task StopConnect();
        void StartConnect();
        void SetupConnection();
        /// <summary>
        /// Takes the proxy as a parameter instead of reading the Proxy property.
        /// </summary>
        void AssignHubMethods(IHubProxy proxy);


    }
}
