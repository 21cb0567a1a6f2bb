/*
 * Declares TitleChangedEventHandler, the delegate type behind IWithTitle's _TitleChanged event.
 */
namespace PeldeRex.EventHandlers
{
    public delegate void TitleChangedEventHandler(object sender, TitleChangedEventArgs e);
}
