namespace ElveTia
{
    /// <summary>
    /// Values are explicit so a stored or transmitted number keeps naming the same hub.
    /// </summary>
    public enum Hubs
    {
        BaseHub = 0,
        EntityListChangeNotifierHub = 1,
        RestaurantOrderLineListChangeNotifierHub = 2,
        RestaurantOpenTableCountChangeNotifierHub = 3,
        RestaurantOpenTableDeliveryStatusChangeNotifierHub = 4,
        RestaurantNotificationServiceHub = 5,
    }
}
