/*
 * Commands shared by the five IHubCommands_ interfaces, each taking a DataFlowStruct; Login
 * returns Subscriber objects.
 */
namespace ElveTia
{
    public interface IBaseHubCommands
    {
        List<Subscriber> Login(DataFlowStruct receivedData);
        void Logout(DataFlowStruct receivedData);
        void BroadCastMessage(DataFlowStruct receivedData);
        void Heartbeat(DataFlowStruct receivedData);
    }
}
