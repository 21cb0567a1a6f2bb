/*
 * The envelope sent to and received from the hub. CommandName selects how OnDataReceived routes a
 * reply, and Message carries the payload.
 */
using System;

namespace ElveTia
{
    public class DataFlowStruct: IDataInFlow
    { 
        public DataFlowStruct() { }
        #region IDataInFlow Members

        public Subscriber Subscriber { get; set; }
        public string CommandName { get; set; }
        public object Message { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime HubActDate { get; set; }
             
        #endregion
    }

}
