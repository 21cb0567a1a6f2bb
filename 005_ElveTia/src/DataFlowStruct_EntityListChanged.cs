/*
 * An envelope variant whose Subscriber is a Subscriber_EntityListChanged, so code reading it gets
 * the entity-scoped group identifier. GetDataFlowStruct maps it to the plain envelope.
 */
using System;

namespace ElveTia
{
    public   class DataFlowStruct_EntityListChanged
    {
        public DataFlowStruct_EntityListChanged() { }
       
        public object Message{ get; set;}
        public DateTime CreationDate{ get; set;}
        public DateTime HubActDate{ get; set;}
        public Subscriber_EntityListChanged Subscriber { get; set; }

        /// <summary>
        /// Subscriber must not be null. The group identifier is read through the typed property and
        /// assigned by reference, so the plain copy still holds the
        /// SubscriberGroupIdentifier_EntityListChanged instance.
        /// </summary>
        public DataFlowStruct GetDataFlowStruct()
        {
            return new DataFlowStruct
            {

                HubActDate = this.HubActDate,
                CommandName = this.CommandName,
                CreationDate = this.CreationDate,
                Message = this.Message,
                Subscriber = new Subscriber
                {
                    Guid = this.Subscriber.Guid,
                    SenderFriendlyName = this.Subscriber.SenderFriendlyName,
                    SenderId = this.Subscriber.SenderId,
                    SenderLongName = this.Subscriber.SenderLongName,
                    SubscriberGroupIdentifier = this.Subscriber.SubscriberGroupIdentifier,

                }


            };
        }

        public string CommandName { get; set; }  = "";
    }


}
