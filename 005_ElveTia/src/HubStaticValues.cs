/*
 * Maps a Hubs value to the hub name used for HubName and, after a leading slash, for
 * HubMappingAddress. Each listed case returns the member's own name; for example, Hubs.BaseHub
 * gives "BaseHub".
 */
namespace ElveTia
{
    public static class HubStaticValues
    {
        public static string GetHubName(Hubs hub)
        {
            switch (hub)
            {
                case Hubs.BaseHub:
                    return Hubs.BaseHub.ToString();
                case Hubs.EntityListChangeNotifierHub:
                    return nameof(Hubs.EntityListChangeNotifierHub);
                case Hubs.RestaurantOrderLineListChangeNotifierHub:
                    return Hubs.RestaurantOrderLineListChangeNotifierHub.ToString();
                case Hubs.RestaurantOpenTableCountChangeNotifierHub:
                    return Hubs.RestaurantOpenTableCountChangeNotifierHub.ToString();
                case Hubs.RestaurantOpenTableDeliveryStatusChangeNotifierHub:
                    return Hubs.RestaurantOpenTableDeliveryStatusChangeNotifierHub.ToString();
                case Hubs.RestaurantNotificationServiceHub:
                    return Hubs.RestaurantNotificationServiceHub.ToString();
                // Any value without a case, such as an integer cast to Hubs, falls back to the
                // base hub's name.
                default:
                        return Hubs.BaseHub.ToString();
                        
            }
         

        }

    }
}
