/*
 * Event data for LoggedOut. It holds no values, so the event alone signals the logout.
 */
namespace ElveTia
{
    public class LoggedOutArgs
    {
        public LoggedOutArgs()
        {

        }
    }
}
