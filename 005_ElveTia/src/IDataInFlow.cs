/*
 * A message in transit: its Subscriber, command name, untyped payload, and creation and hub-action
 * timestamps.
 */
namespace ElveTia
{
    public interface IDataInFlow
    {
        Subscriber Subscriber { get; set; }

        string CommandName { get; set; }

        object Message { get; set; }

        DateTime CreationDate { get; set; }
        DateTime HubActDate { get; set; }
    }
}
