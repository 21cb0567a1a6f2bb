/*
 * Event data for LoggedIn, carrying the sender id taken from the login reply.
 */
namespace ElveTia
{
    public class LoggedInArgs
    {
        public LoggedInArgs(string senderId)
        {
            SenderId = senderId;
        }

        public string SenderId { get; set; }
    }
}
