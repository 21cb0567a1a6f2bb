/*
 * Defines a group key for restaurant-notification subscribers, built from Guid and RestaurantId,
 * and a subscriber type carrying that key.
 */
#region Using Directives
using System;
#endregion

namespace ElveTia.SubscriberPack
{
    public class SubscriberGroupIdentifier_RestaurantNotification : BaseSubscriberGroupIdentifier
    {
        public int RestaurantId { get; set; }

        /// <summary>
        /// Example: a Guid hash of 2 and RestaurantId 7 give 2 * -1521134295, which wraps in the
        /// default unchecked context to 1252698706, plus 7 gives 1252698713.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = Guid.GetHashCode();
            hashCode = hashCode * -1521134295 + RestaurantId.GetHashCode();
            return hashCode;
        }

        /// <summary>
        /// Equal only to the same type or a subclass with an equal Guid and RestaurantId, matching
        /// the fields GetHashCode uses.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (!(obj is SubscriberGroupIdentifier_RestaurantNotification))
                return false;

            SubscriberGroupIdentifier_RestaurantNotification b = (SubscriberGroupIdentifier_RestaurantNotification)obj;

            if (b.Guid == this.Guid && b.RestaurantId == this.RestaurantId)
                return true;
            else
                return false;
        }

    }


    /// <summary>
    /// Declaring SubscriberGroupIdentifier again hides the base Subscriber's property, so code
    /// holding a Subscriber reference sees the base value.
    /// </summary>
    public class Subscriber_RestaurantNotification : Subscriber
    {

        public SubscriberGroupIdentifier_RestaurantNotification SubscriberGroupIdentifier { get; set; }

    }
}
