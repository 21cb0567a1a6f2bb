/*
 * Defines the delivery-status payload, the event args built from it, and subscriber types that
 * carry a restaurant-scoped group identifier. The component sends the message with placeholder
 * values in its commands. It reads the message back from change messages to fill the args.
 */
using Newtonsoft.Json;
using ElveTia.Enums;
using System;

namespace ElveTia
{ 
    public class RestaurantOpenTableDeliveryStatusChangedMessage
    {
        public RestaurantOpenTableDeliveryStatusChangedMessage(int tableId, FoodDeliveryStatus preStatus, FoodDeliveryStatus postStatus)
        {
            this.TableId = tableId;
            this.PreDeliveryStatus = preStatus;
            this.PostDeliveryStatus = postStatus;
        }

        public FoodDeliveryStatus PreDeliveryStatus { get; set; }
        public FoodDeliveryStatus PostDeliveryStatus { get; set; }
        public int TableId { get; set; }
    }
    
    /// <summary>
    /// Built in OnDataReceived from the typed message. The two statuses can be set only through
    /// this constructor.
    /// </summary>
    public class RestaurantOpenTableDeliveryStatusChangedArgs
    {
        public RestaurantOpenTableDeliveryStatusChangedArgs(int tabaleId,FoodDeliveryStatus preDeliveryStatus, FoodDeliveryStatus postDeliveryStatus)
        {
            TableId = tabaleId;
            PreDeliveryStatus = preDeliveryStatus;
            PostDeliveryStatus = postDeliveryStatus;
        }
        public int TableId { get; set; }
        public FoodDeliveryStatus PreDeliveryStatus { get; private set; }
        public FoodDeliveryStatus PostDeliveryStatus { get; private set; }
    }

    public class SubscriberGroupIdentifier_RestaurantOpenTableDeliveryStatusChanged : BaseSubscriberGroupIdentifier
    {
        //Custom Properties
        public int RestaurantId { get; set; }

        /// <summary>
        /// Combines the two hashes with a fixed multiplier, and int arithmetic wraps on overflow in
        /// the default unchecked context. Example: RestaurantId 7 gives the Guid's hash times
        /// -1521134295, plus 7.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = Guid.GetHashCode();
            hashCode = hashCode * -1521134295 + RestaurantId.GetHashCode();
            return hashCode;
        }


        /// <summary>
        /// Equal only to an instance of this type, or a subclass, with the same Guid and
        /// RestaurantId. Comparing the same two values as GetHashCode keeps equal objects at equal
        /// hashes.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (!(obj is SubscriberGroupIdentifier_RestaurantOpenTableDeliveryStatusChanged))
                return false;

            SubscriberGroupIdentifier_RestaurantOpenTableDeliveryStatusChanged subscriber;
            subscriber = (SubscriberGroupIdentifier_RestaurantOpenTableDeliveryStatusChanged)obj;
            if (subscriber.Guid == this.Guid && subscriber.RestaurantId == this.RestaurantId)
                return true;
            else
                return false;
        }
    }

    /// <summary>
    /// GetSubscriber fills this typed group identifier, and GetDataFlowStruct copies it into a base
    /// Subscriber.
    /// </summary>
    public class Subscriber_RestaurantOpenTableDeliveryStatusChanged : Subscriber
    {
        public SubscriberGroupIdentifier_RestaurantOpenTableDeliveryStatusChanged SubscriberGroupIdentifier { get; set; }
    }
}
