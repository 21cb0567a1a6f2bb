/*
 * Holds the body of a restaurant notification and the event-args class that mirrors it.
 * OnDataReceived copies a received message's four fields into RestaurantNotificationArgs before
 * raising the event.
 */
#region Using Directives



#endregion

namespace ElveTia
{
    public class RestaurantNotificationMessage
    {
        /// <summary>
        /// receiverId defaults to 0. Login, Logout and Heartbeat pass empty strings, the All group
        /// and 0 as placeholder content.
        /// </summary>
        public RestaurantNotificationMessage(string senderName, RestaurantNotificationReceiverGroupEnum receiverGroup, string notification, int receiverId=0)
        {
            SenderName = senderName;
            ReceiverGroup = receiverGroup;
            NotificationMessage = notification;
            ReceiverId = receiverId;
        }
        public string SenderName { get; set; }
        public RestaurantNotificationReceiverGroupEnum ReceiverGroup { get; set; }
        public int ReceiverId { get; set; }
        public string NotificationMessage { get; set; }
    }
    /// <summary>
    /// Mirrors the message's fields in a separate object, so handlers do not hold the parsed
    /// payload itself.
    /// </summary>
    public class RestaurantNotificationArgs
    {
        public RestaurantNotificationArgs(string senderName, RestaurantNotificationReceiverGroupEnum receiverGroup, string notification, int receiverId = 0)
        {
            SenderName = senderName;
            ReceiverGroup = receiverGroup;
            NotificationMessage = notification;
            ReceiverId = receiverId;
        }
        public string SenderName { get; set; }
        public RestaurantNotificationReceiverGroupEnum ReceiverGroup { get; set; }
        public int ReceiverId { get; set; }
        public string NotificationMessage { get; set; }
    }
}
