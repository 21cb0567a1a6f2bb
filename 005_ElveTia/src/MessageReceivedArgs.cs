/*
 * Event data for MessageReceived, wrapping the untyped message parsed in OnDataReceived.
 */
namespace ElveTia
{
    public class MessageReceivedArgs
    {
        public MessageReceivedArgs(IDataInFlow receivedData)
        {
            ReceivedData = receivedData;
        }

        public IDataInFlow ReceivedData { get; set; }
    }
}
