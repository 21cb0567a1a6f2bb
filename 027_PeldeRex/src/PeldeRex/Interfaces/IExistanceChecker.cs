/*
 * Internal contract requiring implementers to expose an _EntityFound event.
 */
namespace PeldeRex.Interfaces
{
    interface IExistanceChecker
    {
        event EventHandlers.EntityFoundHandler _EntityFound;

    }
}
