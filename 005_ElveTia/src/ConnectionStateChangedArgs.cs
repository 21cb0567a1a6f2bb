/*
 * Wraps a SignalR StateChange, with its old and new states, as the argument passed to
 * ConnectionStateChanged handlers.
 */
using Microsoft.AspNet.SignalR.Client;
using Newtonsoft.Json;

namespace ElveTia
{
    public class ConnectionStateChangedArgs
    {

        public ConnectionStateChangedArgs(StateChange obj) {

            this.StateChangeObj = obj;

        }
        
        public StateChange StateChangeObj { get; set; }

    }

}
