/*
 * Event arguments carrying one integer count, FoundEntities, set by the constructor and publicly
 * settable afterward.
 */
using System;

namespace R_Func_Executer
{
    public class ButtonClickHandlerArgs : EventArgs
    {
        public int FoundEntities { get; set; }

        public ButtonClickHandlerArgs(int foundEntities)
        {
            FoundEntities = foundEntities;
        }
    }
}
