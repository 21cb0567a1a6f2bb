/*
 * Hub actions: Login and Logout take IDataInFlow, broadcast and heartbeat take DataFlowStruct, and
 * PerformCommand names its command by string.
 */
namespace ElveTia
{
    public interface IHubAction_Base
    {
        void Login(IDataInFlow client);
        void Logout(IDataInFlow client);
        /// <summary>
        /// Because message defaults to null, callers may pass only the command name.
        /// </summary>
        void PerformCommand(string commandName, IDataInFlow message = null);
        void BroadCastMessage(DataFlowStruct message);
        void Heartbeat(DataFlowStruct message);
    }

    public interface IHubAction_EntityListChange : IHubAction_Base
    {
        void test(DataFlowStruct message);
    }
}
