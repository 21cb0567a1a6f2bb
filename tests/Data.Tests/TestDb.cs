using GarmeVo;
using GarmeVo.DataProviderConnection;
using MySql.Data.MySqlClient;
using Npgsql;

namespace Data.Tests;

/// <summary>
/// Connection settings of the local servers (environment variables, loopback defaults) and a
/// fresh database or folder for each test.
/// </summary>
internal static class TestDb
{
    public static string MySqlHost => Env("BACKEND_MYSQL_HOST", "127.0.0.1");
    public static string MySqlPort => Env("BACKEND_MYSQL_PORT", "3306");
    public static string MySqlUser => Env("BACKEND_MYSQL_USER", "backend");
    public static string MySqlPassword => Env("BACKEND_MYSQL_PASSWORD", "backend");
    public static string PgHost => Env("BACKEND_PG_HOST", "127.0.0.1");
    public static string PgPort => Env("BACKEND_PG_PORT", "5432");
    public static string PgUser => Env("BACKEND_PG_USER", "backend");
    public static string PgPassword => Env("BACKEND_PG_PASSWORD", "backend");

    private static string Env(string name, string fallback) => Environment.GetEnvironmentVariable(name) is { Length: > 0 } v ? v : fallback;

    public static string NewName(string prefix) => prefix + Guid.NewGuid().ToString("N")[..10];

    public static string NewFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), NewName("datatests_"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    /// <summary>A new, empty MariaDB database; the tests' own setup, not a job under test.</summary>
    public static string NewMySqlDatabase()
    {
        string db = NewName("dt_");
        using var cn = new MySqlConnection($"server={MySqlHost};Port={MySqlPort};uid={MySqlUser};pwd={MySqlPassword};");
        cn.Open();
        new MySqlCommand($"CREATE DATABASE `{db}`", cn).ExecuteNonQuery();
        return db;
    }

    /// <summary>
    /// The database named like the PostgreSQL user, which Npgsql opens when a connection string
    /// names none (the Postgres token's server test); made once if missing.
    /// </summary>
    public static void EnsurePgUserDatabase()
    {
        using var cn = new NpgsqlConnection($"Host={PgHost};Port={PgPort};Username={PgUser};Password={PgPassword};Database=postgres");
        cn.Open();
        var exists = new NpgsqlCommand("SELECT 1 FROM pg_database WHERE datname = @name", cn) { Parameters = { new("name", PgUser) } }.ExecuteScalar();
        if (exists == null)
        {
            new NpgsqlCommand($"CREATE DATABASE \"{PgUser}\"", cn).ExecuteNonQuery();
        }
    }

    public static DataConnectionToken.MySQLServer MySqlToken(string database, string password = null)
    {
        return new DataConnectionToken.MySQLServer(null, "")
        {
            Server = MySqlHost + ":" + MySqlPort,
            Database = database,
            CredentialToken = new CredentialToken.MySql(null, "") { UserId = MySqlUser, Password = password ?? MySqlPassword }
        };
    }

    public static DataConnectionToken.SQLiteServer SqliteToken(string filePath)
    {
        return new DataConnectionToken.SQLiteServer(null, "")
        {
            AttachDBFilename = filePath,
            CredentialToken = new CredentialToken.Sqlite(null, "")
        };
    }
}
