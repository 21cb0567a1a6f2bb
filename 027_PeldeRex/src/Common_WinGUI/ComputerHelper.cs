/*
 * Reports the name of the computer the user works at, along with hardware identifiers for it.
 * Under a Remote Desktop session, the name and domain come from the current terminal services
 * session. Otherwise they come from the local environment. The hardware and UID members forward to
 * HardwareInfo and add no logic of their own.
 */
using Common_ComputerRoutines;

using System.Windows.Forms;
namespace Common_WinGUI
{

    public static partial class Helpers
    {
        public static class ComputerHelper
        {
            public static string GetCurrentComputerName()
            {
                string domainName = ""; string clientName = "";
                //this application is running on an RD Server!
                if (SystemInformation.TerminalServerSession)
                {
                    // In a remote session, the code runs on the server, so the client and domain
                    // names are read from the current session instead of the local machine.
                    TerminalServicesManager terminalServicesManager = new TerminalServicesManager();
                    clientName = terminalServicesManager.CurrentSession.ClientName;
                    domainName = terminalServicesManager.CurrentSession.DomainName;
                }
                else
                {
                    clientName = System.Environment.MachineName;
                    domainName = System.Environment.UserDomainName;
                }
                // Example: domain D1 and client name WS01 give "D1\WS01".
                return string.Format("{0}\\{1}", domainName, clientName);
            }
            /// <summary>
            /// Uses the same choice of source as GetCurrentComputerName but returns only the client
            /// name, without the domain.
            /// </summary>
            public static string GetCurrentComputerName_ClientPart()
            {
                string clientName = "";
                //this application is running on an RD Server!
                if (SystemInformation.TerminalServerSession)
                {
                    TerminalServicesManager terminalServicesManager = new TerminalServicesManager();
                    clientName = terminalServicesManager.CurrentSession.ClientName;
                }
                else
                {
                    clientName = System.Environment.MachineName;
                }
                return clientName;
            }
            /// <summary>
            /// Gets moderboard id, Mainboard serial number 
            /// </summary>
            /// <returns></returns>
            public static string GetModerboardId()
            {
                // Forwards to HardwareInfo; the value comes back unchanged.
                return HardwareInfo.GetMotherboardID();
            }
            public static string GetDiskVolumeSerialNumber()
            {
                return HardwareInfo.GetDiskVolumeSerialNumber();
            }
            public static string GetProcessorId()
            {
                return HardwareInfo.GetProcessorId();
            }
            public static string GetComputerUID(string appName)
            {
                return Common_ComputerRoutines.HardwareInfo.GenerateUID(appName);
            }
            /// <summary>
            /// Byte form of the UID for the same appName, also taken directly from HardwareInfo.
            /// </summary>
            public static byte[] GetComputerUIDInBytes(string appName)
            {
                return Common_ComputerRoutines.HardwareInfo.GetUIDInBytes(appName);
            }
        }
    }
}
