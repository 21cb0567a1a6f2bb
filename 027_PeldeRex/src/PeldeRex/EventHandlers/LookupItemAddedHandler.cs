/*
 * Delegate type whose handlers receive a sender and LookupItemAddedOrChangedArgs.
 */
namespace PeldeRex.EventHandlers
{
    public delegate void LookupItemAddedHandler(object sender, LookupItemAddedOrChangedArgs e);
}
