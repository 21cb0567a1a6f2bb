/*
 * Delegate type pairing a sender with FrmLockerSubmitClickedEventArgs for its handlers.
 */
namespace PeldeRex.EventHandlers
{
    public delegate void FrmLockerSubmitClickedEventHandler(object sender, FrmLockerSubmitClickedEventArgs e);
}
