/*
 * Reports the name of the computer the user sits at, and passes hardware identifiers straight
 * through from HardwareInfo. In a Remote Desktop session the name comes from the current session
 * through Cassia's TerminalServicesManager. Outside a session it comes from the local machine name
 * and user domain. The motherboard, disk volume, processor and appName-keyed unique id methods
 * only return what HardwareInfo gives.
 */
using DevExpress.XtraEditors;
using RhoComputerRoutines;
using Cassia;
using System;
using System.Windows.Forms;


namespace PeldeRex.Helpers
{
    public static class ComputerHelper
    {
        public static string GetCurrentComputerName()
        {
            string _domainName = "";
            string _clientName = "";
            // Inside a terminal session Environment.MachineName would name the server, so the
            // client's name and domain are read from the session instead.
            if (SystemInformation.TerminalServerSession)
            {
                var ts = new TerminalServicesManager();
                _clientName = ts.CurrentSession.ClientName;
                _domainName = ts.CurrentSession.DomainName;
            }
            else
            {
                _clientName = Environment.MachineName;
                _domainName = Environment.UserDomainName;
            }
            // Result has the form DOMAIN\CLIENT, with a single backslash between the two parts.
            return string.Format("{0}\\{1}", _domainName, _clientName);
        }
        /// <summary>
        /// Makes the same session choice as GetCurrentComputerName but returns only the client
        /// name, with no domain prefix.
        /// </summary>
        public static string GetCurrentComputerName_ClientPart()
        {
            string _clientName = "";
            if (SystemInformation.TerminalServerSession)
            {
                var ts = new TerminalServicesManager();
                _clientName = ts.CurrentSession.ClientName;
            }
            else
            {
                _clientName = Environment.MachineName;
            }
            return _clientName;
        }

        public static string GetModerboardId()
        {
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

        /// <summary>
        /// Passes appName to HardwareInfo.GenerateUID; GetComputerUIDInBytes below asks
        /// HardwareInfo for the byte form with the same appName.
        /// </summary>
        public static string GetComputerUID(string appName)
        {
            return HardwareInfo.GenerateUID(appName);
        }
        public static byte[] GetComputerUIDInBytes(string appName)
        {
            return HardwareInfo.GetUIDInBytes(appName);
        }
    }
}
