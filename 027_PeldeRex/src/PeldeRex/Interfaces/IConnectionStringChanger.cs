/*
 * Contract requiring implementers to expose a _ConnectionStringChanged event to subscribers.
 */
namespace PeldeRex.Interfaces
{
    public interface IConnectionStringChanger
    {
        event EventHandlers.ConnectionStringChangedHandler _ConnectionStringChanged;
    }
}
