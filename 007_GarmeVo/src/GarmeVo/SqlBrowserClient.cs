namespace GarmeVo.SqlInstanceHelper
{
    /// <summary>
    /// Asks the SQL Browser service for the SQL Server instances on the network (through
    /// SqlLocator) and keeps them in AllInstances, as "server" or "server\instance".
    /// </summary>
    public class SqlBrowserClient
    {
        public List<string> AllInstances { get; private set; } = new List<string>();

        public void GetInstances()
        {
            AllInstances = SqlLocator.GetServers().ToList();
        }
    }
}
