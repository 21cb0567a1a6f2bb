/*
 * Splits a connection string into its server or file path, database name, credentials, provider
 * type and authentication mode, and rebuilds one from those elements. The static type check looks
 * for file extensions in the whole text. The constructor uses that result to choose which key
 * prefixes to read from each already-split part. GetConnectionString hands the collected elements
 * back to SqlDatabaseConnector.
 */
using Common_AppSettingsManagement;
using System;
using System.Data.SqlClient;

namespace Common_DbSpecificationAppLayer {
    public struct ConnectionStringElemetsStruct
    {
        public static DataSourceType GetDatabaseTypeByConnectionString(string cns) {
            // The condition holds when the lowercased text contains ".sdf", ".mdb" or ".db".
            // Inside, ".sdf" is tested first, so text containing both ".sdf" and ".db" gives
            // SqlServerCE. A string with only ".mdb" matches neither inner test and falls through
            // to SQLServer.
            if (!(!cns.ToLower().Contains(".sdf") && !cns.ToLower().Contains(".mdb")) || cns.ToLower().Contains(".db")) {
                if (cns.ToLower().Contains(".sdf")) return DataSourceType.SqlServerCE;
                if (cns.ToLower().Contains(".db")) return DataSourceType.SQLite;
            }
            return DataSourceType.SQLServer;
        }

        /// <summary>
        /// Every property is assigned first so the struct is fully set on every path. A null array
        /// leaves SQL Server, Windows authentication and empty strings.
        /// </summary>
        public ConnectionStringElemetsStruct(string[] cnsArr) {
            DBType = DataSourceType.SQLServer;
            AuthType = SqlAuthentication.Windows;
            ServerNameOrFilePath = "";
            DbName = "";
            Username = "";
            Password = "";
            if (cnsArr != null) {
                string cns = "";
                // Parts are joined without separators only for the extension test; the values
                // themselves are read part by part below.
                foreach (string part in cnsArr) cns += part;
                DataSourceType dbType = GetDatabaseTypeByConnectionString(cns);

                if (dbType == DataSourceType.SqlServerCE || dbType == DataSourceType.SQLite) {
                    DBType = dbType;
                    // connection string is supplied as Datasource=... (even if using filepath for dataprovider)
                    foreach (string part in cnsArr) {
                        // Spaces are removed and the text lowercased before matching, so "Data
                        // Source=C:\My Db.sdf" is read as "c:\mydb.sdf". Stored values, passwords
                        // included, end up lowercase and without spaces.
                        string sCns = part.Replace(" ", "").ToLower();
                        if (sCns.StartsWith("datasource")) ServerNameOrFilePath = sCns.Replace("datasource=", "");
                        // A part "Password=Abc" becomes "password=abc" and starts with "pass". The
                        // "pass=" replace finds nothing, and the "password=" replace leaves "abc".
                        if (sCns.StartsWith("pass") || sCns.StartsWith("password")) Password = sCns.Replace("pass=", "").Replace("password=", "");
                    }
                }
                else {
                    DBType = DataSourceType.SQLServer;
                    AuthType = SqlAuthentication.Windows;
                    foreach (string part in cnsArr) {
                        string sCns = part.Replace(" ", "").ToLower();
                        // Both "server" and "datasource" write the same property, so whichever of
                        // those parts comes later in the array wins.
                        if (sCns.StartsWith("server")) ServerNameOrFilePath = sCns.Replace("server=", "");
                        if (sCns.StartsWith("datasource")) ServerNameOrFilePath = sCns.Replace("datasource=", "");
                        // Any part starting with "userid" switches to SQL authentication; without
                        // such a part, Windows authentication stays.
                        if (sCns.StartsWith("userid")) {
                            AuthType = SqlAuthentication.Sql;
                            Username = sCns.Replace("userid=", "");
                        }
                        if (sCns.StartsWith("pass") || sCns.StartsWith("password")) Password = sCns.Replace("pass=", "").Replace("password=", "");
                        if (sCns.StartsWith("database") || sCns.StartsWith("initialcatalog")) DbName = sCns.Replace("database=", "").Replace("initialcatalog=", "");
                    }
                }
            }
        }

        /// <summary>
        /// Passes the six elements as they are, so values parsed by the constructor arrive
        /// lowercased and without spaces.
        /// </summary>
        public string GetConnectionString() {
            return SqlDatabaseConnector.GenerateConnectionString(DBType, AuthType, ServerNameOrFilePath, Username, Password, DbName);
        }

        public DataSourceType DBType { get; set; }
        public SqlAuthentication AuthType { get; set; }
        public string ServerNameOrFilePath { get; set; }
        public string DbName { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
