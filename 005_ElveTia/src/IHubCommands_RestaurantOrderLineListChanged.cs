/*
 * Adds to the base commands an order-line list change command and Login3, which takes that hub's
 * data type.
 */
namespace ElveTia
{
    public interface IHubCommands_RestaurantOrderLineListChanged : IBaseHubCommands
    {
        void RestaurantOrderLineListChanged(DataFlowStruct_RestaurantOrderLineListChanged receivedData);
        List<Subscriber> Login3(DataFlowStruct_RestaurantOrderLineListChanged receivedData);
    }
}
