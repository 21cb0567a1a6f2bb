/*
 * Checks the command line and picks a backend. For postgres, Postgres handles the CSV directly
 * through VelvaTor.PostgreSql and the mediator is never built. For sqlite or mysql, the
 * DataManagementApp logic and the matching repository are registered with a connection token, and
 * IMediator is resolved from the provider. Main then sends, in order: the import, a table listing,
 * column info, statistics for each numeric column, correlations and an export. The table name the
 * import reports is the key that every later query and the export SQL use.
 */
using System.Data;
using CaldeNor;
using Dapper;
using DataManagementApp;
using DataManagementApp.Database_Logic.Commands;
using DataManagementApp.Database_Logic.Queries;
using GarmeVo;
using GarmeVo.DataProviderConnection;
using MediatR;
using Microsoft.Extensions.DependencyInjection;
using VelvaTor;
using ZalraVia.ImportExport;

namespace DataManagement;

/// <summary>
/// Imports a CSV file into a database through DataManagementApp's mediator, lists the tables,
/// prints column statistics and a correlation, and exports the table to a file. With postgres it
/// writes the CSV through VelvaTor.PostgreSql instead.
/// </summary>
public static class Program
{
    const string Usage = """
        Usage:
          DataManagement <csv file> [sqlite <database file>]
          DataManagement <csv file> mysql <host[:port]> <database> <user> <password>
          DataManagement <csv file> postgres <host[:port]> <database> <user> <password>
        The CSV is comma-delimited with column names in its first line; the table takes the file's name.
        Without a connection a SQLite file data.db is made beside the CSV.
        """;

    public static async Task<int> Main(string[] args)
    {
        // With only the CSV path given, the backend defaults to SQLite.
        string mode = args.Length > 1 ? args[1] : "sqlite";
        // mysql and postgres need all six arguments (csv, mode, host, database, user, password);
        // sqlite takes an optional database file. Arguments beyond these are ignored.
        if (args.Length < 1 || !File.Exists(args[0]) || mode is not ("sqlite" or "mysql" or "postgres") || (mode != "sqlite" && args.Length < 6))
        {
            Console.WriteLine(Usage);
            return 1;
        }
        // The full path makes GetDirectoryName usable below for placing data.db and the export
        // file, even for a bare name such as "sales.csv".
        string csvPath = Path.GetFullPath(args[0]);
        if (mode == "postgres")
        {
            return Postgres(csvPath, args);
        }

        IDataConnectionToken token;
        var services = new ServiceCollection();
        // The logic services are registered first, then exactly one repository implementation for
        // the chosen backend, built from its token.
        services.Add_DataManagement_Logic();
        if (mode == "mysql")
        {
            token = new DataConnectionToken.MySQLServer(null, "")
            {
                Server = args[2],
                Database = args[3],
                CredentialToken = new CredentialToken.MySql(null, "") { UserId = args[4], Password = args[5] }
            };
            services.Add_DataManagement_MySqlRepositoryImplementation(token);
        }
        else
        {
            // For example, /home/u/sales.csv with no third argument gives /home/u/data.db.
            string dbFile = args.Length > 2 ? Path.GetFullPath(args[2]) : Path.Combine(Path.GetDirectoryName(csvPath)!, "data.db");
            token = new DataConnectionToken.SQLiteServer(null, "")
            {
                AttachDBFilename = dbFile,
                CredentialToken = new CredentialToken.Sqlite(null, "")
            };
            services.Add_DataManagement_SqliteRepositoryImplementation(token);
        }
        var mediator = services.BuildServiceProvider().GetRequiredService<IMediator>();

        // Import, printing the progress lines as they come.
        var reporter = new ActionProgress(new Progress<ProgressReportData>(), 0);
        // Empty fields become NULL, and an existing table of the same name is replaced rather than
        // appended to.
        var settings = new ImportSettings
        {
            Delimiter = ImportSettingsDelimiterEnum.comma,
            FirstLineIsColumnNames = true,
            EmptyAsNull = true,
            TableExistsPolicy = ImportSettingsTableExistsEnum.override_
        };
        var imported = await mediator.Send(new ImportFileCommand(csvPath, settings, reporter));
        // The reporter's list is read after the import has finished, and entries with no log text
        // are skipped.
        foreach (var line in reporter.ReportedList.Where(l => !string.IsNullOrEmpty(l.LogTxt)))
        {
            Console.WriteLine($"  [{line.State}] {line.LogTxt}");
        }
        foreach (var e in imported.Exceptions)
        {
            Console.WriteLine($"  {e.CustomMessage} {e.Exception?.Message}");
        }
        // RoutineIdentity is taken as the table name for all later queries and the export.
        string table = imported.RoutineIdentity;
        Console.WriteLine($"Import of {table}: {imported.RoutineFinalResultEnumId} {imported.FinalMessage}");

        var tables = await mediator.Send(new GetAllTablesQuery());
        // A null Data means the listing failed; its MessageList gives the reason, and the run ends
        // with 1 before any statistics.
        if (tables.Data == null)
        {
            Console.WriteLine("No table list: " + string.Join(" ", tables.MessageList));
            return 1;
        }
        Console.WriteLine("Tables: " + string.Join(", ", tables.Data));

        var columns = (await mediator.Send(new GetTableColumnInfoListByTableNameQuery(table))).Data.ToList();
        // Only columns that IsNumeric accepts get statistics or correlations.
        var numeric = columns.Where(c => c.IsNumeric()).Select(c => c.ColumnName).ToList();
        foreach (var column in numeric)
        {
            var stat = await mediator.Send(new GetColumnStatisticResultsQuery(table, column));
            // When Data is null, the ?. chain yields null and the query's messages are printed
            // instead.
            Console.WriteLine($"Statistics of {column}: " + string.Join(", ", stat.Data?.StatisticsItemList.Select(i => $"{i.Title}={i.Value}") ?? stat.MessageList));
        }
        // Both coefficients take the first two numeric columns in column-list order. The 0.####
        // format rounds 0.123456 to 0.1235.
        if (numeric.Count > 1)
        {
            var pearson = await mediator.Send(new GetPearsonCorrelationCoefficientQuery(table, numeric[0], numeric[1]));
            var spearman = await mediator.Send(new GetSpearmanRhoCorrelationCoefficientQuery(table, numeric[0], numeric[1]));
            Console.WriteLine($"Correlation of {numeric[0]} and {numeric[1]}: Pearson {pearson.Data:0.####}, Spearman {spearman.Data:0.####}");
        }

        // For table sales this writes sales_export.csv beside the CSV, separated by semicolons and
        // overwriting any earlier file.
        var export = new ExportSettings
        {
            Sql = $"SELECT * FROM {table}",
            FilePath = Path.Combine(Path.GetDirectoryName(csvPath)!, table + "_export.csv"),
            Delimiter = ImportSettingsDelimiterEnum.Semicolon,
            FirstLineIsColumnNames = true,
            NullValue = "",
            FileExistsPolicy = ExportSettingsFileExistsPolicy.Override
        };
        // A null result means success, and the written line count is then read from the settings
        // object's ExportResult.
        var failure = await mediator.Send(new ExportFileCommand(export, ""));
        Console.WriteLine(failure == null
            ? $"Exported {export.ExportResult.WrittenLines} rows to {export.FilePath}"
            : $"Export failed: {failure.Message}");
        // Exit code 2 marks an export failure, apart from 1 for usage or table-listing failures.
        return failure == null ? 0 : 2;
    }

    /// <summary>
    /// What a caller of VelvaTor.PostgreSql does: creates a table named after the CSV and inserts its
    /// rows with parameters in one transaction, then reads the row count and the rows back.
    /// </summary>
    static int Postgres(string csvPath, string[] args)
    {
        string cs = new DataConnectionToken.Postgres(null, "")
        {
            Server = args[2],
            Database = args[3],
            CredentialToken = new CredentialToken.Postgres(null, "") { UserId = args[4], Password = args[5] }
        }.GetConnectionString_ByVars_Decoded();
        // The quotes keep the file name's case and characters in the identifier; Sales.csv becomes
        // "Sales".
        string table = $"\"{Path.GetFileNameWithoutExtension(csvPath)}\"";
        // Blank lines are dropped and fields are split on every comma, with no handling of quoted
        // commas. The first array is the header.
        var lines = File.ReadLines(csvPath).Where(l => l != "").Select(l => l.Split(',')).ToList();
        try
        {
            var tx = PostgreSql.GetTransactionObj(cs);
            // Every column is created as text. CREATE TABLE fails if the table already exists,
            // which ends in the catch below.
            PostgreSql.ExecuteNoneQuery($"CREATE TABLE {table} ({string.Join(", ", lines[0].Select(c => $"\"{c}\" text"))})", tx);
            foreach (var row in lines.Skip(1))
            {
                var prm = new DynamicParameters();
                // The loop follows the header's width. For a three-column header and row
                // ["1","2"], p2 is null, and fields past the header are ignored.
                for (int i = 0; i < lines[0].Length; i++)
                {
                    prm.Add("p" + i, row.ElementAtOrDefault(i));
                }
                // The placeholders @p0…@pn match the parameter names added above.
                PostgreSql.ExecuteNoneQuery($"INSERT INTO {table} VALUES ({string.Join(", ", lines[0].Select((_, i) => "@p" + i))})", tx, prm);
            }
            // The rows become visible only after the commit, so the count and select that follow,
            // each run with the plain connection string, see them.
            PostgreSql.CommitTransaction(tx);
            tx.Connection?.Close();
            Console.WriteLine($"Rows in {table}: {PostgreSql.ExecuteScalar<long>($"SELECT COUNT(*) FROM {table}", cs)}");
            foreach (DataRow row in PostgreSql.Select($"SELECT * FROM {table}", cs).Rows)
            {
                Console.WriteLine("  " + string.Join(", ", row.ItemArray));
            }
            return 0;
        }
        catch (Exception ex)
        {
            // Any failure, including the CREATE, prints only its message and returns 1.
            Console.WriteLine(ex.Message);
            return 1;
        }
    }
}
