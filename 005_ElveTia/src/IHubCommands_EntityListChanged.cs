/*
 * Adds to the base commands an entity-list change command and a Login2 taking that hub's data
 * type.
 */
namespace ElveTia
{

    public interface IHubCommands_EntityListChanged : IBaseHubCommands
    {
        void EntityListChanged(DataFlowStruct_EntityListChanged receivedData);
        List<Subscriber> Login2(DataFlowStruct_EntityListChanged receivedData);
    }
}
