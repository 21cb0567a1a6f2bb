using Microsoft.Data.Sql;

namespace GarmeVo
{
    /// <summary>
    /// Finds the SQL Server instances that answer the SQL Browser on the local network.
    /// </summary>
    public static class SqlLocator
    {
        /// <summary>
        /// Returns "server" or "server\instance" for every instance found.
        /// </summary>
        public static string[] GetServers()
        {
            var table = SqlDataSourceEnumerator.Instance.GetDataSources();
            var servers = new List<string>();
            foreach (System.Data.DataRow row in table.Rows)
            {
                string server = row["ServerName"]?.ToString() ?? "";
                string instance = row["InstanceName"]?.ToString() ?? "";
                servers.Add(string.IsNullOrEmpty(instance) ? server : server + "\\" + instance);
            }
            return servers.ToArray();
        }
    }
}
