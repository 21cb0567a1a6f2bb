/*
 * Adds to the base commands an open-table count change command and Login4, which takes that hub's
 * data type.
 */
namespace ElveTia
{
    public interface IHubCommands_RestaurantOpenTableCountChanged : IBaseHubCommands
    {
        void RestaurantOpenTableCountChanged(DataFlowStruct_RestaurantOpenTableCountChanged receivedData);
        List<Subscriber> Login4(DataFlowStruct_RestaurantOpenTableCountChanged receivedData);
    }
}
