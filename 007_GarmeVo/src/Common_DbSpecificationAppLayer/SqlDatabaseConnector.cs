/*
 * Tests, builds and uses connection strings for SQL Server and SQLite, and creates and sets up a
 * SQL Server database from script text supplied by caller functions. The connection tests first
 * check the server alone through TestServerConnection, then open a connection that
 * GenerateConnectionString builds for the named database. CreateDbRefreshSchema runs the steps in
 * a fixed order: server test, existence check against master, CreateDb when the database is
 * missing, RefreshSchema, and ImportInitialData only after the schema step succeeds. Each SMO step
 * opens its own ServerConnection from the same server and credential arguments and reports its
 * outcome as an UpgradeDbResult instead of throwing. The existence, create, refresh and import
 * steps act only on SQLServer and return false or a MissingImplementation result for other types.
 */
using System;
using System.Linq;

using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;

using System.Data.SqlClient;
using System.Data.SQLite;

using Common_AppSettingsManagement;
using Common_ProgressReport;
using Common_DbSpecificationAppLayer.Properties;

using System.IO;

namespace Common_DbSpecificationAppLayer
{
    /// <summary>
    /// All members are static and there is no instance state, so separate calls share nothing
    /// except the KEYNAME field.
    /// </summary>
    public class SqlDatabaseConnector
    {
        /// <summary>
        /// Default key name for callers of GetConnectionString; the field is public and not
        /// readonly, so any code can reassign it.
        /// </summary>
        public static string KEYNAME = "ConnectionString";
        public static string GetConnectionString(string configPath, string keyName)
        {
            return AppSettingsManager.GetConnectionString(configPath, keyName);
        }
        /// <summary>
        /// A failed server check returns ServerConnectionFailed before any database connection is
        /// tried. Any exception while building or opening the database connection becomes
        /// ServerOKDbFailed. Only SQLServer and SQLite get an open attempt; any other type, such as
        /// SQLite_v114, falls through to Unknown. For SQLite the server check is only File.Exists
        /// on serverName, so a missing file gives ServerConnectionFailed.
        /// </summary>
        public static ConnectionTestResultEnum TestConnection(DataSourceType dbType, SqlAuthentication authType, string serverName, string username, string password, string dbName)
        {
            bool testResult = TestServerConnection(dbType, serverName, username, password, authType);
            if(!testResult) return ConnectionTestResultEnum.ServerConnectionFailed;
            
            try
            {
                string connString = GenerateConnectionString(dbType, authType, serverName, username, password, dbName);

                if (dbType == DataSourceType.SQLServer)
                {
                    // Open is the real test: a wrong database name or a refused login throws here
                    // and is reported as ServerOKDbFailed.
                    SqlConnection cn = new SqlConnection(connString);
                    cn.Open();
                    cn.Close();
                    cn.Dispose();

                    return ConnectionTestResultEnum.Successfull;
                }
                else if (dbType == DataSourceType.SQLite)
                {
                    SQLiteConnection cn = new SQLiteConnection(connString);
                    cn.Open();
                    cn.Close();
                    return ConnectionTestResultEnum.Successfull;
                }
            }
            catch (Exception ex)
            {
                return ConnectionTestResultEnum.ServerOKDbFailed;
            }

            return ConnectionTestResultEnum.Unknown;
        }
        /// <summary>
        /// Splits the string on ';' and hands the parts to ConnectionStringElemetsStruct to learn
        /// the database type. Only SQLServer strings are opened; every other type returns false
        /// without a connection attempt. A null string passes null on to the constructor, and any
        /// exception from parsing or opening yields false.
        /// </summary>
        public static bool TestConnectionByConnectionString(string connectionString)
        {
            try
            {
                ConnectionStringElemetsStruct connProps = new ConnectionStringElemetsStruct(connectionString?.Split(';'));
                if (connProps.DBType == DataSourceType.SQLServer)
                {
                    SqlConnection cn = new SqlConnection(connectionString);
                    cn.Open();
                    cn.Close();
                    cn.Dispose();
                    return true;
                }
            }
            catch
            {
                return false;
            }
            return false;
        }
        /// <summary>
        /// No database is named for SQL Server, so this checks only that the server accepts the
        /// login, which then lands in its default database. Any SqlAuthentication value other than
        /// Default takes the SSPI branch.
        /// </summary>
        public static bool TestServerConnection(DataSourceType dbType, string server, string username, string password, SqlAuthentication sqlAuth = SqlAuthentication.Default)
        {
            if (dbType == DataSourceType.SQLServer)
            {
                // Example: server "srv", user "sa", password "x" gives "server=srv;uid=sa;pwd=x;",
                // while integrated auth gives "server=srv;Integrated Security=SSPI".
                string connString = (sqlAuth == SqlAuthentication.Default) ? $"server={ server };uid={ username };pwd={ password };"
                                                                                : "server=" + server + ";Integrated Security=SSPI";
                SqlConnection cn = new SqlConnection(connString);

                try
                {
                    cn.Open();
                    cn.Close();
                    cn.Dispose();

                    return true;
                }
                catch
                {
                    return false;
                }
                finally
                {
                    // Runs on both paths; after the success path the connection is already closed,
                    // so this acts only when it is still left open.
                    if (cn.State == System.Data.ConnectionState.Open) cn.Close();
                }

            }
            else if (dbType == DataSourceType.SQLite)
            {
                // For SQLite the server argument is a file path and nothing is opened; any
                // existing file counts as reachable.
                if (System.IO.File.Exists(server))
                    return true;
                else return false;
            }
            else return false;
        }
        /// <summary>
        /// Example: SQLServer, dbName "Shop", server "srv", Default auth, user "sa", pass "" gives
        /// "database=Shop; Server=srv; User ID=sa; " with no Password part. Integrated auth gives
        /// "database=Shop; Server=srv; Integrated Security=SSPI;".
        /// </summary>
        public static string GenerateConnectionString(DataSourceType dataSourceProvider, SqlAuthentication sqlAuth, string serverNameOrFilePath, string username, string pass,
                                                        string dbName)
        {
            string connectionString = "";
            if(dataSourceProvider == DataSourceType.SQLServer)
            {
                // Only an exact empty string leaves out the database key, so the login's default
                // database is used.
                if (dbName != "") connectionString = string.Format("database={0}; ", dbName);

                connectionString += string.Format("Server={0}; ", serverNameOrFilePath);

                if(sqlAuth == SqlAuthentication.Default)
                {
                    connectionString += string.Format("User ID={0}; ", username);
                    if (pass != "") connectionString += string.Format("Password={0}; ", pass);
                }
                else
                {
                    connectionString += "Integrated Security=SSPI;";
                }


                return connectionString;
            }
            else
            {
                // SQLite_v114 always writes a Password key, e.g. "Data Source = a.db; Password = "
                // for an empty pass. SQLite adds Password only when pass has text, e.g. "Data
                // Source=a.db;". Any other type returns "".
                if(dataSourceProvider == DataSourceType.SQLite_v114)
                {
                    connectionString = $"Data Source = { serverNameOrFilePath }; Password = { pass }";
                }
                else if(dataSourceProvider == DataSourceType.SQLite)
                {
                    connectionString = "Data Source=" + serverNameOrFilePath + ";"
                                         + (string.IsNullOrEmpty(pass) ? "" : "Password=" + pass + ";");
                }
                return connectionString;
            }
        }
        /// <summary>
        /// Connects to master in place of dbName and counts sysdatabases rows with that name. The
        /// result is true only when the count is exactly 1. Connection or query failures are not
        /// caught and propagate to the caller, unlike the Test methods.
        /// </summary>
        public static bool DatabaseExists(DataSourceType dataSourceProvider, SqlAuthentication sqlAuth, string serverName, string username, string pass, string dbName)
        {
            if(dataSourceProvider == DataSourceType.SQLServer)
            {
                String connectionString = GenerateConnectionString(dataSourceProvider, sqlAuth, serverName, username, pass, "master");
                String query = "select count(*) from master.dbo.sysdatabases where name=@database";

                using (SqlConnection connection = new SqlConnection(connectionString))
                using (SqlCommand command = new SqlCommand(query, connection))
                {
                    // The name is bound as an NVarChar parameter, so it is compared as data and
                    // never becomes part of the SQL text.
                    command.Parameters.Add("@database", System.Data.SqlDbType.NVarChar).Value = dbName;
                    connection.Open();
                    return (System.Convert.ToInt32(command.ExecuteScalar()) == 1);
                }
            }
            return false;
        }
        /// <summary>
        /// Every progress report passes 0 and 1 as its numbers. The method returns
        /// ServerNotAccessible if the server check fails, and returns CreateDb's own result if
        /// creation fails. An exception from DatabaseExists is not caught here. When the schema
        /// step fails, its result comes back unchanged and no import is attempted.
        /// </summary>
        public static UpgradeDbResult CreateDbRefreshSchema(Func<DataSourceType, string, Server, string> GetDbCreationScript,
                                                                Func<DataSourceType, string, string> GetDbStructureCreationScript,
                                                                Func<DataSourceType, string, string> GetDbInitialDataImportScript, IProgressReporter? reporter,
                                                              string serverName, string username, string password, DataSourceType dbType, SqlAuthentication authType, string dbName)
        {

            reporter?.ReportProgress(0, 1, new ProgressReportData(Resources.ProgressReport_StartTestConnection));
            bool dbserverConnection = SqlDatabaseConnector.TestServerConnection(dbType, serverName, username, password, authType);
            if (!dbserverConnection)
            {
                reporter?.ReportProgress(0, 1, new ProgressReportData(Resources.ProgressReport_ConnectionToServerFailed, "",
                                                                                                                                                LineState.Error));
                return new UpgradeDbResult { Succeed = false, ErrorStr = Resources.ServerNotAccessible };
            }
            bool dbExists = SqlDatabaseConnector.DatabaseExists(dbType, authType, serverName, username, password, dbName);
            if (!dbExists)
            {
                reporter?.ReportProgress(0, 1, new ProgressReportData(Resources.ProgressReport_DatabaseNotExistsStartCreation));

                // CreateDb opens the SMO Server itself and passes it, with the type and name, to
                // GetDbCreationScript.
                UpgradeDbResult dbCreationResult = SqlDatabaseConnector.CreateDb(dbType, dbName, serverName, username, password, authType,
                                                                                                                                            GetDbCreationScript);
                if(dbCreationResult.Succeed == false)
                {
                    reporter?.ReportProgress(0, 1, new ProgressReportData(Resources.ProgressReport_DbCreationFailed, "", LineState.Error));
                    return dbCreationResult;
                }
            }

            string dbStructureCreateScript = GetDbStructureCreationScript.Invoke(dbType, dbName); ;
            reporter?.ReportProgress(0, 1, new ProgressReportData(Resources.ProgressReport_StartCreateSchema));

            // RefreshSchema receives the provider function rather than a script and invokes it
            // itself.
            UpgradeDbResult schemaRefreshResult = SqlDatabaseConnector.RefreshSchema(dbType, dbName, serverName, username, password, authType,
                                                                                                                    GetDbStructureCreationScript);
            if (schemaRefreshResult.Succeed)
            {
                reporter?.ReportProgress(0, 1, new ProgressReportData(Resources.ProgressReport_StartImportingInitialData));
                UpgradeDbResult importInitialDataResult = SqlDatabaseConnector.ImportInitialData(dbType, dbName, serverName, username, password,
                                                                                                                                    authType, GetDbInitialDataImportScript);
                // Succeed takes the import's outcome; its message is appended to ErrorStr after
                // a space, e.g. the SchemaRefreshed text, a space, then the InitialDataImportFailed
                // text, with Succeed false.
                schemaRefreshResult.Succeed = importInitialDataResult.Succeed;
                schemaRefreshResult.ErrorStr += " " + importInitialDataResult.ErrorStr;
            }
            return schemaRefreshResult;
        }
        /// <summary>
        /// Default auth builds a SQL login ServerConnection; any other value uses the
        /// single-argument constructor, which uses Windows authentication. A null or empty script
        /// returns ScriptFilesMissing without executing anything. On success ErrorStr is "", and an
        /// exception puts its message in ErrorStr.
        /// </summary>
        public static UpgradeDbResult CreateDb(DataSourceType dbType, string dbName, string serverName, string username, string password, SqlAuthentication authType,
                                                    Func<DataSourceType, string, Server, string> GetDbCreationScript)
        {
            try
            {
                if (dbType == DataSourceType.SQLServer)
                {
                    ServerConnection svrConn;
                    if (authType == SqlAuthentication.Default)
                        svrConn = new ServerConnection(serverName, username, password);
                    else
                        svrConn = new ServerConnection(serverName);
                    Server svr = new Server(svrConn);
                    string dbCreationScript = GetDbCreationScript.Invoke(dbType, dbName, svr);
                    if (dbCreationScript == null || dbCreationScript == "")
                        return new UpgradeDbResult { Succeed = false, ErrorStr = Resources.ScriptFilesMissing };
                    svr.ConnectionContext.ExecuteNonQuery(dbCreationScript);
                    return new UpgradeDbResult { Succeed = true, ErrorStr = "" };
                }
            }
            catch(Exception ex)
            {
                return new UpgradeDbResult { Succeed = false, ErrorStr = ex.Message };
            }

            return new UpgradeDbResult { Succeed = false, ErrorStr = Resources.MissingImplementation };
        }
        /// <summary>
        /// The script is fetched before any connection is made, so a null or empty script returns
        /// ScriptFilesMissing without contacting the server. On success ErrorStr holds the
        /// SchemaRefreshed text, which CreateDbRefreshSchema later extends with the import message.
        /// </summary>
        public static UpgradeDbResult RefreshSchema(DataSourceType dataSourceType, string dbName, string serverName, string username, string password, SqlAuthentication authType,
                                                            Func<DataSourceType, string, string> GetDbStructureCreationScript)
        {
            try
            {
                if (dataSourceType == DataSourceType.SQLServer)
                {
                    string dbStructureCreateScript = GetDbStructureCreationScript.Invoke(dataSourceType, dbName);
                    if (dbStructureCreateScript == null || dbStructureCreateScript == "")
                        return new UpgradeDbResult { Succeed = false, ErrorStr = Resources.ScriptFilesMissing };
                    ServerConnection svrConn;
                    if (authType == SqlAuthentication.Default)
                        svrConn = new ServerConnection(serverName, username, password);
                    else
                        svrConn = new ServerConnection(serverName);
                    Server svr = new Server(svrConn);
                    svr.ConnectionContext.ExecuteNonQuery(dbStructureCreateScript);

                    return new UpgradeDbResult { Succeed = true, ErrorStr = Resources.SchemaRefreshed };
                }
            }
            catch(Exception ex)
            {
                return new UpgradeDbResult { Succeed = false, ErrorStr = ex.Message };
            }

            return new UpgradeDbResult { Succeed = false, ErrorStr = Resources.MissingImplementation };
        }
        /// <summary>
        /// Unlike CreateDb and RefreshSchema, the catch discards the exception and always reports
        /// the fixed InitialDataImportFailed text.
        /// </summary>
        public static UpgradeDbResult ImportInitialData(DataSourceType dataSourceType, string dbName, string serverName, string username, string password, SqlAuthentication authType,
                                                            Func<DataSourceType, string, string> GetDbInitialDataImportScript)
        {
            try
            {
                if (dataSourceType == DataSourceType.SQLServer)
                {
                    string dbInitialDataImportScript = GetDbInitialDataImportScript.Invoke(dataSourceType, dbName);
                    if (dbInitialDataImportScript == null || dbInitialDataImportScript == "")
                        return new UpgradeDbResult { Succeed = false, ErrorStr = Resources.ScriptFilesMissing };
                    ServerConnection svrConn;
                    if (authType == SqlAuthentication.Default)
                        svrConn = new ServerConnection(serverName, username, password);
                    else
                        svrConn = new ServerConnection(serverName);
                    Server svr = new Server(svrConn);
                    svr.ConnectionContext.ExecuteNonQuery(dbInitialDataImportScript);
                    return new UpgradeDbResult { Succeed = true, ErrorStr = Resources.InitialDataImported };
                }
            }
            catch
            {
                return new UpgradeDbResult { Succeed = false, ErrorStr = Resources.InitialDataImportFailed };
            }

            return new UpgradeDbResult { Succeed = false, ErrorStr = Resources.MissingImplementation };

        }
    }
    /// <summary>
    /// Pairs a connection test outcome with an exception that can be stored alongside it.
    /// </summary>
    public class ConnectionTestResult
    {
        public Exception _Exception { get; set; }
        public ConnectionTestResultEnum _ResultEnum { get; set; }
    }
    public class ServerConnectionTestResult
    {
        public bool _ConnectionResult { get; set; }
        public Exception _Exception { get; set; } = null;
    }
    /// <summary>
    /// ErrorStr carries success messages as well as errors. Because this is a value type,
    /// CreateDbRefreshSchema edits its own local copy of the schema result before returning it.
    /// </summary>
    public struct UpgradeDbResult
    {
        public bool Succeed { get; set; }
        public string ErrorStr { get; set; }
    }
}
