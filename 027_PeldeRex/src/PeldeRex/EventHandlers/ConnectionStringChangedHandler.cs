/*
 * Delegate type pairing a sender with ConnectionStringChangedArgs for event subscribers.
 */
namespace PeldeRex.EventHandlers
{
    public delegate void ConnectionStringChangedHandler(object sender, ConnectionStringChangedArgs e);
}
