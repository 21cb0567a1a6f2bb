/*
 * Defines a group key for open-table-count subscribers, made of Guid and RestaurantId, and a
 * subscriber type that carries it.
 */
#region Using Directives
using System;
#endregion

namespace ElveTia.SubscriberPack
{
    public class SubscriberGroupIdentifier_RestaurantOpenTableCountChanged : BaseSubscriberGroupIdentifier
    {
        public int RestaurantId { get; set; }

        /// <summary>
        /// Combines both fields the same way as the notification key. A null Guid makes this throw
        /// NullReferenceException.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = Guid.GetHashCode();
            hashCode = hashCode * -1521134295 + RestaurantId.GetHashCode();
            return hashCode;
        }

        /// <summary>
        /// An object of another type, or null, is never equal. Otherwise both Guid and RestaurantId
        /// must match.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (!(obj is SubscriberGroupIdentifier_RestaurantOpenTableCountChanged))
                return false;

            SubscriberGroupIdentifier_RestaurantOpenTableCountChanged b = (SubscriberGroupIdentifier_RestaurantOpenTableCountChanged)obj;

            if (b.Guid == this.Guid && b.RestaurantId == this.RestaurantId)
                return true;
            else
                return false;
        }

    }


    /// <summary>
    /// This property hides the base Subscriber's SubscriberGroupIdentifier, and GetDataFlowStruct
    /// copies its value into that base property.
    /// </summary>
    public class Subscriber_RestaurantOpenTableCountChanged : Subscriber
    {

        public SubscriberGroupIdentifier_RestaurantOpenTableCountChanged SubscriberGroupIdentifier { get; set; }

    }
}
