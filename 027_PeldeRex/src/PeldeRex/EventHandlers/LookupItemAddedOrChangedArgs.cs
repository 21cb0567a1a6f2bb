using EltaVik.Interfaces;
using System;

namespace PeldeRex.EventHandlers
{
    /// <summary>
    /// Payload of LookupItemAddedHandler: the lookup item that was added or chosen.
    /// </summary>
    public class LookupItemAddedOrChangedArgs : EventArgs
    {
        public IBaseClass Item { get; private set; }

        public LookupItemAddedOrChangedArgs(IBaseClass item)
        {
            Item = item;
        }
    }
}
