/*
 * Carries a typed delivery-status message with its command name, timestamps and subscriber, and
 * converts it to the general DataFlowStruct. The conversion copies the subscriber's fields into a
 * new base Subscriber. It shares the Message and group identifier objects by reference, so
 * changing them through either struct affects both. Subscriber must be set before
 * GetDataFlowStruct is called, since it is dereferenced there.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using static System.Net.Mime.MediaTypeNames;

namespace ElveTia
{
    /// <summary>
    /// This is the class used to pass events and commands  between the hub and the clients
    /// </summary>
    public class DataFlowStruct_RestaurantOpenTableDeliveryStatusChanged
    {
        public RestaurantOpenTableDeliveryStatusChangedMessage Message { get; set; }
        public string CommandName { get; set; } = "";
        public DateTime CreationDate { get; set; }
        public DateTime HubActDate { get; set; }
        public Subscriber_RestaurantOpenTableDeliveryStatusChanged Subscriber { get; set; }

        public DataFlowStruct GetDataFlowStruct()
        {
            return new DataFlowStruct()
            {
                HubActDate = HubActDate,
                CommandName = this.CommandName,
                CreationDate = CreationDate,
                Message = Message,
                Subscriber = new Subscriber()
                {
                    Guid = this.Subscriber.Guid,
                    SenderFriendlyName = this.Subscriber.SenderFriendlyName,
                    SenderId = this.Subscriber.SenderId,
                    SenderLongName = this.Subscriber.SenderLongName,
                    SubscriberGroupIdentifier = this.Subscriber.SubscriberGroupIdentifier
                }                
            };
        }
    }
}
