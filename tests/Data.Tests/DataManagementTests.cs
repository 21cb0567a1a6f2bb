/*
 * Runs import, export, table editing and statistics requests through a mediator built from a fresh
 * service collection for each test. Theories run once against a SQLite file and once against a new
 * MariaDB database; facts pick one provider. Each test builds a Session, which owns a temporary
 * folder, the mediator and a progress reporter whose log some assertions read. Most tests first
 * import the shared six-row CSV, so later requests find a measures table, and the statistics
 * expectations are worked out from its X, Y and Z values.
 */
using System.Data;
using CaldeNor;
using DataManagementApp;
using DataManagementApp.Database_Logic.Commands;
using DataManagementApp.Database_Logic.Queries;
using DataManagementApp.Entities;
using GarmeVo;
using MediatR;
using Microsoft.Extensions.DependencyInjection;
using RhoLogic.Dto;
using ZalraVia.ImportExport;

namespace Data.Tests;

/// <summary>
/// Import, export, table operations and statistics through the mediator, as
/// Add_DataManagement_Logic and the repository registrations join them, on SQLite and on MariaDB
/// (MySQL repository).
/// </summary>
public class DataManagementTests
{
    // Y = 2,4,5,4,5,7 and Z = 10,20,20,40,50,60; X misses one value of six.
    private const string Csv = "Name,X,Y,Z\na,1,2,10\nb,2,4,20\nc,3,5,20\nd,4,4,40\ne,5,5,50\nf,,7,60\n";

    /// <summary>
    /// State shared by the steps of one test. Every file is written under Folder, every request
    /// goes through Mediator, and Reporter collects the log lines of any import it is passed to.
    /// </summary>
    private sealed class Session
    {
        /// <summary>
        /// A new temporary folder for each session, so files such as measures.csv never meet
        /// another test's copies. The SQLite database file is created here as well.
        /// </summary>
        public string Folder = TestDb.NewFolder();
        public IMediator Mediator;
        /// <summary>
        /// The wrapped Progress throws its reports away; the tests read the log through
        /// Reporter.ReportedList instead.
        /// </summary>
        public ActionProgress Reporter = new ActionProgress(new Progress<ProgressReportData>(_ => { }));

        public Session(string provider)
        {
            // Any provider string other than "sqlite" selects MariaDB. Each session gets its own
            // newly created database, so the theory cases stay apart.
            IDataConnectionToken token = provider == "sqlite"
                ? TestDb.SqliteToken(Path.Combine(Folder, "data.db"))
                : TestDb.MySqlToken(TestDb.NewMySqlDatabase());
            // The shared logic registrations plus one repository implementation, chosen by the
            // same provider check as the token, make up the services the requests run on.
            var services = new ServiceCollection();
            services.Add_DataManagement_Logic();
            if (provider == "sqlite")
                services.Add_DataManagement_SqliteRepositoryImplementation(token);
            else
                services.Add_DataManagement_MySqlRepositoryImplementation(token);
            // The provider is built once per session; the tests use only the mediator from it.
            Mediator = services.BuildServiceProvider().GetRequiredService<IMediator>();
        }

        /// <summary>
        /// Writes the text under the session folder and returns the full path, which the import and
        /// precheck requests take. The file name without its extension gives the table name:
        /// measures.csv leads to measures, as the precheck shows.
        /// </summary>
        public string WriteFile(string name, string text)
        {
            string path = Path.Combine(Folder, name);
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// A new settings object on every read, so a test can change TableExistsPolicy, as the
        /// append steps do, without touching later imports. It sets a comma delimiter, a header
        /// line, empty fields stored as NULL, and a stop when the table already exists.
        /// </summary>
        public static ImportSettings Settings => new ImportSettings
        {
            Delimiter = ImportSettingsDelimiterEnum.comma,
            FirstLineIsColumnNames = true,
            EmptyAsNull = true,
            TableExistsPolicy = ImportSettingsTableExistsEnum.stop
        };

        /// <summary>
        /// Writes the shared CSV to measures.csv and imports it with the session reporter; a
        /// completed import leaves the table measures with six rows.
        /// </summary>
        public async Task<RoutineFinalResult> ImportMeasures()
        {
            return await Mediator.Send(new ImportFileCommand(WriteFile("measures.csv", Csv), Settings, Reporter));
        }
    }

    /// <summary>
    /// Walks one database through a precheck, a first import, a refused repeat, an append with a
    /// new column, a typed column and a refused column name. Each step relies on the tables the
    /// earlier steps left behind.
    /// </summary>
    [Theory]
    [InlineData("sqlite")]
    [InlineData("mysql")]
    public async Task ImportsCsvAfterPrecheckAndRefusesBadColumnName(string provider)
    {
        var s = new Session(provider);
        // The precheck reads and parses the file and reports its columns, the derived table name
        // and the parsed rows.
        var pre = await s.Mediator.Send(new RunImportPrecheckCommand(s.WriteFile("measures.csv", Csv), Session.Settings));
        Assert.Equal(["Name", "X", "Y", "Z"], pre.Columns.Values.Select(c => c.Name));
        Assert.Equal("measures", pre.DbTableName);
        // Six data rows, because the header line is not counted as a row.
        Assert.Equal(6, pre.ImportedDt.Rows.Count);
        // A row with more fields than the first line: the preview shows the fields of the columns,
        // as the import takes them.
        var wide = await s.Mediator.Send(new RunImportPrecheckCommand(s.WriteFile("wide.csv", "Name,X\na,1,extra\n"), Session.Settings));
        // Preview cells come wrapped in brackets. The third field "extra" is absent because the
        // header names only two columns.
        Assert.Equal(["[a]", "[1]"], wide.ImportedDt.Rows[0].ItemArray.Cast<string>());

        var result = await s.ImportMeasures();
        Assert.Equal(RoutineFinalResultEnum.completed, result.RoutineFinalResultEnumId);
        // Seven lines counts the header together with the six data lines, and six rows are
        // inserted.
        Assert.Contains(s.Reporter.ReportedList, l => l.LogTxt == "7 lines processed, 6 inserted into measures");
        var data = (await s.Mediator.Send(new GetTableDataQuery("measures", 0))).Data;
        Assert.Equal(6, data.Rows.Count);
        // Row f has an empty X field, which EmptyAsNull stores as DBNull rather than as an empty
        // string.
        Assert.Equal(DBNull.Value, data.Select("Name = 'f'")[0]["X"]);
        // Convert.ToInt32 lets the check hold whichever numeric type the provider returns for Z.
        Assert.Equal(60, Convert.ToInt32(data.Select("Name = 'f'")[0]["Z"]));

        // The table exists now: the "stop" policy stops a second import (no reporter given).
        var again = await s.Mediator.Send(new ImportFileCommand(Path.Combine(s.Folder, "measures.csv"), Session.Settings));
        // Same path as before. With the stop policy and measures already present, the import ends
        // cancelled.
        Assert.Equal(RoutineFinalResultEnum.cancelled, again.RoutineFinalResultEnumId);

        // Appending a file with one more column adds that column and the rows.
        Directory.CreateDirectory(Path.Combine(s.Folder, "more"));
        // This is a fresh copy, so changing its policy to append leaves Session.Settings at stop
        // for the later imports.
        var appendSettings = Session.Settings;
        appendSettings.TableExistsPolicy = ImportSettingsTableExistsEnum.append;
        // The subfolder keeps the file name, and so the table name, at measures without
        // overwriting the first file.
        var appended = await s.Mediator.Send(new ImportFileCommand(s.WriteFile("more/measures.csv", "Name,X,Y,Z,W\ng,6,8,70,1\n"), appendSettings));
        // An append into an existing table reports override_ rather than completed.
        Assert.Equal(RoutineFinalResultEnum.override_, appended.RoutineFinalResultEnumId);
        data = (await s.Mediator.Send(new GetTableDataQuery("measures", 0))).Data;
        // The six earlier rows plus row g make seven.
        Assert.Equal(7, data.Rows.Count);
        // W is read through ToString, so the check holds whatever type the added column was given.
        Assert.Equal("1", data.Select("Name = 'g'")[0]["W"].ToString());

        // A column given as text stays text though its values are numbers; the other column gets
        // the type of its data.
        var textCode = new Dictionary<int, ImportFile_TableColumn> { [0] = new() { Name = "Code", TableColumnType = DataTypeEnum._nvarchar } };
        // Keys are column positions, so 0 is Code; the null means no reporter. Qty has no entry,
        // so its type comes from its values.
        await s.Mediator.Send(new ImportFileCommand(s.WriteFile("codes.csv", "Code,Qty\n7,1\n10,2\n"), Session.Settings, null, textCode));
        // Maps each column name to whether its stored type counts as numeric.
        var codes = (await s.Mediator.Send(new GetTableColumnInfoListByTableNameQuery("codes"))).Data.ToDictionary(c => c.ColumnName, c => c.IsNumeric());
        Assert.Equal([false, true], [codes["Code"], codes["Qty"]]);

        // "select" is a word of SQL and is refused as a column name; the following assertion shows
        // that no table named bad is left.
        var bad = await s.Mediator.Send(new ImportFileCommand(s.WriteFile("bad.csv", "Name,select\na,1\n"), Session.Settings));
        Assert.Equal(RoutineFinalResultEnum.cancelled, bad.RoutineFinalResultEnumId);
        Assert.False((await s.Mediator.Send(new TableExistsQuery("bad"))).Data);
    }

    /// <summary>Passes each report on at once, so the test can cancel while rows are read.</summary>
    private sealed class SyncProgress(Action<ProgressReportData> report) : IProgress<ProgressReportData>
    {
        public void Report(ProgressReportData value) => report(value);
    }

    [Fact]
    public async Task ImportRefusedOrStoppedByTheUserEndsAsSuchAndLeavesTheDatabaseFree()
    {
        // SQLite lets one connection write at a time: a transaction left open locks out the next import.
        var s = new Session("sqlite");
        // A refused import comes first, so the later imports show whether it left the database
        // free for writing.
        var bad = await s.Mediator.Send(new ImportFileCommand(s.WriteFile("bad.csv", "Name,select\na,1\n"), Session.Settings));
        Assert.Equal(RoutineFinalResultEnum.cancelled, bad.RoutineFinalResultEnumId);

        // Stopped after the first row: nothing is imported.
        ActionProgress reporter = null;
        // reporter is declared first so the lambda can refer to it. CancelPending turns true when
        // the first inserted-row report arrives, and |= keeps it true.
        reporter = new ActionProgress(new SyncProgress(d => reporter.CancelPending |= d.LogTxt == "1 lines inserted into table"));
        // The reporter has to be passed here, because CancelPending on it is what stops the
        // import.
        var stopped = await s.Mediator.Send(new ImportFileCommand(s.WriteFile("measures.csv", Csv), Session.Settings, reporter));
        Assert.Equal(RoutineFinalResultEnum.cancelled, stopped.RoutineFinalResultEnumId);
        // No measures table remains, so the stop removes the table as well as the row already
        // inserted.
        Assert.False((await s.Mediator.Send(new TableExistsQuery("measures"))).Data);

        // The same file now imports in full, which shows that neither ended import kept a write
        // open.
        Assert.Equal(RoutineFinalResultEnum.completed, (await s.ImportMeasures()).RoutineFinalResultEnumId);
        Assert.Equal(6, (await s.Mediator.Send(new GetTableDataQuery("measures", 0))).Data.Rows.Count);
    }

    [Fact]
    public async Task ImportThatFailsOnTheWayEndsInError()
    {
        // MariaDB only: both failure cases below depend on its handling.
        var s = new Session("mysql");
        // Creates measures with X typed from the shared CSV's numbers, which the append below then
        // breaks.
        await s.ImportMeasures();
        // MariaDB refuses the text "n/a" in the numeric column X when the rows are moved.
        Directory.CreateDirectory(Path.Combine(s.Folder, "more"));
        var appendSettings = Session.Settings;
        appendSettings.TableExistsPolicy = ImportSettingsTableExistsEnum.append;
        var appended = await s.Mediator.Send(new ImportFileCommand(s.WriteFile("more/measures.csv", "Name,X,Y,Z\nh,n/a,8,70\n"), appendSettings));
        // A failure while rows are moved ends in error, unlike the cancelled result of a refusal
        // or a user stop.
        Assert.Equal(RoutineFinalResultEnum.error, appended.RoutineFinalResultEnumId);

        // "order" is a word of SQL: the MySQL repository cannot create a table of that name.
        var order = await s.Mediator.Send(new ImportFileCommand(s.WriteFile("order.csv", "Name,Qty\npen,2\n"), Session.Settings, s.Reporter));
        Assert.Equal(RoutineFinalResultEnum.error, order.RoutineFinalResultEnumId);
        // The log has no final-table line, so the failure comes before that table is created.
        Assert.DoesNotContain(s.Reporter.ReportedList, l => l.LogTxt == "Final table order created");

        // A column named "From", another word of SQL, stops it at the temporary table.
        var routes = await s.Mediator.Send(new ImportFileCommand(s.WriteFile("routes.csv", "From,To,Km\nGraz,Wien,200\n"), Session.Settings));
        // The import ends in error, the same result as the reserved table name.
        Assert.Equal(RoutineFinalResultEnum.error, routes.RoutineFinalResultEnumId);
    }

    [Theory]
    [InlineData("sqlite")]
    [InlineData("mysql")]
    public async Task ExportsQueryAndTableStatisticsToFiles(string provider)
    {
        var s = new Session(provider);
        await s.ImportMeasures();
        // WHERE keeps Y = 5 (rows c and e) and X IS NULL (row f), sorted by name, giving three
        // data lines.
        var settings = new ExportSettings
        {
            Sql = "SELECT Name, X FROM measures WHERE Y = 5 OR X IS NULL ORDER BY Name",
            FilePath = Path.Combine(s.Folder, "out.csv"),
            Delimiter = ImportSettingsDelimiterEnum.Semicolon,
            FirstLineIsColumnNames = true,
            NullValue = "NULL"
        };
        // A null result means the export succeeded. The second argument is left empty.
        Assert.Null(await s.Mediator.Send(new ExportFileCommand(settings, "")));
        // The semicolon delimiter and a header line are used, and NullValue is written for row f's
        // missing X.
        Assert.Equal(["Name;X", "c;3", "e;5", "f;NULL"], File.ReadAllLines(settings.FilePath));
        // WrittenLines counts the three data lines but not the header.
        Assert.Equal(3, settings.ExportResult.WrittenLines);

        string statFile = Path.Combine(s.Folder, "stat.csv");
        // One line for each numeric column: Name is left out, and X, Y and Z follow in the table's
        // column order.
        var stat = await s.Mediator.Send(new ExportTableStatisticsCommand("measures", statFile, ImportSettingsDelimiterEnum.Comma));
        Assert.True(stat.Successfull);
        var lines = File.ReadAllLines(statFile);
        Assert.StartsWith("ColumnName,", lines[0]);
        Assert.Contains("Mean", lines[0].Split(','));
        Assert.Equal(["X", "Y", "Z"], lines.Skip(1).Select(l => l.Split(',')[0]));

        // A value or title holding the delimiter or a quote is quoted, its quotes doubled.
        settings = new ExportSettings
        {
            Sql = "SELECT 'x,y' AS V, 'say \"hi\"' AS W, Name FROM measures WHERE Name = 'a'",
            FilePath = Path.Combine(s.Folder, "quoted.csv"),
            Delimiter = ImportSettingsDelimiterEnum.Comma,
            FirstLineIsColumnNames = true
        };
        Assert.Null(await s.Mediator.Send(new ExportFileCommand(settings, "")));
        // "x,y" holds the delimiter, so it is quoted; say "hi" holds quotes, so it is quoted with
        // each inner quote doubled; a needs neither.
        Assert.Equal(["V,W,Name", "\"x,y\",\"say \"\"hi\"\"\",a"], File.ReadAllLines(settings.FilePath));
        // With a space delimiter, statistic titles that contain spaces are quoted in the header
        // line.
        Assert.True((await s.Mediator.Send(new ExportTableStatisticsCommand("measures", statFile, ImportSettingsDelimiterEnum.Space))).Successfull);
        Assert.Contains(" \"Mode (Minimum)\" ", File.ReadAllLines(statFile)[0]);
    }

    [Theory]
    [InlineData("sqlite")]
    [InlineData("mysql")]
    public async Task CreatesRenamesCopiesAndDropsTablesAndColumns(string provider)
    {
        var s = new Session(provider);
        await s.ImportMeasures();
        var m = s.Mediator;
        var cols = new Dictionary<int, ImportFile_TableColumn>
        {
            [0] = new() { Name = "Code", TableColumnType = DataTypeEnum._nvarchar },
            [1] = new() { Name = "Amount", TableColumnType = DataTypeEnum._int }
        };
        // The dictionary keys order the columns, Code first and Amount second; the third argument
        // is false.
        Assert.True((await m.Send(new CreateTableCommand("items", cols, false))).Successfull);
        Assert.True((await m.Send(new RenameTableCommand("items", "goods"))).Successfull);
        Assert.True((await m.Send(new RenameColumnCommand("goods", "Amount", "Qty"))).Successfull);
        Assert.True((await m.Send(new DropColumnCommand("goods", "Code"))).Successfull);
        var goods = (await m.Send(new GetTableDefinitionByTableNameQuery("goods"))).Data;
        // After the rename and the drop, only Qty remains.
        Assert.Equal(["Qty"], goods.Columns.Select(c => c.Name));

        // Y >= 5 matches c, e and f (5, 5 and 7), giving three rows.
        Assert.True((await m.Send(new CopyDataToNewTableByQueryCommand("bigy", "SELECT Name, Y FROM measures WHERE Y >= 5"))).Successfull);
        Assert.Equal(3, (await m.Send(new GetTableDataQuery("bigy", 0))).Data.Rows.Count);
        var nameAndY = new Dictionary<int, ImportFile_TableColumn> { [0] = new() { Name = "Name" }, [1] = new() { Name = "Y" } };
        // Only Name and Y, given by name, are moved. All six measures rows join bigy's three,
        // making nine.
        Assert.True((await m.Send(new MoveDataToOtherTableCommand("measures", "bigy", nameAndY))).Successfull);
        Assert.Equal(9, (await m.Send(new GetTableDataQuery("bigy", 0))).Data.Rows.Count);
        Assert.True((await m.Send(new DropTableCommand("goods"))).Successfull);
        // goods is gone and bigy and measures remain. The list is sorted first, so the order the
        // query returns does not matter.
        Assert.Equal(["bigy", "measures"], (await m.Send(new GetAllTablesQuery())).Data.OrderBy(t => t));
    }

    [Theory]
    [InlineData("sqlite")]
    [InlineData("mysql")]
    public async Task ComputesColumnStatisticsCorrelationsFrequenciesAndMissingValues(string provider)
    {
        var s = new Session(provider);
        await s.ImportMeasures();
        var m = s.Mediator;

        // Y = 2,4,5,4,5,7: mean 4.5, median (4+5)/2, modes 4 and 5, population variance 13.5/6.
        var stat = (await m.Send(new GetColumnStatisticResultsQuery("measures", "Y"))).Data.StatisticsItemList
            .ToDictionary(i => i.Title, i => decimal.Parse(i.Value, System.Globalization.CultureInfo.InvariantCulture));
        Assert.Equal(7m, stat["Maximum"]);
        Assert.Equal(2m, stat["Minimum"]);
        Assert.Equal(4.5m, stat["Mean"]);
        Assert.Equal(4.5m, stat["Median"]);
        Assert.Equal(4m, stat["Mode (Minimum)"]);
        Assert.Equal(5m, stat["Mode (Maximum)"]);
        // Deviations from 4.5 squared are 6.25, 0.25, 0.25, 0.25, 0.25 and 6.25, which sum to
        // 13.5; divided by 6 this gives 2.25.
        Assert.Equal(2.25m, stat["Variance"]);
        // The square root of 2.25.
        Assert.Equal(1.5m, stat["Standard Deviation"]);

        // X = 1..5 and one missing value: the median leaves the missing one out.
        var statX = (await m.Send(new GetColumnStatisticResultsQuery("measures", "X"))).Data.StatisticsItemList;
        // Sorted X is 1, 2, 3, 4, 5, and the middle of five values is 3.
        Assert.Equal(3m, decimal.Parse(statX.Single(i => i.Title == "Median").Value, System.Globalization.CultureInfo.InvariantCulture));

        // Pearson: Sxy = 1030 - 27*200/6 = 130, Sxx = 13.5, Syy = 1933.33 -> 130 / sqrt(26100).
        decimal pearson = (await m.Send(new GetPearsonCorrelationCoefficientQuery("measures", "Y", "Z"))).Data;
        // 130 / sqrt(13.5 * 1933.33) = 130 / 161.55, about 0.8047.
        Assert.Equal(0.8047m, Math.Round(pearson, 4));
        // Spearman with average ranks Y 1,2.5,4.5,2.5,4.5,6 and Z 1,2.5,2.5,4,5,6: sum d^2 = 6.5.
        decimal spearman = (await m.Send(new GetSpearmanRhoCorrelationCoefficientQuery("measures", "Y", "Z"))).Data;
        // 1 - 6 * 6.5 / (6 * 35) = 1 - 39/210, about 0.8143.
        Assert.Equal(0.8143m, Math.Round(spearman, 4));
        // Spearman of X and Y leaves out row f, X missing: ranks X 1..5, Y 1,2.5,4.5,2.5,4.5, sum d^2 = 5.
        decimal spearmanXY = (await m.Send(new GetSpearmanRhoCorrelationCoefficientQuery("measures", "X", "Y"))).Data;
        // With n = 5: 1 - 6 * 5 / (5 * 24) = 1 - 30/120 = 0.75.
        Assert.Equal(0.75m, Math.Round(spearmanXY, 4));

        var freq = (await m.Send(new GetFrequencyDistributionQuery("measures", "Y"))).Data;
        // Distinct Y values in ascending order with their counts.
        Assert.Equal([(2m, 1), (4m, 2), (5m, 2), (7m, 1)], freq.Select(f => (f.Value, f.Frequency)));
        // The percent runs up to 100: each value adds its share to those below it.
        Assert.Equal([16.67m, 50m, 83.33m, 100m], freq.Select(f => Math.Round(f.FreqPercent, 2)));

        var columns = (await m.Send(new GetTableColumnInfoListByTableNameQuery("measures"))).Data
            .Where(c => c.ColumnName is "X" or "Y").ToList();
        // The percentage of missing values per column, keyed by name: X misses 1 of 6, which is
        // 16.67; Y misses none.
        var missing = (await m.Send(new GetMissingValueDataQuery(columns))).Data;
        Assert.Equal(16.67m, Math.Round(missing["X"], 2));
        Assert.Equal(0m, missing["Y"]);
    }

    [Theory]
    [InlineData("sqlite")]
    [InlineData("mysql")]
    public async Task ImportsAndComputesStatisticsUnderCommaDecimalCulture(string provider)
    {
        var culture = System.Globalization.CultureInfo.CurrentCulture;
        // The German culture writes decimals with a comma, while the CSV uses points.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try
        {
            var s = new Session(provider);
            // P holds 1.5, 2, 2.5 and 2.5, written with points.
            await s.Mediator.Send(new ImportFileCommand(s.WriteFile("prices.csv", "Name,P\na,1.5\nb,2\nc,2.5\nd,2.5\n"), Session.Settings));
            // P must still come out numeric under the comma culture.
            Assert.True((await s.Mediator.Send(new GetTableColumnInfoListByTableNameQuery("prices"))).Data.Single(c => c.ColumnName == "P").IsNumeric());
            // P = 1.5,2,2.5,2.5: median 2.25, modes 2.5, variance 0.6875/4, each statistic once.
            var stat = (await s.Mediator.Send(new GetColumnStatisticResultsQuery("prices", "P"))).Data.StatisticsItemList
                .ToDictionary(i => i.Title, i => decimal.Parse(i.Value));
            // The middle two of the sorted values, (2 + 2.5) / 2.
            Assert.Equal(2.25m, stat["Median"]);
            Assert.Equal(2.5m, stat["Mode (Minimum)"]);
            // The mean is 2.125. The squared deviations 0.390625, 0.015625, 0.140625 and 0.140625
            // sum to 0.6875; divided by 4 this gives 0.171875.
            Assert.Equal(0.171875m, stat["Variance"]);
        }
        finally
        {
            // Restored in finally, so a failed assertion does not leave the thread on the German
            // culture.
            System.Globalization.CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public async Task SqliteColumnWithASpaceInItsNameGetsStatistics()
    {
        var s = new Session("sqlite");
        await s.ImportMeasures();
        // The bracketed alias gives the new SQLite table a column whose name contains a space.
        Assert.True((await s.Mediator.Send(new CopyDataToNewTableByQueryCommand("spaced", "SELECT X AS [X value] FROM measures"))).Successfull);
        var stat = (await s.Mediator.Send(new GetColumnStatisticResultsQuery("spaced", "X value"))).Data;
        // Row f's missing X carries over into the new table, so there is one missing value.
        Assert.Equal("1", stat.StatisticsItemList.Single(i => i.Title == "Missing Values").Value);
    }

    [Fact]
    public async Task MySqlInsertReadsDatesInTheGivenFormat()
    {
        var s = new Session("mysql");
        var cols = new Dictionary<int, ImportFile_TableColumn> { [0] = new() { Name = "Day", TableColumnType = DataTypeEnum._datetime } };
        Assert.True((await s.Mediator.Send(new CreateTableCommand("days", cols, false))).Successfull);
        // Day, month and four-digit year, separated by dashes, with no time part.
        var dayMonthYear = new DateFormatParameters(DateFormatEnum.day_month_year, DateFormat_SeperatorEnum.Dash,
            DateFormat_YearEnum.FourDigits, TimeFormatEnum.none, DateFormat_HourEnum.TwentyFourBase, false);
        foreach (string day in new[] { "15-01-2024", "05-02-2024" })
        {
            // Each insert fills column 0 from the same column map the table was made with; the
            // date format decides how the text is read.
            Assert.True((await s.Mediator.Send(new InsertIntoCommand("days", new() { [0] = day }, cols, [], true, dayMonthYear))).Successfull);
        }
        var data = (await s.Mediator.Send(new GetTableDataQuery("days", 0))).Data;
        // Read as day-month, 15-01-2024 gives 15 January and 05-02-2024 gives 5 February.
        Assert.Equal([new DateTime(2024, 1, 15), new DateTime(2024, 2, 5)], data.Rows.Cast<DataRow>().Select(r => r["Day"] as DateTime?));
    }

    [Fact]
    public async Task MySqlBigintColumnGetsStatistics()
    {
        // MySQL names the type "bigint" in the schema; read as unknown, the column had no statistics.
        var s = new Session("mysql");
        await s.ImportMeasures();
        // CAST AS SIGNED makes N a bigint column holding Z's values.
        Assert.True((await s.Mediator.Send(new CopyDataToNewTableByQueryCommand("bigz", "SELECT CAST(Z AS SIGNED) AS N FROM measures"))).Successfull);
        var column = (await s.Mediator.Send(new GetTableColumnInfoListByTableNameQuery("bigz"))).Data.Single();
        Assert.Equal(DataTypeEnum._bigint, column.DataType);
        var stat = (await s.Mediator.Send(new GetColumnStatisticResultsQuery("bigz", "N"))).Data;
        // Z's largest value is 60.
        Assert.Equal("60", stat.StatisticsItemList.Single(i => i.Title == "Maximum").Value);
    }
}
