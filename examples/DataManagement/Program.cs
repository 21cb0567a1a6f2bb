using CaldeNor;
using DataManagementApp;
using DataManagementApp.Database_Logic.Commands;
using DataManagementApp.Database_Logic.Queries;
using GarmeVo;
using GarmeVo.DataProviderConnection;
using MediatR;
using Microsoft.Extensions.DependencyInjection;
using ZalraVia.ImportExport;

namespace DataManagement;

/// <summary>
/// Imports a CSV file into a database through DataManagementApp's mediator, lists the tables,
/// prints column statistics and a correlation, and exports the table to a file.
/// </summary>
public static class Program
{
    const string Usage = """
        Usage:
          DataManagement <csv file> [sqlite <database file>]
          DataManagement <csv file> mysql <host[:port]> <database> <user> <password>
        The CSV is comma-delimited with column names in its first line; the table takes the file's name.
        Without a connection a SQLite file data.db is made beside the CSV.
        """;

    public static async Task<int> Main(string[] args)
    {
        if (args.Length < 1 || !File.Exists(args[0]) || (args.Length > 1 && args[1] == "mysql" && args.Length < 6))
        {
            Console.WriteLine(Usage);
            return 1;
        }
        string csvPath = Path.GetFullPath(args[0]);

        IDataConnectionToken token;
        var services = new ServiceCollection();
        services.Add_DataManagement_Logic();
        if (args.Length > 1 && args[1] == "mysql")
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
        var settings = new ImportSettings
        {
            Delimiter = ImportSettingsDelimiterEnum.comma,
            FirstLineIsColumnNames = true,
            EmptyAsNull = true,
            TableExistsPolicy = ImportSettingsTableExistsEnum.override_
        };
        var imported = await mediator.Send(new ImportFileCommand(csvPath, settings, reporter));
        foreach (var line in reporter.ReportedList.Where(l => !string.IsNullOrEmpty(l.LogTxt)))
        {
            Console.WriteLine($"  [{line.State}] {line.LogTxt}");
        }
        string table = imported.RoutineIdentity;
        Console.WriteLine($"Import of {table}: {imported.RoutineFinalResultEnumId} {imported.FinalMessage}");

        Console.WriteLine("Tables: " + string.Join(", ", (await mediator.Send(new GetAllTablesQuery())).Data));

        var columns = (await mediator.Send(new GetTableColumnInfoListByTableNameQuery(table))).Data.ToList();
        var numeric = columns.Where(c => c.IsNumeric()).Select(c => c.ColumnName).ToList();
        foreach (var column in numeric)
        {
            var stat = await mediator.Send(new GetColumnStatisticResultsQuery(table, column));
            Console.WriteLine($"Statistics of {column}: " + string.Join(", ", stat.Data?.StatisticsItemList.Select(i => $"{i.Title}={i.Value}") ?? stat.MessageList));
        }
        if (numeric.Count > 1)
        {
            var pearson = await mediator.Send(new GetPearsonCorrelationCoefficientQuery(table, numeric[0], numeric[1]));
            var spearman = await mediator.Send(new GetSpearmanRhoCorrelationCoefficientQuery(table, numeric[0], numeric[1]));
            Console.WriteLine($"Correlation of {numeric[0]} and {numeric[1]}: Pearson {pearson.Data:0.####}, Spearman {spearman.Data:0.####}");
        }

        var export = new ExportSettings
        {
            Sql = $"SELECT * FROM {table}",
            FilePath = Path.Combine(Path.GetDirectoryName(csvPath)!, table + "_export.csv"),
            Delimiter = ImportSettingsDelimiterEnum.Semicolon,
            FirstLineIsColumnNames = true,
            NullValue = "",
            FileExistsPolicy = ExportSettingsFileExistsPolicy.Override
        };
        var failure = await mediator.Send(new ExportFileCommand(export, ""));
        Console.WriteLine(failure == null
            ? $"Exported {export.ExportResult.WrittenLines} rows to {export.FilePath}"
            : $"Export failed: {failure.Message}");
        return failure == null ? 0 : 2;
    }
}
