/*
 * Builds, tests and provisions database connections from application settings.
 * DataConnectionImplementation picks a connection-token class from the integer "DataProviderEnum"
 * setting, and reads, updates or removes database keys that may carry a prefix, all through
 * AppSettingsManager. SqlDatabaseConnector composes connection strings and tests reachability in
 * two stages: first the server alone, then the server with the target database.
 * CreateDbRefreshSchema provisions in a fixed order: server test, existence check against master,
 * creation only if missing, schema script, then initial data. Each script comes from a caller
 * delegate and runs through SMO, and most outcomes return as UpgradeDbResult values rather than
 * exceptions.
 */
#region Using directives

using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using RhoAppSettingsManagement.Logic;
using ZalraVia.Conversions;
using System.Data.SqlTypes;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.Extensions.Configuration;

#endregion

namespace GarmeVo
{
	#region Database connection

	public static class DataConnectionImplementation
	{
		/// <summary>
		/// Member names are the unprefixed configuration key names;
		/// RemoveAllConfigurationDbTokenKeys enumerates them with Enum.GetNames, so adding a member
		/// here adds a key that gets removed.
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
			TrustServerCertificate,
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
		/// Returns null for DataProviderEnum.None and for any integer with no matching case, so
		/// callers must check for null before using the token.
		/// </summary>
		public static IDataConnectionToken GetConnectionTokenFromConfig(IConfiguration configuration, string prefix = "", bool setFromConfig = false)
		{
			IDataConnectionToken token = null;

			// The provider key is read without the prefix, so token sets stored under different
			// prefixes all share one provider choice; the prefix only reaches the token
			// constructors.
			switch ((DataProviderEnum)AppSettingsManager.GetValue(configuration, "DataProviderEnum").ToInt(0))
			{
				case DataProviderEnum.None:
					token = null;
					break;

				case DataProviderEnum.SQLExpress:
					token = new DataProviderConnection.DataConnectionToken.SQLExpressServer(configuration, prefix);
					break;

				case DataProviderEnum.SQLServer:
					token = new DataProviderConnection.DataConnectionToken.SQLServer(configuration, prefix);
					break;

				case DataProviderEnum.Postgres:
					token = new DataProviderConnection.DataConnectionToken.SQLServer(configuration, prefix);
					break;

				case DataProviderEnum.MySQL:
					token = new DataProviderConnection.DataConnectionToken.MySQLServer(configuration, prefix);
					break;

				case DataProviderEnum.SQL_ByIPAddress:
					token = new DataProviderConnection.DataConnectionToken.SQLServer_ByIPAddress(configuration, prefix);
					break;

				case DataProviderEnum.WebAPI:
					token = new DataProviderConnection.DataConnectionToken.WebAPI(configuration, prefix);
					break;

				case DataProviderEnum.SQLExpress_InDataDirectory:
					token = new DataProviderConnection.DataConnectionToken.SQLExpressServer_InDataDirectory(configuration, prefix);
					break;

				case DataProviderEnum.SQLite:
					token = new DataProviderConnection.DataConnectionToken.SQLiteServer(configuration, prefix);
					break;

				default:
					token = null;
					break;
			}

			// SetVars_ByConfig runs only on request and only on a non-null token; otherwise the
			// freshly constructed token is returned as is.
			if (setFromConfig && token != null)
			{
				token.SetVars_ByConfig();
			}


			return token;
		}

		/// <summary>
		/// Used when no IConfiguration is available; all 18 prefixed names are collected and handed
		/// to AppSettingsManager in a single RemoveKey call. For example, prefix "Backup" yields
		/// "BackupDataSource", "BackupDatabase" and so on, while an empty or null prefix yields the
		/// bare names.
		/// </summary>
		public static void RemoveAllConfigurationDbTokenKeys(string prefix)
		{
			List<string> keysToRemove = [];

			var keys = Enum.GetNames(typeof(DBConfigurationKeys));
			foreach (var key in keys)
			{
				string realKey = string.IsNullOrEmpty(prefix) ? key : prefix + key;
				keysToRemove.Add(realKey);
			}

			AppSettingsManager.RemoveKey(keysToRemove);
		}

		/// <summary>
		/// A null configuration falls back to the list-based overload above; otherwise each
		/// prefixed key is removed from the given configuration one call at a time.
		/// </summary>
		public static void RemoveAllConfigurationDbTokenKeys(IConfiguration configuration, string prefix)
		{
			if (configuration == null)
			{
				RemoveAllConfigurationDbTokenKeys(prefix);
				return;
			}

			var keys = Enum.GetNames(typeof(DBConfigurationKeys));
			foreach (var key in keys)
			{
				string realKey = string.IsNullOrEmpty(prefix) ? key : prefix + key;
				AppSettingsManager.RemoveKey(configuration, realKey);
			}
		}

		/// <summary>
		/// Applies the same prefix rule as the other helpers, key "Server" with prefix "Backup"
		/// becoming "BackupServer", and returns AppSettingsManager's result unchanged.
		/// </summary>
		public static bool UpdateAppSettings(IConfiguration configuration, string key, string val, string keyPrefix)
		{
			return AppSettingsManager.UpdateAppSettings(configuration, string.IsNullOrEmpty(keyPrefix) ? key : keyPrefix + key, val);
		}

		/// <summary>
		/// With a null configuration the value is looked up through the overload that takes a
		/// string, here passed as empty; both paths build the key with the same prefix rule.
		/// </summary>
		public static string GetConfigValue(IConfiguration configuration, string key, string keyPrefix)
		{
			if (configuration == null)
			{
				return AppSettingsManager.GetValue("", string.IsNullOrEmpty(keyPrefix) ? key : keyPrefix + key).ToString("", "");
			}
			return AppSettingsManager.GetValue(configuration, string.IsNullOrEmpty(keyPrefix) ? key : keyPrefix + key).ToString("", "");
		}

		/// <summary>
		/// The string is split on ';' only to classify it; only strings classified as SqlServer are
		/// actually opened. Any other type returns false without connecting, and any exception,
		/// whether during parsing or opening, also yields false.
		/// </summary>
		public static bool TestConnectionByConnectionString(string connectionString)
		{
			try
			{
				ConnectionStringElemetsStruct cssStruct = new(connectionString?.Split(';'));
				if (cssStruct.DBType == DataSourceType.SqlServer)
				{
					SqlConnection sqlConnection = new(connectionString);
					sqlConnection.Open();
					sqlConnection.Close();
					sqlConnection.Dispose();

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
		/// Tests the server alone: the SQL Server connection string names no database, so only the
		/// login is checked. SSPI is used for every authentication mode other than
		/// SqlServerAuthentication. For SQLite, server is treated as a file path and only its
		/// existence is checked, and any other type returns false.
		/// </summary>
		public static bool TestServerConnection(DataSourceType dbType, string server, string username, string password
												, SqlAuthentication sqlAuth = SqlAuthentication.SqlServerAuthentication)
		{
			if (dbType == DataSourceType.SqlServer)
			{
				SqlConnection tmpConn;

				tmpConn = new(sqlAuth == SqlAuthentication.SqlServerAuthentication
					? string.Format("server={0};uid={1};pwd={2};", server, username, password)
					: "server=" + server + ";Integrated Security=SSPI");

				try
				{
					tmpConn.Open();
					tmpConn.Close();
					tmpConn.Dispose();

					return true;

				}
				catch (Exception)
				{
					return false;
				}
				finally
				{
					// The finally block runs on both the success and the failure return and closes
					// the connection if it is still open.
					if (tmpConn.State == System.Data.ConnectionState.Open)
					{
						tmpConn.Close();
					}
				}
			}

			else if (dbType == DataSourceType.SQLite)
			{
				// The file must exist
				if (System.IO.File.Exists(server))
				{
					return true;
				}
				else
				{
					return false;
				}
			}

			return false;
		}

	}

	/// <summary>
	/// Connection-string composition, connection testing and SMO-based database creation, schema
	/// refresh and data import for SQL Server, with partial SQLite and MSAccess support in the
	/// string and test methods.
	/// </summary>
	public class SqlDatabaseConnector
	{
		/// <summary>
		/// Public and not readonly, so any caller can reassign this key name.
		/// </summary>
		public static string KEYNAME = "ConnectionString";

		#region Configuration

		public static string GetConnectionString(string configPath, string keyName)
		{
			return AppSettingsManager.GetConnectionString(configPath, keyName);
		}

		#endregion

		#region ConnectionTesting

		/// <summary>
		/// The first stage checks the server without a database and maps failure to
		/// ServerConnectionFailed. The second opens a connection to dbName, where any exception
		/// maps to ServerOKDbFailed. For SQLite the first stage only confirms the file exists, so
		/// ServerOKDbFailed there means the file is present but could not be opened. Types other
		/// than SqlServer and SQLite return Unknown.
		/// </summary>
		public static ConnectionTestResultEnum TestConnection(
			DataSourceType dbType,
			SqlAuthentication authType,
			string serverName,
			string username,
			string password,
			string dbName)
		{
			// Check server connection
			if (TestServerConnection(dbType, serverName, username, password, authType) == false)
			{
				return ConnectionTestResultEnum.ServerConnectionFailed;
			}

			try
			{
				string connectionStr = GenerateConnectionString(
					dbType,
					authType,
					serverName,
					username,
					password,
					dbName);

				if (dbType == DataSourceType.SqlServer)
				{
					SqlConnection sqlConnection = new(connectionStr);
					sqlConnection.Open();
					sqlConnection.Close();
					sqlConnection.Dispose();

					return ConnectionTestResultEnum.Successfull;
				}
				else if (dbType == DataSourceType.SQLite)
				{
					Microsoft.Data.Sqlite.SqliteConnection sqliteConnection = new(connectionStr);
					sqliteConnection.Open();
					sqliteConnection.Close();

					return ConnectionTestResultEnum.Successfull;
				}

			}
			catch (Exception)
			{
				return ConnectionTestResultEnum.ServerOKDbFailed;
			}

			return ConnectionTestResultEnum.Unknown;
		}


		/// <summary>
		/// Same behaviour as the method of this name in DataConnectionImplementation: only strings
		/// classified as SqlServer are opened, and everything else or any exception gives false.
		/// </summary>
		public static bool TestConnectionByConnectionString(string connectionString)
		{
			try
			{
				ConnectionStringElemetsStruct cssStruct = new(connectionString?.Split(';'));
				if (cssStruct.DBType == DataSourceType.SqlServer)
				{
					SqlConnection sqlConnection = new(connectionString);
					sqlConnection.Open();
					sqlConnection.Close();
					sqlConnection.Dispose();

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
		/// Same behaviour as DataConnectionImplementation.TestServerConnection; TestConnection and
		/// CreateDbRefreshSchema call this copy.
		/// </summary>
		public static bool TestServerConnection(DataSourceType dbType, string server, string username, string password
												, SqlAuthentication sqlAuth = SqlAuthentication.SqlServerAuthentication)
		{
			if (dbType == DataSourceType.SqlServer)
			{
				SqlConnection tmpConn;

				tmpConn = new(sqlAuth == SqlAuthentication.SqlServerAuthentication
					? string.Format("server={0};uid={1};pwd={2};", server, username, password)
					: "server=" + server + ";Integrated Security=SSPI");

				try
				{
					tmpConn.Open();
					tmpConn.Close();
					tmpConn.Dispose();

					return true;

				}
				catch (Exception)
				{
					return false;
				}
				finally
				{
					if (tmpConn.State == System.Data.ConnectionState.Open)
					{
						tmpConn.Close();
					}
				}
			}

			else if (dbType == DataSourceType.SQLite)
			{
				// The file must exist
				if (System.IO.File.Exists(server))
				{
					return true;
				}
				else
				{
					return false;
				}
			}

			return false;
		}

		/// <summary>
		/// For SqlServer with SQL authentication, server "srv", user "sa", empty password and
		/// database "Shop", the result is "database=Shop; Server=srv; User ID=sa; ". With
		/// integrated security, the same inputs give "database=Shop; Server=srv; Integrated
		/// Security=SSPI;" and the username and password are ignored.
		/// </summary>
		public static string GenerateConnectionString(
			DataSourceType dataSourceProvider,
			SqlAuthentication sqlAuth,
			string serverNameOrFilePath,
			string username,
			string pass,
			string dbName)
		{
			if (dataSourceProvider == DataSourceType.SqlServer)
			{
				string conn = "";
				// An empty database name writes no database keyword, leaving the connection
				// without an explicit database.
				if (dbName != "")
				{
					conn = string.Format("database={0}; ", dbName);
				}

				conn += string.Format("Server={0}; ", serverNameOrFilePath);

				if (sqlAuth == SqlAuthentication.SqlServerAuthentication)
				{
					conn += string.Format("User ID={0}; ", username);
					// An empty password leaves the Password entry out entirely rather than writing
					// an empty value.
					if (pass != "")
						conn += string.Format("Password={0}; ", pass);
				}
				else
				{
					conn += "Integrated Security=SSPI;";
				}

				return conn;
			}
			else if (dataSourceProvider == DataSourceType.MSAccess)
			{
				// For MSAccess only the path and password are used; the authentication mode,
				// username and database name are ignored.
				return string.Format("Data Source = {0}; Password = {1}", serverNameOrFilePath, pass);
			}
			else if (dataSourceProvider == DataSourceType.SQLite)
			{
				// SQLite uses the file path as Data Source and appends a password only when one is
				// given, so "app.db" with no password gives "Data Source=app.db;".
				string stringVar = "Data Source=" + serverNameOrFilePath + ";";
				if (string.IsNullOrEmpty(pass))
				{
					stringVar += "";
				}
				else
				{
					stringVar += "Password=" + pass + ";";
				}
				return stringVar;
			}

			// Unhandled source types get an empty string.
			return "";
		}

		#endregion

		/// <summary>
		/// Connects to master and counts sysdatabases rows whose name matches the parameterised
		/// dbName; the result is true only when the count is exactly 1. Connection or query errors
		/// are not caught here and propagate to the caller, including out of CreateDbRefreshSchema.
		/// Other source types return false.
		/// </summary>
		public static bool DatabaseExists(
			DataSourceType dataSourceProvider,
			SqlAuthentication sqlAuth,
			string serverName,
			string username,
			string pass,
			string dbName)
		{
			if (dataSourceProvider == DataSourceType.SqlServer)
			{
				string connectionStr = GenerateConnectionString(
					dataSourceProvider,
					sqlAuth,
					serverName,
					username,
					pass,
					"master");

				string sqlQuery =
					"select count(*) from master.dbo.sysdatabases where name=@database";

				using SqlConnection conn = new(connectionStr);
				using SqlCommand command = new(sqlQuery, conn);

				command.Parameters.Add("@database", System.Data.SqlDbType.NVarChar).Value = dbName;

				conn.Open();
				return Convert.ToInt32(command.ExecuteScalar()) == 1;
			}

			return false;
		}

		/// <summary>
		/// Each step is reported to the optional reporter with progress 0 of 1 before it starts,
		/// and failures are reported with LineState.ListItemFailed. An existing database skips
		/// creation and goes straight to the schema step.
		/// </summary>
		public static UpgradeDbResult CreateDbRefreshSchema(
			System.Func<DataSourceType, string, Server, string> GetDbCreationScript,
			System.Func<DataSourceType, string, string> GetDbStructureCreationScript,
			System.Func<DataSourceType, string, string> GetDbInitialDataImportScript,
			CaldeNor.IProgressReporter reporter,
			string serverName,
			string username,
			string password,
			DataSourceType dbType,
			SqlAuthentication authType,
			string dbName)
		{
			if (reporter != null)
			{
				reporter.ReportProgress(0, 1, new CaldeNor.ProgressReportData(Properties.Resources.ProgressReport_StartTestConnection));
			}

			// Test if server is accessible 
			bool serverResult = TestServerConnection(
				dbType,
				serverName,
				username,
				password,
				authType);

			if (!serverResult)
			{
				if (reporter != null)
				{
					reporter.ReportProgress(0, 1, new CaldeNor.ProgressReportData(Properties.Resources.ProgressReport_ConnectionToServerFailed,  "", CaldeNor.LineState.ListItemFailed));
				}

				// Stops before any database work when the server is unreachable, returning the
				// ServerNotAccessible message.
				return new UpgradeDbResult { Succeed = false, ErrorStr = Properties.Resources.ServerNotAccessible };
			}

			// Check if database exists or must be created
			if (!DatabaseExists(dbType, authType, serverName, username, password, dbName))
			{
				if (reporter != null)
				{
					reporter.ReportProgress(0, 1, new CaldeNor.ProgressReportData(Properties.Resources.ProgressReport_DatabaseNotExistsStartCreation));
				}
				UpgradeDbResult pRet;
				// Create db
				pRet = CreateDb(dbType, dbName, serverName, username, password, authType, GetDbCreationScript);
				// A failed creation returns CreateDb's result directly, so its ErrorStr, either
				// the exception message or ScriptFilesMissing, reaches the caller.
				if (pRet.Succeed == false)
				{
					if (reporter != null)
					{
						reporter.ReportProgress(0, 1, new CaldeNor.ProgressReportData(Properties.Resources.ProgressReport_DbCreationFailed,  "", CaldeNor.LineState.ListItemFailed));
					}
					return pRet;
				}
			}

			GetDbStructureCreationScript(dbType, dbName);

			if (reporter != null)
			{
				reporter.ReportProgress(0, 1, new CaldeNor.ProgressReportData(Properties.Resources.ProgressReport_StartCreateSchema));
			}

			// Start refreshing schema
			UpgradeDbResult pr;

			// The schema refresh runs on every call, including against a database that already
			// existed, so its script is executed repeatedly across calls.
			pr = RefreshSchema(dbType, dbName, serverName, username, password, authType, GetDbStructureCreationScript);

			// Initial data is imported only after a successful schema refresh; on failure pr is
			// returned with the refresh error as its message.
			if (pr.Succeed)
			{
				if (reporter != null)
				{
					reporter.ReportProgress(0, 1, new CaldeNor.ProgressReportData(Properties.Resources.ProgressReport_StartImportingInitialData));
				}

				UpgradeDbResult pr2 = ImportInitialData(dbType, dbName, serverName, username, password, authType, GetDbInitialDataImportScript);
				// Succeed takes the import's outcome; the import's message is appended to
				// ErrorStr after a space.
				pr.Succeed = pr2.Succeed;
				pr.ErrorStr = pr.ErrorStr + " " + pr2.ErrorStr;
			}

			return pr;
		}


		/// <summary>
		/// The SMO connection carries no database, so the script from GetDbCreationScript must
		/// itself create dbName. The Server object is passed to the delegate before the script
		/// runs. A null or empty script yields ScriptFilesMissing, an exception yields its message,
		/// and non-SqlServer types yield MissingImplementation.
		/// </summary>
		public static UpgradeDbResult CreateDb(
			DataSourceType dbType,
			string dbName,
			string serverName,
			string username,
			string password,
			SqlAuthentication authType,
			System.Func<DataSourceType, string, Server, string> GetDbCreationScript)
		{
			try
			{
				if (dbType == DataSourceType.SqlServer)
				{
					Microsoft.SqlServer.Management.Common.ServerConnection conn;
					if (authType == SqlAuthentication.SqlServerAuthentication)
					{
						conn = new Microsoft.SqlServer.Management.Common.ServerConnection(serverName, username, password);
					}
					else
					{
						conn = new Microsoft.SqlServer.Management.Common.ServerConnection(serverName);
					}

					Server s = new(conn);
					string script = GetDbCreationScript(dbType, dbName, s);
					if (script == null || script == string.Empty)
					{
						return new UpgradeDbResult { Succeed = false, ErrorStr = Properties.Resources.ScriptFilesMissing };
					}

					s.ConnectionContext.ExecuteNonQuery(script);
					return new UpgradeDbResult { Succeed = true, ErrorStr = "" };
				}
			}
			catch (Exception exc)
			{
				return new UpgradeDbResult { Succeed = false, ErrorStr = exc.Message };
			}

			return new UpgradeDbResult { Succeed = false, ErrorStr = Properties.Resources.MissingImplementation };
		}

		/// <summary>
		/// The script is fetched before any connection is made, so a missing script fails with
		/// ScriptFilesMissing without contacting the server. On success ErrorStr holds the
		/// SchemaRefreshed message rather than an empty string.
		/// </summary>
		public static UpgradeDbResult RefreshSchema(DataSourceType dataSourceType,
																						string dbName,
																						string serverName,
																						string username,
																						string password,
																						SqlAuthentication authType,
																						System.Func<DataSourceType, string, string> GetDbStructureCreationScript)
		{
			try
			{
				if (dataSourceType == DataSourceType.SqlServer)
				{
					string script = GetDbStructureCreationScript(dataSourceType, dbName);
					if (script == null || script == string.Empty)
					{
						return new UpgradeDbResult { Succeed = false, ErrorStr = Properties.Resources.ScriptFilesMissing };
					}

					Microsoft.SqlServer.Management.Common.ServerConnection conn;
					if (authType == SqlAuthentication.SqlServerAuthentication)
					{
						conn = new Microsoft.SqlServer.Management.Common.ServerConnection(serverName, username, password);
					}
					else
					{
						conn = new Microsoft.SqlServer.Management.Common.ServerConnection(serverName);
					}

					Server s = new(conn);

					s.ConnectionContext.ExecuteNonQuery(script);
					return new UpgradeDbResult { Succeed = true, ErrorStr = Properties.Resources.SchemaRefreshed };
				}
			}
			catch (Exception exc)
			{
				return new UpgradeDbResult { Succeed = false, ErrorStr = exc.Message };
			}

			return new UpgradeDbResult { Succeed = false, ErrorStr = Properties.Resources.MissingImplementation };
		}

		/// <summary>
		/// Follows the same pattern as RefreshSchema, but any exception is replaced by the fixed
		/// InitialDataImportFailed message, so the underlying error text is not returned.
		/// </summary>
		public static UpgradeDbResult ImportInitialData(DataSourceType dataSourceType,
																						string dbName,
																						string serverName,
																						string username,
																						string password,
																						SqlAuthentication authType, System.Func<DataSourceType, string, string> GetDbInitialDataImportScript)
		{
			try
			{
				if (dataSourceType == DataSourceType.SqlServer)
				{
					string script = GetDbInitialDataImportScript(dataSourceType, dbName);
					if (script == null || script == string.Empty)
					{
						return new UpgradeDbResult { Succeed = false, ErrorStr = Properties.Resources.ScriptFilesMissing };
					}

					Microsoft.SqlServer.Management.Common.ServerConnection conn;
					if (authType == SqlAuthentication.SqlServerAuthentication)
					{
						conn = new Microsoft.SqlServer.Management.Common.ServerConnection(serverName, username, password);
					}
					else
					{
						conn = new Microsoft.SqlServer.Management.Common.ServerConnection(serverName);
					}

					Server s = new(conn);
					s.ConnectionContext.ExecuteNonQuery(script);
					return new UpgradeDbResult { Succeed = true, ErrorStr = Properties.Resources.InitialDataImported };
				}
			}
			catch (Exception)
			{
				return new UpgradeDbResult { Succeed = false, ErrorStr = Properties.Resources.InitialDataImportFailed };
			}

			return new UpgradeDbResult { Succeed = false, ErrorStr = Properties.Resources.MissingImplementation };
		}


	}


	/// <summary>
	/// Pairs a connection test outcome with the exception that caused it, if any; the outcome
	/// starts as Unknown.
	/// </summary>
	public class ConnectionTestResult
	{
		public Exception? _Exception { get; set; }
		public ConnectionTestResultEnum _ResultEnum { get; set; } = ConnectionTestResultEnum.Unknown;
	}


	/// <summary>
	/// Pairs a plain success flag with the exception that caused a failure, if any.
	/// </summary>
	public class ServerConnectionTestResult
	{
		public bool _ConnectionResult { get; set; }
		public Exception? _Exception { get; set; }
	}


	#endregion

	/// <summary>
	/// Being a struct, a default instance has Succeed false and ErrorStr null;
	/// CreateDbRefreshSchema edits its local copy before returning it.
	/// </summary>
	public struct UpgradeDbResult
	{
		public bool Succeed { get; set; }
		public string ErrorStr { get; set; }
	}

}
