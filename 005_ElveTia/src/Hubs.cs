/*
 * Numbers each hub kind so that callers can pick a hub by an enum value.
 */
namespace ElveTia
{
    public enum Hubs
    {
        BaseHub = 0,
        EntityListChangeNotifierHub = 1,
        RestaurantOrderLineListChangeNotifierHub = 2,
        RestaurantOpenTableCountChangeNotifierHub = 3,
        RestaurantOpenTableDeliveryStatusChangeNotifierHub = 4,
        RestaurantNotificationServiceHub = 5,
        // Other names callers use for the entity-list hub.
        EntityListChanged = EntityListChangeNotifierHub,
        Refresher = EntityListChangeNotifierHub,
        Hub_EntityEventListChanged = EntityListChangeNotifierHub,
    }
}
