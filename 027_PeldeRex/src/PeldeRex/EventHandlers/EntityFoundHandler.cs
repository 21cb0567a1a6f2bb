/*
 * Delegate type pairing a sender with EntityFoundArgs; IExistanceChecker exposes an event of it.
 */
namespace PeldeRex.EventHandlers
{
    public delegate void EntityFoundHandler(object sender, EntityFoundArgs e);
}
