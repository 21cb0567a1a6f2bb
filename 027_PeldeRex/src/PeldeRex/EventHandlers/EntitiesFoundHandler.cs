/*
 * Delegate type pairing a sender with EntitiesFoundArgs for event handlers.
 */
namespace PeldeRex.EventHandlers
{
    public delegate void EntitiesFoundHandler(object sender, EntitiesFoundArgs e);
}
