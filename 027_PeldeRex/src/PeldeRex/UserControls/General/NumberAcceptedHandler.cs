/*
 * Delegate type pairing a sender with NumberAcceptedArgs for event handlers.
 */
namespace PeldeRex.UserControls.General
{
    public delegate void NumberAcceptedHandler(object sender, NumberAcceptedArgs e);
}
