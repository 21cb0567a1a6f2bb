using System;

namespace PeldeRex.EventHandlers
{
    /// <summary>
    /// Payload of TitleChangedEventHandler: the new title.
    /// </summary>
    public class TitleChangedEventArgs : EventArgs
    {
        public string Title { get; private set; }

        public TitleChangedEventArgs(string title)
        {
            Title = title;
        }
    }
}
