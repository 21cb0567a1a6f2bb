/*
 * Checks connection tokens for SQLite, MariaDB, PostgreSQL and SQL Server. A token builds a
 * connection string from its fields, is saved under the section Db of a JSON settings file, is
 * read back through a new configuration, and then tests its connection against the servers TestDb
 * names. The round trips compare decoded connection strings, and a token with a wrong password has
 * to report ServerConnectionFailed. The last test needs no server: it only parses built strings
 * back into fields.
 */
using GarmeVo;
using GarmeVo.DataProviderConnection;
using Microsoft.Extensions.Configuration;

namespace Data.Tests;

/// <summary>
/// A token builds its connection string, is saved to the JSON settings and read back, tests
/// its connection and creates a database.
/// </summary>
public class TokenTests
{
    /// <summary>
    /// optional: true lets the configuration be built before the settings file exists.
    /// </summary>
    private static IConfiguration Settings(string file) => new ConfigurationBuilder().AddJsonFile(file, optional: true).Build();

    /// <summary>
    /// Saves the token's fields, then reads a token back from a configuration built anew from the
    /// file, so the result holds only what was saved.
    /// </summary>
    private static IDataConnectionToken SaveAndReadBack(IDataConnectionToken token, string file)
    {
        Assert.True(token.UpdateConfig_ByVars());
        return DataConnectionToken.GetTokenByConfigFile(Settings(file), "Db");
    }

    [Fact]
    public void SqliteTokenCreatesFileSavesReadsBackAndConnects()
    {
        // Neither the database file nor its sub folder exists yet.
        string folder = TestDb.NewFolder(), file = Path.Combine(folder, "appsettings.json"), dbFile = Path.Combine(folder, "sub", "app.db");
        var token = (DataConnectionToken.SQLiteServer)DataConnectionToken.GetEmptyTokenByProvider(Settings(file), "Db", DataProviderEnum.SQLite, dbFile);
        token.CredentialToken = CredentialToken.GetCredentialTokenByProvider(Settings(file), DataProviderEnum.SQLite, "Db");
        // Before the file exists, the connection test reports the server connection as failed.
        Assert.Equal(ConnectionTestResultEnum.ServerConnectionFailed, token.TestConnection(null)._ResultEnum);

        // The file is created even though its sub folder did not exist, and the connection test
        // that follows succeeds.
        Assert.True(token.CreateDataBaseFile(dbFile, "", out _));
        var back = SaveAndReadBack(token, file);
        // The SQLite string holds only Data Source.
        Assert.Equal("Data Source=" + dbFile + ";", back.GetConnectionString_ByVars_Decoded());
        Assert.Equal(ConnectionTestResultEnum.Successfull, back.TestConnection(null)._ResultEnum);
    }

    [Fact]
    public void MySqlTokenSavesReadsBackConnectsAndRefusesWrongPassword()
    {
        string file = Path.Combine(TestDb.NewFolder(), "appsettings.json");
        string db = TestDb.NewMySqlDatabase();
        // Host and port are given as one string; the built connection string splits them into
        // server and Port.
        var token = (DataConnectionToken.MySQLServer)DataConnectionToken.GetEmptyTokenByProvider(Settings(file), "Db", DataProviderEnum.MySQL, TestDb.MySqlHost + ":" + TestDb.MySqlPort);
        token.Database = db;
        token.CredentialToken = new CredentialToken.MySql(Settings(file), "Db") { UserId = TestDb.MySqlUser, Password = TestDb.MySqlPassword };
        Assert.Equal($"server={TestDb.MySqlHost};Port={TestDb.MySqlPort};database={db};Allow User Variables=True;uid={TestDb.MySqlUser};pwd={TestDb.MySqlPassword};",
            token.GetConnectionString_ByVars_Decoded());

        var back = SaveAndReadBack(token, file);
        Assert.IsType<DataConnectionToken.MySQLServer>(back);
        Assert.Equal(token.GetConnectionString_ByVars_Decoded(), back.GetConnectionString_ByVars_Decoded());
        Assert.Equal(ConnectionTestResultEnum.Successfull, back.TestConnection(null)._ResultEnum);
        // The same database with a wrong password fails at the server stage.
        Assert.Equal(ConnectionTestResultEnum.ServerConnectionFailed, TestDb.MySqlToken(db, "wrong").TestConnection(null)._ResultEnum);
    }

    [Fact]
    public void PostgresTokenCreatesDatabaseSavesReadsBackAndRefusesWrongPassword()
    {
        // The Postgres token's server test opens the database named after the user, so it must
        // exist before that test.
        TestDb.EnsurePgUserDatabase();
        string file = Path.Combine(TestDb.NewFolder(), "appsettings.json");
        string db = TestDb.NewName("dt_");
        var token = (DataConnectionToken.Postgres)DataConnectionToken.GetEmptyTokenByProvider(Settings(file), "Db", DataProviderEnum.Postgres, TestDb.PgHost);
        token.Database = db;
        token.CredentialToken = new CredentialToken.Postgres(Settings(file), "Db") { UserId = TestDb.PgUser, Password = TestDb.PgPassword };
        string cs = token.GetConnectionString_ByVars_Decoded();
        Assert.Equal($"Host={TestDb.PgHost};Database={db};Username={TestDb.PgUser};Password={TestDb.PgPassword};", cs);

        // The server answers, the database does not exist yet.
        Assert.Equal(ConnectionTestResultEnum.ServerOKDbFailed, token.TestConnection(null)._ResultEnum);
        Assert.False(token.DatabaseExists(db, out _));
        // ex's message is shown if the creation fails.
        Assert.True(token.CreateDatabase(db, out var ex), ex?.Message);
        Assert.True(token.DatabaseExists(db, out _));

        var back = SaveAndReadBack(token, file);
        Assert.Equal(cs, back.GetConnectionString_ByVars_Decoded());
        Assert.Equal(ConnectionTestResultEnum.Successfull, back.TestConnection(null)._ResultEnum);

        // A string parsed with a changed password keeps the database name but cannot connect.
        var parsed = new DataConnectionToken.Postgres(null, "");
        parsed.SetVarsByConnectionString(cs.Replace("Password=" + TestDb.PgPassword, "Password=wrong"));
        Assert.Equal(db, parsed.Database);
        Assert.Equal(ConnectionTestResultEnum.ServerConnectionFailed, parsed.TestConnection(null)._ResultEnum);
    }

    [Fact]
    public void TokensReadBackTheStringsTheyBuildAndSqlClientTakesThem()
    {
        // With an SQL login, Server and Database survive building and parsing.
        var sql = new DataConnectionToken.SQLServer(null, "") { Server = "dbhost", Database = "shop", CredentialToken = new CredentialToken.Sql_UseSql(null, "") { UserId = "u", Password = "p" } };
        var sqlBack = new DataConnectionToken.SQLServer(null, "");
        sqlBack.SetVarsByConnectionString(sql.GetConnectionString_ByVars_Decoded());
        Assert.Equal(("dbhost", "shop"), (sqlBack.Server, sqlBack.Database));

        // The port stays part of Server after the round trip.
        var mySql = new DataConnectionToken.MySQLServer(null, "") { Server = "dbhost:3307", Database = "shop", CredentialToken = new CredentialToken.MySql(null, "") { UserId = "u", Password = "p" } };
        var mySqlBack = new DataConnectionToken.MySQLServer(null, "");
        mySqlBack.SetVarsByConnectionString(mySql.GetConnectionString_ByVars_Decoded());
        Assert.Equal(("dbhost:3307", "shop"), (mySqlBack.Server, mySqlBack.Database));

        // A credential token on its own round-trips its user and password.
        var windows = new CredentialToken.Sql_UseWindows(null, "") { UserId = "u", Password = "p" };
        var windowsBack = new CredentialToken.Sql_UseWindows(null, "");
        windowsBack.SetVarsByConnectionString(windows.GetForConnectionString_Decoded());
        Assert.Equal(("u", "p"), (windowsBack.UserId, windowsBack.Password));

        // The address token's strings go to SqlConnection: no OLE DB Provider key, and the server is named even with no database.
        var byIp = new DataConnectionToken.SQLServer_ByIPAddress(null, "") { DataSource = "dbhost", CredentialToken = new CredentialToken.Sql_UseSql(null, "") { UserId = "u", Password = "p" } };
        // With no database set, the string names no Initial Catalog but still names the server.
        Assert.Equal("Data Source=dbhost;Network Library=DBMSSOCN;User ID=u;Password=p;", byIp.GetServerConnectionString_ByVars());
        byIp.Database = "shop";
        // Setting Database adds Initial Catalog after Data Source and leaves the rest as it was.
        Assert.Equal("Data Source=dbhost;Initial Catalog=shop;Network Library=DBMSSOCN;User ID=u;Password=p;", byIp.GetConnectionString_ByVars_Decoded());
    }
}
