/*
 * Identity of a subscriber: sender ID, long and friendly names, a Guid and its group.
 */
namespace ElveTia
{
    public interface ISubscriber
    {

        public string SenderId { get; set; }
        public string SenderLongName { get; set; }
        public string SenderFriendlyName { get; set; }
        public string Guid { get; set; }
        /// <summary>
        /// Typed as the BaseSubscriberGroupIdentifier class, not the IBaseSubscriberGroupIdentifier
        /// interface.
        /// </summary>
        public BaseSubscriberGroupIdentifier SubscriberGroupIdentifier { get; set; }

    }
}
