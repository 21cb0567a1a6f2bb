/*
 * Contract pairing a settable _Title with a _TitleChanged event of TitleChangedEventHandler type.
 */
namespace PeldeRex.Interfaces
{
    public interface IWithTitle
    {
        string _Title { get; set; }
        event EventHandlers.TitleChangedEventHandler _TitleChanged;
    }
}
