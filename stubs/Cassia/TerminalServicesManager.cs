// Stand-in for Cassia (Terminal Services), Windows-only outside code that no registry here serves:
// only the members PeldeRex's ComputerHelper and HardwareInfo call. There are no Terminal Services
// here, so the current session is this machine's own console session, never a remote one.
namespace Cassia
{
    public class TerminalServicesManager
    {
        public ITerminalServicesSession CurrentSession { get; } = new LocalSession();

        private class LocalSession : ITerminalServicesSession
        {
            public string ClientName => System.Environment.MachineName;
            public string DomainName => System.Environment.UserDomainName;
        }
    }

    public interface ITerminalServicesSession
    {
        string ClientName { get; }
        string DomainName { get; }
    }
}
