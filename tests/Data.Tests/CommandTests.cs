using Dapper;
using Microsoft.Data.SqlClient;
using Microsoft.Data.Sqlite;
using MySql.Data.MySqlClient;
using Npgsql;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using VelvaTor;

namespace Data.Tests;

/// <summary>
/// VelvaTor's execute, transaction, scalar and select helpers on SQLite, MariaDB and
/// PostgreSQL.
/// </summary>
public class CommandTests
{
    private const string Create = "CREATE TABLE item (id int, name varchar(20))";
    private const string Insert = "INSERT INTO item (id, name) VALUES (@id, @name)";

    [Fact]
    public void SqliteCommands()
    {
        string cs = "Data Source=" + Path.Combine(TestDb.NewFolder(), "cmd.db");
        Sqlite.ExecuteNoneQuery(Create, cs);
        var tx = Sqlite.GetTransactionObj(cs);
        Sqlite.ExecuteNoneQuery(Insert, tx, [new("@id", 1), new("@name", "a")]);
        Sqlite.ExecuteNoneQuery(Insert, tx, [new("@id", 2), new("@name", "b")]);
        Sqlite.CommitTransaction(tx);
        tx.Connection?.Close();

        Assert.Equal(2L, Sqlite.ExecuteScalar("SELECT COUNT(*) FROM item", cs));
        Assert.Equal(2, Sqlite.Select("SELECT * FROM item", cs).Rows.Count);
        Assert.Equal(["b"], Sqlite.SelectFromDB(dr => dr["name"].ToString(), "SELECT name FROM item WHERE id = @id", cs, [new SqliteParameter("@id", 2)]));
    }

    [Fact]
    public void MySqlCommands()
    {
        string cs = $"server={TestDb.MySqlHost};Port={TestDb.MySqlPort};database={TestDb.NewMySqlDatabase()};uid={TestDb.MySqlUser};pwd={TestDb.MySqlPassword};";
        MySqlServer.ExecuteNoneQuery(Create, cs);
        var tx = MySqlServer.GetTransactionObj(cs);
        MySqlServer.ExecuteNoneQuery(Insert, tx, [new("@id", 1), new("@name", "a")]);
        MySqlServer.ExecuteNoneQuery(Insert, tx, [new("@id", 2), new("@name", "b")]);
        MySqlServer.CommitTransaction(tx);
        tx.Connection?.Close();

        // Brackets are taken out for MySQL, as the repositories write SQL Server style names.
        Assert.Equal(2L, MySqlServer.ExecuteScalar("SELECT COUNT(*) FROM [item]", cs));
        Assert.Equal(2, MySqlServer.Select("SELECT * FROM item", cs).Rows.Count);
        Assert.Equal(["b"], MySqlServer.SelectFromDB(dr => dr["name"].ToString(), "SELECT name FROM item WHERE id = @id", cs, [new MySqlParameter("@id", 2)]));
    }

    [Fact]
    public void PostgreSqlCommands()
    {
        string db = TestDb.NewName("dt_");
        string server = $"Host={TestDb.PgHost};Port={TestDb.PgPort};Username={TestDb.PgUser};Password={TestDb.PgPassword};";
        PostgreSql.ExecuteNoneQuery($"CREATE DATABASE {db}", server + "Database=postgres;");
        string cs = server + $"Database={db};";
        PostgreSql.ExecuteNoneQuery(Create, cs);
        var tx = PostgreSql.GetTransactionObj(cs);
        PostgreSql.ExecuteNoneQuery(Insert, tx, new DynamicParameters(new { id = 1, name = "a" }));
        PostgreSql.ExecuteNoneQuery(Insert, tx, new DynamicParameters(new { id = 2, name = "b" }));
        PostgreSql.CommitTransaction(tx);
        tx.Connection?.Close();

        Assert.Equal(2L, PostgreSql.ExecuteScalar<long>("SELECT COUNT(*) FROM item", cs));
        Assert.Equal(2, PostgreSql.Select("SELECT * FROM item", cs).Rows.Count);
        Assert.Equal(["b"], PostgreSql.SelectFromDB(dr => dr["name"].ToString(), "SELECT name FROM item WHERE id = @id", cs, new DynamicParameters(new { id = 2 })));

        // Each select builds its rows with the given function, not by column names.
        const string both = "SELECT id, name FROM item ORDER BY id";
        Assert.Equal(["1:a", "2:b"], PostgreSql.SelectFromDB(dr => $"{dr["id"]}:{dr["name"]}", both, cs));
        Assert.Equal(["1:a", "2:b"], PostgreSql.SelectFromDB_Async(dr => $"{dr["id"]}:{dr["name"]}", both, cs).Result);
        Assert.Equal(["1:a:True", "2:b:True"], PostgreSql.SelectFromDB((dr, edited) => $"{dr["id"]}:{dr["name"]}:{edited}", both, cs, null, true));
        Assert.Equal("1:a", PostgreSql.SelectSingleObjectFromDB(dr => $"{dr["id"]}:{dr["name"]}", both, cs, null));
    }

    [Fact]
    public void SqlServerOpenGivesUpWhenTheServerDoesNotAnswer()
    {
        // A port that takes the connection and never answers, like a server that hangs: with no
        // timeout in the connection string, the one the helper adds ends the wait in seconds.
        var silent = new TcpListener(IPAddress.Loopback, 0);
        silent.Start();
        try
        {
            string cs = $"Server=127.0.0.1,{((IPEndPoint)silent.LocalEndpoint).Port};Database=item;User Id=backend;Password=backend;TrustServerCertificate=True";
            var open = Task.Run(() => SqlServer.ExecuteScalar("SELECT 1", cs));
            Assert.True(open.ContinueWith(_ => { }).Wait(TimeSpan.FromSeconds(60)), "still connecting after a minute");
            Assert.IsType<SqlException>(open.Exception?.InnerException);
        }
        finally
        {
            silent.Stop();
        }
    }

    [Fact]
    public void TransferToSqliteTakesCommonSqlServerTypes()
    {
        // The SQLite side of DataTransfer (there is no SQL Server here): columns as
        // INFORMATION_SCHEMA names their types and a row as SqlClient reads it.
        string[] types = ["bit", "date", "datetime2", "nchar", "uniqueidentifier", "money"];
        var info = typeof(DataTransfer).GetNestedType("ColumnInfo", BindingFlags.NonPublic)!;
        var columns = Array.CreateInstance(info, types.Length);
        for (int i = 0; i < types.Length; i++)
        {
            var column = Activator.CreateInstance(info)!;
            info.GetProperty("ColumnName")!.SetValue(column, "c" + i);
            info.GetProperty("DataType")!.SetValue(column, types[i]);
            columns.SetValue(column, i);
        }
        var row = new object[] { true, new DateTime(2024, 5, 1), new DateTime(2024, 5, 1, 8, 30, 0), "ab", Guid.NewGuid(), 12.34m };
        string cs = "Data Source=" + Path.Combine(TestDb.NewFolder(), "transfer.db");
        using (var cn = new SqliteConnection(cs))
        {
            cn.Open();
            typeof(DataTransfer).GetMethod("CreateTable", BindingFlags.NonPublic | BindingFlags.Static)!.Invoke(null, [cn, "item", columns]);
            typeof(DataTransfer).GetMethod("InsertData", BindingFlags.NonPublic | BindingFlags.Static)!.Invoke(null, [cn, "item", columns, new List<object[]> { row }, null]);
        }

        Assert.Equal(12.34, Sqlite.ExecuteScalar("SELECT c5 FROM item WHERE c0 = 1", cs));
    }

    [Fact]
    public void TextParameterWithApostropheIsBoundAsGiven()
    {
        // A bound value is sent as it is: doubling its apostrophe would look for another text.
        string sqlite = "Data Source=" + Path.Combine(TestDb.NewFolder(), "quote.db");
        Sqlite.ExecuteNoneQuery(Create, sqlite);
        Sqlite.ExecuteNoneQuery(Insert, sqlite, [new("@id", 1), new("@name", "O'Hara")]);
        Assert.Equal([1], Sqlite.SelectFromDB(dr => Convert.ToInt32(dr["id"]), "SELECT id FROM item WHERE name = @name", sqlite, [new SqliteParameter("@name", "O'Hara")]));
        Assert.Equal(1, Sqlite.Select("SELECT id FROM item WHERE name = @name", sqlite, [new SqliteParameter("@name", "O'Hara")]).Rows.Count);

        string mysql = $"server={TestDb.MySqlHost};Port={TestDb.MySqlPort};database={TestDb.NewMySqlDatabase()};uid={TestDb.MySqlUser};pwd={TestDb.MySqlPassword};";
        MySqlServer.ExecuteNoneQuery(Create, mysql);
        MySqlServer.ExecuteNoneQuery(Insert, mysql, [new("@id", 1), new("@name", "O'Hara")]);
        Assert.Equal([1], MySqlServer.SelectFromDB(dr => Convert.ToInt32(dr["id"]), "SELECT id FROM item WHERE name = @name", mysql, [new MySqlParameter("@name", "O'Hara")]));
        Assert.Equal(1, MySqlServer.Select("SELECT id FROM item WHERE name = @name", mysql, [new MySqlParameter("@name", "O'Hara")]).Rows.Count);
    }
}
