/*
 * The identity sent with each command: the server-assigned SenderId, two display names, a Guid and
 * a group identifier.
 */
using System;

namespace ElveTia
{
    public class Subscriber : ISubscriber
    {
        public BaseSubscriberGroupIdentifier SubscriberGroupIdentifier { get; set; }
        public string SenderId { get; set; } = "";
        public string SenderLongName { get; set; } = "";
        public string SenderFriendlyName { get; set; } = "";
        public string Guid { get; set; } = "";

  
    }

}
