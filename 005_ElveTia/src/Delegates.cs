/*
 * Event handler signatures for hub notifications, message receipt and login or logout, each
 * following the standard .NET event pattern of a sender object plus its own argument type.
 */
namespace ElveTia
{
    public delegate void RestaurantNotificationHandler(object sender, RestaurantNotificationArgs e);
    public delegate void RestaurantOrderLineListChangedHandler(object sender, RestaurantOrderLineListChangedArgs e);
    public delegate void RestaurantOpenTableDeliveryStatusChangedHandler(object sender, RestaurantOpenTableDeliveryStatusChangedArgs e);
    public delegate void RestaurantOpenTableCountChangedHandler(object sender, RestaurantOpenTableCountChangedArgs e);
    /// <summary>
    /// IHubClientComponent declares its MessageReceived event with this type.
    /// </summary>
    public delegate void MessageReceivedHandler(object sender, MessageReceivedArgs e);
    public delegate void LoggedOutHandler(object sender, LoggedOutArgs e);
    public delegate void LoggedInHandler(object sender, LoggedInArgs e);
}
