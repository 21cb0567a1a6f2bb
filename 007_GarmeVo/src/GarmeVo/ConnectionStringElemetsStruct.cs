/*
 * Splits a connection string's parts into typed fields (database kind, authentication mode, server
 * or file path, database name, user and password) and can turn those fields back into a connection
 * string. The constructor joins the parts only to pick the database kind with
 * GetDatabaseTypeByConnectionString, then reads each part on its own for known keys.
 * GetConnectionString hands the stored fields to SqlDatabaseConnector.GenerateConnectionString to
 * build the text again.
 */
#nullable disable
#pragma warning disable
using Microsoft.Extensions.Configuration;
using RhoAppSettingsManagement.Logic;
using ZalraVia.Conversions;
using ZalraVia.EncryptionHelper;
using System.Diagnostics.CodeAnalysis;

namespace GarmeVo
{
    public struct ConnectionStringElemetsStruct
    {
        public DataSourceType DBType { get; set; }
        public SqlAuthentication AuthType { get; set; }

        public string ServerNameOrFilePath { get; set; }
        public string DbName { get; set; }

        public string Username { get; set; }
        public string Password { get; set; }

        /// <summary>
        /// Picks the kind by file extension anywhere in the text, ignoring case: ".sdf" gives
        /// SQLCompact, ".db" gives SQLite, and anything else gives SQLServer. A string holding only
        /// ".mdb" passes the outer test but matches neither inner branch, so it also returns
        /// SQLServer.
        /// </summary>
        public static DataSourceType GetDatabaseTypeByConnectionString(string cns)
        {
            if (cns.ToLower().Contains(".sdf") || cns.ToLower().Contains(".mdb") || cns.ToLower().Contains(".db"))
            {
                if (cns.ToLower().Contains(".sdf"))
                {
                    return DataSourceType.SQLCompact;
                }
                else if (cns.ToLower().Contains(".db"))
                {
                    return DataSourceType.SQLite;
                }
            }
            return DataSourceType.SQLServer;
        }

        /// <summary>
        /// Every field is given a value first, because a struct constructor must assign all of them
        /// before it returns. A null array leaves these defaults in place.
        /// </summary>
        public ConnectionStringElemetsStruct(string[] cnsArr)
        {
            DBType = DataSourceType.SQLServer;
            AuthType =  SqlAuthentication.WindowsAuthentication;
            ServerNameOrFilePath = "";
            DbName = "";
            Username = "";
            Password = "";
            if (cnsArr != null)
            {
                string cns = "";
                // Parts are joined with no separator. The result is only used to detect the
                // extension and is never parsed for keys.
                foreach (var item in cnsArr)
                {
                    cns = cns + item;
                }

                DataSourceType dbType = GetDatabaseTypeByConnectionString(cns);

                if (dbType == DataSourceType.SQLite  ||  dbType == DataSourceType.SQLCompact)
                {
                    foreach (string item in cnsArr)
                    {
                        // Spaces are removed and the text is lowercased before the keys are
                        // matched, so "Data Source=x" and "data source=x" both reach the
                        // "datasource" branch. When a key appears more than once, the later part
                        // wins.
                        var tmp = item.Replace(" ", "").ToLower();
                        if (tmp.StartsWith("datasource"))
                        {
                            ServerNameOrFilePath = tmp.Replace("datasource=", "");
                        }
                        // The "pass" test also covers "password". Only the matching prefix is
                        // stripped, because "pass=" is removed first and then "password=".
                        if (tmp.StartsWith("pass")  || tmp.StartsWith("password"))
                        {
                            Password = tmp.Replace("pass=", "").Replace("password=", "");
                        }
                    }
                }
                else
                {
                    DBType = DataSourceType.SQLServer;
                    AuthType = SqlAuthentication.WindowsAuthentication;
                    foreach (string item in cnsArr)
                    {
                        var tmp = item.Replace(" ", "").ToLower();
                        if (tmp.StartsWith("server"))
                        {
                            ServerNameOrFilePath = tmp.Replace("server=", "");
                        }
                        if (tmp.StartsWith("datasource"))
                        {
                            ServerNameOrFilePath = tmp.Replace("datasource=", "");
                        }
                        // Example: parts {"Server=a", "Database=b", "User ID=c"} give
                        // ServerNameOrFilePath "a", DbName "b", Username "c" and
                        // SqlServerAuthentication. Without a "userid" part, the mode stays
                        // WindowsAuthentication.
                        if (tmp.StartsWith("userid"))
                        {
                            AuthType = SqlAuthentication.SqlServerAuthentication;
                            Username = tmp.Replace("userid=", "");
                        }
                        if (tmp.StartsWith("pass")  ||  tmp.StartsWith("password"))
                        {
                            Password = tmp.Replace("pass=", "").Replace("password=", "");
                        }
                        if (tmp.StartsWith("database")  ||  tmp.StartsWith("initialcatalog"))
                        {
                            DbName = tmp.Replace("database=", "").Replace("initialcatalog=", "");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the text from the current field values, so fields changed after construction are
        /// reflected in the result.
        /// </summary>
        public string GetConnectionString()
        {
            return SqlDatabaseConnector.GenerateConnectionString(DBType, AuthType, ServerNameOrFilePath, Username, Password, DbName);
        }
    }
}
