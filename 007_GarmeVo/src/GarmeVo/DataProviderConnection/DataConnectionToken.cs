/*
 * Maps a provider number read from configuration to one of eight connection-token classes: MySQL,
 * Postgres, two SQL Express variants, SQLite, SQL Server by name, SQL Server by data source, and a
 * web API. GetTokenByConfigFile reads that number, has GetEmptyTokenByProvider construct the
 * matching class, and then calls SetVars_ByConfig so the token loads its own prefixed keys. Each
 * token can also be filled from a connection string, write its fields back to configuration, and
 * rebuild decoded or encoded connection strings. Credentials belong to an ICredentialToken that
 * the token creates and whose text it appends to its own string. The test methods open a real
 * connection, send an HTTP request or check a file, and report through result objects rather than
 * by throwing.
 */
using System;
using System.Linq;
using ZalraVia.Conversions;
using ZalraVia.StringManipulation;

namespace GarmeVo.DataProviderConnection
{
    /// <summary>
    /// Holds the static configuration and factory helpers and nests every token class, so callers
    /// reach a token type as DataConnectionToken.MySQLServer, DataConnectionToken.SQLServer and so
    /// on.
    /// </summary>
    public class DataConnectionToken
    {
        private static string DataProvider;

        /// <summary>
        /// Reads the DataProvider key under prefix, turns it into a number with ToInt and casts
        /// that to DataProviderEnum. An enum cast in C# never fails, so a stored number with no
        /// matching member passes through unchanged, and GetEmptyTokenByProvider later returns null
        /// for it.
        /// </summary>
        public static DataProviderEnum GetProviderByConfig(Microsoft.Extensions.Configuration.IConfiguration configuration, string prefix)
        {
            return (DataProviderEnum)DataConnectionImplementation.GetConfigValue(configuration, "DataProvider", prefix).ToInt();
        }

        /// <summary>
        /// Stores the provider as integer text under the same DataProvider key that
        /// GetProviderByConfig reads and that every token's UpdateConfig_ByVars writes first. The
        /// bool returned by UpdateAppSettings is not passed back to the caller.
        /// </summary>
        public static void SetProviderToConfig(Microsoft.Extensions.Configuration.IConfiguration configuration, DataProviderEnum provider, string prefix)
        {
            DataConnectionImplementation.UpdateAppSettings(configuration, "DataProvider", provider.ToInt().ToString(), prefix);
        }

        /// <summary>
        /// The order of steps matters: the provider is read first because it decides which class is
        /// built, and that class then decides which prefixed keys SetVars_ByConfig reads. A token
        /// filled this way always gets a freshly created credential token.
        /// </summary>
        public static IDataConnectionToken GetTokenByConfigFile(Microsoft.Extensions.Configuration.IConfiguration configuration, string prefix)
        {
            var Provider = GetProviderByConfig(configuration, prefix);
            var result = GetEmptyTokenByProvider(configuration, prefix, Provider);

            // result is null only when the provider number matched no case in the switch; the null
            // is then returned without any keys being read.
            if (result != null)
                result.SetVars_ByConfig();

            return result;
        }

        /// <summary>
        /// Builds a token of the requested kind with no configuration loaded and stores
        /// sourceAddress through SourceAddress_Alias. Each class maps that alias to its own address
        /// field: Server for MySQL, Postgres and SQL Server, AttachDBFilename for both SQL Express
        /// kinds and SQLite, DataSource for the data-source SQL Server class, and ApiAddress for
        /// the web API. With the default argument those fields start as empty strings rather than
        /// null, which the connection-string builders rely on.
        /// </summary>
        public static IDataConnectionToken GetEmptyTokenByProvider(Microsoft.Extensions.Configuration.IConfiguration configuration, string prefix, DataProviderEnum provider, string sourceAddress = "")
        {
            IDataConnectionToken result = null;

            // There is no default branch, so a provider value that is not listed leaves result
            // null instead of throwing.
            switch (provider)
            {
                case DataProviderEnum.SQLExpress:
                    result = new SQLExpressServer(configuration, prefix);
                    result.SourceAddress_Alias = sourceAddress;
                    break;
                case DataProviderEnum.SQLExpress_InDataDirectory:
                    result = new SQLExpressServer_InDataDirectory(configuration, prefix);
                    result.SourceAddress_Alias = sourceAddress;
                    break;
                case DataProviderEnum.WebAPI:
                    result = new WebAPI(configuration, prefix);
                    result.SourceAddress_Alias = sourceAddress;
                    break;
                case DataProviderEnum.SQL_ByIPAddress:
                    result = new SQLServer_ByIPAddress(configuration, prefix);
                    result.SourceAddress_Alias = sourceAddress;
                    break;
                case DataProviderEnum.SQLite:
                    result = new SQLiteServer(configuration, prefix);
                    result.SourceAddress_Alias = sourceAddress;
                    break;
                case DataProviderEnum.MySQL:
                    result = new MySQLServer(configuration, prefix);
                    result.SourceAddress_Alias = sourceAddress;
                    break;
                case DataProviderEnum.SQLServer:
                    result = new SQLServer(configuration, prefix);
                    result.SourceAddress_Alias = sourceAddress;
                    break;
                case DataProviderEnum.Postgres:
                    result = new Postgres(configuration, prefix);
                    result.SourceAddress_Alias = sourceAddress;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Lists every public property of the runtime type of obj, one "Name: value" line each,
        /// with a null value shown as nothing after the colon; for example, Id 3 gives "Id: 3"
        /// followed by Environment.NewLine. Every token's ToString calls this, so the
        /// CredentialToken line shows whatever that object's ToString returns. obj must not be
        /// null, since GetType is called on it first.
        /// </summary>
        public static string GetPropertiesAsString(object obj)
        {
            string result = "";

            var t = obj.GetType();

            foreach (var prop in t.GetProperties())
            {
                // A getter that throws makes GetValue raise a TargetInvocationException, which
                // stops the whole listing; no partial text is returned.
                var val = prop.GetValue(obj);

                result += prop.Name + ": " + (val ?? "").ToString() + Environment.NewLine;
            }

            return result;
        }

        /// <summary>
        /// MySQL token. The host and port share the Server field as "host:port" text, which the
        /// builders split back into separate server and Port parts. Credentials come from a
        /// CredentialToken.MySql.
        /// </summary>
        public class MySQLServer : IConnectionStringBaseToken
        {
            /// <summary>
            /// Scopes every configuration key that this token and the credential tokens it creates
            /// read or write. It is set by the constructor and again by Clone.
            /// </summary>
            public string Prefix { get; private set; }

            Microsoft.Extensions.Configuration.IConfiguration configuration;
            /// <summary>
            /// Starts as null, unlike db. The factory sets it through SourceAddress_Alias, and
            /// GetServerNameForCnStr calls Split on it, so a token made with new and never filled
            /// cannot build a connection string.
            /// </summary>
            private string server;
            private ICredentialToken ct;
            private string db = "";
            /// <summary>
            /// Carried over by Clone but ignored by IsEqual and by the hash, so two tokens that
            /// differ only in Id count as equal.
            /// </summary>
            public int Id { get; set; }

            public MySQLServer(Microsoft.Extensions.Configuration.IConfiguration _configuration, string _prefix)
            {
                Prefix = _prefix;
                configuration = _configuration;
            }

            #region IDataConnectionToken members

            /// <summary>
            /// Lets generic callers such as GetEmptyTokenByProvider set the address without knowing
            /// the class; reads and writes go straight through to Server.
            /// </summary>
            public string SourceAddress_Alias // is additional data
            {
                get { return Server; }
                set { Server = value; }
            }

            public string DbName_Alias // is additional data
            {
                get { return Database; }
                set { Database = value; }
            }

            #endregion IDataConnectionToken members

            public string Server
            {
                get { return server; }
                set { server = value; }
            }

            public string Database
            {
                get { return db; }
                set { db = value; }
            }

            public ICredentialToken CredentialToken
            {
                get { return ct; }
                set { ct = value; }
            }

            #region IConnectionStringBaseToken members

            public DataProviderEnum GetProvider()
            {
                return DataProviderEnum.MySQL;
            }

            /// <summary>
            /// Example: Server "dbhost:3307" and Database "app" give
            /// "server=dbhost;Port=3307;database=app;Allow User Variables=True;" followed by the
            /// credential part. CredentialToken is dereferenced without a null check, so it must be
            /// set before this is called.
            /// </summary>
            public string GetConnectionString_ByVars_Decoded()
            {
                return "server=" + GetServerNameForCnStr(Server) + ";" + "database=" + Database + ";" + "Allow User Variables=True;" + this.CredentialToken.GetForConnectionString_Decoded();
            }

            /// <summary>
            /// Produces the same text as the decoded form except for the credential part, which
            /// comes from GetForConnectionString_Encoded.
            /// </summary>
            public string GetConnectionString_ByVars_Encoded()
            {
                return "server=" + GetServerNameForCnStr(Server) + ";" + "database=" + Database + ";" + "Allow User Variables=True;" + this.CredentialToken.GetForConnectionString_Encoded();
            }

            /// <summary>
            /// Splits the address on ':'. When there are two or more pieces, the first becomes the
            /// host and the second becomes the Port value, so "dbhost:3307" turns into
            /// "dbhost;Port=3307" and any third piece is dropped. Text without ':' is returned
            /// unchanged.
            /// </summary>
            private static string GetServerNameForCnStr(string db)
            {
                var strs = db.Split(":");

                if (strs.Length > 1)
                {
                    return strs[0] + ";Port=" + strs[1];
                }

                return db;
            }

            /// <summary>
            /// Keys are matched case-insensitively but the whole part is lowercased before the
            /// prefix is cut, so "Server=DbHost" stores "dbhost". A "Port=n" part is joined back
            /// onto Server after a ':'. Parts with no match are left for the credential token to
            /// parse.
            /// </summary>
            public void SetVarsByConnectionString(string connectionString)
            {
                var strs = connectionString.Split(";");
                // Parts are examined in order and a later match overwrites an earlier one. A Port
                // part must come after the server part: in "Port=3307;server=h", Server first
                // becomes ":3307" and is then replaced by "h". The empty piece after a trailing
                // ';' matches nothing.
                foreach (var str in strs)
                {
                    if (str.ToLower().StartsWith("database="))
                    {
                        Database = str.ToLower().Replace("database=", "");
                    }
                    else if (str.ToLower().StartsWith("server="))
                    {
                        Server = str.ToLower().Replace("server=", "");
                    }
                    else if (str.ToLower().StartsWith("port="))
                    {
                        // Appends ":port" to whatever Server holds at that moment; "server=dbhost"
                        // followed by "Port=3307" leaves "dbhost:3307", the same form that
                        // GetServerNameForCnStr expects.
                        Server = Server + ":" + str.ToLower().Replace("port=", "");
                    }
                }

                // An already attached credential token is kept, whatever its type, and is only
                // re-read from the string. A new MySql token is created only when none is set.
                if (this.CredentialToken == null)
                {
                    this.CredentialToken = new CredentialToken.MySql(configuration, Prefix);
                }
                // Always true after the previous step. The credential token receives the whole
                // string, including the parts already consumed above, and takes the values it
                // recognises.
                if (this.CredentialToken != null)
                {
                    this.CredentialToken.SetVarsByConnectionString(connectionString);
                }
            }

            /// <summary>
            /// Reloads Server and Database from the prefixed keys and then always replaces
            /// CredentialToken with a fresh MySql token that reads its own keys, discarding any
            /// token assigned earlier.
            /// </summary>
            public void SetVars_ByConfig()
            {
                Server = DataConnectionImplementation.GetConfigValue(configuration, "Server", Prefix).ToString("");
                Database = DataConnectionImplementation.GetConfigValue(configuration, "Database", Prefix).ToString("");

                this.CredentialToken = new CredentialToken.MySql(configuration, Prefix);
                this.CredentialToken.SetVars_ByConfig();
            }

            /// <summary>
            /// Writes DataProvider first, then Server and Database, and finally lets the credential
            /// token write its own keys. The &amp;&amp; chain stops at the first write that returns
            /// false, so later keys stay unwritten; the leading true only starts the chain. Server,
            /// Database and CredentialToken must be non-null, since each is dereferenced.
            /// </summary>
            public bool UpdateConfig_ByVars()
            {
                return true &&
                  DataConnectionImplementation.UpdateAppSettings(configuration, "DataProvider", ((int)this.GetProvider()).ToString(), Prefix) &&
                  DataConnectionImplementation.UpdateAppSettings(configuration, "Server", Server.ToString(), Prefix) &&
                  DataConnectionImplementation.UpdateAppSettings(configuration, "Database", Database.ToString(), Prefix) &&
                  this.CredentialToken.UpdateConfig_ByVars();
            }

            #endregion IConnectionStringBaseToken members

            #region ConnectionTestResult members

            /// <summary>
            /// Makes a single attempt with the full database string and reports only Successfull or
            /// ServerConnectionFailed. It never returns ServerOKDbFailed and does not keep the
            /// exception, so callers cannot tell a bad host from a missing database.
            /// </summary>
            public ConnectionTestResult TestConnection(Func<IDataConnectionToken, string> alternativeConnectionStringCreator)
            {
                ConnectionTestResult result = new ConnectionTestResult();

                string sql = null;
                if (alternativeConnectionStringCreator != null)
                {
                    sql = alternativeConnectionStringCreator(this);
                }

                // A creator that returns null is treated like no creator at all, and the decoded
                // string built from the fields is used instead.
                if (sql == null)
                {
                    sql = GetConnectionString_ByVars_Decoded();
                }

                try
                {
                    //Test Database connection
                    using (MySql.Data.MySqlClient.MySqlConnection cn = new MySql.Data.MySqlClient.MySqlConnection(sql))
                    {
                        // Open is the real test: a bad host, bad credentials or a missing database
                        // all make it throw, which the catch turns into the failure result.
                        cn.Open();
                        cn.Close();
                        cn.Dispose();
                    }

                    result._ResultEnum = ConnectionTestResultEnum.Successfull;
                    return result;
                }
                catch
                {
                    // Every exception type lands here, and the exception itself is not kept.
                    result._ResultEnum = ConnectionTestResultEnum.ServerConnectionFailed;
                    return result;
                }
            }

            /// <summary>
            /// Uses the same full string as TestConnection, database included, so a missing
            /// database also yields _ConnectionResult false. No exception is stored on failure.
            /// </summary>
            public ServerConnectionTestResult TestServerConnection(Func<IDataConnectionToken, string> alternativeConnectionStringCreator)
            {
                ServerConnectionTestResult result = new ServerConnectionTestResult();

                string sql = null;
                if (alternativeConnectionStringCreator != null)
                {
                    sql = alternativeConnectionStringCreator(this);
                }

                if (sql == null)
                {
                    sql = GetConnectionString_ByVars_Decoded();
                }

                try
                {
                    //Test server connection

                    using (MySql.Data.MySqlClient.MySqlConnection cn = new MySql.Data.MySqlClient.MySqlConnection(sql))
                    {
                        cn.Open();
                        cn.Close();
                        cn.Dispose();

                    }

                    result._ConnectionResult = true;
                    return result;
                }
                catch
                {
                    result._ConnectionResult = false;
                    return result;
                }
            }

            #endregion ConnectionTestResult members

            #region ICloneable members

            /// <summary>
            /// Returns a new token with the same field values. CredentialToken is the same
            /// instance, not a copy, so a change to the clone's credentials also shows on the
            /// original. The private Prefix setter is reachable in the initializer because the code
            /// runs inside the class.
            /// </summary>
            public IDataConnectionToken Clone()
            {
                return new MySQLServer(configuration, Prefix)
                {
                    CredentialToken = this.CredentialToken,
                    Database = this.Database,
                    Prefix = this.Prefix,
                    Server = this.Server,
                    Id = this.Id
                };
            }

            /// <summary>
            /// True only for another MySQLServer whose credentials, Database, Server and Prefix
            /// match. String comparison with == is ordinal and case-sensitive, so "DbHost" and
            /// "dbhost" differ. this.CredentialToken must be set, since its IsEqual is called
            /// first.
            /// </summary>
            public bool IsEqual(object obj)
            {
                var obj1 = obj as MySQLServer;
                if (obj1 == null) return false;

                return this.CredentialToken.IsEqual(obj1.CredentialToken) &&
                    this.Database == obj1.Database &&
                    this.Server == obj1.Server &&
                    this.Prefix == obj1.Prefix;
            }

            #endregion ICloneable members

            public override string ToString()
            {
                return DataConnectionToken.GetPropertiesAsString(this);
            }

            /// <summary>
            /// Forwards to IsEqual, so a null argument or a token of another class gives false
            /// rather than throwing.
            /// </summary>
            public bool Equals(IDataConnectionToken? other)
            {
                return this.IsEqual(other);
            }

            /// <summary>
            /// Comparer-style overload: two nulls are equal, exactly one null is not, and otherwise
            /// the decision is left to x's Equals.
            /// </summary>
            public bool Equals(IDataConnectionToken x, IDataConnectionToken y)
            {
                if (x == null && y == null) return true;
                if (x == null || y == null) return false;

                return x.Equals(y);
            }

            /// <summary>
            /// Comparer-style hash: for a MySQLServer it adds up the member hashes, and for any
            /// other type it falls back to that object's own GetHashCode. String hashes in .NET
            /// change from process to process, so the value is only meaningful within one run. The
            /// additions wrap around on overflow in the default unchecked context.
            /// </summary>
            public int GetHashCode([System.Diagnostics.CodeAnalysis.DisallowNull] IDataConnectionToken obj)
            {
                if (obj is MySQLServer Obj)
                {
                    return Obj.CredentialToken.GetHashCode() + Obj.Database.GetHashCode() + Obj.server.GetHashCode() + Obj.Prefix.GetHashCode();
                }

                return obj.GetHashCode();
            }
        }

        /// <summary>
        /// Postgres token for Npgsql. Its server-level string leaves out Database, so server
        /// reachability, database existence and database creation can all be checked before the
        /// target database exists.
        /// </summary>
        public class Postgres : IConnectionStringBaseToken, IDbCreator
        {
            public int Id { get; set; }

            Microsoft.Extensions.Configuration.IConfiguration configuration;
            public string Prefix { get; private set; }
            private string server;
            private string db = "";
            private ICredentialToken ct;

            public Postgres(Microsoft.Extensions.Configuration.IConfiguration _configuration, string _prefix)
            {
                Prefix = _prefix;
                configuration = _configuration;
            }

            #region IDataConnectionToken members

            public string SourceAddress_Alias // is additional data
            {
                get { return Server; }
                set { Server = value; }
            }

            public string DbName_Alias // is additional data
            {
                get { return Database; }
                set { Database = value; }
            }

            #endregion IDataConnectionToken members

            public string Server
            {
                get { return server; }
                set { server = value; }
            }

            public string Database
            {
                get { return db; }
                set { db = value; }
            }

            public ICredentialToken CredentialToken
            {
                get { return ct; }
                set { ct = value; }
            }

            #region IConnectionStringBaseToken members

            public DataProviderEnum GetProvider()
            {
                return DataProviderEnum.Postgres;
            }

            /// <summary>
            /// Host is always written, even when Server is empty, while Database and the credential
            /// part are added only when present. Example: Server "pg1" and Database "app" give
            /// "Host=pg1;Database=app;" followed by the credentials; with Database empty the result
            /// is just "Host=pg1;".
            /// </summary>
            public string GetConnectionString_ByVars_Decoded()
            {
                string result = "";

                result += "Host=" + Server + ";";

                if (!string.IsNullOrEmpty(Database))
                {
                    result += "Database=" + Database + ";";
                }

                if (this.CredentialToken != null)
                {
                    result += this.CredentialToken.GetForConnectionString_Decoded();
                }

                return result;
            }

            public string GetConnectionString_ByVars_Encoded()
            {
                string result = "";

                result += "Host=" + Server + ";";

                if (!string.IsNullOrEmpty(Database))
                {
                    result += "Database=" + Database + ";";
                }

                if (this.CredentialToken != null)
                {
                    result += this.CredentialToken.GetForConnectionString_Encoded();
                }

                return result;
            }

            /// <summary>
            /// The decoded string without Database. DatabaseExists, CreateDatabase and
            /// TestServerConnection connect with it, so they can run while the target database is
            /// still missing.
            /// </summary>
            public string GetServerConnectionString_ByVars()
            {
                string result = "";

                result += "Host=" + Server + ";";

                if (this.CredentialToken != null)
                {
                    result += this.CredentialToken.GetForConnectionString_Decoded();
                }

                return result;
            }

            /// <summary>
            /// Matches "Host=" and "Database=" case-sensitively and keeps the case of the value,
            /// unlike the other tokens here. A part written as "host=pg1" is therefore not
            /// recognised here and only reaches the credential token.
            /// </summary>
            public void SetVarsByConnectionString(string connectionString)
            {
                var strs = connectionString.Split(";");
                foreach (var str in strs)
                {
                    if (str.StartsWith("Host="))
                    {
                        Server = str.Replace("Host=", "");
                    }
                    else if (str.StartsWith("Database="))
                    {
                        Database = str.Replace("Database=", "");
                    }
                }

                // A new Postgres credential token is made only when none is attached; an attached
                // token keeps its type and is re-read from the string.
                if (this.CredentialToken == null)
                {
                    this.CredentialToken = new CredentialToken.Postgres(configuration, Prefix);
                }
                if (this.CredentialToken != null)
                {
                    this.CredentialToken.SetVarsByConnectionString(connectionString);
                }
            }

            /// <summary>
            /// Replaces any existing credential token with a new Postgres token that reads its own
            /// prefixed keys, after Server and Database have been reloaded.
            /// </summary>
            public void SetVars_ByConfig()
            {
                Server = DataConnectionImplementation.GetConfigValue(configuration, "Server", Prefix).ToString("");
                Database = DataConnectionImplementation.GetConfigValue(configuration, "Database", Prefix).ToString("");

                this.CredentialToken = new CredentialToken.Postgres(configuration, Prefix);
                this.CredentialToken.SetVars_ByConfig();
            }

            /// <summary>
            /// Writes in the same order as the other tokens: provider, Server, Database, then
            /// credentials. A false result from any write skips the rest.
            /// </summary>
            public bool UpdateConfig_ByVars()
            {
                return true &&
                  DataConnectionImplementation.UpdateAppSettings(configuration, "DataProvider", ((int)this.GetProvider()).ToString(), Prefix) &&
                  DataConnectionImplementation.UpdateAppSettings(configuration, "Server", Server.ToString(), Prefix) &&
                  DataConnectionImplementation.UpdateAppSettings(configuration, "Database", Database.ToString(), Prefix) &&
                  this.CredentialToken.UpdateConfig_ByVars();
            }

            #endregion IConnectionStringBaseToken members

            #region ConnectionTestResult members

            /// <summary>
            /// Tests in two stages. TestServerConnection runs first, and its failure becomes
            /// ServerConnectionFailed carrying its exception. Only after it succeeds is the full
            /// string opened, and a failure there becomes ServerOKDbFailed with no exception kept.
            /// A given creator is called once per stage, and both stages then use its string.
            /// </summary>
            public ConnectionTestResult TestConnection(Func<IDataConnectionToken, string> alternativeConnectionStringCreator)
            {
                ConnectionTestResult result = new ConnectionTestResult();

                ServerConnectionTestResult svrResult = TestServerConnection(alternativeConnectionStringCreator);

                if (svrResult._ConnectionResult == false)
                {
                    result._ResultEnum = ConnectionTestResultEnum.ServerConnectionFailed;
                    result._Exception = svrResult._Exception;

                    return result;
                }

                string sql = null;
                if (alternativeConnectionStringCreator != null)
                {
                    sql = alternativeConnectionStringCreator(this);
                }

                if (sql == null)
                {
                    sql = GetConnectionString_ByVars_Decoded();
                }

                try
                {
                    //Test Database connection
                    using (Npgsql.NpgsqlConnection cn = new Npgsql.NpgsqlConnection(sql))
                    {
                        cn.Open();
                        cn.Close();
                        cn.Dispose();
                    }

                    result._ResultEnum = ConnectionTestResultEnum.Successfull;
                    return result;
                }
                catch
                {
                    // Reached only after the server stage has succeeded, which is why any failure
                    // here is reported as a database-level problem.
                    result._ResultEnum = ConnectionTestResultEnum.ServerOKDbFailed;
                    return result;
                }
            }

            /// <summary>
            /// Opens a server-level connection and keeps the exception on failure. The finally
            /// closes the connection if an exception left it open.
            /// </summary>
            public ServerConnectionTestResult TestServerConnection(Func<IDataConnectionToken, string> alternativeConnectionStringCreator)
            {
                string sql = null;
                if (alternativeConnectionStringCreator != null)
                {
                    sql = alternativeConnectionStringCreator(this);
                }

                if (sql == null)
                {
                    sql = GetServerConnectionString_ByVars();
                }

                // Declared outside a using so that the finally block can still inspect its State
                // on both the success and the failure path.
                Npgsql.NpgsqlConnection cn = new Npgsql.NpgsqlConnection(sql);

                try
                {
                    cn.Open();
                    cn.Close();
                    cn.Dispose();

                    return new ServerConnectionTestResult
                    {
                        _ConnectionResult = true,
                        _Exception = null
                    };
                }
                catch (Exception ex)
                {
                    return new ServerConnectionTestResult
                    {
                        _ConnectionResult = false,
                        _Exception = ex
                    };
                }
                finally
                {
                    // Runs after either return; the connection is closed only if it is still Open
                    // at this point.
                    if (cn.State == System.Data.ConnectionState.Open)
                    {
                        cn.Close();
                    }
                }
            }

            /// <summary>
            /// Looks for the name in pg_database over a server-level connection, passing it as a
            /// parameter. A false result can mean that the database is absent or that the query
            /// failed; exOut is non-null only in the second case.
            /// </summary>
            public bool DatabaseExists(string dbName, out Exception exOut)
            {
                exOut = null;

                using (Npgsql.NpgsqlConnection cn = new Npgsql.NpgsqlConnection(GetServerConnectionString_ByVars()))
                {
                    using (Npgsql.NpgsqlCommand cmd = new Npgsql.NpgsqlCommand("SELECT 1 FROM pg_database WHERE datname = @name", cn))
                    {
                        // A null name is sent as SQL NULL, and "datname = NULL" is never true, so
                        // the method then returns false without an error.
                        cmd.Parameters.AddWithValue("@name", (object)dbName ?? DBNull.Value);

                        try
                        {
                            cn.Open();

                            var exists = cmd.ExecuteScalar();

                            int id = 0;

                            if (exists != null)
                            {
                                // SELECT 1 gives 1 when the row exists; a missing row gives a null
                                // scalar, and text that does not parse also leaves id at 0.
                                int.TryParse(exists.ToString(), out id);
                            }

                            cn.Close();

                            // Any positive id counts as found; with this query that can only be 1.
                            return id > 0;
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
            /// Creates the database with its name as a double-quoted identifier, doubling any inner
            /// quote, so my"db becomes "my""db". Quoting keeps the name's case in Postgres, so App
            /// creates a database named App, not app. A null name becomes an empty identifier.
            /// Failures return false with the exception in exOut.
            /// </summary>
            public bool CreateDatabase(string dbName, out Exception exOut)
            {
                exOut = null;

                using (Npgsql.NpgsqlConnection cn = new Npgsql.NpgsqlConnection(GetServerConnectionString_ByVars()))
                {
                    Npgsql.NpgsqlCommand cmd = new Npgsql.NpgsqlCommand("CREATE DATABASE \"" + (dbName ?? "").Replace("\"", "\"\"") + "\";", cn);

                    try
                    {
                        cn.Open();

                        cmd.ExecuteNonQuery();

                        cn.Close();
                        cn.Dispose();

                        return true;

                    }
                    catch (Exception ex)
                    {
                        exOut = ex;
                        return false;
                    }
                    finally
                    {
                        if (cn.State == System.Data.ConnectionState.Open)
                        {
                            cn.Close();
                        }
                    }
                }

            }

            #endregion ConnectionTestResult members

            #region ICloneable members

            /// <summary>
            /// Copies Server, Database, Prefix and Id and shares the CredentialToken instance with
            /// the original.
            /// </summary>
            public IDataConnectionToken Clone()
            {
                return new Postgres(configuration, Prefix)
                {
                    CredentialToken = this.CredentialToken,
                    Database = this.Database,
                    Prefix = this.Prefix,
                    Server = this.Server,
                    Id = this.Id,
                };
            }

            public bool IsEqual(object obj)
            {
                var obj1 = obj as Postgres;
                if (obj1 == null) return false;

                return this.CredentialToken.IsEqual(obj1.CredentialToken) &&
                    this.Database == obj1.Database &&
                    this.Prefix == obj1.Prefix;
            }

            #endregion ICloneable members

            public override string ToString()
            {
                return DataConnectionToken.GetPropertiesAsString(this);
            }


            public bool Equals(IDataConnectionToken? other)
            {
                return this.IsEqual(other);
            }

            public bool Equals(IDataConnectionToken x, IDataConnectionToken y)
            {
                if (x == null && y == null) return true;
                if (x == null || y == null) return false;

                return x.Equals(y);
            }

            public int GetHashCode([System.Diagnostics.CodeAnalysis.DisallowNull] IDataConnectionToken obj)
            {
                if (obj is Postgres Obj)
                {
                    return Obj.CredentialToken.GetHashCode() + Obj.Database.GetHashCode() + Obj.DbName_Alias.GetHashCode() + Obj.Prefix.GetHashCode() + Obj.SourceAddress_Alias.GetHashCode() + Obj.Server.GetHashCode() + Obj.SourceAddress_Alias.GetHashCode();
                }

                return obj.GetHashCode();
            }
        }

        /// <summary>
        /// SQL Express token for the local .\SQLExpress instance that attaches an .mdf file by
        /// path. Its "server" test only checks that the file exists, and the credential type
        /// follows AuthenticationMode.
        /// </summary>
        public class SQLExpressServer : ISqlConnectionToken, IDbCreator
        {
            Microsoft.Extensions.Configuration.IConfiguration configuration;
            public int Id { get; set; }

            public string Prefix { get; private set; }
            private string filename = "";
            private string db = "";
            private bool trusted;
            private bool trustSrv;
            private ICredentialToken ct;
            /// <summary>
            /// Decides which credential class SetVars_ByConfig creates: Sql gives Sql_UseSql and
            /// every other value gives Sql_UseWindows. SetVarsByConnectionString instead infers it
            /// from the string.
            /// </summary>
            private SQLAuthModeEnum am;

            public SQLExpressServer(Microsoft.Extensions.Configuration.IConfiguration _configuration, string _prefix)
            {
                Prefix = _prefix;
                configuration = _configuration;
            }

            #region IDataConnectionToken members

            public string SourceAddress_Alias // is additional data
            {
                get { return AttachDBFilename; }
                set { AttachDBFilename = value; }
            }

            public string DbName_Alias // is additional data
            {
                get { return Database; }
                set { Database = value; }
            }

            #endregion IDataConnectionToken members

            public string AttachDBFilename
            {
                get { return filename; }
                set { filename = value; }
            }

            public string Database
            {
                get { return db; }
                set { db = value; }
            }

            public bool TrustedConnection
            {
                get { return trusted; }
                set { trusted = value; }
            }

            public bool TrustServerCertificate
            {
                get { return trustSrv; }
                set { trustSrv = value; }
            }

            public ICredentialToken CredentialToken
            {
                get { return ct; }
                set { ct = value; }
            }

            public SQLAuthModeEnum AuthenticationMode
            {
                get { return am; }
                set { am = value; }
            }

            #region IConnectionStringBaseToken members

            public DataProviderEnum GetProvider()
            {
                return DataProviderEnum.SQLExpress;
            }

            /// <summary>
            /// Builds the same text as GetConnectionString_ByVars_Decoded, Database included.
            /// DatabaseExists and CreateDatabase connect with it.
            /// </summary>
            private string GetServerConnectionString_ByVars()
            {
                string result = "Server=.\\SQLExpress;";
                result = result + "Database=" + Database + ";";
                result = result + "AttachDbFilename = " + AttachDBFilename + ";";

                if (CredentialToken != null)
                {
                    result += CredentialToken.GetForConnectionString_Decoded();
                }

                if (TrustedConnection)
                {
                    result += "Trusted_Connection=true;";
                }

                if (TrustServerCertificate)
                {
                    result += "TrustServerCertificate=true;";
                }

                return result;
            }

            /// <summary>
            /// Server is fixed to .\SQLExpress, and Database and AttachDbFilename are always
            /// written, even when empty. The key is written as "AttachDbFilename = " with spaces,
            /// the exact form that SetVarsByConnectionString looks for. Example: Database "app",
            /// file "C:\Data\app.mdf" and TrustedConnection true give
            /// "Server=.\SQLExpress;Database=app;AttachDbFilename = C:\Data\app.mdf;" followed by
            /// the credentials and "Trusted_Connection=true;".
            /// </summary>
            public string GetConnectionString_ByVars_Decoded()
            {
                string result = "Server=.\\SQLExpress;";
                result = result + "Database=" + Database + ";";
                result = result + "AttachDbFilename = " + AttachDBFilename + ";";

                if (CredentialToken != null)
                {
                    result += CredentialToken.GetForConnectionString_Decoded();
                }

                if (TrustedConnection)
                {
                    result += "Trusted_Connection=true;";
                }

                if (TrustServerCertificate)
                {
                    result += "TrustServerCertificate=true;";
                }

                return result;
            }

            public string GetConnectionString_ByVars_Encoded()
            {
                string result = "Server=.\\SQLExpress;";
                result = result + "Database=" + Database + ";";
                result = result + "AttachDbFilename = " + AttachDBFilename + ";";

                if (CredentialToken != null)
                {
                    result += CredentialToken.GetForConnectionString_Encoded();
                }

                if (TrustedConnection)
                {
                    result += "Trusted_Connection=true;";
                }

                if (TrustServerCertificate)
                {
                    result += "TrustServerCertificate=true;";
                }

                return result;
            }

            /// <summary>
            /// Keys match case-insensitively, but values are stored lowercased, so
            /// "C:\Data\App.mdf" comes back as "c:\data\app.mdf". Only "AttachDbFilename = " with
            /// spaces around '=' is recognised, matching the builders; "AttachDbFilename=" without
            /// spaces is left to the credential token. Boolean parts become true only for the text
            /// true.
            /// </summary>
            public void SetVarsByConnectionString(string connectionString)
            {
                var strs = connectionString.Split(";");
                foreach (var str in strs)
                {
                    if (str.ToLower().StartsWith("Database=".ToLower()))
                    {
                        Database = str.ToLower().Replace("Database=".ToLower(), "");
                    }
                    else if (str.ToLower().StartsWith("AttachDbFilename = ".ToLower()))
                    {
                        AttachDBFilename = str.ToLower().Replace("AttachDbFilename = ".ToLower(), "");
                    }
                    else if (str.ToLower().StartsWith("Trusted_Connection=".ToLower()))
                    {
                        TrustedConnection = str.ToLower().Replace("Trusted_Connection=".ToLower(), "") == "true";
                    }
                    else if (str.ToLower().StartsWith("TrustServerCertificate=".ToLower()))
                    {
                        TrustServerCertificate = str.ToLower().Replace("TrustServerCertificate=".ToLower(), "") == "true";
                    }
                }

                // With no credential token attached yet, the authentication mode is inferred from
                // the raw string. "Integrated Security=True" in any letter case selects Windows;
                // anything else selects Sql, including "Integrated Security=SSPI" and a form with
                // spaces around '='.
                if (this.CredentialToken == null)
                {
                    if (connectionString.ToLower().Contains("integrated security=true", StringComparison.OrdinalIgnoreCase))
                    {
                        this.AuthenticationMode = SQLAuthModeEnum.Windows;
                        this.CredentialToken = new CredentialToken.Sql_UseWindows(configuration, Prefix);
                    }
                    else
                    {
                        this.AuthenticationMode = SQLAuthModeEnum.Sql;
                        this.CredentialToken = new CredentialToken.Sql_UseSql(configuration, Prefix);
                    }
                }
                if (this.CredentialToken != null)
                {
                    this.CredentialToken.SetVarsByConnectionString(connectionString);
                }
            }

            /// <summary>
            /// The stored AuthenticationMode number picks the credential class: Sql gives
            /// Sql_UseSql and every other value gives Sql_UseWindows. The chosen token then reads
            /// its own keys, replacing any token attached before.
            /// </summary>
            public void SetVars_ByConfig()
            {
                this.AttachDBFilename = DataConnectionImplementation.GetConfigValue(configuration, "AttachDBFilename", Prefix).ToString("");
                this.Database = DataConnectionImplementation.GetConfigValue(configuration, "Database", Prefix).ToString("");


                this.AuthenticationMode = (SQLAuthModeEnum)DataConnectionImplementation.GetConfigValue(configuration, "AuthenticationMode", Prefix).ToInt();

                if (this.AuthenticationMode == SQLAuthModeEnum.Sql)
                {
                    this.CredentialToken = new CredentialToken.Sql_UseSql(configuration, Prefix);
                }
                else
                {
                    this.CredentialToken = new CredentialToken.Sql_UseWindows(configuration, Prefix);
                }

                this.CredentialToken.SetVars_ByConfig();
            }

            /// <summary>
            /// Stores AuthenticationMode as its integer so that SetVars_ByConfig can cast it back.
            /// Writing stops at the first false.
            /// </summary>
            public bool UpdateConfig_ByVars()
            {
                return true &&
                  DataConnectionImplementation.UpdateAppSettings(configuration, "DataProvider", ((int)this.GetProvider()).ToString(), Prefix) &&
                  DataConnectionImplementation.UpdateAppSettings(configuration, "AttachDBFilename", AttachDBFilename.ToString(), Prefix) &&
                  DataConnectionImplementation.UpdateAppSettings(configuration, "AuthenticationMode", ((int)AuthenticationMode).ToString(""), Prefix) &&
                  DataConnectionImplementation.UpdateAppSettings(configuration, "Database", Database.ToString(), Prefix) &&
                  this.CredentialToken.UpdateConfig_ByVars();
            }

            #endregion IConnectionStringBaseToken members

            #region ConnectionTestResult members

            /// <summary>
            /// Stage one here is only the file check from TestServerConnection. Stage two opens
            /// SqlClient with the full string, and its failure is reported as ServerOKDbFailed
            /// without the exception.
            /// </summary>
            public ConnectionTestResult TestConnection(Func<IDataConnectionToken, string> alternativeConnectionStringCreator)
            {
                ConnectionTestResult result = new ConnectionTestResult();

                ServerConnectionTestResult svrResult = TestServerConnection(alternativeConnectionStringCreator);

                if (svrResult._ConnectionResult == false)
                {
                    result._ResultEnum = ConnectionTestResultEnum.ServerConnectionFailed;
                    result._Exception = svrResult._Exception;

                    return result;
                }

                string sql = null;
                if (alternativeConnectionStringCreator != null)
                {
                    sql = alternativeConnectionStringCreator(this);
                }

                if (sql == null)
                {
                    sql = GetConnectionString_ByVars_Decoded();
                }

                try
                {
                    //Test Database connection
                    using (Microsoft.Data.SqlClient.SqlConnection cn = new Microsoft.Data.SqlClient.SqlConnection(sql))
                    {
                        cn.Open();
                        cn.Close();
                        cn.Dispose();
                    }

                    result._ResultEnum = ConnectionTestResultEnum.Successfull;
                    return result;
                }
                catch
                {
                    result._ResultEnum = ConnectionTestResultEnum.ServerOKDbFailed;
                    return result;
                }
            }


            /// <summary>
            /// The creator delegate is not called: only AttachDBFilename is checked. File.Exists
            /// resolves a relative path against the process's current directory and returns false
            /// for a null or empty path; a false result carries the FileNotExists resource text as
            /// its exception message.
            /// </summary>
            public ServerConnectionTestResult TestServerConnection(Func<IDataConnectionToken, string> alternativeConnectionStringCreator)
            {
                if (System.IO.File.Exists(AttachDBFilename))
                {
                    return new ServerConnectionTestResult
                    {
                        _ConnectionResult = true
                    };
                }
                else
                {
                    return new ServerConnectionTestResult
                    {
                        _ConnectionResult = false,
                        _Exception = new Exception(Properties.Resources.FileNotExists)
                    };
                }
            }

            #endregion ConnectionTestResult members

            #region ICloneable members

            public IDataConnectionToken Clone()
            {
                return new SQLExpressServer(configuration, Prefix)
                {
                    AuthenticationMode = this.AuthenticationMode,
                    CredentialToken = this.CredentialToken,
                    Database = this.Database,
                    Prefix = this.Prefix,
                    AttachDBFilename = this.AttachDBFilename,
                    Id = this.Id
                };
            }

            public bool IsEqual(object obj)
            {
                var obj1 = obj as SQLExpressServer;
                if (obj1 == null) return false;

                return this.AuthenticationMode == obj1.AuthenticationMode &&
                    this.CredentialToken.IsEqual(obj1.CredentialToken) &&
                    this.Database == obj1.Database &&
                    this.AttachDBFilename == obj1.AttachDBFilename &&
                    this.Prefix == obj1.Prefix;
            }

            #endregion ICloneable members

            /// <summary>
            /// Looks the name up in sys.databases through a parameter. database_id is positive for
            /// every row there, so any match returns true, while no row leaves id at 0. A false
            /// result with a null exOut means the database does not exist; a false result with
            /// exOut set means the query failed.
            /// </summary>
            public bool DatabaseExists(string dbName, out Exception exOut)
            {
                exOut = null;

                using (Microsoft.Data.SqlClient.SqlConnection cn = new Microsoft.Data.SqlClient.SqlConnection(GetServerConnectionString_ByVars()))
                {
                    using (Microsoft.Data.SqlClient.SqlCommand cmd = new Microsoft.Data.SqlClient.SqlCommand("SELECT database_id FROM sys.databases WHERE Name = @name", cn))
                    {
                        // AddWithValue takes the parameter type from the string; a null name is
                        // sent as empty text, which matches no database.
                        cmd.Parameters.AddWithValue("@name", dbName ?? "");

                        try
                        {
                            cn.Open();

                            var exists = cmd.ExecuteScalar();

                            int id = 0;

                            if (exists != null)
                            {
                                int.TryParse(exists.ToString(), out id);
                            }

                            cn.Close();

                            // Any positive database_id counts as existing.
                            return id > 0;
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
            /// Wraps the name in square brackets and doubles any ']' inside, so a]b becomes [a]]b],
            /// and a null name becomes []. On any failure it returns false with the exception in
            /// exOut.
            /// </summary>
            public bool CreateDatabase(string dbName, out Exception exOut)
            {
                exOut = null;

                using (Microsoft.Data.SqlClient.SqlConnection cn = new Microsoft.Data.SqlClient.SqlConnection(GetServerConnectionString_ByVars()))
                {
                    Microsoft.Data.SqlClient.SqlCommand cmd = new Microsoft.Data.SqlClient.SqlCommand("CREATE DATABASE [" + (dbName ?? "").Replace("]", "]]") + "];", cn);

                    try
                    {
                        cn.Open();

                        cmd.ExecuteNonQuery();

                        cn.Close();
                        cn.Dispose();

                        return true;

                    }
                    catch (Exception ex)
                    {
                        exOut = ex;
                        return false;
                    }
                    finally
                    {
                        // Runs after both the return true and the catch; it closes the connection
                        // only if an exception struck while it was open.
                        if (cn.State == System.Data.ConnectionState.Open)
                        {
                            cn.Close();
                        }
                    }
                }

            }


            public override string ToString()
            {
                return DataConnectionToken.GetPropertiesAsString(this);
            }

            public bool Equals(IDataConnectionToken? other)
            {
                return this.IsEqual(other);
            }

            public bool Equals(IDataConnectionToken x, IDataConnectionToken y)
            {
                if (x == null && y == null) return true;
                if (x == null || y == null) return false;

                return x.Equals(y);
            }

            public int GetHashCode([System.Diagnostics.CodeAnalysis.DisallowNull] IDataConnectionToken obj)
            {
                if (obj is SQLExpressServer Obj)
                {
                    return Obj.CredentialToken.GetHashCode() + Obj.Database.GetHashCode() + Obj.DbName_Alias.GetHashCode() + Obj.Prefix.GetHashCode() + Obj.AttachDBFilename.GetHashCode() + Obj.AuthenticationMode.GetHashCode() + Obj.SourceAddress_Alias.GetHashCode() + Obj.TrustedConnection.GetHashCode() + Obj.TrustServerCertificate.GetHashCode() + Obj.SourceAddress_Alias.GetHashCode();
                }

                return obj.GetHashCode();
            }
        }

        /// <summary>
        /// SQL Express variant whose file name is relative to |DataDirectory|. Database is left out
        /// of the built strings when it is empty, and the "server" test resolves the file under the
        /// data directory.
        /// </summary>
        public class SQLExpressServer_InDataDirectory : ISqlConnectionToken, IDbCreator
        {
            Microsoft.Extensions.Configuration.IConfiguration configuration;
            public int Id { get; set; }

            public string Prefix { get; private set; }
            private string filename = "";
            private string db = "";
            public bool TrustServerCertificate { get; set; }
            private bool trusted;
            private ICredentialToken ct;
            private SQLAuthModeEnum am;

            public SQLExpressServer_InDataDirectory(Microsoft.Extensions.Configuration.IConfiguration _configuration, string _prefix)
            {
                Prefix = _prefix;
                configuration = _configuration;
            }

            #region IDataConnectionToken members

            public string SourceAddress_Alias // is additional data
            {
                get { return AttachDBFilename; }
                set { AttachDBFilename = value; }
            }

            public string DbName_Alias // is additional data
            {
                get { return Database; }
                set { Database = value; }
            }

            #endregion IDataConnectionToken members

            public string AttachDBFilename
            {
                get { return filename; }
                set { filename = value; }
            }

            public string Database
            {
                get { return db; }
                set { db = value; }
            }

            public bool TrustedConnection
            {
                get { return trusted; }
                set { trusted = value; }
            }

            public ICredentialToken CredentialToken
            {
                get { return ct; }
                set { ct = value; }
            }

            public SQLAuthModeEnum AuthenticationMode
            {
                get { return am; }
                set { am = value; }
            }

            #region IConnectionStringBaseToken members

            public DataProviderEnum GetProvider()
            {
                return DataProviderEnum.SQLExpress_InDataDirectory;
            }

            private string GetServerConnectionString_ByVars()
            {
                string result = "Server=.\\SQLExpress;";
                if (!string.IsNullOrEmpty(Database))
                {
                    result += "Database=" + Database + ";";
                }
                result += "AttachDbFilename=|DataDirectory|" + AttachDBFilename + ";";

                if (CredentialToken != null)
                {
                    result += CredentialToken.GetForConnectionString_Decoded();
                }

                if (TrustedConnection)
                {
                    result += "Trusted_Connection=true;";
                }

                if (TrustServerCertificate)
                {
                    result += "TrustServerCertificate=true;";
                }

                return result;
            }

            /// <summary>
            /// The stored name directly follows "|DataDirectory|", so AttachDBFilename "app.mdf"
            /// gives "AttachDbFilename=|DataDirectory|app.mdf;". Unlike SQLExpressServer, no spaces
            /// surround the '='.
            /// </summary>
            public string GetConnectionString_ByVars_Decoded()
            {
                string result = "Server=.\\SQLExpress;";
                if (!string.IsNullOrEmpty(Database))
                {
                    result = result + "Database=" + Database + ";";
                }
                result = result + "AttachDbFilename=|DataDirectory|" + AttachDBFilename + ";";

                if (CredentialToken != null)
                {
                    result += CredentialToken.GetForConnectionString_Decoded();
                }

                if (TrustedConnection)
                {
                    result += "Trusted_Connection=true;";
                }

                if (TrustServerCertificate)
                {
                    result += "TrustServerCertificate=true;";
                }

                return result;
            }

            public string GetConnectionString_ByVars_Encoded()
            {
                string result = "Server=.\\SQLExpress;";
                if (!string.IsNullOrEmpty(Database))
                {
                    result = result + "Database=" + Database + ";";
                }
                result = result + "AttachDbFilename=|DataDirectory|" + AttachDBFilename + ";";

                if (CredentialToken != null)
                {
                    result += CredentialToken.GetForConnectionString_Encoded();
                }

                if (TrustedConnection)
                {
                    result += "Trusted_Connection=true;";
                }

                if (TrustServerCertificate)
                {
                    result += "TrustServerCertificate=true;";
                }

                return result;
            }

            /// <summary>
            /// The prefix tested here includes "|DataDirectory|", so a part with an absolute path
            /// such as "AttachDbFilename=C:\app.mdf" is not taken. A matching value is lowercased
            /// like every other value here, so "App.mdf" is stored as "app.mdf".
            /// </summary>
            public void SetVarsByConnectionString(string connectionString)
            {
                var strs = connectionString.Split(";");
                foreach (var str in strs)
                {
                    if (str.ToLower().StartsWith("Database=".ToLower()))
                    {
                        Database = str.ToLower().Replace("Database=".ToLower(), "");
                    }
                    else if (str.ToLower().StartsWith("AttachDbFilename=|DataDirectory|".ToLower()))
                    {
                        AttachDBFilename = str.ToLower().Replace("AttachDbFilename=|DataDirectory|".ToLower(), "");
                    }
                    else if (str.ToLower().StartsWith("Trusted_Connection=".ToLower()))
                    {
                        TrustedConnection = str.ToLower().Replace("Trusted_Connection=".ToLower(), "") == "true";
                    }
                    else if (str.ToLower().StartsWith("TrustServerCertificate=".ToLower()))
                    {
                        TrustServerCertificate = str.ToLower().Replace("TrustServerCertificate=".ToLower(), "") == "true";
                    }
                }

                if (this.CredentialToken == null)
                {
                    if (connectionString.ToLower().Contains("integrated security=true", StringComparison.OrdinalIgnoreCase))
                    {
                        this.AuthenticationMode = SQLAuthModeEnum.Windows;
                        this.CredentialToken = new CredentialToken.Sql_UseWindows(configuration, Prefix);
                    }
                    else
                    {
                        this.AuthenticationMode = SQLAuthModeEnum.Sql;
                        this.CredentialToken = new CredentialToken.Sql_UseSql(configuration, Prefix);
                    }
                }

                if (this.CredentialToken != null)
                {
                    this.CredentialToken.SetVarsByConnectionString(connectionString);
                }
            }


            public void SetVars_ByConfig()
            {
                this.AttachDBFilename = DataConnectionImplementation.GetConfigValue(configuration, "AttachDBFilename", Prefix).ToString("");
                this.Database = DataConnectionImplementation.GetConfigValue(configuration, "Database", Prefix).ToString("");


                this.AuthenticationMode = (SQLAuthModeEnum)DataConnectionImplementation.GetConfigValue(configuration, "AuthenticationMode", Prefix).ToInt();

                if (this.AuthenticationMode == SQLAuthModeEnum.Sql)
                {
                    this.CredentialToken = new CredentialToken.Sql_UseSql(configuration, Prefix);
                }
                else
                {
                    this.CredentialToken = new CredentialToken.Sql_UseWindows(configuration, Prefix);
                }

                this.CredentialToken.SetVars_ByConfig();
            }

            public bool UpdateConfig_ByVars()
            {
                return true &&
                  DataConnectionImplementation.UpdateAppSettings(configuration, "DataProvider", ((int)this.GetProvider()).ToString(), Prefix) &&
                  DataConnectionImplementation.UpdateAppSettings(configuration, "AttachDBFilename", AttachDBFilename.ToString(), Prefix) &&
                  DataConnectionImplementation.UpdateAppSettings(configuration, "AuthenticationMode", ((int)AuthenticationMode).ToString(""), Prefix) &&
                  DataConnectionImplementation.UpdateAppSettings(configuration, "Database", Database.ToString(), Prefix) &&
                  this.CredentialToken.UpdateConfig_ByVars();
            }

            #endregion IConnectionStringBaseToken members

            #region ConnectionTestResult members

            /// <summary>
            /// Same two stages as SQLExpressServer, but the file check resolves the name against
            /// the data directory.
            /// </summary>
            public ConnectionTestResult TestConnection(Func<IDataConnectionToken, string> alternativeConnectionStringCreator)
            {
                ConnectionTestResult result = new ConnectionTestResult();

                ServerConnectionTestResult svrResult = TestServerConnection(alternativeConnectionStringCreator);

                if (svrResult._ConnectionResult == false)
                {
                    result._ResultEnum = ConnectionTestResultEnum.ServerConnectionFailed;
                    result._Exception = svrResult._Exception;

                    return result;
                }

                string sql = null;
                if (alternativeConnectionStringCreator != null)
                {
                    sql = alternativeConnectionStringCreator(this);
                }

                if (sql == null)
                {
                    sql = GetConnectionString_ByVars_Decoded();
                }

                try
                {
                    //Test Database connection
                    using (Microsoft.Data.SqlClient.SqlConnection cn = new Microsoft.Data.SqlClient.SqlConnection(sql))
                    {
                        cn.Open();
                        cn.Close();
                        cn.Dispose();
                    }

                    result._ResultEnum = ConnectionTestResultEnum.Successfull;
                    return result;
                }
                catch
                {
                    result._ResultEnum = ConnectionTestResultEnum.ServerOKDbFailed;
                    return result;
                }
            }


            public ServerConnectionTestResult TestServerConnection(Func<IDataConnectionToken, string> alternativeConnectionStringCreator)
            {
                // The stored relative name is joined to the data directory that |DataDirectory|
                // stands for, or to the application base folder when none is set.
                string dataDirectory = AppDomain.CurrentDomain.GetData("DataDirectory") as string;
                // GetData returns null when no DataDirectory is set for the domain, and the
                // as-cast also turns a non-string value into null; either case falls back to
                // BaseDirectory.
                if (string.IsNullOrEmpty(dataDirectory))
                    dataDirectory = AppDomain.CurrentDomain.BaseDirectory;

                // TrimStart stops a stored "\app.mdf" from being treated as a rooted path, which
                // would make Path.Combine discard the directory; after trimming, the name resolves
                // to app.mdf under that directory. AttachDBFilename must not be null here.
                if (System.IO.File.Exists(System.IO.Path.Combine(dataDirectory, AttachDBFilename.TrimStart('\\', '/'))))
                {
                    return new ServerConnectionTestResult
                    {
                        _ConnectionResult = true
                    };
                }
                else
                {
                    return new ServerConnectionTestResult
                    {
                        _ConnectionResult = false,
                        _Exception = new Exception(Properties.Resources.FileNotExists)
                    };
                }
            }

            #endregion ConnectionTestResult members

            #region ICloneable members

            public IDataConnectionToken Clone()
            {
                return new SQLExpressServer_InDataDirectory(configuration, Prefix)
                {
                    AuthenticationMode = this.AuthenticationMode,
                    CredentialToken = this.CredentialToken,
                    Database = this.Database,
                    Prefix = this.Prefix,
                    AttachDBFilename = this.AttachDBFilename,
                    Id = this.Id
                };
            }

            public bool IsEqual(object obj)
            {
                var obj1 = obj as SQLExpressServer_InDataDirectory;
                if (obj1 == null) return false;

                return this.AuthenticationMode == obj1.AuthenticationMode &&
                    this.CredentialToken.IsEqual(obj1.CredentialToken) &&
                    this.Database == obj1.Database &&
                    this.AttachDBFilename == obj1.AttachDBFilename &&
                    this.Prefix == obj1.Prefix;
            }

            #endregion ICloneable members

            #region IDbCreator members

            /// <summary>
            /// The server string used here leaves out Database when it is empty, so the lookup can
            /// run before the database exists.
            /// </summary>
            public bool DatabaseExists(string dbName, out Exception exOut)
            {
                exOut = null;

                using (Microsoft.Data.SqlClient.SqlConnection cn = new Microsoft.Data.SqlClient.SqlConnection(GetServerConnectionString_ByVars()))
                {
                    using (Microsoft.Data.SqlClient.SqlCommand cmd = new Microsoft.Data.SqlClient.SqlCommand("SELECT database_id FROM sys.databases WHERE Name = @name", cn))
                    {
                        cmd.Parameters.AddWithValue("@name", dbName ?? "");

                        try
                        {
                            cn.Open();

                            var exists = cmd.ExecuteScalar();

                            int id = 0;

                            if (exists != null)
                            {
                                int.TryParse(exists.ToString(), out id);
                            }

                            cn.Close();

                            return id > 0;
                        }
                        catch (Exception ex)
                        {
                            exOut = ex;
                            return false;
                        }
                    }
                }
            }

            public bool CreateDatabase(string dbName, out Exception exOut)
            {
                exOut = null;

                using (Microsoft.Data.SqlClient.SqlConnection cn = new Microsoft.Data.SqlClient.SqlConnection(GetServerConnectionString_ByVars()))
                {
                    Microsoft.Data.SqlClient.SqlCommand cmd = new Microsoft.Data.SqlClient.SqlCommand("CREATE DATABASE [" + (dbName ?? "").Replace("]", "]]") + "];", cn);

                    try
                    {
                        cn.Open();

                        cmd.ExecuteNonQuery();

                        cn.Close();
                        cn.Dispose();

                        return true;

                    }
                    catch (Exception ex)
                    {
                        exOut = ex;
                        return false;
                    }
                    finally
                    {
                        if (cn.State == System.Data.ConnectionState.Open)
                        {
                            cn.Close();
                        }
                    }
                }

            }

            #endregion IDbCreator members

            public override string ToString()
            {
                return DataConnectionToken.GetPropertiesAsString(this);
            }

            public bool Equals(IDataConnectionToken? other)
            {
                return this.IsEqual(other);
            }

            public bool Equals(IDataConnectionToken x, IDataConnectionToken y)
            {
                if (x == null && y == null) return true;
                if (x == null || y == null) return false;

                return x.Equals(y);
            }

            public int GetHashCode([System.Diagnostics.CodeAnalysis.DisallowNull] IDataConnectionToken obj)
            {
                if (obj is SQLExpressServer_InDataDirectory Obj)
                {
                    return Obj.CredentialToken.GetHashCode() + Obj.Database.GetHashCode() + Obj.DbName_Alias.GetHashCode() + Obj.Prefix.GetHashCode() + Obj.AttachDBFilename.GetHashCode() + Obj.AuthenticationMode.GetHashCode() + Obj.SourceAddress_Alias.GetHashCode() + Obj.TrustedConnection.GetHashCode() + Obj.TrustServerCertificate.GetHashCode() + Obj.SourceAddress_Alias.GetHashCode();
                }

                return obj.GetHashCode();
            }
        }

        /// <summary>
        /// SQLite token over a single file. Data Source is the file path, so there is no server,
        /// and the name alias is derived from that path.
        /// </summary>
        public class SQLiteServer : IConnectionStringBaseToken, IDataConnectionToken, IDbFileCreator
        {
            Microsoft.Extensions.Configuration.IConfiguration configuration;

            private string filename = "";
            public int Id { get; set; }
            private ICredentialToken ct;
            public string Prefix { get; private set; }

            public SQLiteServer(Microsoft.Extensions.Configuration.IConfiguration _configuration, string _prefix)
            {
                Prefix = _prefix;
                configuration = _configuration;
            }

            #region IDataConnectionToken members

            /// <summary>
            /// Writes go to AttachDBFilename, so the factory's sourceAddress becomes the file path.
            /// </summary>
            public string SourceAddress_Alias // is additional data
            {
                get { return AttachDBFilename; }
                set { AttachDBFilename = value; }
            }

            /// <summary>
            /// Derived from the path, so "data/app.db" gives "app.db". Assignments are ignored, so
            /// this value can only be changed through the path.
            /// </summary>
            public string DbName_Alias // is additional data
            {
                get { return System.IO.Path.GetFileName(AttachDBFilename); }
                set { }
            }

            #endregion IDataConnectionToken members

            public string AttachDBFilename
            {
                get { return filename; }
                set { filename = value; }
            }
            public ICredentialToken CredentialToken
            {
                get { return ct; }
                set { ct = value; }
            }

            #region IConnectionStringBaseToken members

            public DataProviderEnum GetProvider()
            {
                return DataProviderEnum.SQLite;
            }

            /// <summary>
            /// Produces "Data Source=&lt;path&gt;;" followed directly by the credential part.
            /// CredentialToken must be set, since it is dereferenced without a check.
            /// </summary>
            public string GetConnectionString_ByVars_Decoded()
            {
                return "Data Source=" + AttachDBFilename + ";" + this.CredentialToken.GetForConnectionString_Decoded();
            }

            public string GetConnectionString_ByVars_Encoded()
            {
                return "Data Source=" + AttachDBFilename + ";" + this.CredentialToken.GetForConnectionString_Encoded();
            }

            /// <summary>
            /// Only "data source=" is read, matched case-insensitively, and the path is stored
            /// lowercased, so "Data Source=/Data/App.db" gives "/data/app.db". All other parts are
            /// left to the credential token.
            /// </summary>
            public void SetVarsByConnectionString(string connectionString)
            {
                var strs = connectionString.Split(";");
                foreach (var str in strs)
                {
                    if (str.ToLower().StartsWith("data source="))
                    {
                        AttachDBFilename = str.ToLower().Replace("data source=", "");
                    }
                }

                if (this.CredentialToken == null)
                {
                    this.CredentialToken = new CredentialToken.Sqlite(configuration, Prefix);
                }
                if (this.CredentialToken != null)
                {
                    this.CredentialToken.SetVarsByConnectionString(connectionString);
                }
            }

            /// <summary>
            /// Reloads the path and always replaces the credential token with a fresh Sqlite token
            /// that reads its own keys.
            /// </summary>
            public void SetVars_ByConfig()
            {
                AttachDBFilename = DataConnectionImplementation.GetConfigValue(configuration, "AttachDBFilename", Prefix).ToString("");

                this.CredentialToken = new CredentialToken.Sqlite(configuration, Prefix);
                this.CredentialToken.SetVars_ByConfig();
            }

            public bool UpdateConfig_ByVars()
            {
                return true &&
                  DataConnectionImplementation.UpdateAppSettings(configuration, "DataProvider", ((int)this.GetProvider()).ToString(), Prefix) &&
                  DataConnectionImplementation.UpdateAppSettings(configuration, "AttachDBFilename", AttachDBFilename.ToString(), Prefix) &&
                  this.CredentialToken.UpdateConfig_ByVars();
            }

            #endregion IConnectionStringBaseToken members

            #region ConnectionTestResult members

            /// <summary>
            /// Stage one is the file check from TestServerConnection. Stage two opens the string
            /// with Microsoft.Data.Sqlite and, unlike the SQL Server tokens, keeps the exception
            /// together with ServerOKDbFailed.
            /// </summary>
            public ConnectionTestResult TestConnection(Func<IDataConnectionToken, string> alternativeConnectionStringCreator)
            {
                ConnectionTestResult result = new ConnectionTestResult();

                ServerConnectionTestResult svrResult = TestServerConnection(alternativeConnectionStringCreator);

                if (svrResult._ConnectionResult == false)
                {
                    result._ResultEnum = ConnectionTestResultEnum.ServerConnectionFailed;
                    result._Exception = svrResult._Exception;

                    return result;
                }

                string sql = null;
                if (alternativeConnectionStringCreator != null)
                {
                    sql = alternativeConnectionStringCreator(this);
                }

                if (sql == null)
                {
                    sql = GetConnectionString_ByVars_Decoded();
                }

                try
                {
                    //Test Database connection
                    using (Microsoft.Data.Sqlite.SqliteConnection cn = new Microsoft.Data.Sqlite.SqliteConnection(sql))
                    {
                        cn.Open();
                        cn.Close();
                        cn.Dispose();
                    }

                    result._ResultEnum = ConnectionTestResultEnum.Successfull;
                    return result;
                }
                catch (Exception ex)
                {
                    // Keeps the exception, so callers can show why the file opened by path still
                    // failed as a database.
                    result._ResultEnum = ConnectionTestResultEnum.ServerOKDbFailed;
                    result._Exception = ex;
                    return result;
                }
            }

            /// <summary>
            /// The delegate is not called and only AttachDBFilename is checked, so the result is
            /// the same whatever string a creator would return.
            /// </summary>
            public ServerConnectionTestResult TestServerConnection(Func<IDataConnectionToken, string> alternativeConnectionStringCreator)
            {
                if (System.IO.File.Exists(AttachDBFilename))
                {
                    return new ServerConnectionTestResult
                    {
                        _ConnectionResult = true
                    };
                }
                else
                {
                    return new ServerConnectionTestResult
                    {
                        _ConnectionResult = false,
                        _Exception = new Exception(Properties.Resources.FileNotExists)
                    };
                }
            }

            #endregion ConnectionTestResult members

            #region ICloneable members

            public IDataConnectionToken Clone()
            {
                return new SQLiteServer(configuration, Prefix)
                {
                    CredentialToken = this.CredentialToken,
                    Prefix = this.Prefix,
                    AttachDBFilename = this.AttachDBFilename,
                    Id = this.Id
                };
            }

            public bool IsEqual(object obj)
            {
                var obj1 = obj as SQLiteServer;
                if (obj1 == null) return false;

                return this.CredentialToken.IsEqual(obj1.CredentialToken) &&
                    this.AttachDBFilename == obj1.AttachDBFilename &&
                    this.Prefix == obj1.Prefix;
            }

            #endregion ICloneable members

            /// <summary>
            /// Creates the parent folder if it is missing, then opens filePath in ReadWriteCreate
            /// mode, which makes SQLite create an empty database file when none exists, and closes
            /// it at once. It works on filePath only and does not change AttachDBFilename. Any
            /// exception, including one from creating the folder, returns false with the exception
            /// in exOut.
            /// </summary>
            public bool CreateDataBaseFile(string filePath, string password, out Exception exOut)
            {
                exOut = null;

                try
                {
                    var directoryP=System.IO.Path.GetDirectoryName(filePath);

                    if (!System.IO.Directory.Exists(directoryP))
                        System.IO.Directory.CreateDirectory(directoryP);

                    Microsoft.Data.Sqlite.SqliteConnectionStringBuilder connectionStringBuilder = new Microsoft.Data.Sqlite.SqliteConnectionStringBuilder();
                    connectionStringBuilder.DataSource = filePath;
                    // ReadWriteCreate is what allows Open to create the file; the ReadWrite mode
                    // would fail on a missing file.
                    connectionStringBuilder.Mode = Microsoft.Data.Sqlite.SqliteOpenMode.ReadWriteCreate;
                    // The password is carried in the builder's Password keyword, which
                    // Microsoft.Data.Sqlite applies when the connection opens.
                    connectionStringBuilder.Password = password;

                    // The builder escapes values that contain ';' or quotes, so a path containing
                    // them still forms a valid connection string.
                    using (Microsoft.Data.Sqlite.SqliteConnection cn = new Microsoft.Data.Sqlite.SqliteConnection(connectionStringBuilder.ToString()))
                    {
                        cn.Open();
                        cn.Close();
                    }

                    return true;
                }
                catch (Exception ex)
                {
                    exOut = ex;
                    return false;
                }

            }


            public override string ToString()
            {
                return DataConnectionToken.GetPropertiesAsString(this);
            }

            public bool Equals(IDataConnectionToken? other)
            {
                return this.IsEqual(other);
            }

            public bool Equals(IDataConnectionToken x, IDataConnectionToken y)
            {
                if (x == null && y == null) return true;
                if (x == null || y == null) return false;

                return x.Equals(y);
            }

            public int GetHashCode([System.Diagnostics.CodeAnalysis.DisallowNull] IDataConnectionToken obj)
            {
                if (obj is SQLiteServer Obj)
                {
                    return Obj.CredentialToken.GetHashCode() + Obj.DbName_Alias.GetHashCode() + Obj.Prefix.GetHashCode() + Obj.AttachDBFilename.GetHashCode() + Obj.SourceAddress_Alias.GetHashCode() + Obj.AttachDBFilename.GetHashCode();
                }

                return obj.GetHashCode();
            }
        }

        /// <summary>
        /// SQL Server token addressed by server name. It adds optional trust, asynchronous
        /// processing, packet size and encryption settings to the string, and keeps a separate
        /// server-level string for tests and database creation.
        /// </summary>
        public class SQLServer : ISqlConnectionToken, IDbCreator
        {
            Microsoft.Extensions.Configuration.IConfiguration configuration;
            private string server;
            private string db = "";
            private bool connectiontrusted;
            private bool serverTrusted;
            private bool asyncronouseP;
            /// <summary>
            /// Packet size in bytes as given. Only values from 512 to 32768 reach the built
            /// strings, and others are kept but left out.
            /// </summary>
            private int ps;
            private ICredentialToken ct;
            private SQLAuthModeEnum am;
            public int Id { get; set; }

            public string Prefix { get; private set; }

            public SQLServer(Microsoft.Extensions.Configuration.IConfiguration _configuration, string _prefix)
            {
                Prefix = _prefix;
                configuration = _configuration;
            }

            #region IDataConnectionToken members

            public string SourceAddress_Alias // is additional data
            {
                get { return Server; }
                set { Server = value; }
            }

            public string DbName_Alias // is additional data
            {
                get { return Database; }
                set { Database = value; }
            }

            #endregion IDataConnectionToken members

            public string Server
            {
                get { return server; }
                set { server = value; }
            }

            public string Database
            {
                get { return db; }
                set { db = value; }
            }

            public bool TrustedConnection
            {
                get { return connectiontrusted; }
                set { connectiontrusted = value; }
            }

            public bool TrustServerCertificate
            {
                get { return serverTrusted; }
                set { serverTrusted = value; }
            }

            public bool AsynchronousProcessing
            {
                get { return asyncronouseP; }
                set { asyncronouseP = value; }
            }

            public int PacketSize
            {
                get { return ps; }
                set { ps = value; }
            }
            /// <summary>
            /// A negative number leaves Encrypt out of every built string. Zero or above is written
            /// as True or False through ToBooleanFromDatabase. SetVarsByConnectionString stores 1
            /// or 0.
            /// </summary>
            public int Encrypt { get; set; }

            public ICredentialToken CredentialToken
            {
                get { return ct; }
                set { ct = value; }
            }

            public SQLAuthModeEnum AuthenticationMode
            {
                get { return am; }
                set { am = value; }
            }

            #region IConnectionStringBaseToken members

            public DataProviderEnum GetProvider()
            {
                return DataProviderEnum.SQLServer;
            }

            /// <summary>
            /// Example: Server "sql1", Database "app", TrustServerCertificate true, PacketSize 8192
            /// and Encrypt -1 give "Server=sql1;Database=app;" followed by the credentials and
            /// "TrustServerCertificate=true;Packet Size=8192;", with no Encrypt part. The parts
            /// always appear in this fixed order.
            /// </summary>
            public string GetConnectionString_ByVars_Decoded()
            {
                string result = "";
                result = result + "Server=" + Server + ";";

                if (!string.IsNullOrEmpty(Database))
                {
                    result = result + "Database=" + Database + ";";
                }

                if (this.CredentialToken != null)
                {
                    result += this.CredentialToken.GetForConnectionString_Decoded();
                }

                if (TrustedConnection)
                {
                    result += "Trusted_Connection=true;";
                }

                if (TrustServerCertificate)
                {
                    result += "TrustServerCertificate=true;";
                }

                if (AsynchronousProcessing)
                {
                    result += "Asynchronous Processing=True;";
                }

                // The bounds are inclusive, 512 to 32 * 1024 = 32768. 4096 is written, while 0
                // (the int default) and 65536 are both left out.
                if (PacketSize >= 512 && PacketSize <= 32 * 1024)
                {
                    result += $"Packet Size={PacketSize};";
                }

                // Encrypt is written only when the number is zero or above; the word comes from
                // ToBooleanFromDatabase applied to the number, with false passed as its argument.
                if (Encrypt >= 0)
                {
                    var encryptV = (Encrypt.ToBooleanFromDatabase(false) == true) ? "True" : "False";
                    result = result + "Encrypt=" + encryptV + ";";
                }

                return result;
            }

            public string GetConnectionString_ByVars_Encoded()
            {
                string result = "";
                result = result + "Server=" + Server + ";";

                if (!string.IsNullOrEmpty(Database))
                {
                    result = result + "Database=" + Database + ";";
                }

                if (this.CredentialToken != null)
                {
                    result += this.CredentialToken.GetForConnectionString_Encoded();
                }

                if (TrustedConnection)
                {
                    result += "Trusted_Connection=true;";
                }

                if (TrustServerCertificate)
                {
                    result += "TrustServerCertificate=true;";
                }

                if (AsynchronousProcessing)
                {
                    result += "Asynchronous Processing=True;";
                }

                if (PacketSize >= 512 && PacketSize <= 32 * 1024)
                {
                    result += $"Packet Size={PacketSize};";
                }

                if (Encrypt >= 0)
                {
                    var encryptV = (Encrypt.ToBooleanFromDatabase(false) == true) ? "True" : "False";
                    result = result + "Encrypt=" + encryptV + ";";
                }

                return result;
            }

            /// <summary>
            /// Server-level string without Database, Asynchronous Processing or Packet Size, and
            /// with no Server part at all when Server is empty. TestServerConnection,
            /// DatabaseExists and CreateDatabase use it so they work before the target database
            /// exists.
            /// </summary>
            public string GetServerConnectionString_ByVars()
            {
                string result = "";

                // An empty Server gives no Server part instead of an empty "Server=;".
                result += string.IsNullOrEmpty(Server) ? "" : ("Server=" + Server + ";");

                if (this.CredentialToken != null)
                {
                    result += this.CredentialToken.GetForConnectionString_Decoded();
                }

                if (TrustedConnection)
                {
                    result += "Trusted_Connection=true;";
                }

                if (TrustServerCertificate)
                {
                    result += "TrustServerCertificate=true;";
                }

                if (Encrypt >= 0)
                {
                    var encryptV = (Encrypt.ToBooleanFromDatabase(false) == true) ? "True" : "False";
                    result = result + "Encrypt=" + encryptV + ";";
                }

                return result;
            }

            /// <summary>
            /// Both "Data Source="/"Initial Catalog=" and the "Server="/"Database=" form emitted by
            /// the builders are recognised. TrustServerCertificate is the one value matched without
            /// lowercasing the prefix cut.
            /// </summary>
            public void SetVarsByConnectionString(string connectionString)
            {
                var strs = connectionString.Split(";");
                foreach (var str in strs)
                {
                    if (str.ToLower().StartsWith("Data Source=".ToLower()))
                    {
                        // Values are lowercased with the key, so "Data Source=SQL1\Prod" is stored
                        // as "sql1\prod". Data Source and Server both write Server, and the later
                        // part in the string wins.
                        Server = str.ToLower().Replace("Data Source=".ToLower(), "");
                    }
                    else if (str.ToLower().StartsWith("Initial Catalog=".ToLower()))
                    {
                        Database = str.ToLower().Replace("Initial Catalog=".ToLower(), "");
                    }
                    else if (str.ToLower().StartsWith("Server=".ToLower()))
                    {
                        Server = str.ToLower().Replace("Server=".ToLower(), "");
                    }
                    else if (str.ToLower().StartsWith("Database=".ToLower()))
                    {
                        Database = str.ToLower().Replace("Database=".ToLower(), "");
                    }
                    else if (str.ToLower().StartsWith("Trusted_Connection=".ToLower()))
                    {
                        TrustedConnection = (str.ToLower().Replace("Trusted_Connection=".ToLower(), "").ToLower() == "true");
                    }
                    else if (str.ToLower().StartsWith("TrustServerCertificate=".ToLower()))
                    {
                        TrustServerCertificate = (str.Replace("TrustServerCertificate=", "").ToLower() == "true");
                    }
                    else if (str.ToLower().StartsWith("Asynchronous Processing=".ToLower()))
                    {
                        AsynchronousProcessing = (str.ToLower().Replace("Asynchronous Processing=".ToLower(), "").ToLower() == "true");
                    }
                    else if (str.ToLower().StartsWith("Packet Size=".ToLower()))
                    {
                        // The parsed number is kept even outside 512 to 32768; the builders then
                        // leave it out.
                        PacketSize = str.ToLower().Replace("Packet Size=".ToLower(), "").ToInt();
                    }
                    else if (str.ToLower().StartsWith("Encrypt=".ToLower()))
                    {
                        // Any value other than true, such as "Encrypt=yes" or "Encrypt=Strict", is
                        // stored as 0. When the part is absent, Encrypt keeps its current value.
                        Encrypt = ((str.ToLower().Replace("Encrypt=".ToLower(), "").ToLower() == "True".ToLower()) ? 1 : 0);
                    }
                }

                if (this.CredentialToken == null)
                {
                    if (connectionString.ToLower().Contains("integrated security=true", StringComparison.OrdinalIgnoreCase))
                    {
                        this.AuthenticationMode = SQLAuthModeEnum.Windows;
                        this.CredentialToken = new CredentialToken.Sql_UseWindows(configuration, Prefix);
                    }
                    else
                    {
                        this.AuthenticationMode = SQLAuthModeEnum.Sql;
                        this.CredentialToken = new CredentialToken.Sql_UseSql(configuration, Prefix);
                    }
                }

                if (this.CredentialToken != null)
                {
                    this.CredentialToken.SetVarsByConnectionString(connectionString);
                }
            }

            /// <summary>
            /// Booleans are read with ToBooleanFromDatabase, matching the 1 and 0 that
            /// UpdateConfig_ByVars writes, and AuthenticationMode is cast from its stored integer
            /// before it selects the credential class.
            /// </summary>
            public void SetVars_ByConfig()
            {
                Server = DataConnectionImplementation.GetConfigValue(configuration, "Server", Prefix).ToString("");
                Database = DataConnectionImplementation.GetConfigValue(configuration, "Database", Prefix).ToString("");


                this.AuthenticationMode = (SQLAuthModeEnum)DataConnectionImplementation.GetConfigValue(configuration, "AuthenticationMode", Prefix).ToInt();
                this.AsynchronousProcessing = DataConnectionImplementation.GetConfigValue(configuration, "AsynchronousProcessing", Prefix).ToBooleanFromDatabase(false);
                this.TrustedConnection = DataConnectionImplementation.GetConfigValue(configuration, "TrustedConnection", Prefix).ToBooleanFromDatabase(false);
                this.TrustServerCertificate = DataConnectionImplementation.GetConfigValue(configuration, "TrustServerCertificate", Prefix).ToBooleanFromDatabase(false);
                this.PacketSize = DataConnectionImplementation.GetConfigValue(configuration, "PacketSize", Prefix).ToInt();
                // Encrypt alone is read with -1 passed to ToInt; any negative result keeps Encrypt
                // out of the built strings.
                this.Encrypt = DataConnectionImplementation.GetConfigValue(configuration, "Encrypt", Prefix).ToInt(-1);

                if (this.AuthenticationMode == SQLAuthModeEnum.Sql)
                {
                    this.CredentialToken = new CredentialToken.Sql_UseSql(configuration, Prefix);
                }
                else
                {
                    this.CredentialToken = new CredentialToken.Sql_UseWindows(configuration, Prefix);
                }

                this.CredentialToken.SetVars_ByConfig();
            }

            /// <summary>
            /// Booleans are stored as 1 or 0, and AuthenticationMode and Encrypt as integers, so
            /// SetVars_ByConfig can read back exactly these keys. Writing stops at the first false,
            /// before the credential keys are reached.
            /// </summary>
            public bool UpdateConfig_ByVars()
            {
                return true &&
                  DataConnectionImplementation.UpdateAppSettings(configuration, "DataProvider", ((int)this.GetProvider()).ToString(), Prefix) &&
                  DataConnectionImplementation.UpdateAppSettings(configuration, "Server", Server.ToString(), Prefix) &&
                  DataConnectionImplementation.UpdateAppSettings(configuration, "Database", Database.ToString(), Prefix) &&
                  DataConnectionImplementation.UpdateAppSettings(configuration, "AuthenticationMode", ((int)AuthenticationMode).ToString(""), Prefix) &&
                  DataConnectionImplementation.UpdateAppSettings(configuration, "AsynchronousProcessing", ((AsynchronousProcessing == true) ? 1 : 0).ToString(""), Prefix) &&
                  DataConnectionImplementation.UpdateAppSettings(configuration, "TrustedConnection", ((TrustedConnection == true) ? 1 : 0).ToString(""), Prefix) &&
                  DataConnectionImplementation.UpdateAppSettings(configuration, "TrustServerCertificate", ((TrustServerCertificate == true) ? 1 : 0).ToString(""), Prefix) &&
                  DataConnectionImplementation.UpdateAppSettings(configuration, "PacketSize", PacketSize.ToString(""), Prefix) &&
                  DataConnectionImplementation.UpdateAppSettings(configuration, "Encrypt", Encrypt.ToString(""), Prefix) &&
                  this.CredentialToken.UpdateConfig_ByVars();
            }

            #endregion IConnectionStringBaseToken members

            #region ConnectionTestResult members

            /// <summary>
            /// Without a creator, the server stage uses the string without Database, so a reachable
            /// server with a missing or inaccessible database ends as ServerOKDbFailed rather than
            /// ServerConnectionFailed.
            /// </summary>
            public ConnectionTestResult TestConnection(Func<IDataConnectionToken, string> alternativeConnectionStringCreator)
            {
                ConnectionTestResult result = new ConnectionTestResult();

                ServerConnectionTestResult svrResult = TestServerConnection(alternativeConnectionStringCreator);

                if (svrResult._ConnectionResult == false)
                {
                    result._ResultEnum = ConnectionTestResultEnum.ServerConnectionFailed;
                    result._Exception = svrResult._Exception;

                    return result;
                }

                string sql = null;
                if (alternativeConnectionStringCreator != null)
                {
                    sql = alternativeConnectionStringCreator(this);
                }

                if (sql == null)
                {
                    sql = GetConnectionString_ByVars_Decoded();
                }

                try
                {
                    //Test Database connection
                    using (Microsoft.Data.SqlClient.SqlConnection cn = new Microsoft.Data.SqlClient.SqlConnection(sql))
                    {
                        cn.Open();
                        cn.Close();
                        cn.Dispose();
                    }

                    result._ResultEnum = ConnectionTestResultEnum.Successfull;
                    return result;
                }
                catch
                {
                    result._ResultEnum = ConnectionTestResultEnum.ServerOKDbFailed;
                    return result;
                }
            }


            /// <summary>
            /// Opens the server-level string, or the creator's string when it is not null, and
            /// returns the exception on failure.
            /// </summary>
            public ServerConnectionTestResult TestServerConnection(Func<IDataConnectionToken, string> alternativeConnectionStringCreator)
            {
                string sql = null;
                if (alternativeConnectionStringCreator != null)
                {
                    sql = alternativeConnectionStringCreator(this);
                }

                if (sql == null)
                {
                    sql = GetServerConnectionString_ByVars();
                }

                Microsoft.Data.SqlClient.SqlConnection cn = new Microsoft.Data.SqlClient.SqlConnection(sql);

                try
                {
                    cn.Open();
                    cn.Close();
                    cn.Dispose();

                    return new ServerConnectionTestResult
                    {
                        _ConnectionResult = true,
                        _Exception = null
                    };
                }
                catch (Exception ex)
                {
                    return new ServerConnectionTestResult
                    {
                        _ConnectionResult = false,
                        _Exception = ex
                    };
                }
                finally
                {
                    if (cn.State == System.Data.ConnectionState.Open)
                    {
                        cn.Close();
                    }
                }
            }

            public bool DatabaseExists(string dbName, out Exception exOut)
            {
                exOut = null;

                using (Microsoft.Data.SqlClient.SqlConnection cn = new Microsoft.Data.SqlClient.SqlConnection(GetServerConnectionString_ByVars()))
                {
                    using (Microsoft.Data.SqlClient.SqlCommand cmd = new Microsoft.Data.SqlClient.SqlCommand("SELECT database_id FROM sys.databases WHERE Name = @name", cn))
                    {
                        cmd.Parameters.AddWithValue("@name", dbName ?? "");

                        try
                        {
                            cn.Open();

                            var exists = cmd.ExecuteScalar();

                            int id = 0;

                            if (exists != null)
                            {
                                int.TryParse(exists.ToString(), out id);
                            }

                            cn.Close();

                            return id > 0;
                        }
                        catch (Exception ex)
                        {
                            exOut = ex;
                            return false;
                        }
                    }
                }
            }

            public bool CreateDatabase(string dbName, out Exception exOut)
            {
                exOut = null;

                using (Microsoft.Data.SqlClient.SqlConnection cn = new Microsoft.Data.SqlClient.SqlConnection(GetServerConnectionString_ByVars()))
                {
                    Microsoft.Data.SqlClient.SqlCommand cmd = new Microsoft.Data.SqlClient.SqlCommand("CREATE DATABASE [" + (dbName ?? "").Replace("]", "]]") + "];", cn);

                    try
                    {
                        cn.Open();

                        cmd.ExecuteNonQuery();

                        cn.Close();
                        cn.Dispose();

                        return true;

                    }
                    catch (Exception ex)
                    {
                        exOut = ex;
                        return false;
                    }
                    finally
                    {
                        if (cn.State == System.Data.ConnectionState.Open)
                        {
                            cn.Close();
                        }
                    }
                }

            }

            #endregion ConnectionTestResult members

            #region ICloneable members

            /// <summary>
            /// Copies every setting and shares the credential instance. The alias assignments write
            /// Database and Server as well, and since Server is assigned again last, both end with
            /// the original values.
            /// </summary>
            public IDataConnectionToken Clone()
            {
                return new SQLServer(configuration, Prefix)
                {
                    AsynchronousProcessing = this.AsynchronousProcessing,
                    AuthenticationMode = this.AuthenticationMode,
                    CredentialToken = this.CredentialToken,
                    Database = this.Database,
                    PacketSize = this.PacketSize,
                    Encrypt = this.Encrypt,
                    TrustedConnection = this.TrustedConnection,
                    TrustServerCertificate = this.TrustServerCertificate,
                    DbName_Alias = this.DbName_Alias,
                    SourceAddress_Alias = this.SourceAddress_Alias,
                    Prefix = this.Prefix,
                    Server = this.Server,
                    Id = this.Id
                };
            }

            /// <summary>
            /// Compares every setting, Encrypt included, but not Id; credentials are compared
            /// through their own IsEqual, which requires this.CredentialToken to be set.
            /// </summary>
            public bool IsEqual(object obj)
            {
                var obj1 = obj as SQLServer;
                if (obj1 == null) return false;

                return this.AsynchronousProcessing == obj1.AsynchronousProcessing &&
                    this.AuthenticationMode == obj1.AuthenticationMode &&
                    this.CredentialToken.IsEqual(obj1.CredentialToken) &&
                    this.Database == obj1.Database &&
                    this.PacketSize == obj1.PacketSize &&
                    this.TrustedConnection == obj1.TrustedConnection &&
                    this.TrustServerCertificate == obj1.TrustServerCertificate &&
                    this.Server == obj1.Server &&
                    this.Encrypt == obj1.Encrypt &&
                    this.Prefix == obj1.Prefix;
            }

            #endregion ICloneable members

            public override string ToString()
            {
                return DataConnectionToken.GetPropertiesAsString(this);
            }

            public bool Equals(IDataConnectionToken? other)
            {
                return this.IsEqual(other);
            }

            public bool Equals(IDataConnectionToken x, IDataConnectionToken y)
            {
                if (x == null && y == null) return true;
                if (x == null || y == null) return false;

                return x.Equals(y);
            }

            public int GetHashCode([System.Diagnostics.CodeAnalysis.DisallowNull] IDataConnectionToken obj)
            {
                if (obj is SQLServer Obj)
                {
                    return Obj.CredentialToken.GetHashCode() + Obj.Database.GetHashCode() + Obj.DbName_Alias.GetHashCode() + Obj.Prefix.GetHashCode() + Obj.AuthenticationMode.GetHashCode() + Obj.SourceAddress_Alias.GetHashCode() + Obj.TrustedConnection.GetHashCode() + Obj.AsynchronousProcessing.GetHashCode() + Obj.Encrypt.GetHashCode() + Obj.PacketSize.GetHashCode() + Obj.Server.GetHashCode() + Obj.TrustedConnection.GetHashCode() + Obj.TrustServerCertificate.GetHashCode() + Obj.SourceAddress_Alias.GetHashCode();
                }

                return obj.GetHashCode();
            }

        }

        /// <summary>
        /// Builds strings that include Network Library, with Provider kept only in the encoded
        /// form; all tests and database calls pass them to SqlClient's SqlConnection.
        /// </summary>
        public class SQLServer_ByIPAddress : ISqlConnectionToken, IDbCreator
        {
            Microsoft.Extensions.Configuration.IConfiguration configuration;
            /// <summary>
            /// Written into the strings by its enum name and stored in configuration as its
            /// integer.
            /// </summary>
            private Sql_Net_Protocol netProtocol;
            private string dataSource = "";
            private string db = "";
            private bool trusted;
            private bool trustSrv;
            private bool asyncronouseP;
            private int ps;
            private ICredentialToken ct;
            private SQLAuthModeEnum am;
            public int Id { get; set; }

            public string Prefix { get; private set; }

            public SQLServer_ByIPAddress(Microsoft.Extensions.Configuration.IConfiguration _configuration, string _prefix)
            {
                Prefix = _prefix;
                configuration = _configuration;
            }

            #region IDataConnectionToken members

            public string SourceAddress_Alias // is additional data
            {
                get { return DataSource; }
                set { DataSource = value; }
            }

            public string DbName_Alias // is additional data
            {
                get { return Database; }
                set { Database = value; }
            }

            #endregion IDataConnectionToken members

            public string DataSource
            {
                get { return dataSource; }
                set { dataSource = value; }
            }

            public string Database
            {
                get { return db; }
                set { db = value; }
            }

            public Sql_Net_Protocol NetProtocol
            {
                get { return netProtocol; }
                set { netProtocol = value; }
            }

            public bool TrustedConnection
            {
                get { return trusted; }
                set { trusted = value; }
            }

            public bool TrustServerCertificate
            {
                get { return trustSrv; }
                set { trustSrv = value; }
            }

            public bool AsynchronousProcessing
            {
                get { return asyncronouseP; }
                set { asyncronouseP = value; }
            }

            public int PacketSize
            {
                get { return ps; }
                set { ps = value; }
            }

            public ICredentialToken CredentialToken
            {
                get { return ct; }
                set { ct = value; }
            }

            public SQLAuthModeEnum AuthenticationMode
            {
                get { return am; }
                set { am = value; }
            }

            #region IConnectionStringBaseToken members

            public DataProviderEnum GetProvider()
            {
                return DataProviderEnum.SQL_ByIPAddress;
            }

            /// <summary>
            /// Uses the Data Source and Initial Catalog keywords and always writes Network Library,
            /// even for the enum's default value. Example: DataSource "sqlhost", Database "app" and
            /// NetProtocol DBMSSOCN give "Data Source=sqlhost;Initial Catalog=app;Network
            /// Library=DBMSSOCN;" followed by the credentials and the optional flags.
            /// </summary>
            public string GetConnectionString_ByVars_Decoded()
            {
                string result = "";
                result = result + "Data Source=" + DataSource + ";";

                if (!string.IsNullOrEmpty(Database))
                {
                    result = result + "Initial Catalog=" + Database + ";";
                }

                result = result + "Network Library=" + NetProtocol.ToString() + ";";

                if (CredentialToken != null)
                {
                    result += CredentialToken.GetForConnectionString_Decoded();
                }

                if (TrustedConnection)
                {
                    result += "Trusted_Connection=true;";
                }

                if (TrustServerCertificate)
                {
                    result += "TrustServerCertificate=true;";
                }

                if (AsynchronousProcessing)
                {
                    result = result + "Asynchronous Processing=True;";
                }

                if (PacketSize >= 512 && PacketSize <= 32 * 1024)
                {
                    result = result + $"Packet Size={PacketSize};";
                }

                return result;
            }

            public string GetConnectionString_ByVars_Encoded()
            {
                string result = "Provider = sqloledb;";
                result = result + "Data Source=" + DataSource + ";";

                if (!string.IsNullOrEmpty(Database))
                {
                    result = result + "Initial Catalog=" + Database + ";";
                }

                result = result + "Network Library=" + NetProtocol.ToString() + ";";

                if (CredentialToken != null)
                {
                    result += CredentialToken.GetForConnectionString_Encoded();
                }

                if (TrustedConnection)
                {
                    result += "Trusted_Connection=true;";
                }

                if (TrustServerCertificate)
                {
                    result += "TrustServerCertificate=true;";
                }

                if (AsynchronousProcessing)
                {
                    result = result + "Asynchronous Processing=True;";
                }

                if (PacketSize >= 512 && PacketSize <= 32 * 1024)
                {
                    result = result + $"Packet Size={PacketSize};";
                }

                return result;
            }

            /// <summary>
            /// Server-level string for the test and database calls: no Initial Catalog,
            /// asynchronous processing or packet size. Here TrustServerCertificate comes before the
            /// credential part.
            /// </summary>
            public string GetServerConnectionString_ByVars()
            {
                string result = "";

                // Data Source is only added when DataSource is non-empty.
                if (!string.IsNullOrEmpty(DataSource))
                {
                    result = result + "Data Source=" + DataSource + ";";
                }

                result = result + "Network Library=" + NetProtocol.ToString() + ";";

                if (TrustServerCertificate)
                {
                    result += "TrustServerCertificate=true;";
                }

                if (CredentialToken != null)
                {
                    result += CredentialToken.GetForConnectionString_Decoded();
                }

                if (TrustedConnection)
                {
                    result += "Trusted_Connection=true;";
                }

                return result;
            }

            /// <summary>
            /// Keys match in lowercase and values are stored lowercased. An unknown Network Library
            /// name falls back to DBMSSOCN. When no credential token is attached, the
            /// authentication mode is inferred from "integrated security=true", as in the other SQL
            /// Server tokens.
            /// </summary>
            public void SetVarsByConnectionString(string connectionString)
            {
                var strs = connectionString.Split(";");
                foreach (var str in strs)
                {
                    if (str.ToLower().StartsWith("data source="))
                    {
                        DataSource = str.ToLower().Replace("data source=", "");
                    }
                    else if (str.ToLower().StartsWith("network library="))
                    {
                        // Compares each enum name, lowercased, with the lowercased value, so
                        // "Network Library=DBMSSOCN" and "network library=dbmssocn" select the
                        // same member; FirstOrDefault's argument supplies DBMSSOCN when nothing
                        // matches.
                        NetProtocol = Enum.GetValues(typeof(Sql_Net_Protocol)).Cast<Sql_Net_Protocol>().Where(t => t.ToString("").ToLower() == str.ToLower().Replace("network library=", "")).FirstOrDefault(Sql_Net_Protocol.DBMSSOCN);
                    }
                    else if (str.ToLower().StartsWith("initial catalog="))
                    {
                        Database = str.ToLower().Replace("initial catalog=", "");
                    }
                    else if (str.ToLower().StartsWith("trusted_connection="))
                    {
                        // Both "yes" and "true" set the flag; any other value clears it.
                        TrustedConnection = (str.ToLower().Replace("trusted_connection=", "") == "yes" || str.ToLower().Replace("trusted_connection=", "") == "true");
                    }
                    else if (str.ToLower().StartsWith("asynchronous processing="))
                    {
                        AsynchronousProcessing = (str.ToLower().Replace("asynchronous processing=", "") == "true");
                    }
                    else if (str.ToLower().StartsWith("packet size="))
                    {
                        PacketSize = str.ToLower().Replace("packet size=", "").ToInt();
                    }
                    else if (str.ToLower().StartsWith("trustservercertificate="))
                    {
                        TrustServerCertificate = (str.ToLower().Replace("trustservercertificate=", "") == "true");
                    }
                }
                if (this.CredentialToken == null)
                {
                    if (connectionString.ToLower().Contains("integrated security=true", StringComparison.OrdinalIgnoreCase))
                    {
                        this.AuthenticationMode = SQLAuthModeEnum.Windows;
                        this.CredentialToken = new CredentialToken.Sql_UseWindows(configuration, Prefix);
                    }
                    else
                    {
                        this.AuthenticationMode = SQLAuthModeEnum.Sql;
                        this.CredentialToken = new CredentialToken.Sql_UseSql(configuration, Prefix);
                    }
                }
                if (this.CredentialToken != null)
                {
                    this.CredentialToken.SetVarsByConnectionString(connectionString);
                }
            }

            /// <summary>
            /// Reads the address from the DataSource key rather than Server, and NetProtocol as an
            /// integer cast to the enum, so any stored number is accepted without checking.
            /// </summary>
            public void SetVars_ByConfig()
            {
                DataSource = DataConnectionImplementation.GetConfigValue(configuration, "DataSource", Prefix).ToString("");
                Database = DataConnectionImplementation.GetConfigValue(configuration, "Database", Prefix).ToString("");

                this.AuthenticationMode = (SQLAuthModeEnum)DataConnectionImplementation.GetConfigValue(configuration, "AuthenticationMode", Prefix).ToInt();
                // A missing or non-numeric value gives whatever ToInt returns, cast directly to
                // the enum.
                this.NetProtocol = (Sql_Net_Protocol)DataConnectionImplementation.GetConfigValue(configuration, "NetProtocol", Prefix).ToInt();
                this.AsynchronousProcessing = DataConnectionImplementation.GetConfigValue(configuration, "AsynchronousProcessing", Prefix).ToBooleanFromDatabase(false);
                this.TrustedConnection = DataConnectionImplementation.GetConfigValue(configuration, "TrustedConnection", Prefix).ToBooleanFromDatabase(false);
                this.TrustServerCertificate = DataConnectionImplementation.GetConfigValue(configuration, "TrustServerCertificate", Prefix).ToBooleanFromDatabase(false);
                this.PacketSize = DataConnectionImplementation.GetConfigValue(configuration, "PacketSize", Prefix).ToInt();

                if (this.AuthenticationMode == SQLAuthModeEnum.Sql)
                {
                    this.CredentialToken = new CredentialToken.Sql_UseSql(configuration, Prefix);
                }
                else
                {
                    this.CredentialToken = new CredentialToken.Sql_UseWindows(configuration, Prefix);
                }

                this.CredentialToken.SetVars_ByConfig();
            }

            /// <summary>
            /// Stores NetProtocol as its integer, the form that SetVars_ByConfig casts back, and
            /// stops at the first failed write.
            /// </summary>
            public bool UpdateConfig_ByVars()
            {
                return true &&
                  DataConnectionImplementation.UpdateAppSettings(configuration, "DataProvider", ((int)this.GetProvider()).ToString(), Prefix) &&
                  DataConnectionImplementation.UpdateAppSettings(configuration, "DataSource", DataSource.ToString(), Prefix) &&
                  DataConnectionImplementation.UpdateAppSettings(configuration, "Database", Database.ToString(), Prefix) &&
                  DataConnectionImplementation.UpdateAppSettings(configuration, "AuthenticationMode", ((int)AuthenticationMode).ToString(""), Prefix) &&
                  DataConnectionImplementation.UpdateAppSettings(configuration, "NetProtocol", ((int)NetProtocol).ToString(""), Prefix) &&
                  DataConnectionImplementation.UpdateAppSettings(configuration, "AsynchronousProcessing", ((AsynchronousProcessing == true) ? 1 : 0).ToString(""), Prefix) &&
                  DataConnectionImplementation.UpdateAppSettings(configuration, "TrustedConnection", ((TrustedConnection == true) ? 1 : 0).ToString(""), Prefix) &&
                  DataConnectionImplementation.UpdateAppSettings(configuration, "TrustServerCertificate", ((TrustServerCertificate == true) ? 1 : 0).ToString(""), Prefix) &&
                  DataConnectionImplementation.UpdateAppSettings(configuration, "PacketSize", PacketSize.ToString(""), Prefix) &&
                  this.CredentialToken.UpdateConfig_ByVars();
            }

            #endregion IConnectionStringBaseToken members

            #region ConnectionTestResult members

            public ConnectionTestResult TestConnection(Func<IDataConnectionToken, string> alternativeConnectionStringCreator)
            {
                ConnectionTestResult result = new ConnectionTestResult();

                ServerConnectionTestResult svrResult = TestServerConnection(alternativeConnectionStringCreator);

                if (svrResult._ConnectionResult == false)
                {
                    result._ResultEnum = ConnectionTestResultEnum.ServerConnectionFailed;
                    result._Exception = svrResult._Exception;

                    return result;
                }

                string sql = null;
                if (alternativeConnectionStringCreator != null)
                {
                    sql = alternativeConnectionStringCreator(this);
                }

                if (sql == null)
                {
                    sql = GetConnectionString_ByVars_Decoded();
                }

                try
                {
                    //Test Database connection
                    using (Microsoft.Data.SqlClient.SqlConnection cn = new Microsoft.Data.SqlClient.SqlConnection(sql))
                    {
                        cn.Open();
                        cn.Close();
                        cn.Dispose();
                    }

                    result._ResultEnum = ConnectionTestResultEnum.Successfull;
                    return result;
                }
                catch
                {
                    result._ResultEnum = ConnectionTestResultEnum.ServerOKDbFailed;
                    return result;
                }
            }

            public ServerConnectionTestResult TestServerConnection(Func<IDataConnectionToken, string> alternativeConnectionStringCreator)
            {
                string sql = null;
                if (alternativeConnectionStringCreator != null)
                {
                    sql = alternativeConnectionStringCreator(this);
                }

                if (sql == null)
                {
                    sql = GetServerConnectionString_ByVars();
                }

                Microsoft.Data.SqlClient.SqlConnection cn = new Microsoft.Data.SqlClient.SqlConnection(sql);

                try
                {
                    cn.Open();
                    cn.Close();
                    cn.Dispose();

                    return new ServerConnectionTestResult
                    {
                        _ConnectionResult = true,
                        _Exception = null
                    };
                }
                catch (Exception ex)
                {
                    return new ServerConnectionTestResult
                    {
                        _ConnectionResult = false,
                        _Exception = ex
                    };
                }
                finally
                {
                    if (cn.State == System.Data.ConnectionState.Open)
                    {
                        cn.Close();
                    }
                }
            }

            #endregion ConnectionTestResult members

            #region ICloneable members

            /// <summary>
            /// Copies every setting, which also covers both aliases since they map to DataSource
            /// and Database, and shares the credential instance with the original.
            /// </summary>
            public IDataConnectionToken Clone()
            {
                return new SQLServer_ByIPAddress(configuration, Prefix)
                {
                    AsynchronousProcessing = this.AsynchronousProcessing,
                    AuthenticationMode = this.AuthenticationMode,
                    CredentialToken = this.CredentialToken,
                    Database = this.Database,
                    DataSource = this.DataSource,
                    NetProtocol = this.NetProtocol,
                    PacketSize = this.PacketSize,
                    TrustedConnection = this.TrustedConnection,
                    TrustServerCertificate = this.TrustServerCertificate,
                    Prefix = this.Prefix,
                    Id = this.Id
                };
            }

            public bool IsEqual(object obj)
            {
                var obj1 = obj as SQLServer_ByIPAddress;
                if (obj1 == null) return false;

                return this.AsynchronousProcessing == obj1.AsynchronousProcessing &&
                    this.AuthenticationMode == obj1.AuthenticationMode &&
                    this.CredentialToken.IsEqual(obj1.CredentialToken) &&
                    this.Database == obj1.Database &&
                    this.DataSource == obj1.DataSource &&
                    this.NetProtocol == obj1.NetProtocol &&
                    this.PacketSize == obj1.PacketSize &&
                    this.TrustedConnection == obj1.TrustedConnection &&
                    this.TrustServerCertificate == obj1.TrustServerCertificate &&
                    this.Prefix == obj1.Prefix;
            }

            #endregion ICloneable members

            public bool DatabaseExists(string dbName, out Exception exOut)
            {
                exOut = null;

                using (Microsoft.Data.SqlClient.SqlConnection cn = new Microsoft.Data.SqlClient.SqlConnection(GetServerConnectionString_ByVars()))
                {
                    using (Microsoft.Data.SqlClient.SqlCommand cmd = new Microsoft.Data.SqlClient.SqlCommand("SELECT database_id FROM sys.databases WHERE Name = @name", cn))
                    {
                        cmd.Parameters.AddWithValue("@name", dbName ?? "");

                        try
                        {
                            cn.Open();

                            var exists = cmd.ExecuteScalar();

                            int id = 0;

                            if (exists != null)
                            {
                                int.TryParse(exists.ToString(), out id);
                            }

                            cn.Close();

                            return id > 0;
                        }
                        catch (Exception ex)
                        {
                            exOut = ex;
                            return false;
                        }
                    }
                }
            }

            public bool CreateDatabase(string dbName, out Exception exOut)
            {
                exOut = null;

                using (Microsoft.Data.SqlClient.SqlConnection cn = new Microsoft.Data.SqlClient.SqlConnection(GetServerConnectionString_ByVars()))
                {
                    Microsoft.Data.SqlClient.SqlCommand cmd = new Microsoft.Data.SqlClient.SqlCommand("CREATE DATABASE [" + (dbName ?? "").Replace("]", "]]") + "];", cn);

                    try
                    {
                        cn.Open();

                        cmd.ExecuteNonQuery();

                        cn.Close();
                        cn.Dispose();

                        return true;

                    }
                    catch (Exception ex)
                    {
                        exOut = ex;
                        return false;
                    }
                    finally
                    {
                        if (cn.State == System.Data.ConnectionState.Open)
                        {
                            cn.Close();
                        }
                    }
                }

            }

            public override string ToString()
            {
                return DataConnectionToken.GetPropertiesAsString(this);
            }

            public bool Equals(IDataConnectionToken? other)
            {
                return this.IsEqual(other);
            }

            public bool Equals(IDataConnectionToken x, IDataConnectionToken y)
            {
                if (x == null && y == null) return true;
                if (x == null || y == null) return false;

                return x.Equals(y);
            }

            public int GetHashCode([System.Diagnostics.CodeAnalysis.DisallowNull] IDataConnectionToken obj)
            {
                if (obj is SQLServer_ByIPAddress Obj)
                {
                    return Obj.CredentialToken.GetHashCode() + Obj.Database.GetHashCode() + Obj.DbName_Alias.GetHashCode() + Obj.Prefix.GetHashCode() + Obj.AuthenticationMode.GetHashCode() + Obj.SourceAddress_Alias.GetHashCode() + Obj.TrustedConnection.GetHashCode() + Obj.AsynchronousProcessing.GetHashCode() + Obj.PacketSize.GetHashCode() + Obj.DataSource.GetHashCode() + Obj.NetProtocol.GetHashCode() + Obj.TrustedConnection.GetHashCode() + Obj.TrustServerCertificate.GetHashCode() + Obj.SourceAddress_Alias.GetHashCode();
                }

                return obj.GetHashCode();
            }

        }

        /// <summary>
        /// Web API token. Its "connection string" is a URL built from ApiAddress and the credential
        /// part, and its tests send HTTP GET requests instead of opening a database connection.
        /// </summary>
        public class WebAPI : IDataConnectionToken
        {
            Microsoft.Extensions.Configuration.IConfiguration configuration;
            public int Id { get; set; }

            private string address = "";
            /// <summary>
            /// Optional path segment that only TestConnection appends to the URL.
            /// </summary>
            public string ApiTestMethod { get; set; } = "";
            private ICredentialToken ct;
            public string Prefix { get; private set; }


            public WebAPI(Microsoft.Extensions.Configuration.IConfiguration _configuration, string _prefix)
            {
                Prefix = _prefix;
                configuration = _configuration;
            }

            #region IDataConnectionToken members

            public string SourceAddress_Alias // is additional data
            {
                get { return ApiAddress; }
                set { ApiAddress = value; }
            }

            /// <summary>
            /// Always empty, and assignments are dropped, since this token has no database name.
            /// </summary>
            public string DbName_Alias // is additional data
            {
                get { return ""; }
                set { }
            }

            #endregion IDataConnectionToken members

            public ICredentialToken CredentialToken
            {
                get { return ct; }
                set { ct = value; }
            }

            public string ApiAddress
            {
                get { return address; }
                set { address = value; }
            }

            public DataProviderEnum GetProvider()
            {
                return DataProviderEnum.WebAPI;
            }

            /// <summary>
            /// Has no effect: a web API token is filled from configuration or through its
            /// properties, not from a connection string.
            /// </summary>
            public void SetVarsByConnectionString(string connectionString)
            {
            }

            /// <summary>
            /// Reads ApiAddress and ApiTestMethod and always replaces the credential token with a
            /// fresh WebAPI token that reads its own keys.
            /// </summary>
            public void SetVars_ByConfig()
            {
                ApiAddress = DataConnectionImplementation.GetConfigValue(configuration, "ApiAddress", Prefix).ToString("");
                ApiTestMethod = DataConnectionImplementation.GetConfigValue(configuration, "ApiTestMethod", Prefix).ToString("");

                this.CredentialToken = new CredentialToken.WebAPI(configuration, Prefix);
                this.CredentialToken.SetVars_ByConfig();
            }

            public bool UpdateConfig_ByVars()
            {
                return true &&
                  DataConnectionImplementation.UpdateAppSettings(configuration, "DataProvider", ((int)this.GetProvider()).ToString(), Prefix) &&
                  DataConnectionImplementation.UpdateAppSettings(configuration, "ApiAddress", ApiAddress.ToString(), Prefix) &&
                  this.CredentialToken.UpdateConfig_ByVars();
            }

            #region ConnectionTestResult members

            /// <summary>
            /// Builds the URL from the encoded credential form, where TestServerConnection uses the
            /// decoded one, and appends ApiTestMethod when it is set. .Result blocks the calling
            /// thread until the response arrives. A successful GET with any body counts as
            /// Successfull, and any exception ends in ServerConnectionFailed with the exception
            /// kept.
            /// </summary>
            public ConnectionTestResult TestConnection(Func<IDataConnectionToken, string> alternativeConnectionStringCreator)
            {
                try
                {
                    System.Net.Http.HttpClient cl = new System.Net.Http.HttpClient();

                    string sql = null;
                    if (alternativeConnectionStringCreator != null)
                    {
                        sql = alternativeConnectionStringCreator(this);
                    }

                    if (sql == null)
                    {
                        sql = GetConnectionString_ByVars_Encoded();
                    }

                    if (!string.IsNullOrEmpty(ApiTestMethod))
                    {
                        // String.Join puts one '/' between the parts: a base B and the method
                        // "ping" give "B/ping", where B is the URL after RemoveEndSlash.
                        sql = String.Join("/", sql.RemoveEndSlash(), ApiTestMethod);
                    }

                    // The response body is read only to complete the request; its content is not
                    // inspected.
                    var result = cl.GetStringAsync(sql).Result;

                    return new ConnectionTestResult
                    {
                        _ResultEnum = ConnectionTestResultEnum.Successfull
                    };
                }
                catch (System.Net.WebException ex)
                {
                    return new ConnectionTestResult
                    {
                        _ResultEnum = ConnectionTestResultEnum.ServerConnectionFailed,
                        _Exception = ex
                    };
                }
                catch (Exception ex)
                {
                    return new ConnectionTestResult
                    {
                        _ResultEnum = ConnectionTestResultEnum.ServerConnectionFailed,
                        _Exception = ex
                    };

                }
            }

            /// <summary>
            /// Sends a GET to the decoded URL without ApiTestMethod. Any failure, including the
            /// exception GetStringAsync throws for a non-success status, gives false with no
            /// exception stored.
            /// </summary>
            public ServerConnectionTestResult TestServerConnection(Func<IDataConnectionToken, string> alternativeConnectionStringCreator)
            {
                string sql = null;
                if (alternativeConnectionStringCreator != null)
                {
                    sql = alternativeConnectionStringCreator(this);
                }

                if (sql == null)
                {
                    sql = GetConnectionString_ByVars_Decoded();
                }

                ServerConnectionTestResult result = new ServerConnectionTestResult();

                try
                {
                    System.Net.Http.HttpClient cl = new System.Net.Http.HttpClient();

                    var reText = cl.GetStringAsync(sql).Result;

                    result._ConnectionResult = true;
                    return result;
                }
                catch
                {
                    result._ConnectionResult = false;
                    return result;
                }
            }

            #endregion ConnectionTestResult members

            #region IConnectionStringBaseToken members

            /// <summary>
            /// The credential part follows ApiAddress after a single '/', once RemoveEndSlash has
            /// been applied to the address. ApiAddress and CredentialToken must both be set.
            /// </summary>
            public string GetConnectionString_ByVars_Decoded()
            {
                return "" + ApiAddress.RemoveEndSlash() + "/" + this.CredentialToken.GetForConnectionString_Decoded();
            }

            public string GetConnectionString_ByVars_Encoded()
            {
                return "" + ApiAddress.RemoveEndSlash() + "/" + this.CredentialToken.GetForConnectionString_Encoded();
            }

            #endregion IConnectionStringBaseToken members

            #region ICloneable members

            /// <summary>
            /// Copies the address, test method, Prefix and Id, and shares the CredentialToken
            /// instance with the original.
            /// </summary>
            public IDataConnectionToken Clone()
            {
                return new WebAPI(configuration, Prefix)
                {
                    CredentialToken = this.CredentialToken,
                    Prefix = this.Prefix,
                    ApiAddress = this.ApiAddress,
                    ApiTestMethod = this.ApiTestMethod,
                    Id = this.Id
                };
            }

            /// <summary>
            /// Compares credentials, ApiAddress and Prefix only; Id takes no part.
            /// </summary>
            public bool IsEqual(object obj)
            {
                var obj1 = obj as WebAPI;
                if (obj1 == null) return false;

                return this.CredentialToken.IsEqual(obj1.CredentialToken) &&
                    this.ApiAddress == obj1.ApiAddress &&
                    this.Prefix == obj1.Prefix;
            }

            #endregion ICloneable members

            public override string ToString()
            {
                return DataConnectionToken.GetPropertiesAsString(this);
            }

            public bool Equals(IDataConnectionToken? other)
            {
                return this.IsEqual(other);
            }

            public bool Equals(IDataConnectionToken x, IDataConnectionToken y)
            {
                if (x == null && y == null) return true;
                if (x == null || y == null) return false;

                return x.Equals(y);
            }

            public int GetHashCode([System.Diagnostics.CodeAnalysis.DisallowNull] IDataConnectionToken obj)
            {
                if (obj is WebAPI Obj)
                {
                    return Obj.CredentialToken.GetHashCode() + Obj.DbName_Alias.GetHashCode() + Obj.Prefix.GetHashCode() + Obj.SourceAddress_Alias.GetHashCode() + Obj.ApiAddress.GetHashCode() + Obj.ApiTestMethod.GetHashCode();
                }

                return obj.GetHashCode();
            }
        }
    }
}
