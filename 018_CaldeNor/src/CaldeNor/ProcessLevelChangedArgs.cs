/*
 * EventArgs subclass that hands event handlers one settable string message.
 */
namespace CaldeNor
{
    public class ProcessLevelChangedArgs : System.EventArgs
    {
        public string Message { get; set; }

        public ProcessLevelChangedArgs(string message)
        {
            this.Message = message;
        }
    }
}
