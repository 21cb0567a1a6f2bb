/*
 * Defines the order-line change payload, its event args, and subscriber types whose group
 * identifier is scoped to a table. Commands send the message with zeros and ChangeType.Unkown.
 * Change messages are read back into the args.
 */
using Newtonsoft.Json;
using ElveTia.Enums;
using System;

namespace ElveTia
{
    /// <summary>
    /// This structures would be defined according to need
    /// They become the properties attached as arguments passed to each event function
    /// </summary>
    public class RestaurantOrderLineListChangedMessage
    {
        public RestaurantOrderLineListChangedMessage(int tableId, int changedOrderLineId, ChangeType changeType)
        {
            this.TableId = tableId;
            this.ChangedOrderLineId = changedOrderLineId;
            this.ChangeType = changeType;
        }
        public int ChangedOrderLineId { get; set; }
        public int TableId { get; set; }
        public ChangeType ChangeType { get; set; }
    }
    
    /// <summary>
    /// OnDataReceived creates these from the typed message. The line id and change type can be set
    /// only through this constructor.
    /// </summary>
    public class RestaurantOrderLineListChangedArgs
    {
        public RestaurantOrderLineListChangedArgs(int tabaleId,int changedOrderLineId, ChangeType changeType)
        {
            TableId = tabaleId;
            ChangedOrderLineId = changedOrderLineId;
            this.ChangeType = changeType;
        }
        //each args(custom)
        public int TableId { get; set; }
        public int ChangedOrderLineId { get; private set; }
        public ChangeType ChangeType { get; private set; }
    }

    public class SubscriberGroupIdentifier_RestaurantOrderLineListChanged : BaseSubscriberGroupIdentifier
    {
        //Custom Properties
        public int TableId { get; set; }

        /// <summary>
        /// Mixes the Guid's hash and TableId with a fixed multiplier, wrapping on int overflow in
        /// the default unchecked context. Example: TableId 3 gives the Guid's hash times
        /// -1521134295, plus 3.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = Guid.GetHashCode();
            hashCode = hashCode * -1521134295 + TableId.GetHashCode();
            return hashCode;
        }


        /// <summary>
        /// Returns true only for this type, or a subclass, with matching Guid and TableId. These
        /// are the same two values the hash uses, so equal identifiers hash alike.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (!(obj is SubscriberGroupIdentifier_RestaurantOrderLineListChanged))
                return false;

            SubscriberGroupIdentifier_RestaurantOrderLineListChanged subscriber;
            subscriber = (SubscriberGroupIdentifier_RestaurantOrderLineListChanged)obj;
            if (subscriber.Guid == this.Guid && subscriber.TableId == this.TableId)
                return true;
            else
                return false;
        }
    }

    /// <summary>
    /// Adds the table-scoped group identifier that GetSubscriber fills and GetDataFlowStruct copies
    /// into a base Subscriber.
    /// </summary>
    public class Subscriber_RestaurantOrderLineListChanged : Subscriber
    {
        public SubscriberGroupIdentifier_RestaurantOrderLineListChanged SubscriberGroupIdentifier { get; set; }
    }
}
