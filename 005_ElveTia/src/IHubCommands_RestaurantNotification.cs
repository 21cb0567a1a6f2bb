/*
 * Adds to the base commands a restaurant notification command and a Login2 taking that
 * notification's data type.
 */
namespace ElveTia
{
    public interface IHubCommands_RestaurantNotification : IBaseHubCommands
    {
        void RestaurantNotification(DataFlowStruct_RestaurantNotification receivedData);
        List<Subscriber> Login2(DataFlowStruct_RestaurantNotification receivedData);
    }
}
