/*
 * Runs Form1 as the main window on an STA thread.
 */
using System;

namespace R_Func_Executer
{
    internal static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new Form1());
        }
    }
}
