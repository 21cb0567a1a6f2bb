/*
 * Event data carrying the clicked number as an int; the value cannot change after construction.
 */
using System;

namespace PeldeRex.UserControls.General
{
    public class NumberClickedArgs : EventArgs
    {
        public int ClickedNumber
        {
            get;
            private set;
        }
        public NumberClickedArgs(int clickedNumber)
        {
            this.ClickedNumber = clickedNumber;
        }
    }
}
