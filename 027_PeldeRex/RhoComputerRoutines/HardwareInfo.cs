using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using Cassia;

namespace RhoComputerRoutines
{
    /// <summary>
    /// Identifiers of the machine the program runs on. Each reads what the operating system keeps
    /// (WMI on Windows, the DMI and cpuinfo files on Linux) and gives "" when it cannot be read.
    /// </summary>
    public static class HardwareInfo
    {
        public static string GetMotherboardID()
        {
            return IsWindows ? Wmi("Win32_BaseBoard", "SerialNumber") : FirstFile("/sys/class/dmi/id/board_serial", "/sys/class/dmi/id/product_uuid", "/etc/machine-id");
        }

        public static string GetDiskVolumeSerialNumber()
        {
            return IsWindows ? Wmi("Win32_LogicalDisk", "VolumeSerialNumber") : FirstFile("/etc/machine-id", "/var/lib/dbus/machine-id");
        }

        public static string GetProcessorId()
        {
            if (IsWindows) return Wmi("Win32_Processor", "ProcessorId");
            try
            {
                return File.ReadAllLines("/proc/cpuinfo")
                    .Where(l => l.StartsWith("vendor_id") || l.StartsWith("model name") || l.StartsWith("CPU implementer") || l.StartsWith("CPU part"))
                    .Select(l => l.Split(':').Last().Trim()).Distinct().Aggregate("", (a, b) => a + b);
            }
            catch { return ""; }
        }

        /// <summary>
        /// A hash of the application name and the machine's identifiers, as 8 groups of 4 hex
        /// digits: the same on one machine for one application, different for another.
        /// </summary>
        public static string GenerateUID(string appName)
        {
            string hex = BitConverter.ToString(GetUIDInBytes(appName)).Replace("-", "");
            return string.Join("-", Enumerable.Range(0, 8).Select(i => hex.Substring(i * 4, 4)));
        }

        public static byte[] GetUIDInBytes(string appName)
        {
            using (var sha = SHA256.Create())
            {
                return sha.ComputeHash(Encoding.UTF8.GetBytes(appName + "|" + GetMotherboardID() + "|" + GetDiskVolumeSerialNumber() + "|" + GetProcessorId()));
            }
        }

        public static string GetComputerName_JustClient(bool isTerminalServerSession)
        {
            return isTerminalServerSession ? new TerminalServicesManager().CurrentSession.ClientName : Environment.MachineName;
        }

        /// <summary>
        /// This machine's first IPv4 address that is not loopback; "error: ..." when none is found.
        /// </summary>
        public static async Task<string> GetIPAddressAsync()
        {
            try
            {
                var addresses = await Dns.GetHostAddressesAsync(Dns.GetHostName());
                var ip = addresses.FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(a));
                return ip?.ToString() ?? "error: no network address";
            }
            catch (Exception ex)
            {
                return "error: " + ex.Message;
            }
        }

        private static bool IsWindows => Environment.OSVersion.Platform == PlatformID.Win32NT;

        private static string FirstFile(params string[] paths)
        {
            foreach (var path in paths)
            {
                try
                {
                    string text = File.ReadAllText(path).Trim();
                    if (text != "") return text;
                }
                catch { }
            }
            return "";
        }

        private static string Wmi(string wmiClass, string property)
        {
            try
            {
                using (var searcher = new System.Management.ManagementObjectSearcher("SELECT " + property + " FROM " + wmiClass))
                {
                    foreach (var o in searcher.Get())
                    {
                        string value = o[property]?.ToString()?.Trim() ?? "";
                        if (value != "") return value;
                    }
                }
            }
            catch { }
            return "";
        }
    }
}
