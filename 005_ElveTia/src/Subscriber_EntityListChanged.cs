/*
 * A subscriber whose hiding property types the group identifier as the entity-scoped kind.
 */
namespace ElveTia
{
    public class Subscriber_EntityListChanged : Subscriber
    {
        public new SubscriberGroupIdentifier_EntityListChanged SubscriberGroupIdentifier { get; set; }
    }


}
