/*
 * Gives the data layer one place to create connection tokens from app settings, to read, write and
 * remove prefixed settings keys, and to test whether a SQL Server or SQLite target can be reached.
 * GetConnectionTokenFromConfig chooses the token class by the stored provider number. The
 * credential tokens use the prefixed key helpers for their own settings. Connection tests return
 * false on failure instead of throwing.
 */
using Common_AppSettingsManagement;
using Common_DbSpecificationAppLayer.DataProviderConnection;
using Common_Extensions.Conversions;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;

namespace Common_DbSpecificationAppLayer
{
    public static class DataConnectionImplementation
    {
        /// <summary>
        /// The provider number is read from the unprefixed "DataProviderEnum" key even when a
        /// prefix is given; the prefix goes only to the token. None or an unlisted number gives
        /// null. Values are loaded from settings only when setFromConfig is true.
        /// </summary>
        public static IDataConnectionToken? GetConnectionTokenFromConfig(IConfiguration configuration, String prefix = "", bool setFromConfig = false) {
            IDataConnectionToken? retVal = null;
            DataProviderEnum provider = (DataProviderEnum)AppSettingsManager.GetValue(configuration, "DataProviderEnum").ToInt();
            switch (provider) {
                case DataProviderEnum.None:
                    retVal = null;
                    break;
                case DataProviderEnum.SQLExpress:
                    retVal = new DataConnectionToken.SQLExpressServer(configuration, prefix);
                    break;
                case DataProviderEnum.SQLServer:
                    retVal = new DataConnectionToken.SQLServer(configuration, prefix);
                    break;
                case DataProviderEnum.MySQL:
                    retVal = new DataConnectionToken.MySQLServer(configuration, prefix);
                    break;
                case DataProviderEnum.SQL_ByIPAddress:
                    retVal = new DataConnectionToken.SQLServer_ByIPAddress(configuration, prefix);
                    break;
                case DataProviderEnum.WebAPI:
                    retVal = new DataConnectionToken.WebAPI(configuration, prefix);
                    break;
                case DataProviderEnum.SQLExpress_InDataDirectory:
                    retVal = new DataConnectionToken.SQLExpressServer_InDataDirectory(configuration, prefix);
                    break;
                case DataProviderEnum.SQLite:
                    retVal = new DataConnectionToken.SQLiteServer(configuration, prefix);
                    break;
            }

            if (setFromConfig && retVal != null) {
                retVal.SetVars_ByConfig();
            }

            return retVal;
        }

        /// <summary>
        /// The member names double as settings key names, so renaming one changes which key
        /// RemoveAllConfigurationDbTokenKeys deletes.
        /// </summary>
        public enum DBConfigurationKeys
        {
            DataSource,
            Database,
            DataProvider,
            Server,
            ApiAddress,
            AttachDBFilename,
            NetProtocol,
            TrustedConnection,
            AsynchronousProcessing,
            PacketSize,
            AuthenticationMode,
            UserId,
            Password,
            ApiUserId,
            ApiPassword,
            ApiGUID,
            ApiVersion
        }
        /// <summary>
        /// Builds every prefixed name, so prefix "Main" gives "MainServer" and so on, and removes
        /// them all in a single call.
        /// </summary>
        public static void RemoveAllConfigurationDbTokenKeys(String prefix) {
            List<String> toRemove = new List<string>();
            foreach (string key in Enum.GetNames(typeof(DBConfigurationKeys))) {
                String curKey = String.IsNullOrEmpty(prefix) ? key : prefix + key;
                toRemove.Add(curKey);
            }
            AppSettingsManager.RemoveKey(toRemove);
        }
        public static void RemoveAllConfigurationDbTokenKeys(IConfiguration configuration, String prefix) {
            // Without a configuration object, removal falls back to the prefix-only overload;
            // otherwise each key is removed in its own call.
            if (configuration == null) RemoveAllConfigurationDbTokenKeys(prefix);
            else {
                foreach (string key in Enum.GetNames(typeof(DBConfigurationKeys))) {
                    String curKey = String.IsNullOrEmpty(prefix) ? key : prefix + key;
                    AppSettingsManager.RemoveKey(configuration, curKey);
                }
            }
        }
        /// <summary>
        /// An empty prefix leaves the key unchanged; otherwise the prefix is placed directly before
        /// it, so "Main" and "UserId" make "MainUserId".
        /// </summary>
        public static bool UpdateAppSettings(IConfiguration configuration, string key, string val, string keyPrefix) {
            return AppSettingsManager.UpdateAppSettings(configuration, String.IsNullOrEmpty(keyPrefix) ? key : keyPrefix + key, val);
        }
        public static string? GetConfigValue(IConfiguration configuration, string key, string keyPrefix) {
            // A null configuration reads through the GetValue overload whose first argument is a
            // string, passing an empty string.
            if (configuration == null) return AppSettingsManager.GetValue("", String.IsNullOrEmpty(keyPrefix) ? key : keyPrefix + key).ToString("");
            else {
                string? retVal = AppSettingsManager.GetValue(configuration, String.IsNullOrEmpty(keyPrefix) ? key : keyPrefix + key).ToString("");
                return retVal;
            }
        }

        public static bool TestConnectionByConnectionString(String connectionString) {
            try {
                // The string is split on semicolons only to learn its type. Only SQL Server
                // strings are actually opened, so SqlServerCE or SQLite strings give false. Any
                // exception, from parsing or from opening, also gives false.
                ConnectionStringElemetsStruct cnsElements = new ConnectionStringElemetsStruct(connectionString?.Split(';'));
                if (cnsElements.DBType == DataSourceType.SQLServer) {
                    SqlConnection cn = new SqlConnection(connectionString);
                    cn.Open();
                    cn.Close();
                    cn.Dispose();
                    return true;
                }
            }
            catch { return false; }
            return false;
        }

        public static bool TestServerConnection(DataSourceType dbType, string server, string username, string password, SqlAuthentication sqlAuth = SqlAuthentication.Sql) {
            //testing server
            if (dbType == DataSourceType.SQLServer) {
                // SQL authentication builds server, uid and pwd; any other mode uses Integrated
                // Security=SSPI. No database is named, so only the server login is tested.
                string cnsSql = sqlAuth == SqlAuthentication.Sql ? String.Format("server={0};uid={1};pwd={2};", server, username, password) : @"server=" + server + ";Integrated Security=SSPI";
                SqlConnection cn = new SqlConnection(cnsSql);
                try {
                    cn.Open();
                    cn.Close();
                    cn.Dispose();
                    return true;
                }
                catch { return false; }
                finally {
                    // Closes the connection if an exception left it open.
                    if (cn.State == ConnectionState.Open) cn.Close();
                }
            }
            else if (dbType == DataSourceType.SQLite) {
                // For SQLite, the server argument is treated as a file path and only its existence
                // is checked; no connection is opened.
                if (File.Exists(server)) return true;
                else return false;
            }
            else return false;
        }
    }
}
