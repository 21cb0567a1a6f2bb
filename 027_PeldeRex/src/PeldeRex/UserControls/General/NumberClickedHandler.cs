/*
 * Delegate type pairing a sender with NumberClickedArgs for event handlers.
 */
namespace PeldeRex.UserControls.General
{
    public delegate void NumberClickedHandler(object sender, NumberClickedArgs e);
}
