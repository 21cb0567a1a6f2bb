/*
 * Receiver groups that a restaurant notification can target.
 */
using Microsoft.AspNet.SignalR.Client.Http;
using Microsoft.AspNet.SignalR.Client.Hubs;
using Microsoft.AspNet.SignalR.Client.Infrastructure;
using Microsoft.AspNet.SignalR.Client.Transports;

namespace ElveTia
{
    public enum RestaurantNotificationReceiverGroupEnum
    {
        /// <summary>
        /// Values are implicit, so All is 0 and the default value.
        /// </summary>
        All, Waiters, Kitchen, Cashiers, SpecificCashier, SpecificCashStation, Admin, SpecificEmployee
    }
}
