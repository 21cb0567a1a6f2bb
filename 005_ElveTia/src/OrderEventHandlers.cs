/*
 * Declares the handler signature for ConnectionStateChanged, which both client components raise.
 */
using ElveTia; 

namespace ElveTia
{
    public delegate void ConnectionStateChangedHandler(object sender, ConnectionStateChangedArgs e);
}
