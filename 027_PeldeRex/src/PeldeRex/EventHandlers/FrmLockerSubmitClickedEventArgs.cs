using System;

namespace PeldeRex.EventHandlers
{
    /// <summary>
    /// Payload of the handler of the same name; no caller reads a member of it.
    /// </summary>
    public class FrmLockerSubmitClickedEventArgs : EventArgs
    {
    }
}
