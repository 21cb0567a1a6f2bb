/*
 * Typed payload for the restaurant-notification hub. The client builds it in PerformCommand calls
 * and parses it from pushed JSON when a notification arrives. GetDataFlowStruct converts it to the
 * shared DataFlowStruct shape.
 */
using System;
using ElveTia.SubscriberPack;

namespace ElveTia
{
    public class DataFlowStruct_RestaurantNotification
    {
        public RestaurantNotificationMessage Message { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime HubActDate { get; set; }
        /// <summary>
        /// Defaults to "", so a payload built without a command name carries "" rather than null.
        /// </summary>
        public string CommandName { get; set; } = "";
        public Subscriber_RestaurantNotification Subscriber { get; set; }


        /// <summary>
        /// Message and SubscriberGroupIdentifier are assigned by reference, not copied. A null
        /// Subscriber throws NullReferenceException.
        /// </summary>
        public DataFlowStruct GetDataFlowStruct()
        {
            return new DataFlowStruct()
            {
                HubActDate = this.HubActDate,
                CommandName = CommandName,
                CreationDate = CreationDate,
                Message = Message,
                Subscriber = new Subscriber()
                {
                    Guid = Subscriber.Guid,
                    SenderFriendlyName = Subscriber.SenderFriendlyName,
                    SenderId = Subscriber.SenderId,
                    SenderLongName = Subscriber.SenderLongName,
                    SubscriberGroupIdentifier = Subscriber.SubscriberGroupIdentifier

                }
            };
        }
    
    }
}
