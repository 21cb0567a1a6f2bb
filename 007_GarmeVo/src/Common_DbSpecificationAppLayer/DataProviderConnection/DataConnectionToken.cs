/*
 * Describes, builds, stores and tests connections for MySQL, SQL Express with an attached file,
 * SQL Express with a file under the data directory, SQLite, SQL Server by name, SQL Server through
 * an OLE DB style string, and a web API. A static factory reads a provider number from
 * configuration under a key prefix and creates the matching nested token class, which then fills
 * itself from the same prefixed keys (SetVars_ByConfig) or from a connection string
 * (SetVarsByConnectionString) and can write itself back (UpdateConfig_ByVars). Every token hands
 * the user and password part of its connection string to an ICredentialToken, so that token must
 * be set before strings are built. Most database tokens test in two stages: a cheap server or file
 * check first, then a full open that tells "server reachable but database failed" apart from
 * "server unreachable".
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.SQLite;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Reflection;
using Common_DbSpecificationAppLayer.DataProviderConnection;
using Common_DbSpecificationAppLayer.DataProviderConnection.CredentialToken;
using Common_DbSpecificationAppLayer.Properties;
using Microsoft.Extensions.Configuration;
using Microsoft.SqlServer.Management.Common;
using MySql.Data.MySqlClient;
using static Common_Extensions.Conversions.Extensions;
using static Common_Extensions.StringManipulation.Extensions;

namespace Common_DbSpecificationAppLayer.DataProviderConnection
{
    /// <summary>
    /// Holds the static factory and formatting helpers plus one nested token class per provider;
    /// the nested classes share no state with each other, only the IConfiguration and prefix each
    /// receives in its constructor.
    /// </summary>
    public class DataConnectionToken
    {
        private static string DataProvider;

        /// <summary>
        /// The stored "DataProvider" value is turned into an int (0 is the value passed to ToInt)
        /// and cast to the enum; the cast accepts any int, so a number with no matching case later
        /// makes GetEmptyTokenByProvider return null instead of throwing.
        /// </summary>
        public static DataProviderEnum GetProviderByConfig(IConfiguration configuration, string prefix)
        {
            return (DataProviderEnum)DataConnectionImplementation.GetConfigValue(configuration, "DataProvider", prefix).ToInt(0);
        }

        /// <summary>
        /// Writes the provider as its int text under the prefixed "DataProvider" key, the same key
        /// GetProviderByConfig and every UpdateConfig_ByVars use; the bool returned by
        /// UpdateAppSettings is discarded here.
        /// </summary>
        public static void SetProviderToConfig(IConfiguration configuration, DataProviderEnum provider, string prefix)
        {
            DataConnectionImplementation.UpdateAppSettings(configuration, "DataProvider", provider.ToInt(0).ToString(), prefix);
        }

        /// <summary>
        /// Order matters: the provider is read first to choose the class, and only then can that
        /// class read its own keys, because each provider stores a different set of keys under the
        /// same prefix.
        /// </summary>
        public static IDataConnectionToken GetTokenByConfigFile(IConfiguration configuration, string prefix)
        {
            // The empty source address is overwritten a moment later by SetVars_ByConfig, which
            // reads the address key of the chosen provider.
            var x = GetEmptyTokenByProvider(configuration, prefix, GetProviderByConfig(configuration, prefix), "");

            // The null-conditional call covers a provider number with no matching class; the
            // caller then receives null rather than an exception and must check for it.
            x?.SetVars_ByConfig();

            return x;
        }

        /// <summary>
        /// Maps a provider to its token class and places sourceAddress into SourceAddress_Alias,
        /// which each class forwards to its own address field (Server, AttachDBFilename, DataSource
        /// or ApiAddress). No credential token is created here, so string building and equality on
        /// the result need SetVars_ByConfig, SetVarsByConnectionString or a manual CredentialToken
        /// first.
        /// </summary>
        public static IDataConnectionToken GetEmptyTokenByProvider(IConfiguration configuration, string prefix, DataProviderEnum provider, string sourceAddress = "")
        {
            IDataConnectionToken x = null;

            // A provider value with no case falls through and leaves x null.
            switch (provider)
            {
                case DataProviderEnum.SQLExpress:
                    x = new SQLExpressServer(configuration, prefix) { SourceAddress_Alias = sourceAddress };
                    break;

                case DataProviderEnum.SQLExpress_InDataDirectory:
                    x = new SQLExpressServer_InDataDirectory(configuration, prefix) { SourceAddress_Alias = sourceAddress };
                    break;

                case DataProviderEnum.WebAPI:
                    x = new WebAPI(configuration, prefix) { SourceAddress_Alias = sourceAddress };
                    break;

                case DataProviderEnum.SQL_ByIPAddress:
                    x = new SQLServer_ByIPAddress(configuration, prefix) { SourceAddress_Alias = sourceAddress };
                    break;

                case DataProviderEnum.SQLite:
                    x = new SQLiteServer(configuration, prefix) { SourceAddress_Alias = sourceAddress };
                    break;

                case DataProviderEnum.MySQL:
                    x = new MySQLServer(configuration, prefix) { SourceAddress_Alias = sourceAddress };
                    break;

                case DataProviderEnum.SQLServer:
                    x = new SQLServer(configuration, prefix) { SourceAddress_Alias = sourceAddress };
                    break;
            }

            return x;
        }

        /// <summary>
        /// Produces one "Name: value" line per public property of the runtime type, used by each
        /// token's ToString; because the alias properties are public too, an address such as Server
        /// appears twice, once under its own name and once as SourceAddress_Alias.
        /// </summary>
        public static string GetPropertiesAsString(object obj)
        {
            string x = "";

            // Properties come in whatever order reflection returns them, so callers should not
            // parse this text by position.
            foreach (PropertyInfo info in obj.GetType().GetProperties())
            {
                var y = info.GetValue(obj);
                // A null value prints as an empty string after the colon; a non-null value uses
                // its own ToString, so CredentialToken shows whatever that type prints. Example:
                // Database "app" gives "Database: app" followed by a newline.
                x += info.Name + ": " + (y == null ? "" : y.ToString()) + Environment.NewLine;
            }

            return x;
        }

        /// <summary>
        /// MySQL token; the server address may carry a port as "host:port", which is split into the
        /// separate Port key only when the string is built.
        /// </summary>
        public class MySQLServer : IConnectionStringBaseToken
        {
            /// <summary>
            /// The same configuration object is used for every read and write of this token and is
            /// passed on to any credential token it creates.
            /// </summary>
            private IConfiguration configuration;
            public MySQLServer(IConfiguration _configuration, string _prefix)
            {
                this.Prefix = _prefix;
                configuration = _configuration;
            }

            /// <summary>
            /// The factory's source address lands in Server through this alias.
            /// </summary>
            public string SourceAddress_Alias
            {
                get => Server;
                set
                {
                    Server = value;
                }
            }

            public string DbName_Alias
            {
                get => Database;
                set
                {
                    Database = value;
                }
            }

            private string server;
            /// <summary>
            /// Starts null; GetServerNameForCnStr splits it, so it must be set before a connection
            /// string is built.
            /// </summary>
            public string Server
            {
                get => server;
                set
                {
                    server = value;
                }
            }

            /// <summary>
            /// Starts as an empty string so an unset database still builds "database=;" rather than
            /// failing.
            /// </summary>
            private string db = "";
            public string Database
            {
                get => db;
                set
                {
                    db = value;
                }
            }

            private ICredentialToken ct;
            /// <summary>
            /// Supplies the credential part of the connection string; the builders here call it
            /// without a null check, so it must be set first.
            /// </summary>
            public ICredentialToken CredentialToken
            {
                get => ct;
                set
                {
                    ct = value;
                }
            }

            /// <summary>
            /// Prefix selects which group of configuration keys this token reads and writes; it is
            /// fixed by the constructor and copied by Clone.
            /// </summary>
            public string Prefix { get; private set; }
            /// <summary>
            /// Id is carried over by Clone but takes no part in IsEqual or GetHashCode.
            /// </summary>
            public int Id { get; set; }

            public DataProviderEnum GetProvider()
            {
                return DataProviderEnum.MySQL;
            }

            /// <summary>
            /// Example: Server "h:3307" and Database "app" give
            /// "server=h;Port=3307;database=app;Allow User Variables=True;" followed by the
            /// credential's decoded part.
            /// </summary>
            public string GetConnectionString_ByVars_Decoded()
            {
                string x = $"server={GetServerNameForCnStr(Server)};" +
                    $"database={this.Database};" +
                    $"Allow User Variables=True;" +
                    $"{CredentialToken.GetForConnectionString_Decoded()}";

                return x;
            }
            /// <summary>
            /// Identical to the decoded builder except that the credential contributes its encoded
            /// form; the rest of the string does not change.
            /// </summary>
            public string GetConnectionString_ByVars_Encoded()
            {
                string x = $"server={GetServerNameForCnStr(Server)};" +
                    $"database={this.Database};" +
                    $"Allow User Variables=True;" +
                    $"{CredentialToken.GetForConnectionString_Encoded()}";

                return x;
            }
            /// <summary>
            /// Example: "h:3307" splits into ["h","3307"] and becomes "h;Port=3307"; "h" has no
            /// colon, stays as one part and is returned unchanged. A null argument throws on Split.
            /// </summary>
            private static string GetServerNameForCnStr(string db)
            {
                string[] x = db.Split(":");

                if (x.Length > 1)
                    return x[0] + ";Port=" + x[1];

                return db;
            }
            public void SetVarsByConnectionString(string connectionString)
            {
                // Parsing matches the exact keys this class writes ("server=", "database=",
                // "Port="). Keys in any other case or spacing are ignored. A server read back
                // this way has its ";Port=n" part joined back onto Server after a ':'.
                string[] parts = connectionString.Split(";");
                foreach (var tmpPart in parts)
                {
                    // Example: "server=h;Port=3307;database=app" sets Server to "h", then the Port
                    // part changes it to "h:3307", and Database to "app"; a Port part that comes
                    // before the server part would be joined onto the old Server instead.
                    if (tmpPart.StartsWith("database="))
                        Database = tmpPart.Replace("database=", "");
                    else if (tmpPart.StartsWith("server="))
                        Server = tmpPart.Replace("server=", "");
                    else if (tmpPart.StartsWith("Port="))
                        Server = Server + ":" + tmpPart.Replace("Port=", "");
                }

                // A credential token is created only when none exists, so one already assigned is
                // kept and just refilled from the same string below.
                if (CredentialToken == null)
                    CredentialToken = new DataProviderConnection.CredentialToken.MySql(configuration, Prefix);

                // The whole connection string, not only the unread parts, is passed on so the
                // credential token can pick out its own keys.
                CredentialToken?.SetVarsByConnectionString(connectionString);
            }
            /// <summary>
            /// Reads the plain "Server" and "Database" keys under the prefix, each turned into a
            /// string with an empty fallback passed to ToString.
            /// </summary>
            public void SetVars_ByConfig()
            {
                Server = DataConnectionImplementation.GetConfigValue(configuration, "Server", Prefix).ToString("");
                Database = DataConnectionImplementation.GetConfigValue(configuration, "Database", Prefix).ToString("");

                // Any credential token already held is replaced by a new Sql_UseSql token, which
                // then reads its own keys under the same prefix.
                CredentialToken = new Sql_UseSql(configuration, Prefix);
                CredentialToken.SetVars_ByConfig();
            }
            /// <summary>
            /// The writes are chained with &amp;&amp;, so after the first write that returns false
            /// the remaining ones, including the credential's, are skipped and false is returned.
            /// </summary>
            public bool UpdateConfig_ByVars()
            {
                bool x = true;

                // The provider number is written first so a later GetTokenByConfigFile with this
                // prefix rebuilds the same class; -1 is the value passed to ToInt.
                x = x && DataConnectionImplementation.UpdateAppSettings(configuration, "DataProvider", GetProvider().ToInt(-1).ToString(), Prefix);
                x = x && DataConnectionImplementation.UpdateAppSettings(configuration, "Server", Server, Prefix);
                x = x && DataConnectionImplementation.UpdateAppSettings(configuration, "Database", Database, Prefix);

                // The credential writes its own keys last; it must be non-null here or this line
                // throws.
                x = x && CredentialToken.UpdateConfig_ByVars();

                return x;
            }
            /// <summary>
            /// MySQL has no separate server stage: one open decides between Successfull and
            /// ServerConnectionFailed, and the status ServerOKDbFailed is never produced.
            /// </summary>
            public ConnectionTestResult TestConnection(Func<IDataConnectionToken, string> alternativeConnectionStringCreator)
            {
                ConnectionTestResult tmpTestResult = new ConnectionTestResult();

                // A caller can replace the built string; when the creator is null or returns null,
                // the decoded string from this token's fields is used.
                string connectionString = alternativeConnectionStringCreator?.Invoke(this);
                if (connectionString == null)
                    connectionString = GetConnectionString_ByVars_Decoded();

                try
                {
                    // Open followed by Close and Dispose is the whole check; no command is run, so
                    // a successful login to the named database is all that counts.
                    MySqlConnection connection = new MySqlConnection(connectionString);
                    ((DbConnection)connection).Open();
                    ((DbConnection)connection).Close();
                    connection.Dispose();

                    tmpTestResult._ResultEnum = ConnectionTestResultEnum.Successfull;

                    return tmpTestResult;
                }
                catch
                {
                    // The exception is swallowed and not stored, so callers only see the status.
                    tmpTestResult._ResultEnum = ConnectionTestResultEnum.ServerConnectionFailed;

                    return tmpTestResult;
                }
            }
            /// <summary>
            /// Runs the same open as TestConnection but reports only true or false, with no
            /// exception kept.
            /// </summary>
            public ServerConnectionTestResult TestServerConnection(Func<IDataConnectionToken, string> alternativeConnectionStringCreator)
            {
                ServerConnectionTestResult x = new ServerConnectionTestResult();

                string connectionString = alternativeConnectionStringCreator?.Invoke(this);
                if (connectionString == null)
                    connectionString = GetConnectionString_ByVars_Decoded();

                try
                {
                    MySqlConnection connection = new MySqlConnection(connectionString);
                    ((DbConnection)connection).Open();
                    ((DbConnection)connection).Close();
                    connection.Dispose();

                    x._ConnectionResult = true;

                    return x;
                }
                catch
                {
                    x._ConnectionResult = false;

                    return x;
                }
            }
            /// <summary>
            /// Builds a new token with the same configuration, prefix, address, database,
            /// credential reference and Id; Prefix can be set in the initializer because the
            /// private setter is reachable inside the class.
            /// </summary>
            public IDataConnectionToken Clone()
            {
                return new MySQLServer(configuration, Prefix)
                {
                    CredentialToken = CredentialToken,
                    Database = Database,
                    Prefix = Prefix,
                    Server = Server,
                    Id = this.Id
                };
            }

            /// <summary>
            /// A null argument or a different token class fails the type test and returns false; Id
            /// is not compared, and the credential comparison needs this token's CredentialToken to
            /// be non-null.
            /// </summary>
            public bool IsEqual(object obj)
            {
                if (!(obj is MySQLServer))
                    return false;

                MySQLServer other = (MySQLServer)obj;

                return
                    CredentialToken.IsEqual(other.CredentialToken) &&
                    Database == other.Database &&
                    Server == other.Server &&
                    Prefix == other.Prefix;
            }

            public override string ToString()
            {
                return GetPropertiesAsString(this);
            }

            public bool Equals(IDataConnectionToken other)
            {
                return IsEqual(other);
            }

            /// <summary>
            /// Two nulls count as equal and one null as unequal; otherwise the decision is
            /// delegated to x.Equals(y).
            /// </summary>
            public bool Equals(IDataConnectionToken x, IDataConnectionToken y)
            {
                if (x == null && y == null)
                    return true;
                else if (x == null || y == null)
                    return false;
                else
                    return x.Equals(y);
            }

            /// <summary>
            /// Sums the hashes of credential, database, server and prefix; every one of them must
            /// be non-null or GetHashCode throws. A token of another class falls back to that
            /// object's own hash.
            /// </summary>
            public int GetHashCode([DisallowNull] IDataConnectionToken obj)
            {
                if (obj is MySQLServer)
                {
                    MySQLServer dbConnection = (MySQLServer)obj;

                    return dbConnection.CredentialToken.GetHashCode() + dbConnection.Database.GetHashCode() +
                                    dbConnection.server.GetHashCode() + dbConnection.Prefix.GetHashCode();
                }

                return obj.GetHashCode();
            }
        }
        /// <summary>
        /// SQL Express token whose database file is given by a full or relative path and attached
        /// on the local .\SQLExpress instance.
        /// </summary>
        public class SQLExpressServer : ISqlConnectionToken, IDbCreator
        {
            private IConfiguration configuration;
            public SQLExpressServer(IConfiguration _configuration, string _prefix)
            {
                this.Prefix = _prefix;
                configuration = _configuration;
            }

            public string SourceAddress_Alias
            {
                // The factory's source address becomes the database file path here, not a server
                // name.
                get => AttachDBFilename;
                set
                {
                    AttachDBFilename = value;
                }
            }

            public string DbName_Alias
            {
                get => Database;
                set
                {
                    Database = value;
                }
            }

            /// <summary>
            /// Starts empty, so TestServerConnection returns false for a fresh token because no
            /// file named "" exists.
            /// </summary>
            private string filename = "";
            public string AttachDBFilename
            {
                get => filename;
                set
                {
                    filename = value;
                }
            }

            private bool trusted;
            /// <summary>
            /// When true, "Trusted_Connection=Yes;" is appended after the credential part; this
            /// flag is not read from or written to configuration by the methods here.
            /// </summary>
            public bool TrustedConnection
            {
                get => trusted;
                set
                {
                    trusted = value;
                }
            }

            private string db = "";
            public string Database
            {
                get => db;
                set
                {
                    db = value;
                }
            }

            private ICredentialToken ct;
            public ICredentialToken CredentialToken
            {
                get => ct;
                set
                {
                    ct = value;
                }
            }

            /// <summary>
            /// Chooses the credential class in SetVars_ByConfig: Sql gives Sql_UseSql, any other
            /// value gives Sql_UseWindows.
            /// </summary>
            private SQLAuthModeEnum am;
            public SQLAuthModeEnum AuthenticationMode
            {
                get => am;
                set
                {
                    am = value;
                }
            }

            public string Prefix { get; private set; }
            public int Id { get; set; }

            public DataProviderEnum GetProvider()
            {
                return DataProviderEnum.SQLExpress;
            }

            /// <summary>
            /// Builds the same text as the decoded builder; it is the string DatabaseExists and
            /// CreateDatabase open, kept private to this class.
            /// </summary>
            private string GetServerConnectionString_ByVars()
            {
                // The C# literal "\\" is one backslash, so the text is "Server=.\SQLExpress;",
                // meaning the SQLExpress instance on the local machine.
                string x = "Server=.\\SQLExpress;";

                x = $"{x}Database={Database};";

                x = $"{x}AttachDbFilename = {AttachDBFilename};";

                x += CredentialToken?.GetForConnectionString_Decoded();

                if (TrustedConnection)
                    x += "Trusted_Connection=Yes;";

                return x;
            }
            /// <summary>
            /// Example: Database "app" and file "C:\data\app.mdf" with Trusted on give
            /// "Server=.\SQLExpress;Database=app;AttachDbFilename = C:\data\app.mdf;" then the
            /// credential part, then "Trusted_Connection=Yes;". Database is written even when
            /// empty.
            /// </summary>
            public string GetConnectionString_ByVars_Decoded()
            {
                string x = "Server=.\\SQLExpress;";

                x = $"{x}Database={Database};";

                // The key is written with spaces around "="; SetVarsByConnectionString looks for
                // exactly "AttachDbFilename = ", so both sides must change together.
                x = $"{x}AttachDbFilename = {AttachDBFilename};";

                // With no credential token the ?. yields null and concatenating null adds nothing,
                // so the string simply has no credential part.
                x += CredentialToken?.GetForConnectionString_Decoded();

                if (TrustedConnection)
                    x += "Trusted_Connection=Yes;";

                return x;
            }
            /// <summary>
            /// Same layout as the decoded builder; only the credential contributes its encoded
            /// form.
            /// </summary>
            public string GetConnectionString_ByVars_Encoded()
            {
                string x = "Server=.\\SQLExpress;";

                x = $"{x}Database={Database};";

                x = $"{x}AttachDbFilename = {AttachDBFilename};";

                x += CredentialToken?.GetForConnectionString_Encoded();

                if (TrustedConnection)
                    x += "Trusted_Connection=Yes;";

                return x;
            }
            /// <summary>
            /// Reads only the keys the builders write, matched case-sensitively at the start of
            /// each ';'-separated part; the server part is not read back because it is always
            /// .\SQLExpress.
            /// </summary>
            public void SetVarsByConnectionString(string connectionString)
            {
                string[] parts = connectionString.Split(";");
                foreach (var tmpPart in parts)
                {
                    if (tmpPart.StartsWith("Database="))
                        Database = tmpPart.Replace("Database=", "");
                    else if (tmpPart.StartsWith("AttachDbFilename = "))
                        AttachDBFilename = tmpPart.Replace("AttachDbFilename = ", "");
                    else if (tmpPart.StartsWith("Trusted_Connection="))
                        TrustedConnection = tmpPart.Replace("Trusted_Connection=", "") == "Yes" ? true : false;
                }

                // The credential class is chosen only if none is held: a string containing
                // "Integrated Security=true" (case-sensitive) gets a Windows credential, anything
                // else a SQL one.
                if (CredentialToken == null)
                {
                    if (connectionString.Contains("Integrated Security=true"))
                        CredentialToken = new Sql_UseWindows(configuration, Prefix);
                    else
                        CredentialToken = new Sql_UseSql(configuration, Prefix);
                }

                CredentialToken?.SetVarsByConnectionString(connectionString);
            }
            /// <summary>
            /// AuthenticationMode is read with 0 passed to ToInt and then picks the credential
            /// class, so the mode must be read before the credential is created and filled.
            /// </summary>
            public void SetVars_ByConfig()
            {
                AttachDBFilename = DataConnectionImplementation.GetConfigValue(configuration, "AttachDBFilename", Prefix).ToString("");
                Database = DataConnectionImplementation.GetConfigValue(configuration, "Database", Prefix).ToString("");
                AuthenticationMode = (SQLAuthModeEnum)DataConnectionImplementation.GetConfigValue(configuration, "AuthenticationMode", Prefix).ToInt(0);

                if (AuthenticationMode == SQLAuthModeEnum.Sql)
                    CredentialToken = new Sql_UseSql(configuration, Prefix);
                else
                    CredentialToken = new Sql_UseWindows(configuration, Prefix);

                CredentialToken.SetVars_ByConfig();
            }
            /// <summary>
            /// Writes the provider first, then file, mode and database, chained with &amp;&amp; so
            /// the first failed write ends the chain with false.
            /// </summary>
            public bool UpdateConfig_ByVars()
            {
                bool x = true;

                x = x && DataConnectionImplementation.UpdateAppSettings(configuration, "DataProvider", GetProvider().ToInt(-1).ToString(), Prefix);
                x = x && DataConnectionImplementation.UpdateAppSettings(configuration, "AttachDBFilename", AttachDBFilename, Prefix);
                x = x && DataConnectionImplementation.UpdateAppSettings(configuration, "AuthenticationMode", AuthenticationMode.ToInt(-1).ToString(), Prefix);
                x = x && DataConnectionImplementation.UpdateAppSettings(configuration, "Database", Database, Prefix);

                x = x && CredentialToken.UpdateConfig_ByVars();

                return x;
            }
            /// <summary>
            /// Two-stage test: a missing file gives ServerConnectionFailed with the file-missing
            /// exception; an existing file that still fails to open gives ServerOKDbFailed with no
            /// exception stored.
            /// </summary>
            public ConnectionTestResult TestConnection(Func<IDataConnectionToken, string> alternativeConnectionStringCreator)
            {
                ConnectionTestResult tmpTestResult = new ConnectionTestResult();

                // The file check does not use the alternative creator, so it always checks this
                // token's own AttachDBFilename even when a replacement string is supplied for the
                // open below.
                var tmpResult = TestServerConnection(alternativeConnectionStringCreator);

                if (!tmpResult._ConnectionResult)
                {
                    tmpTestResult._ResultEnum = ConnectionTestResultEnum.ServerConnectionFailed;
                    tmpTestResult._Exception = tmpResult._Exception;

                    return tmpTestResult;
                }

                // The creator runs again here, so it is called once per TestConnection in this
                // class.
                string connectionString = alternativeConnectionStringCreator?.Invoke(this);
                if (connectionString == null)
                    connectionString = GetConnectionString_ByVars_Decoded();

                try
                {
                    SqlConnection tmp2 = new SqlConnection(connectionString);
                    tmp2.Open();
                    tmp2.Close();
                    tmp2.Dispose();

                    tmpTestResult._ResultEnum = ConnectionTestResultEnum.Successfull;

                    return tmpTestResult;
                }
                catch
                {
                    tmpTestResult._ResultEnum = ConnectionTestResultEnum.ServerOKDbFailed;

                    return tmpTestResult;
                }
            }
            /// <summary>
            /// The creator argument is not consulted; File.Exists on the raw path alone decides,
            /// and a relative path is resolved against the process's current directory.
            /// </summary>
            public ServerConnectionTestResult TestServerConnection(Func<IDataConnectionToken, string> alternativeConnectionStringCreator)
            {
                if (File.Exists(AttachDBFilename))
                    return new ServerConnectionTestResult() { _ConnectionResult = true };

                return new ServerConnectionTestResult() { _ConnectionResult = false, _Exception = new Exception(Resources.FileNotExists) };
            }
            /// <summary>
            /// TrustedConnection is not among the copied values, so the copy keeps its default of
            /// false.
            /// </summary>
            public IDataConnectionToken Clone()
            {
                return new SQLExpressServer(configuration, Prefix)
                {
                    AuthenticationMode = AuthenticationMode,
                    CredentialToken = CredentialToken,
                    Database = this.Database,
                    Prefix = this.Prefix,
                    AttachDBFilename = this.AttachDBFilename,
                    Id = this.Id
                };
            }

            /// <summary>
            /// Compares mode, credential, database, file path and prefix; TrustedConnection and Id
            /// are not part of the comparison.
            /// </summary>
            public bool IsEqual(object obj)
            {
                if (!(obj is SQLExpressServer))
                    return false;

                SQLExpressServer other = (SQLExpressServer)obj;

                return
                    AuthenticationMode == other.AuthenticationMode &&
                    CredentialToken.IsEqual(other.CredentialToken) &&
                    Database == other.Database &&
                    AttachDBFilename == other.AttachDBFilename &&
                    Prefix == other.Prefix;
            }

            /// <summary>
            /// Asks sys.databases for the name through a parameter, so the name is never spliced
            /// into SQL text; a null name is sent as an empty string.
            /// </summary>
            public bool DatabaseExists(string dbName, out Exception exOut)
            {
                exOut = null;
                using (SqlConnection connection = new SqlConnection(GetServerConnectionString_ByVars()))
                {
                    string query = "SELECT database_id FROM sys.databases WHERE Name = @name";
                    using (SqlCommand command = new SqlCommand(query, connection))
                    {
                        command.Parameters.AddWithValue("@name", (object)dbName ?? string.Empty);
                        try
                        {
                            connection.Open();
                            // ExecuteScalar returns null when no row matches; databaseID then
                            // stays 0 and the result is false. Example: a row with id 5 gives "5",
                            // parsed to 5, and true.
                            object resultObj = command.ExecuteScalar();
                            int databaseID = 0;
                            if (resultObj != null)
                            {
                                int.TryParse(resultObj.ToString(), out databaseID);
                            }
                            connection.Close();
                            return (databaseID > 0);
                        }
                        catch (Exception ex)
                        {
                            // An error also returns false, so callers must look at exOut to tell
                            // "does not exist" from "could not check".
                            exOut = ex;
                            return false;
                        }
                    }
                }
            }
            /// <summary>
            /// The name cannot be a parameter in CREATE DATABASE, so it is bracket-quoted: each "]"
            /// is doubled. Example: "a]b" becomes "CREATE DATABASE [a]]b];", and null becomes "[]".
            /// </summary>
            public bool CreateDatabase(string dbName, out Exception exOut)
            {
                exOut = null;
                using (SqlConnection connection = new SqlConnection(GetServerConnectionString_ByVars()))
                {
                    string query = "CREATE DATABASE [" + (dbName ?? "").Replace("]", "]]") + "];";
                    SqlCommand command = new SqlCommand(query, connection);

                    try
                    {
                        connection.Open();
                        command.ExecuteNonQuery();
                        connection.Close();
                        connection.Dispose();

                        return true;
                    }
                    catch (Exception ex)
                    {
                        exOut = ex;

                        return false;
                    }
                    finally
                    {
                        // Runs on both paths; after the success path has already closed the
                        // connection the state is Closed and nothing more happens.
                        if (connection.State == System.Data.ConnectionState.Open)
                            connection.Close();
                    }
                }
            }

            public override string ToString()
            {
                return GetPropertiesAsString(this);
            }

            public bool Equals(IDataConnectionToken other)
            {
                return IsEqual(other);
            }

            public bool Equals(IDataConnectionToken x, IDataConnectionToken y)
            {
                if (x == null && y == null)
                    return true;
                else if (x == null || y == null)
                    return false;
                else
                    return x.Equals(y);
            }

            /// <summary>
            /// Adds up hashes of the credential, every string field and the enum and bool fields;
            /// the alias properties repeat values already counted, so Database and the file path
            /// each contribute more than once. Every string must be non-null.
            /// </summary>
            public int GetHashCode([DisallowNull] IDataConnectionToken obj)
            {
                if (obj is SQLExpressServer)
                {
                    SQLExpressServer dbConnection = (SQLExpressServer)obj;

                    return dbConnection.CredentialToken.GetHashCode() + dbConnection.Database.GetHashCode() + dbConnection.DbName_Alias.GetHashCode() + dbConnection.Prefix.GetHashCode() +
                                    dbConnection.AttachDBFilename.GetHashCode() + dbConnection.AuthenticationMode.GetHashCode() + dbConnection.SourceAddress_Alias.GetHashCode() + dbConnection.TrustedConnection.GetHashCode() +
                                    dbConnection.SourceAddress_Alias.GetHashCode();
                }

                return obj.GetHashCode();
            }
        }
        /// <summary>
        /// Variant of the SQL Express token whose file name is stored relative to the data
        /// directory and written with the |DataDirectory| placeholder, which SqlClient replaces
        /// with the AppDomain "DataDirectory" value when opening.
        /// </summary>
        public class SQLExpressServer_InDataDirectory : ISqlConnectionToken, IDbCreator
        {
            private IConfiguration configuration;
            public SQLExpressServer_InDataDirectory(IConfiguration _configuration, string _prefix)
            {
                this.Prefix = _prefix;
                configuration = _configuration;
            }

            public string SourceAddress_Alias
            {
                get => AttachDBFilename;
                set
                {
                    AttachDBFilename = value;
                }
            }

            public string DbName_Alias
            {
                get => Database;
                set
                {
                    Database = value;
                }
            }

            /// <summary>
            /// Holds the name relative to the data directory, without the |DataDirectory| prefix,
            /// which the builders add and the parser strips.
            /// </summary>
            private string filename = "";
            public string AttachDBFilename
            {
                get => filename;
                set
                {
                    filename = value;
                }
            }

            private bool trusted;
            public bool TrustedConnection
            {
                get => trusted;
                set
                {
                    trusted = value;
                }
            }

            private string db = "";
            public string Database
            {
                get => db;
                set
                {
                    db = value;
                }
            }

            private ICredentialToken ct;
            public ICredentialToken CredentialToken
            {
                get => ct;
                set
                {
                    ct = value;
                }
            }

            private SQLAuthModeEnum am;
            public SQLAuthModeEnum AuthenticationMode
            {
                get => am;
                set
                {
                    am = value;
                }
            }

            public string Prefix { get; private set; }
            public int Id { get; set; }

            public DataProviderEnum GetProvider()
            {
                return DataProviderEnum.SQLExpress_InDataDirectory;
            }

            /// <summary>
            /// Used by DatabaseExists and CreateDatabase; it builds the same text as the decoded
            /// builder.
            /// </summary>
            private string GetServerConnectionString_ByVars()
            {
                string x = "Server=.\\SQLExpress;";

                // Unlike the attached-file variant, an empty database name is left out entirely
                // instead of written as "Database=;".
                if (!string.IsNullOrEmpty(Database))
                    x = $"{x}Database={Database};";

                x = $"{x}AttachDbFilename=|DataDirectory|{AttachDBFilename};";

                x += CredentialToken?.GetForConnectionString_Decoded();

                if (TrustedConnection)
                    x += "Trusted_Connection=Yes;";

                return x;
            }
            /// <summary>
            /// Example: file "app.mdf", empty Database and a credential with nothing to add give
            /// "Server=.\SQLExpress;AttachDbFilename=|DataDirectory|app.mdf;".
            /// </summary>
            public string GetConnectionString_ByVars_Decoded()
            {
                string x = "Server=.\\SQLExpress;";

                if (!string.IsNullOrEmpty(Database))
                    x = $"{x}Database={Database};";

                x = $"{x}AttachDbFilename=|DataDirectory|{AttachDBFilename};";

                x += CredentialToken?.GetForConnectionString_Decoded();

                if (TrustedConnection)
                    x += "Trusted_Connection=Yes;";

                return x;
            }
            /// <summary>
            /// Differs from the decoded builder only in taking the credential's encoded part.
            /// </summary>
            public string GetConnectionString_ByVars_Encoded()
            {
                string x = "Server=.\\SQLExpress;";

                if (!string.IsNullOrEmpty(Database))
                    x = $"{x}Database={Database};";

                x = $"{x}AttachDbFilename=|DataDirectory|{AttachDBFilename};";

                x += CredentialToken?.GetForConnectionString_Encoded();

                if (TrustedConnection)
                    x += "Trusted_Connection=Yes;";

                return x;
            }
            /// <summary>
            /// Stripping "AttachDbFilename=|DataDirectory|" leaves only the relative name, so
            /// parsing a built string and building again gives the same file part.
            /// </summary>
            public void SetVarsByConnectionString(string connectionString)
            {
                string[] parts = connectionString.Split(";");
                foreach (var tmpPart in parts)
                {
                    if (tmpPart.StartsWith("Database="))
                        Database = tmpPart.Replace("Database=", "");
                    else if (tmpPart.StartsWith("AttachDbFilename=|DataDirectory|"))
                        AttachDBFilename = tmpPart.Replace("AttachDbFilename=|DataDirectory|", "");
                    else if (tmpPart.StartsWith("Trusted_Connection="))
                        TrustedConnection = tmpPart.Replace("Trusted_Connection=", "") == "Yes" ? true : false;
                }

                // Same rule as the other SQL tokens: the credential class is picked from
                // "Integrated Security=true" only when no credential token is held yet.
                if (CredentialToken == null)
                {
                    if (connectionString.Contains("Integrated Security=true"))
                        CredentialToken = new Sql_UseWindows(configuration, Prefix);
                    else
                        CredentialToken = new Sql_UseSql(configuration, Prefix);
                }

                CredentialToken?.SetVarsByConnectionString(connectionString);

            }
            /// <summary>
            /// Reads the same key names as the attached-file variant; the two are told apart only
            /// by the DataProvider number stored under the prefix.
            /// </summary>
            public void SetVars_ByConfig()
            {
                AttachDBFilename = DataConnectionImplementation.GetConfigValue(configuration, "AttachDBFilename", Prefix).ToString("");
                Database = DataConnectionImplementation.GetConfigValue(configuration, "Database", Prefix).ToString("");
                AuthenticationMode = (SQLAuthModeEnum)DataConnectionImplementation.GetConfigValue(configuration, "AuthenticationMode", Prefix).ToInt(0);

                if (AuthenticationMode == SQLAuthModeEnum.Sql)
                    CredentialToken = new Sql_UseSql(configuration, Prefix);
                else
                    CredentialToken = new Sql_UseWindows(configuration, Prefix);

                CredentialToken.SetVars_ByConfig();
            }
            /// <summary>
            /// Stores the relative file name as held, without the |DataDirectory| placeholder.
            /// </summary>
            public bool UpdateConfig_ByVars()
            {
                bool x = true;

                x = x && DataConnectionImplementation.UpdateAppSettings(configuration, "DataProvider", GetProvider().ToInt(-1).ToString(), Prefix);
                x = x && DataConnectionImplementation.UpdateAppSettings(configuration, "AttachDBFilename", AttachDBFilename, Prefix);
                x = x && DataConnectionImplementation.UpdateAppSettings(configuration, "AuthenticationMode", AuthenticationMode.ToInt(-1).ToString(), Prefix);
                x = x && DataConnectionImplementation.UpdateAppSettings(configuration, "Database", Database, Prefix);

                x = x && CredentialToken.UpdateConfig_ByVars();

                return x;
            }
            /// <summary>
            /// A missing file stops the test with ServerConnectionFailed and the file-missing
            /// exception; otherwise a failed open is reported as ServerOKDbFailed.
            /// </summary>
            public ConnectionTestResult TestConnection(Func<IDataConnectionToken, string> alternativeConnectionStringCreator)
            {
                ConnectionTestResult tmpTestResult = new ConnectionTestResult();

                var tmpResult = TestServerConnection(alternativeConnectionStringCreator);

                if (!tmpResult._ConnectionResult)
                {
                    tmpTestResult._ResultEnum = ConnectionTestResultEnum.ServerConnectionFailed;
                    tmpTestResult._Exception = tmpResult._Exception;

                    return tmpTestResult;
                }

                string connectionString = alternativeConnectionStringCreator?.Invoke(this);
                if (connectionString == null)
                    connectionString = GetConnectionString_ByVars_Decoded();

                try
                {
                    SqlConnection tmp2 = new SqlConnection(connectionString);
                    tmp2.Open();
                    tmp2.Close();
                    tmp2.Dispose();

                    tmpTestResult._ResultEnum = ConnectionTestResultEnum.Successfull;

                    return tmpTestResult;
                }
                catch
                {
                    tmpTestResult._ResultEnum = ConnectionTestResultEnum.ServerOKDbFailed;

                    return tmpTestResult;
                }
            }
            /// <summary>
            /// File.Exists receives the stored relative name joined to the data directory the
            /// connection string uses, or to the application base folder when none is set.
            /// </summary>
            public ServerConnectionTestResult TestServerConnection(Func<IDataConnectionToken, string> alternativeConnectionStringCreator)
            {
                // The AppDomain value may be unset or not a string; "as string" then gives null
                // and the base directory is used instead.
                string dataDirectory = AppDomain.CurrentDomain.GetData("DataDirectory") as string;
                if (string.IsNullOrEmpty(dataDirectory))
                    dataDirectory = AppDomain.CurrentDomain.BaseDirectory;

                // Leading slashes are trimmed because Path.Combine returns a rooted second path
                // unchanged, which would drop the directory. Example: base "C:\app\" and
                // "\app.mdf" become "C:\app\app.mdf".
                if (File.Exists(Path.Combine(dataDirectory, AttachDBFilename.TrimStart('\\', '/'))))
                    return new ServerConnectionTestResult() { _ConnectionResult = true };

                return new ServerConnectionTestResult() { _ConnectionResult = false, _Exception = new Exception(Resources.FileNotExists) };
            }
            /// <summary>
            /// Copies mode, credential, database, prefix, file and Id; TrustedConnection is not
            /// copied.
            /// </summary>
            public IDataConnectionToken Clone()
            {
                return new SQLExpressServer_InDataDirectory(configuration, Prefix)
                {
                    AuthenticationMode = AuthenticationMode,
                    CredentialToken = CredentialToken,
                    Database = Database,
                    Prefix = Prefix,
                    AttachDBFilename = AttachDBFilename,
                    Id = Id
                };
            }

            public bool IsEqual(object obj)
            {
                if (!(obj is SQLExpressServer_InDataDirectory))
                    return false;

                SQLExpressServer_InDataDirectory other = (SQLExpressServer_InDataDirectory)obj;

                return
                    AuthenticationMode == other.AuthenticationMode &&
                    CredentialToken.IsEqual(other.CredentialToken) &&
                    Database == other.Database &&
                    AttachDBFilename == other.AttachDBFilename &&
                    Prefix == other.Prefix;
            }

            /// <summary>
            /// Opens at the level the server string describes and looks the name up by parameter;
            /// false with exOut null means no row, false with exOut set means the query failed.
            /// </summary>
            public bool DatabaseExists(string dbName, out Exception exOut)
            {
                exOut = null;
                using (SqlConnection connection = new SqlConnection(GetServerConnectionString_ByVars()))
                {
                    string query = "SELECT database_id FROM sys.databases WHERE Name = @name";
                    using (SqlCommand command = new SqlCommand(query, connection))
                    {
                        command.Parameters.AddWithValue("@name", (object)dbName ?? string.Empty);
                        try
                        {
                            connection.Open();
                            object resultObj = command.ExecuteScalar();
                            int databaseID = 0;
                            if (resultObj != null)
                            {
                                int.TryParse(resultObj.ToString(), out databaseID);
                            }
                            connection.Close();
                            return (databaseID > 0);
                        }
                        catch (Exception ex)
                        {
                            exOut = ex;
                            return false;
                        }
                    }
                }
            }
            /// <summary>
            /// Quotes the name in brackets with "]" doubled, then runs it on a connection built
            /// from this token's server string; errors come back through exOut, not as exceptions.
            /// </summary>
            public bool CreateDatabase(string dbName, out Exception exOut)
            {
                exOut = null;
                using (SqlConnection connection = new SqlConnection(GetServerConnectionString_ByVars()))
                {
                    string query = "CREATE DATABASE [" + (dbName ?? "").Replace("]", "]]") + "];";
                    SqlCommand command = new SqlCommand(query, connection);

                    try
                    {
                        connection.Open();
                        command.ExecuteNonQuery();
                        connection.Close();
                        connection.Dispose();

                        return true;
                    }
                    catch (Exception ex)
                    {
                        exOut = ex;

                        return false;
                    }
                    finally
                    {
                        if (connection.State == System.Data.ConnectionState.Open)
                            connection.Close();
                    }
                }
            }

            public override string ToString()
            {
                return GetPropertiesAsString(this);
            }

            public bool Equals(IDataConnectionToken other)
            {
                return IsEqual(other);
            }

            public bool Equals(IDataConnectionToken x, IDataConnectionToken y)
            {
                if (x == null && y == null)
                    return true;
                else if (x == null || y == null)
                    return false;
                else
                    return x.Equals(y);
            }

            /// <summary>
            /// Sums the same set of hashes as the attached-file variant, so AttachDBFilename and
            /// Database are each counted through both their own property and their alias.
            /// </summary>
            public int GetHashCode([DisallowNull] IDataConnectionToken obj)
            {
                if (obj is SQLExpressServer_InDataDirectory)
                {
                    SQLExpressServer_InDataDirectory dbConnection = (SQLExpressServer_InDataDirectory)obj;

                    return dbConnection.CredentialToken.GetHashCode() + dbConnection.Database.GetHashCode() + dbConnection.DbName_Alias.GetHashCode() + dbConnection.Prefix.GetHashCode() +
                                    dbConnection.AttachDBFilename.GetHashCode() + dbConnection.AuthenticationMode.GetHashCode() + dbConnection.SourceAddress_Alias.GetHashCode() + dbConnection.TrustedConnection.GetHashCode() +
                                    dbConnection.SourceAddress_Alias.GetHashCode();
                }

                return obj.GetHashCode();
            }
        }
        /// <summary>
        /// SQLite token: the database is a single file, so the source address is the file path and
        /// the database name is derived from it.
        /// </summary>
        public class SQLiteServer : IConnectionStringBaseToken, IDbFileCreator
        {
            private IConfiguration configuration;
            public SQLiteServer(IConfiguration _configuration, string _prefix)
            {
                this.Prefix = _prefix;
                configuration = _configuration;
            }

            public string SourceAddress_Alias
            {
                get => AttachDBFilename;
                set
                {
                    AttachDBFilename = value;
                }
            }

            public string DbName_Alias
            {
                // Example: "C:\db\store.sqlite" gives "store.sqlite"; the setter ignores any
                // value, so the factory and callers cannot set a name separately from the path.
                get => Path.GetFileName(AttachDBFilename);
                set
                {
                }
            }

            private string filename = "";
            public string AttachDBFilename
            {
                get => filename;
                set
                {
                    filename = value;
                }
            }

            private ICredentialToken ct;
            public ICredentialToken CredentialToken
            {
                get => ct;
                set
                {
                    ct = value;
                }
            }

            public string Prefix { get; private set; }
            public int Id { get; set; }

            public DataProviderEnum GetProvider()
            {
                return DataProviderEnum.SQLite;
            }

            public string GetConnectionString_ByVars_Decoded()
            {
                // Example: file "C:\db\store.sqlite" gives "Data Source=C:\db\store.sqlite;
                // Version=3;" followed by the credential part; CredentialToken is used without a
                // null check here.
                return $"Data Source={AttachDBFilename}; Version=3;{CredentialToken.GetForConnectionString_Decoded()}";
            }
            public string GetConnectionString_ByVars_Encoded()
            {
                return $"Data Source={AttachDBFilename}; Version=3;{CredentialToken.GetForConnectionString_Encoded()}";
            }
            /// <summary>
            /// Only "Data Source=" is read back; the " Version=3" part starts with a space and
            /// matches nothing, and the credential token reads its own parts from the full string.
            /// </summary>
            public void SetVarsByConnectionString(string connectionString)
            {
                string[] parts = connectionString.Split(";");
                foreach (var tmpPart in parts)
                {
                    if (tmpPart.StartsWith("Data Source="))
                        AttachDBFilename = tmpPart.Replace("Data Source=", "");
                }

                // A Sqlite credential is created only when none is held, then filled from the same
                // string.
                if (CredentialToken == null)
                    CredentialToken = new Sqlite(configuration, Prefix);

                CredentialToken?.SetVarsByConnectionString(connectionString);
            }
            /// <summary>
            /// Only the file path and the credential are stored for SQLite; the credential is
            /// always replaced by a new Sqlite token.
            /// </summary>
            public void SetVars_ByConfig()
            {
                AttachDBFilename = DataConnectionImplementation.GetConfigValue(configuration, "AttachDBFilename", Prefix).ToString("");

                CredentialToken = new Sqlite(configuration, Prefix);
                CredentialToken.SetVars_ByConfig();
            }
            /// <summary>
            /// Writes provider and path with &amp;&amp; so a failed write skips the credential's
            /// write and returns false.
            /// </summary>
            public bool UpdateConfig_ByVars()
            {
                bool x = true;

                x = x && DataConnectionImplementation.UpdateAppSettings(configuration, "DataProvider", GetProvider().ToInt(-1).ToString(), Prefix);
                x = x && DataConnectionImplementation.UpdateAppSettings(configuration, "AttachDBFilename", AttachDBFilename, Prefix);

                x = x && CredentialToken.UpdateConfig_ByVars();

                return x;
            }
            public ConnectionTestResult TestConnection(Func<IDataConnectionToken, string> alternativeConnectionStringCreator)
            {
                ConnectionTestResult tmpTestResult = new ConnectionTestResult();

                // The file is checked first; SQLite would otherwise be given a path that does not
                // exist yet, so a missing file is reported as ServerConnectionFailed before any
                // open.
                var tmpResult = TestServerConnection(alternativeConnectionStringCreator);

                if (!tmpResult._ConnectionResult)
                {
                    tmpTestResult._ResultEnum = ConnectionTestResultEnum.ServerConnectionFailed;
                    tmpTestResult._Exception = tmpResult._Exception;

                    return tmpTestResult;
                }

                string connectionString = alternativeConnectionStringCreator?.Invoke(this);
                if (connectionString == null)
                    connectionString = GetConnectionString_ByVars_Decoded();

                try
                {
                    SQLiteConnection tmp2 = new SQLiteConnection(connectionString);

                    tmp2.Open();
                    tmp2.Close();
                    tmp2.Dispose();

                    tmpTestResult._ResultEnum = ConnectionTestResultEnum.Successfull;

                    return tmpTestResult;
                }
                catch
                {
                    // Reaching this catch means the file existed but the open failed, so the
                    // status is ServerOKDbFailed and no exception is kept.
                    tmpTestResult._ResultEnum = ConnectionTestResultEnum.ServerOKDbFailed;
                    return tmpTestResult;
                }
            }
            /// <summary>
            /// Only File.Exists on the stored path decides; the creator argument is not called.
            /// </summary>
            public ServerConnectionTestResult TestServerConnection(Func<IDataConnectionToken, string> alternativeConnectionStringCreator)
            {
                if (File.Exists(AttachDBFilename))
                    return new ServerConnectionTestResult() { _ConnectionResult = true };

                return new ServerConnectionTestResult() { _ConnectionResult = false, _Exception = new Exception(Resources.FileNotExists) };
            }
            public IDataConnectionToken Clone()
            {
                return new SQLiteServer(configuration, Prefix)
                {
                    CredentialToken = CredentialToken,
                    Prefix = Prefix,
                    AttachDBFilename = AttachDBFilename,
                    Id = Id
                };
            }

            public bool IsEqual(object obj)
            {
                if (!(obj is SQLiteServer))
                    return false;

                SQLiteServer other = (SQLiteServer)obj;

                return
                    CredentialToken.IsEqual(other.CredentialToken) &&
                    AttachDBFilename == other.AttachDBFilename &&
                    Prefix == other.Prefix;
            }

            /// <summary>
            /// Creates the file first; only with a non-empty password does it open a second
            /// connection, set the password on it before Open, and open and close it once so the
            /// password is applied to the new file.
            /// </summary>
            public bool CreateDataBaseFile(string filePath, string password, out Exception exOut)
            {
                exOut = null;
                try
                {
                    SQLiteConnection.CreateFile(filePath);

                    if (!string.IsNullOrEmpty(password))
                    {
                        // This string is built by hand with no credential part, since the password
                        // is applied through SetPassword instead.
                        SQLiteConnection tmpConnection = new SQLiteConnection("Data Source=" + filePath + ";Version=3;");
                        tmpConnection.SetPassword(password);

                        tmpConnection.Open();

                        tmpConnection.Close();
                    }

                    return true;
                }
                catch (Exception x)
                {
                    // Any failure, in creating the file or in setting the password, is returned
                    // through exOut with false; a file created before a later failure is not
                    // removed.
                    exOut = x;

                    return false;
                }
            }

            public override string ToString()
            {
                return GetPropertiesAsString(this);
            }

            public bool Equals(IDataConnectionToken other)
            {
                return IsEqual(other);
            }

            public bool Equals(IDataConnectionToken x, IDataConnectionToken y)
            {
                if (x == null && y == null)
                    return true;
                else if (x == null || y == null)
                    return false;
                else
                    return x.Equals(y);
            }

            /// <summary>
            /// Sums credential, file name, prefix and the path hashes; the path enters three times
            /// (itself twice and through SourceAddress_Alias), and it must be non-null.
            /// </summary>
            public int GetHashCode([DisallowNull] IDataConnectionToken obj)
            {
                if (obj is SQLiteServer)
                {
                    SQLiteServer dbConnection = (SQLiteServer)obj;

                    return dbConnection.CredentialToken.GetHashCode() + dbConnection.DbName_Alias.GetHashCode() + dbConnection.Prefix.GetHashCode() + dbConnection.AttachDBFilename.GetHashCode() +
                                    dbConnection.SourceAddress_Alias.GetHashCode() + dbConnection.AttachDBFilename.GetHashCode();
                }

                return obj.GetHashCode();
            }
        }
        /// <summary>
        /// SQL Server token addressed by server name, with optional async, packet size and
        /// encryption settings; it keeps a server-level string without the database for existence
        /// checks and database creation.
        /// </summary>
        public class SQLServer : ISqlConnectionToken, IDbCreator
        {
            private IConfiguration configuration;
            public SQLServer(IConfiguration _configuration, string _prefix)
            {
                this.Prefix = _prefix;
                configuration = _configuration;
            }

            public string SourceAddress_Alias
            {
                get => Server;
                set
                {
                    Server = value;
                }
            }

            public string DbName_Alias
            {
                get => Database;
                set
                {
                    Database = value;
                }
            }

            private string server;
            public string Server
            {
                get => server;
                set
                {
                    server = value;
                }
            }

            private bool trusted;
            public bool TrustedConnection
            {
                get => trusted;
                set
                {
                    trusted = value;
                }
            }

            private string db = "";
            public string Database
            {
                get => db;
                set
                {
                    db = value;
                }
            }

            /// <summary>
            /// Three-state value: below 0 leaves "Encrypt" out of the strings; 0 or more writes
            /// Encrypt=True or Encrypt=False as ToBooleanFromDatabase decides. SetVars_ByConfig
            /// passes -1 to ToInt, so a missing key omits it.
            /// </summary>
            public int Encrypt { get; set; } = 0;

            private bool asyncronouseP;
            public bool AsynchronousProcessing
            {
                get => asyncronouseP;
                set
                {
                    asyncronouseP = value;
                }
            }

            private int ps;
            /// <summary>
            /// Emitted only within 512 to 32768 inclusive. Example: 8192 adds "Packet Size=8192;",
            /// while 0 (the default) or 256 adds nothing and leaves the driver's own value.
            /// </summary>
            public int PacketSize
            {
                get => ps;
                set
                {
                    ps = value;
                }
            }

            private ICredentialToken ct;
            public ICredentialToken CredentialToken
            {
                get => ct;
                set
                {
                    ct = value;
                }
            }

            private SQLAuthModeEnum am;
            public SQLAuthModeEnum AuthenticationMode
            {
                get => am;
                set
                {
                    am = value;
                }
            }

            public string Prefix { get; private set; }
            public int Id { get; set; }

            public DataProviderEnum GetProvider()
            {
                return DataProviderEnum.SQLServer;
            }

            /// <summary>
            /// Example: Server "srv", Database "app", Trusted off, async off, PacketSize 8192,
            /// Encrypt -1 give "Server=srv;Database=app;" then the credential part, then "Packet
            /// Size=8192;".
            /// </summary>
            public string GetConnectionString_ByVars_Decoded()
            {
                string x = "";

                x = $"{x}Server={Server};";

                // An empty database name is left out, so the connection uses the login's default
                // database.
                if (!string.IsNullOrEmpty(Database))
                    x = $"{x}Database={Database};";

                x += CredentialToken?.GetForConnectionString_Decoded();

                if (TrustedConnection)
                    x += "Trusted_Connection=Yes;";

                if (AsynchronousProcessing)
                    x += "Asynchronous Processing=True;";
                if (PacketSize >= 512 && PacketSize <= 32768)
                    x += $"Packet Size={PacketSize};";

                // Any value of 0 or more is written, including the default 0 of a newly made
                // token, so Encrypt appears unless it was set below 0.
                if (Encrypt >= 0)
                {
                    string value = Encrypt.ToBooleanFromDatabase() ? "True" : "False";
                    x += $"Encrypt={value};";
                }


                return x;
            }
            /// <summary>
            /// Same construction as the decoded builder; only the credential's part is taken in its
            /// encoded form.
            /// </summary>
            public string GetConnectionString_ByVars_Encoded()
            {
                string x = "";

                x = $"{x}Server={Server};";

                if (!string.IsNullOrEmpty(Database))
                    x = $"{x}Database={Database};";

                x += CredentialToken?.GetForConnectionString_Encoded();

                if (TrustedConnection)
                    x += "Trusted_Connection=Yes;";

                if (AsynchronousProcessing)
                    x += "Asynchronous Processing=True;";
                if (PacketSize >= 512 && PacketSize <= 32768)
                    x += $"Packet Size={PacketSize};";

                if (Encrypt >= 0)
                {
                    string value = Encrypt.ToBooleanFromDatabase() ? "True" : "False";
                    x += $"Encrypt={value};";
                }

                return x;
            }
            /// <summary>
            /// Server-level string: no Database, async or packet size, so it works before the
            /// target database exists; TestServerConnection, DatabaseExists and CreateDatabase open
            /// this one.
            /// </summary>
            public string GetServerConnectionString_ByVars()
            {
                string x = "";

                x = $"{x}Server={Server};";

                x += CredentialToken?.GetForConnectionString_Decoded();

                if (TrustedConnection)
                    x += "Trusted_Connection=Yes;";

                if (Encrypt >= 0)
                {
                    string value = Encrypt.ToBooleanFromDatabase() ? "True" : "False";
                    x += $"Encrypt={value};";
                }

                return x;
            }
            public void SetVarsByConnectionString(string connectionString)
            {
                string[] parts = connectionString.Split(";");
                foreach (var tmpPart in parts)
                {
                    // The reader accepts "Data Source=" and "Initial Catalog=" as well as the
                    // "Server=" and "Database=" keys that the builders write.
                    if (tmpPart.StartsWith("Data Source="))
                        Server = tmpPart.Replace("Data Source=", "");
                    else if (tmpPart.StartsWith("Initial Catalog="))
                        Database = tmpPart.Replace("Initial Catalog=", "");
                    else if (tmpPart.StartsWith("Server="))
                        Server = tmpPart.Replace("Server=", "");
                    else if (tmpPart.StartsWith("Database="))
                        Database = tmpPart.Replace("Database=", "");
                    else if (tmpPart.StartsWith("Trusted_Connection="))
                        TrustedConnection = tmpPart.Replace("Trusted_Connection=", "") == "Yes" ? true : false;
                    else if (tmpPart.StartsWith("Asynchronous Processing="))
                        AsynchronousProcessing = tmpPart.Replace("Asynchronous Processing=", "") == "True" ? true : false;
                    else if (tmpPart.StartsWith("Packet Size="))
                        PacketSize = tmpPart.Replace("Packet Size=", "").ToInt(0);
                    else if (tmpPart.StartsWith("Encrypt="))
                        Encrypt = tmpPart.Replace("Encrypt=", "") == "True" ? 1 : 0;
                }

                // The credential class is decided once, from the "Integrated Security=true" text,
                // and only if none is held yet.
                if (CredentialToken == null)
                {
                    if (connectionString.Contains("Integrated Security=true"))
                        CredentialToken = new Sql_UseWindows(configuration, Prefix);
                    else
                        CredentialToken = new Sql_UseSql(configuration, Prefix);
                }

                CredentialToken?.SetVarsByConnectionString(connectionString);
            }
            /// <summary>
            /// Booleans are read through ToBooleanFromDatabase, matching the 1 or 0 that
            /// UpdateConfig_ByVars writes.
            /// </summary>
            public void SetVars_ByConfig()
            {
                Server = DataConnectionImplementation.GetConfigValue(configuration, "Server", Prefix).ToString("");
                Database = DataConnectionImplementation.GetConfigValue(configuration, "Database", Prefix).ToString("");
                AuthenticationMode = (SQLAuthModeEnum)DataConnectionImplementation.GetConfigValue(configuration, "AuthenticationMode", Prefix).ToInt(0);
                AsynchronousProcessing = DataConnectionImplementation.GetConfigValue(configuration, "AsynchronousProcessing", Prefix).ToBooleanFromDatabase();
                TrustedConnection = DataConnectionImplementation.GetConfigValue(configuration, "TrustedConnection", Prefix).ToBooleanFromDatabase();
                PacketSize = DataConnectionImplementation.GetConfigValue(configuration, "PacketSize", Prefix).ToInt(0);
                // -1 is passed to ToInt for Encrypt, so a missing key keeps Encrypt out of the
                // built strings.
                Encrypt = DataConnectionImplementation.GetConfigValue(configuration, "Encrypt", Prefix).ToInt(-1);

                // The mode must be read before this choice; Sql gives a SQL-login credential and
                // any other mode a Windows one.
                if (AuthenticationMode == SQLAuthModeEnum.Sql)
                    CredentialToken = new Sql_UseSql(configuration, Prefix);
                else
                    CredentialToken = new Sql_UseWindows(configuration, Prefix);

                CredentialToken.SetVars_ByConfig();
            }
            /// <summary>
            /// Stores booleans as "1" or "0" and numbers as their text; the chain stops at the
            /// first failed write and returns false.
            /// </summary>
            public bool UpdateConfig_ByVars()
            {
                bool x = true;

                x = x && DataConnectionImplementation.UpdateAppSettings(configuration, "DataProvider", GetProvider().ToInt(-1).ToString(), Prefix);
                x = x && DataConnectionImplementation.UpdateAppSettings(configuration, "Server", Server, Prefix);
                x = x && DataConnectionImplementation.UpdateAppSettings(configuration, "Database", Database, Prefix);
                x = x && DataConnectionImplementation.UpdateAppSettings(configuration, "AuthenticationMode", AuthenticationMode.ToInt(-1).ToString(), Prefix);
                x = x && DataConnectionImplementation.UpdateAppSettings(configuration, "AsynchronousProcessing", (AsynchronousProcessing ? 1 : 0).ToString(), Prefix);
                x = x && DataConnectionImplementation.UpdateAppSettings(configuration, "TrustedConnection", (TrustedConnection ? 1 : 0).ToString(), Prefix);
                x = x && DataConnectionImplementation.UpdateAppSettings(configuration, "PacketSize", PacketSize.ToString(), Prefix);
                x = x && DataConnectionImplementation.UpdateAppSettings(configuration, "Encrypt", Encrypt.ToString(), Prefix);


                x = x && CredentialToken.UpdateConfig_ByVars();

                return x;
            }
            /// <summary>
            /// Stage one opens the server-level string; its failure gives ServerConnectionFailed
            /// with the captured exception. Stage two opens the full string; its failure gives
            /// ServerOKDbFailed with no exception stored.
            /// </summary>
            public ConnectionTestResult TestConnection(Func<IDataConnectionToken, string> alternativeConnectionStringCreator)
            {
                ConnectionTestResult tmpTestResult = new ConnectionTestResult();

                var tmpServerConnectionTestResult = TestServerConnection(alternativeConnectionStringCreator);
                if (!tmpServerConnectionTestResult._ConnectionResult)
                {
                    tmpTestResult._ResultEnum = ConnectionTestResultEnum.ServerConnectionFailed;

                    tmpTestResult._Exception = tmpServerConnectionTestResult._Exception;

                    return tmpTestResult;
                }

                // When the creator returns a string, the same replacement string is used in both
                // stages, so the two stages then test the same thing.
                string connectionString = alternativeConnectionStringCreator?.Invoke(this);
                if (connectionString == null)
                    connectionString = GetConnectionString_ByVars_Decoded();

                try
                {
                    SqlConnection connection = new SqlConnection(connectionString);
                    ((DbConnection)connection).Open();
                    ((DbConnection)connection).Close();
                    connection.Dispose();

                    tmpTestResult._ResultEnum = ConnectionTestResultEnum.Successfull;

                    return tmpTestResult;
                }
                catch
                {
                    tmpTestResult._ResultEnum = ConnectionTestResultEnum.ServerOKDbFailed;

                    return tmpTestResult;
                }
            }
            /// <summary>
            /// Opens without naming a database so an unreachable server or a refused login shows
            /// here, separately from a missing database.
            /// </summary>
            public ServerConnectionTestResult TestServerConnection(Func<IDataConnectionToken, string> alternativeConnectionStringCreator)
            {
                string connectionString = alternativeConnectionStringCreator?.Invoke(this);
                if (connectionString == null)
                    connectionString = GetServerConnectionString_ByVars();

                SqlConnection connection = new SqlConnection(connectionString);

                try
                {
                    ((DbConnection)connection).Open();
                    ((DbConnection)connection).Close();
                    connection.Dispose();

                    return new ServerConnectionTestResult() { _ConnectionResult = true, _Exception = null };
                }
                catch (Exception ex)
                {
                    // The exception is handed back so TestConnection can pass it on to its caller.
                    return new ServerConnectionTestResult() { _ConnectionResult = false, _Exception = ex };
                }
                finally
                {
                    // A connection left open by a throw after Open is closed here; after a
                    // successful Close the state is Closed and nothing happens.
                    if (connection.State == System.Data.ConnectionState.Open)
                        connection.Close();
                }
            }
            /// <summary>
            /// Runs against the server-level string, so the lookup works whether or not Database is
            /// set or exists.
            /// </summary>
            public bool DatabaseExists(string dbName, out Exception exOut)
            {
                exOut = null;
                using (SqlConnection connection = new SqlConnection(GetServerConnectionString_ByVars()))
                {
                    string query = "SELECT database_id FROM sys.databases WHERE Name = @name";
                    using (SqlCommand command = new SqlCommand(query, connection))
                    {
                        command.Parameters.AddWithValue("@name", (object)dbName ?? string.Empty);
                        try
                        {
                            connection.Open();
                            object resultObj = command.ExecuteScalar();
                            int databaseID = 0;
                            if (resultObj != null)
                            {
                                int.TryParse(resultObj.ToString(), out databaseID);
                            }
                            connection.Close();
                            return (databaseID > 0);
                        }
                        catch (Exception ex)
                        {
                            exOut = ex;
                            return false;
                        }
                    }
                }
            }
            /// <summary>
            /// The name is bracket-quoted with "]" doubled, so "sales]2" becomes "[sales]]2]"; the
            /// result and any error come back as the bool and exOut.
            /// </summary>
            public bool CreateDatabase(string dbName, out Exception exOut)
            {
                exOut = null;
                using (SqlConnection connection = new SqlConnection(GetServerConnectionString_ByVars()))
                {
                    string query = "CREATE DATABASE [" + (dbName ?? "").Replace("]", "]]") + "];";
                    SqlCommand command = new SqlCommand(query, connection);

                    try
                    {
                        connection.Open();
                        command.ExecuteNonQuery();
                        connection.Close();
                        connection.Dispose();

                        return true;
                    }
                    catch (Exception ex)
                    {
                        exOut = ex;

                        return false;
                    }
                    finally
                    {
                        if (connection.State == System.Data.ConnectionState.Open)
                            connection.Close();
                    }
                }
            }
            /// <summary>
            /// Copies all configuration fields, the credential reference and Id.
            /// </summary>
            public IDataConnectionToken Clone()
            {
                return new SQLServer(configuration, Prefix)
                {
                    AsynchronousProcessing = AsynchronousProcessing,
                    AuthenticationMode = AuthenticationMode,
                    CredentialToken = CredentialToken,
                    Database = Database,
                    PacketSize = PacketSize,
                    Encrypt = Encrypt,
                    TrustedConnection = TrustedConnection,
                    Prefix = Prefix,
                    Server = Server,
                    Id = Id
                };
            }

            /// <summary>
            /// Compares every setting and the credential; Id is left out, so two tokens differing
            /// only by Id are equal.
            /// </summary>
            public bool IsEqual(object obj)
            {
                if (!(obj is SQLServer))
                    return false;

                SQLServer other = (SQLServer)obj;

                return
                    AsynchronousProcessing == other.AsynchronousProcessing &&
                    AuthenticationMode == other.AuthenticationMode &&
                    CredentialToken.IsEqual(other.CredentialToken) &&
                    Database == other.Database &&
                    PacketSize == other.PacketSize &&
                    TrustedConnection == other.TrustedConnection &&
                    Encrypt == other.Encrypt &&
                    Server == other.Server &&
                    Prefix == other.Prefix;
            }

            public override string ToString()
            {
                return GetPropertiesAsString(this);
            }

            public bool Equals(IDataConnectionToken other)
            {
                return IsEqual(other);
            }

            public bool Equals(IDataConnectionToken x, IDataConnectionToken y)
            {
                if (x == null && y == null)
                    return true;
                else if (x == null || y == null)
                    return false;
                else
                    return x.Equals(y);
            }

            /// <summary>
            /// Sums hashes of all fields; Trusted and the server address (via Server and
            /// SourceAddress_Alias) are added more than once. Database and Prefix must be non-null.
            /// </summary>
            public int GetHashCode([DisallowNull] IDataConnectionToken obj)
            {
                if (obj is SQLServer)
                {
                    SQLServer dbConnection = (SQLServer)obj;

                    return dbConnection.CredentialToken.GetHashCode() + dbConnection.Database.GetHashCode() + dbConnection.DbName_Alias.GetHashCode() + dbConnection.Prefix.GetHashCode() +
                                    dbConnection.AuthenticationMode.GetHashCode() + dbConnection.SourceAddress_Alias.GetHashCode() + dbConnection.TrustedConnection.GetHashCode() +
                                    dbConnection.AsynchronousProcessing.GetHashCode() + dbConnection.Encrypt.GetHashCode() + dbConnection.PacketSize.GetHashCode() +
                                    dbConnection.Server.GetHashCode() + dbConnection.TrustedConnection.GetHashCode() + dbConnection.SourceAddress_Alias.GetHashCode();
                }

                return obj.GetHashCode();
            }
        }
        /// <summary>
        /// SQL Server token that writes OLE DB style strings (Provider, Data Source, Initial
        /// Catalog, Network Library); the Provider part is removed by ForSqlClient whenever a
        /// string is opened with SqlConnection.
        /// </summary>
        public class SQLServer_ByIPAddress : ISqlConnectionToken, IDbCreator
        {
            private IConfiguration configuration;
            public SQLServer_ByIPAddress(IConfiguration _configuration, string _prefix)
            {
                this.Prefix = _prefix;
                configuration = _configuration;
            }

            public string SourceAddress_Alias
            {
                // The factory's source address goes to DataSource, the server name or address
                // placed after "Data Source=".
                get => DataSource;
                set
                {
                    DataSource = value;
                }
            }

            public string DbName_Alias
            {
                get => Database;
                set
                {
                    Database = value;
                }
            }

            private string dataSource = "";
            public string DataSource
            {
                get => dataSource;
                set
                {
                    dataSource = value;
                }
            }

            private Sql_Net_Protocol netProtocol;
            /// <summary>
            /// Written into strings by enum name through ToString and stored in configuration as
            /// its int; parsing matches by name.
            /// </summary>
            public Sql_Net_Protocol NetProtocol
            {
                get => netProtocol;
                set
                {
                    netProtocol = value;
                }
            }

            private bool trusted;
            public bool TrustedConnection
            {
                get => trusted;
                set
                {
                    trusted = value;
                }
            }

            private string db = "";
            public string Database
            {
                get => db;
                set
                {
                    db = value;
                }
            }

            private bool asyncronouseP;
            public bool AsynchronousProcessing
            {
                get => asyncronouseP;
                set
                {
                    asyncronouseP = value;
                }
            }

            private int ps;
            public int PacketSize
            {
                get => ps;
                set
                {
                    ps = value;
                }
            }

            private ICredentialToken ct;
            public ICredentialToken CredentialToken
            {
                get => ct;
                set
                {
                    ct = value;
                }
            }

            private SQLAuthModeEnum am;
            public SQLAuthModeEnum AuthenticationMode
            {
                get => am;
                set
                {
                    am = value;
                }
            }

            public string Prefix { get; private set; }
            public int Id { get; set; }

            public DataProviderEnum GetProvider()
            {
                return DataProviderEnum.SQL_ByIPAddress;
            }

            /// <summary>
            /// Example: DataSource "srv01", Database "app", NetProtocol DBMSSOCN and no extras give
            /// "Provider = sqloledb;Data Source=srv01;Initial Catalog=app;Network
            /// Library=DBMSSOCN;" then the credential part.
            /// </summary>
            public string GetConnectionString_ByVars_Decoded()
            {
                string x = "Provider = sqloledb;";

                x = $"{x}Data Source={DataSource};";

                if (!string.IsNullOrEmpty(Database))
                    x = $"{x}Initial Catalog={Database};";

                x = $"{x}Network Library={NetProtocol.ToString()};";

                x += CredentialToken?.GetForConnectionString_Decoded();

                if (TrustedConnection)
                    x += "Trusted_Connection=Yes;";

                if (AsynchronousProcessing)
                    x += "Asynchronous Processing=True;";
                if (PacketSize >= 512 && PacketSize <= 32768)
                    x += $"Packet Size={PacketSize};";

                return x;
            }
            /// <summary>
            /// Same keys in the same order as the decoded builder; the credential's encoded form
            /// differs.
            /// </summary>
            public string GetConnectionString_ByVars_Encoded()
            {
                string x = "Provider = sqloledb;";

                x = $"{x}Data Source={DataSource};";

                if (!string.IsNullOrEmpty(Database))
                    x = $"{x}Initial Catalog={Database};";

                x = $"{x}Network Library={NetProtocol.ToString()};";

                x += CredentialToken?.GetForConnectionString_Encoded();

                if (TrustedConnection)
                    x += "Trusted_Connection=Yes;";

                if (AsynchronousProcessing)
                    x += "Asynchronous Processing=True;";
                if (PacketSize >= 512 && PacketSize <= 32768)
                    x += $"Packet Size={PacketSize};";

                return x;
            }
            /// <summary>
            /// Keeps Data Source and Network Library but not the catalog, and returns the string
            /// already passed through ForSqlClient, unlike the two builders above.
            /// </summary>
            public string GetServerConnectionString_ByVars()
            {
                string x = "Provider = sqloledb;";

                // Data Source is always added, while the database is left out at server level.
                x = $"{x}Data Source={DataSource};";

                x = $"{x}Network Library={NetProtocol.ToString()};";

                x += CredentialToken?.GetForConnectionString_Decoded();

                if (TrustedConnection)
                    x += "Trusted_Connection=Yes;";

                return ForSqlClient(x);
            }
            /// <summary>
            /// SqlConnection does not accept the OLE DB Provider key, so that part is dropped
            /// before a string is opened with it.
            /// </summary>
            private static string ForSqlClient(string connectionString)
            {
                // Splits on ';', drops every part that begins with "Provider" in any case after
                // leading spaces, and joins the rest. Example: "Provider = sqloledb;Data
                // Source=srv01;" gives parts ["Provider = sqloledb","Data Source=srv01",""] and
                // returns "Data Source=srv01;".
                return string.Join(";", connectionString.Split(';').Where(p => !p.TrimStart().StartsWith("Provider", StringComparison.OrdinalIgnoreCase)));
            }
            /// <summary>
            /// Reads the OLE DB keys this class writes; the Provider part matches nothing and is
            /// ignored.
            /// </summary>
            public void SetVarsByConnectionString(string connectionString)
            {
                string[] parts = connectionString.Split(";");
                foreach (var tmpPart in parts)
                {
                    if (tmpPart.StartsWith("Data Source="))
                        DataSource = tmpPart.Replace("Data Source=", "");
                    else if (tmpPart.StartsWith("Network Library="))
                        NetProtocol = Enum.GetValues(typeof(Sql_Net_Protocol)).Cast<Sql_Net_Protocol>().Where(t => t.ToString("") == tmpPart.Replace("Network Library=", "")).FirstOrDefault(Sql_Net_Protocol.DBMSSOCN);
                    else if (tmpPart.StartsWith("Initial Catalog="))
                        Database = tmpPart.Replace("Initial Catalog=", "");
                    else if (tmpPart.StartsWith("Trusted_Connection="))
                        TrustedConnection = tmpPart.Replace("Trusted_Connection=", "") == "Yes" ? true : false;
                    else if (tmpPart.StartsWith("Asynchronous Processing="))
                        AsynchronousProcessing = tmpPart.Replace("Asynchronous Processing=", "") == "True" ? true : false;
                    else if (tmpPart.StartsWith("Packet Size="))
                        PacketSize = tmpPart.Replace("Packet Size=", "").ToInt(0);
                }

                // As in the other SQL tokens, the credential type is only chosen here when no
                // credential token is held.
                if (CredentialToken == null)
                {
                    if (connectionString.Contains("Integrated Security=true"))
                        CredentialToken = new Sql_UseWindows(configuration, Prefix);
                    else
                        CredentialToken = new Sql_UseSql(configuration, Prefix);
                }

                CredentialToken?.SetVarsByConnectionString(connectionString);

            }
            /// <summary>
            /// Reads DataSource, Database, mode, network protocol (an int cast to the enum), async,
            /// trusted and packet size; no encryption setting is kept for this provider.
            /// </summary>
            public void SetVars_ByConfig()
            {
                DataSource = DataConnectionImplementation.GetConfigValue(configuration, "DataSource", Prefix).ToString("");
                Database = DataConnectionImplementation.GetConfigValue(configuration, "Database", Prefix).ToString("");
                AuthenticationMode = (SQLAuthModeEnum)DataConnectionImplementation.GetConfigValue(configuration, "AuthenticationMode", Prefix).ToInt(0);
                NetProtocol = (Sql_Net_Protocol)DataConnectionImplementation.GetConfigValue(configuration, "NetProtocol", Prefix).ToInt(0);
                AsynchronousProcessing = DataConnectionImplementation.GetConfigValue(configuration, "AsynchronousProcessing", Prefix).ToBooleanFromDatabase();
                TrustedConnection = DataConnectionImplementation.GetConfigValue(configuration, "TrustedConnection", Prefix).ToBooleanFromDatabase();
                PacketSize = DataConnectionImplementation.GetConfigValue(configuration, "PacketSize", Prefix).ToInt(0);

                if (AuthenticationMode == SQLAuthModeEnum.Sql)
                    CredentialToken = new Sql_UseSql(configuration, Prefix);
                else
                    CredentialToken = new Sql_UseWindows(configuration, Prefix);

                CredentialToken.SetVars_ByConfig();
            }
            /// <summary>
            /// Writes the same keys SetVars_ByConfig reads, the protocol as its int, stopping at
            /// the first failed write.
            /// </summary>
            public bool UpdateConfig_ByVars()
            {
                bool x = true;

                x = x && DataConnectionImplementation.UpdateAppSettings(configuration, "DataProvider", GetProvider().ToInt(-1).ToString(), Prefix);
                x = x && DataConnectionImplementation.UpdateAppSettings(configuration, "DataSource", DataSource, Prefix);
                x = x && DataConnectionImplementation.UpdateAppSettings(configuration, "Database", Database, Prefix);
                x = x && DataConnectionImplementation.UpdateAppSettings(configuration, "AuthenticationMode", AuthenticationMode.ToInt(-1).ToString(), Prefix);
                x = x && DataConnectionImplementation.UpdateAppSettings(configuration, "NetProtocol", NetProtocol.ToInt(-1).ToString(), Prefix);
                x = x && DataConnectionImplementation.UpdateAppSettings(configuration, "AsynchronousProcessing", (AsynchronousProcessing ? 1 : 0).ToString(), Prefix);
                x = x && DataConnectionImplementation.UpdateAppSettings(configuration, "TrustedConnection", (TrustedConnection ? 1 : 0).ToString(), Prefix);
                x = x && DataConnectionImplementation.UpdateAppSettings(configuration, "PacketSize", PacketSize.ToString(), Prefix);

                x = x && CredentialToken.UpdateConfig_ByVars();

                return x;
            }
            /// <summary>
            /// Same two stages as SQLServer; the server stage failing gives ServerConnectionFailed
            /// with its exception, the full open failing gives ServerOKDbFailed.
            /// </summary>
            public ConnectionTestResult TestConnection(Func<IDataConnectionToken, string> alternativeConnectionStringCreator)
            {
                ConnectionTestResult tmpTestResult = new ConnectionTestResult();

                var tmpServerConnectionTestResult = TestServerConnection(alternativeConnectionStringCreator);
                if (!tmpServerConnectionTestResult._ConnectionResult)
                {
                    tmpTestResult._ResultEnum = ConnectionTestResultEnum.ServerConnectionFailed;

                    tmpTestResult._Exception = tmpServerConnectionTestResult._Exception;

                    return tmpTestResult;
                }

                string connectionString = alternativeConnectionStringCreator?.Invoke(this);
                if (connectionString == null)
                    connectionString = GetConnectionString_ByVars_Decoded();

                try
                {
                    // ForSqlClient is applied to the creator's string too, so a replacement string
                    // may still carry a Provider part.
                    SqlConnection connection = new SqlConnection(ForSqlClient(connectionString));
                    ((DbConnection)connection).Open();
                    ((DbConnection)connection).Close();
                    connection.Dispose();

                    tmpTestResult._ResultEnum = ConnectionTestResultEnum.Successfull;

                    return tmpTestResult;
                }
                catch
                {
                    tmpTestResult._ResultEnum = ConnectionTestResultEnum.ServerOKDbFailed;

                    return tmpTestResult;
                }
            }
            /// <summary>
            /// The server-level string from this class is already stripped; passing it through
            /// ForSqlClient again changes nothing, and the call matters for strings from the
            /// creator.
            /// </summary>
            public ServerConnectionTestResult TestServerConnection(Func<IDataConnectionToken, string> alternativeConnectionStringCreator)
            {
                string connectionString = alternativeConnectionStringCreator?.Invoke(this);
                if (connectionString == null)
                    connectionString = GetServerConnectionString_ByVars();

                SqlConnection connection = new SqlConnection(ForSqlClient(connectionString));

                try
                {
                    ((DbConnection)connection).Open();
                    ((DbConnection)connection).Close();
                    connection.Dispose();

                    return new ServerConnectionTestResult() { _ConnectionResult = true, _Exception = null };
                }
                catch (Exception ex)
                {
                    return new ServerConnectionTestResult() { _ConnectionResult = false, _Exception = ex };
                }
                finally
                {
                    if (connection.State == System.Data.ConnectionState.Open)
                        connection.Close();
                }
            }
            /// <summary>
            /// Copies every configuration field, the credential reference and Id.
            /// </summary>
            public IDataConnectionToken Clone()
            {
                return new SQLServer_ByIPAddress(configuration, Prefix)
                {
                    AsynchronousProcessing = AsynchronousProcessing,
                    AuthenticationMode = AuthenticationMode,
                    CredentialToken = CredentialToken,
                    Database = Database,
                    DataSource = DataSource,
                    NetProtocol = NetProtocol,
                    PacketSize = PacketSize,
                    TrustedConnection = TrustedConnection,
                    Prefix = Prefix,
                    Id = Id
                };
            }

            /// <summary>
            /// Compares all connection settings and the credential; Id is not compared.
            /// </summary>
            public bool IsEqual(object obj)
            {
                if (!(obj is SQLServer_ByIPAddress))
                    return false;

                SQLServer_ByIPAddress other = (SQLServer_ByIPAddress)obj;

                return
                    AsynchronousProcessing == other.AsynchronousProcessing &&
                    AuthenticationMode == other.AuthenticationMode &&
                    CredentialToken.IsEqual(other.CredentialToken) &&
                    Database == other.Database &&
                    DataSource == other.DataSource &&
                    NetProtocol == other.NetProtocol &&
                    PacketSize == other.PacketSize &&
                    TrustedConnection == other.TrustedConnection &&
                    Prefix == other.Prefix;
            }

            /// <summary>
            /// Looks the name up on the server-level string by parameter; a null name is sent as an
            /// empty string, which matches no database.
            /// </summary>
            public bool DatabaseExists(string dbName, out Exception exOut)
            {
                exOut = null;
                using (SqlConnection connection = new SqlConnection(GetServerConnectionString_ByVars()))
                {
                    string query = "SELECT database_id FROM sys.databases WHERE Name = @name";
                    using (SqlCommand command = new SqlCommand(query, connection))
                    {
                        command.Parameters.AddWithValue("@name", (object)dbName ?? string.Empty);
                        try
                        {
                            connection.Open();
                            object resultObj = command.ExecuteScalar();
                            int databaseID = 0;
                            if (resultObj != null)
                            {
                                int.TryParse(resultObj.ToString(), out databaseID);
                            }
                            connection.Close();
                            return (databaseID > 0);
                        }
                        catch (Exception ex)
                        {
                            exOut = ex;
                            return false;
                        }
                    }
                }
            }
            /// <summary>
            /// Bracket-quotes the name with "]" doubled before running CREATE DATABASE on the
            /// server-level connection.
            /// </summary>
            public bool CreateDatabase(string dbName, out Exception exOut)
            {
                exOut = null;
                using (SqlConnection connection = new SqlConnection(GetServerConnectionString_ByVars()))
                {
                    string query = "CREATE DATABASE [" + (dbName ?? "").Replace("]", "]]") + "];";
                    SqlCommand command = new SqlCommand(query, connection);

                    try
                    {
                        connection.Open();
                        command.ExecuteNonQuery();
                        connection.Close();
                        connection.Dispose();

                        return true;
                    }
                    catch (Exception ex)
                    {
                        exOut = ex;

                        return false;
                    }
                    finally
                    {
                        if (connection.State == System.Data.ConnectionState.Open)
                            connection.Close();
                    }
                }
            }

            public override string ToString()
            {
                return GetPropertiesAsString(this);
            }

            public bool Equals(IDataConnectionToken other)
            {
                return IsEqual(other);
            }

            public bool Equals(IDataConnectionToken x, IDataConnectionToken y)
            {
                if (x == null && y == null)
                    return true;
                else if (x == null || y == null)
                    return false;
                else
                    return x.Equals(y);
            }

            /// <summary>
            /// Sums hashes of every field, counting Trusted and the data source (also through
            /// SourceAddress_Alias) more than once; the strings must be non-null.
            /// </summary>
            public int GetHashCode([DisallowNull] IDataConnectionToken obj)
            {
                if (obj is SQLServer_ByIPAddress)
                {
                    SQLServer_ByIPAddress dbConnection = (SQLServer_ByIPAddress)obj;

                    return dbConnection.CredentialToken.GetHashCode() + dbConnection.Database.GetHashCode() + dbConnection.DbName_Alias.GetHashCode() + dbConnection.Prefix.GetHashCode() +
                                    dbConnection.AuthenticationMode.GetHashCode() + dbConnection.SourceAddress_Alias.GetHashCode() + dbConnection.TrustedConnection.GetHashCode() +
                                    dbConnection.AsynchronousProcessing.GetHashCode() + dbConnection.PacketSize.GetHashCode() + dbConnection.DataSource.GetHashCode() +
                                    dbConnection.NetProtocol.GetHashCode() + dbConnection.TrustedConnection.GetHashCode() + dbConnection.SourceAddress_Alias.GetHashCode();
                }

                return obj.GetHashCode();
            }
        }
        /// <summary>
        /// Web API token: the "connection string" is a URL made of the API address plus the
        /// credential part, and testing issues an HTTP GET against it.
        /// </summary>
        public class WebAPI : IDataConnectionToken
        {
            private IConfiguration configuration;
            public WebAPI(IConfiguration _configuration, string _prefix)
            {
                this.Prefix = _prefix;
                configuration = _configuration;
            }

            /// <summary>
            /// An extra path segment appended only by TestConnection, so the test can call a chosen
            /// endpoint instead of the bare address.
            /// </summary>
            public string ApiTestMethod { get; set; } = "";

            public string SourceAddress_Alias
            {
                get => ApiAddress;
                set
                {
                    ApiAddress = value;
                }
            }

            public string DbName_Alias
            {
                // A web API has no database name: the getter always returns "" and the setter
                // ignores its value.
                get => "";
                set
                {
                }
            }

            private string address = "";
            public string ApiAddress
            {
                get => address;
                set
                {
                    address = value;
                }
            }

            private ICredentialToken ct;
            public ICredentialToken CredentialToken
            {
                get => ct;
                set
                {
                    ct = value;
                }
            }

            public string Prefix { get; private set; }
            public int Id { get; set; }

            public DataProviderEnum GetProvider()
            {
                return DataProviderEnum.WebAPI;
            }

            public void SetVarsByConnectionString(string connectionString)
            {

            }
            /// <summary>
            /// The credential token is always replaced by a new web API credential that reads its
            /// own keys under the same prefix.
            /// </summary>
            public void SetVars_ByConfig()
            {
                ApiAddress = DataConnectionImplementation.GetConfigValue(configuration, "ApiAddress", Prefix).ToString("");
                ApiTestMethod = DataConnectionImplementation.GetConfigValue(configuration, "ApiTestMethod", Prefix).ToString("");

                CredentialToken = new DataProviderConnection.CredentialToken.WebAPI(configuration, Prefix);
                CredentialToken.SetVars_ByConfig();
            }
            /// <summary>
            /// Writes provider and address and then the credential's keys, stopping at the first
            /// failure.
            /// </summary>
            public bool UpdateConfig_ByVars()
            {
                bool x = true;

                x = x && DataConnectionImplementation.UpdateAppSettings(configuration, "DataProvider", GetProvider().ToInt(-1).ToString(), Prefix);
                x = x && DataConnectionImplementation.UpdateAppSettings(configuration, "ApiAddress", ApiAddress, Prefix);

                x = x && CredentialToken.UpdateConfig_ByVars();

                return x;
            }
            /// <summary>
            /// Success means the GET completed with a success status; the body in result is not
            /// inspected.
            /// </summary>
            public ConnectionTestResult TestConnection(Func<IDataConnectionToken, string> alternativeConnectionStringCreator)
            {
                try
                {
                    System.Net.Http.HttpClient tmpClient = new System.Net.Http.HttpClient();

                    string connectionString = alternativeConnectionStringCreator?.Invoke(this);
                    // Uses the encoded string, while TestServerConnection uses the decoded one.
                    if (connectionString == null)
                        connectionString = GetConnectionString_ByVars_Encoded();

                    // Example: a built string ending in "/" plus ApiTestMethod "ping" becomes the
                    // string with its trailing slash removed by RemoveEndSlash, then "/ping".
                    if (!string.IsNullOrEmpty(ApiTestMethod))
                        connectionString = string.Join("/", connectionString.RemoveEndSlash(), ApiTestMethod);

                    // .Result blocks until the request ends; failures then arrive wrapped in an
                    // AggregateException, so it is the general catch below that records them.
                    string result = tmpClient.GetStringAsync(connectionString).Result;

                    return new ConnectionTestResult() { _ResultEnum = ConnectionTestResultEnum.Successfull };
                }
                catch (System.Net.WebException e)
                {
                    // Both catches give the same status and keep the exception, so callers can
                    // read the cause from _Exception.
                    return new ConnectionTestResult() { _ResultEnum = ConnectionTestResultEnum.ServerConnectionFailed, _Exception = e };
                }
                catch (Exception ex)
                {
                    return new ConnectionTestResult() { _ResultEnum = ConnectionTestResultEnum.ServerConnectionFailed, _Exception = ex };
                }
            }
            /// <summary>
            /// Requests the decoded URL without ApiTestMethod and reduces any failure to false with
            /// no exception kept.
            /// </summary>
            public ServerConnectionTestResult TestServerConnection(Func<IDataConnectionToken, string> alternativeConnectionStringCreator)
            {
                string connectionString = alternativeConnectionStringCreator?.Invoke(this);
                if (connectionString == null)
                    connectionString = GetConnectionString_ByVars_Decoded();

                ServerConnectionTestResult x = new ServerConnectionTestResult();

                try
                {
                    System.Net.Http.HttpClient tmpClient = new System.Net.Http.HttpClient();

                    string result = tmpClient.GetStringAsync(connectionString).Result;

                    x._ConnectionResult = true;

                    return x;
                }
                catch
                {
                    x._ConnectionResult = false;
                    return x;
                }
            }

            public string GetConnectionString_ByVars_Decoded()
            {
                // RemoveEndSlash runs first and then one "/" is appended, so the credential part
                // always follows a slash; ApiAddress must be non-null here.
                string x = ApiAddress.RemoveEndSlash() + "/";

                x += CredentialToken.GetForConnectionString_Decoded();

                return x;
            }
            public string GetConnectionString_ByVars_Encoded()
            {
                string x = ApiAddress.RemoveEndSlash() + "/";

                x += CredentialToken.GetForConnectionString_Encoded();

                return x;
            }
            /// <summary>
            /// Copies credential reference, prefix, address, Id and test method.
            /// </summary>
            public IDataConnectionToken Clone()
            {
                return new WebAPI(configuration, Prefix)
                {
                    CredentialToken = CredentialToken,
                    Prefix = Prefix,
                    ApiAddress = ApiAddress,
                    Id = Id,
                    ApiTestMethod = ApiTestMethod
                };
            }

            /// <summary>
            /// Compares credential, address and prefix; ApiTestMethod and Id do not affect
            /// equality.
            /// </summary>
            public bool IsEqual(object obj)
            {
                if (!(obj is WebAPI))
                    return false;

                WebAPI other = (WebAPI)obj;

                return
                    CredentialToken.IsEqual(other.CredentialToken) &&
                    ApiAddress == other.ApiAddress &&
                    Prefix == other.Prefix;
            }

            public override string ToString()
            {
                return GetPropertiesAsString(this);
            }

            public bool Equals(IDataConnectionToken other)
            {
                return IsEqual(other);
            }

            public bool Equals(IDataConnectionToken x, IDataConnectionToken y)
            {
                if (x == null && y == null)
                    return true;
                else if (x == null || y == null)
                    return false;
                else
                    return x.Equals(y);
            }

            /// <summary>
            /// Sums hashes of credential, the empty database name, prefix, address (twice, once
            /// through SourceAddress_Alias) and test method; each must be non-null.
            /// </summary>
            public int GetHashCode([DisallowNull] IDataConnectionToken obj)
            {
                if (obj is WebAPI)
                {
                    WebAPI dbConnection = (WebAPI)obj;

                    return dbConnection.CredentialToken.GetHashCode() + dbConnection.DbName_Alias.GetHashCode() + dbConnection.Prefix.GetHashCode() +
                                    dbConnection.SourceAddress_Alias.GetHashCode() + dbConnection.ApiAddress.GetHashCode() + dbConnection.ApiTestMethod.GetHashCode();
                }

                return obj.GetHashCode();
            }
        }
    }
}
