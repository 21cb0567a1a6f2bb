/*
 * Event data carrying an accepted number as a string, fixed once constructed.
 */
using System;

namespace PeldeRex.UserControls.General
{
    public class NumberAcceptedArgs : EventArgs
    {
        public string NumberStr { get; private set; }
        public NumberAcceptedArgs(string numberStr)
        {
            this.NumberStr = numberStr;
        }
    }
}
