/*
 * Adds to the base commands an open-table delivery status change command and Login5, which takes
 * that hub's data type.
 */
namespace ElveTia
{
    public interface IHubCommands_RestaurantOpenTableDeliveryStatusChanged : IBaseHubCommands
    {
        void RestaurantOpenTableDeliveryStatusChanged(DataFlowStruct_RestaurantOpenTableDeliveryStatusChanged receivedData);
        List<Subscriber> Login5(DataFlowStruct_RestaurantOpenTableDeliveryStatusChanged receivedData);
    }
}
