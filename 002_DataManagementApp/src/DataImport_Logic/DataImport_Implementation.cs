/*
 * Imports a delimited text file into a database table, and builds a preview of such a file.
 * ImportFile reads the file line by line and takes column names from the first line or generates
 * them. It inserts the rows, inside one transaction, into a temporary table named from a new GUID.
 * After the commit it picks a type for each column, then creates, replaces or extends the target
 * table according to the table-exists policy. It moves the rows over and drops the temporary table
 * in its finally block. RunImportPrecheck reads the same format into column definitions and, on
 * request, a DataTable, while CountLinesSmarter supplies the line total that ImportFile spreads
 * its 0 to 90 progress range over.
 */
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using DataManagementApp.Database_Logic;
using DataManagementApp.Database_Logic.Commands;
using DataManagementApp.Database_Logic.Queries;
using DataManagementApp.Entities;
using DataManagementApp.Interfaces;
using DataManagementApp.Properties;
using MediatR;
using ZalraVia.ImportExport;
using RhoLogic;
using RhoLogic.Dto;
using CaldeNor;

namespace DataManagementApp.DataImport_Logic;
/// <summary>
/// Static helpers behind the import commands; every method gets its repository and request as
/// arguments, so no state is kept between calls.
/// </summary>
public static class DataImport_Implementation
{
    /// <summary>
    /// Byte values that CountLinesSmarter compares against; NULL marks that no line-end byte has
    /// been chosen yet, and a last byte of zero adds no extra line.
    /// </summary>
    const char CR = '\r';
    const char LF = '\n';
    const char NULL = '\0';

    /// <summary>
    /// Runs a full import and returns a RoutineFinalResult whose RoutineIdentity is the final table
    /// name. Rows first go into a temporary table inside a transaction, and the target table is
    /// dropped, created or extended only after the commit. A file that fails while its rows are
    /// being read therefore leaves the target untouched. Early returns inside the try block still
    /// pass through the finally block.
    /// </summary>
    internal static async Task<RoutineFinalResult> ImportFile(IDatabase_Repository repository, ImportFileCommand request)
    {
        // The target name is the file name without its extension, so a path ending in sales.csv
        // gives sales.
        string tableName = GetTableNameByFilename(request.FilePath);
        // The temporary name is CR followed by a new GUID with its dashes turned into underscores,
        // so it differs on every run.
        string tempTableName = "CR" + Guid.NewGuid().ToString().Replace("-", "_");
        // A name the database rejects is replaced by UntitledTable, with a number appended until
        // no table of that name exists.
        if (!(await DatabaseImplementation.ValidateTableName(repository, new ValidateTableNameQuery(tableName))).Data)
        {
            string previousTableName = tableName;
            tableName = "UntitledTable";
            for (int i = 1; (await DatabaseImplementation.TableExists(repository, new TableExistsQuery(tableName))).Data; )
            {
                // Each pass cuts off as many trailing characters as the counter has digits, then
                // appends the next counter, so a name ending in 9 becomes one ending in 10, and
                // one ending in 10 becomes one ending in 11.
                tableName = tableName[..^i.ToString().Length];
                i++;
                tableName += i.ToString();
            }

            request.Reporter?.ReportProgress(0, 1, string.Format(Resources.DataExport_Implementation_TableNameNotValid, previousTableName, tableName), LineState.WARNING, LineType.NORMAL);
        }

        request.Reporter?.ReportProgress(0, 1, string.Format(Resources.ImportRoutine_StartImportingFile, request.FilePath), LineState.INFO, LineType.NORMAL);
        RoutineFinalResult r = new RoutineFinalResult();
        r.RoutineIdentity = tableName;
        // override_ ends up true for the createDifferent, override_ and append policies. It
        // affects only the final status and, under the override_ policy, whether the existing
        // table is dropped. append switches from creating the table to adding its missing columns.
        bool override_ = false;
        bool append = false;
        ResponseResult<bool> tableExists = await repository.TableExists(tableName);
        if (tableExists.Data)
        {
            // The cancel policy returns before the try block, so no transaction or temporary table
            // exists yet and nothing is cleaned up.
            if (request.Settings.TableExistsPolicy == ImportSettingsTableExistsEnum.cancel)
            {
                request.Reporter?.ReportProgress(100, 1, string.Format(Resources.ImportRoutine_TableExistsIgnored, tableName), LineState.WARNING, LineType.NORMAL);
                return new RoutineFinalResult()
                {
                    Exceptions = null,
                    RoutineFinalResultEnumId = RoutineFinalResultEnum.cancelled,
                    RoutineIdentity = tableName,
                    FinalMessage = ""
                };
            }
            else if (request.Settings.TableExistsPolicy == ImportSettingsTableExistsEnum.stop)
            {
                // Unlike cancel, stop records an exception and a final message, although both end
                // with the cancelled status.
                string m = string.Format(Resources.ImportRoutine_TableExistsStopProcess, tableName);
                request?.Reporter?.ReportProgress(100, 1, new ProgressReportData(m, "", LineState.ERROR, ProgressState.FINISHED));
                r.AddException(new Exception("TableExists"), m);
                r.FinalMessage = m;
                r.RoutineFinalResultEnumId = RoutineFinalResultEnum.cancelled;
                return r;
            }
            else if (request.Settings.TableExistsPolicy == ImportSettingsTableExistsEnum.createDifferent)
            {
                // createDifferent takes the first free name of the form tableName plus 1, 2, and
                // so on, and RoutineIdentity follows the new name.
                string newTableName = await GetNewTableName(repository, tableName);
                request.Reporter?.ReportProgress(0, 1, string.Format(Resources.ImportRoutine_TableExistsCreateWithDifferentName, tableName, newTableName), LineState.WARNING, LineType.NORMAL);

                tableName = newTableName;
                r.RoutineIdentity = newTableName;
                override_ = true;
            }
            else if (request.Settings.TableExistsPolicy == ImportSettingsTableExistsEnum.override_)
            {
                request.Reporter?.ReportProgress(0, 1, string.Format(Resources.ImportRoutine_TableExistsOverride, tableName), LineState.WARNING, LineType.NORMAL);
                override_ = true;
            }
            else if (request.Settings.TableExistsPolicy == ImportSettingsTableExistsEnum.append)
            {
                append = true;
                request.Reporter?.ReportProgress(0, 1, string.Format(Resources.ImportRoutine_TableExistsAppend, tableName), LineState.WARNING, LineType.NORMAL);
                // append also sets override_, so a successful append ends with the override_
                // status rather than completed.
                override_ |= true;
            }
        }

        // The delimiter as a char array for splitting data rows. The first line is split with the
        // string form, which yields the same fields for these one-character delimiters.
        char[] splitChars = string.Join("", GetDelimiterByEnum(request.Settings.Delimiter)).ToArray();
        Dictionary<int, ImportFile_TableColumn> cols = [];
        int index = 0;
        int lineInserted = 0;
        decimal totalLines = 0;
        Stopwatch stopWatch = new Stopwatch();
        int lastLine = 0;
        bool errorPriorToImport = false;
        stopWatch.Start();
        DbTransaction? transaction = null;
        try
        {
            // Registering the code-pages provider makes legacy code pages available through
            // Encoding.GetEncoding; the encodings fetched here are not kept. The reader below
            // starts from Encoding.Default, UTF-8 on this runtime, and switches when the file
            // begins with a byte order mark.
            System.Text.CodePagesEncodingProvider.Instance.GetEncoding(1143);
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
            System.Text.Encoding.GetEncoding(20107);

            using StreamReader reader = new StreamReader(request.FilePath, System.Text.Encoding.Default, detectEncodingFromByteOrderMarks: true);
            string? row = "";
            // Counting reads the base stream to its end before the reader has buffered anything,
            // so Position is reset to 0 afterwards; without the reset ReadLine would find no data.
            totalLines = CountLinesSmarter(reader.BaseStream);
            // Rows share 90 progress points, so 450 lines give 0.2 per line. An empty file gives a
            // total of 0, and the decimal division then throws, which the outer catch reports as a
            // bad file format.
            decimal increments = 90 / totalLines;
            decimal currentIncrement = 0;
            reader.BaseStream.Position = 0;

            // One transaction covers the creation of the temporary table and every row insert; it
            // is committed after the loop or disposed in the finally block.
            transaction = (await repository.GetTransactionObject()).Data;
            while ((row = reader.ReadLine()) != null)
            {
                // Cancellation is checked once per line, before the line is split.
                if (request.Reporter?.CancelPending == true)
                {
                    request.Reporter?.ReportProgress(100, 1, Resources.DataImport_Implementation_RoutineStoppedManually, LineState.ERROR, LineType.NORMAL);
                    r.FinalMessage = Resources.DataImport_Implementation_RoutineStoppedManually;
                    r.RoutineFinalResultEnumId = RoutineFinalResultEnum.cancelled;
                    // The finally block rolls the rows back and drops the temporary table.
                    return r;
                }
                string[] arr = row.Split(GetDelimiterByEnum(request.Settings.Delimiter));
                // The first line, whatever its content, defines the columns and triggers creation
                // of the temporary table; with FirstLineIsColumnNames off, it is also inserted as
                // data further down.
                if (index == 0)
                {
                    if (request.Settings.FirstLineIsColumnNames)
                    {
                        // Header fields become the names; otherwise names Col0, Col1 and so on are
                        // generated, one per field of the first line.
                        cols = GetColumnNames(arr);
                    }
                    else if (!request.Settings.FirstLineIsColumnNames)
                    {
                        cols = GetColumnNames(arr.Length);
                    }
                    // A validation failure returns cancelled before the temporary table exists,
                    // and each validation message is reported on its own line.
                    ResponseResult<bool> validateColsResult = await ValidateColumnsBeforeImport(repository, cols.Select(t => t.Value.Name).ToList(), request.FilePath);
                    if (!(validateColsResult?.Successfull == true) || !(validateColsResult?.Data == true))
                    {
                        validateColsResult?.MessageList?.ForEach(message => request?.Reporter?.ReportProgress(100, 1, new ProgressReportData(message, "", LineState.ERROR, ProgressState.FINISHED)));
                        r.FinalMessage = Resources.DataImport_Implementation_ColumnNameValidationFailed;
                        r.RoutineFinalResultEnumId = RoutineFinalResultEnum.cancelled;
                        r.Exceptions.Add(new ExtendedException()
                        {
                            CustomMessage = Resources.DataImport_Implementation_ColumnNameValidationFailed,
                            Exception = new(Resources.DataImport_Implementation_ColumnNameValidationFailed)
                        });
                        return r;
                    }

                    // The temporary table gets the columns, all typed nvarchar at this point, and
                    // is created inside the transaction. Its third argument is false where the
                    // final table gets AddIdentityColumn.
                    ResponseResult? createTable = await repository.CreateTable(tempTableName, cols, false, transaction);
                    if (!(createTable?.Successfull == true))
                    {
                        string cerrorMessage = string.Format(Resources.DataImport_Implementation_CreateTableFailed, createTable?.MessageList?.First());
                        request?.Reporter?.ReportProgress(100, 1, new ProgressReportData(cerrorMessage, createTable?.MessageList?.First() ?? "", LineState.ERROR, ProgressState.ERROR));
                        r.FinalMessage = cerrorMessage;
                        r.RoutineFinalResultEnumId = RoutineFinalResultEnum.error;
                        return r;
                    }
                }

                // Empty lines are skipped but still advance index and the progress value, so they
                // count toward NumberOfLinesToImport.
                if (!string.IsNullOrEmpty(row))
                {
                    if (index > 0 || !request.Settings.FirstLineIsColumnNames)
                    {
                        //insert row into table
                        Dictionary<int, string> dValues = [];
                        int i = 0;
                        // Fields are keyed by position 0, 1, 2 and so on, the same keys that cols
                        // uses for its columns.
                        foreach (string value in row.Split(splitChars))
                        {
                            dValues.Add(i, value); i++;
                        }
                        try
                        {
                            ResponseResult? resultInsertInto = await repository.InsertInto(tempTableName, dValues, cols, request.Settings.NullValueList, request.Settings.EmptyAsNull, request.Settings.DateFormatSettings, transaction);
                            if (resultInsertInto?.Successfull == true)
                            {
                                // A progress line is reported when the integer percentage changes
                                // or when the line index is a multiple of 1000. At 0.2 per line,
                                // for example, the percentage changes every fifth row.
                                if (lastLine != (int)currentIncrement || index % 1000 == 0)
                                {
                                    lastLine = (int)currentIncrement;
                                    request.Reporter?.ReportProgress((int)currentIncrement, 1, string.Format(Resources.ImportRoutine_LineInsertedIntoTable, index.ToString("#,#")), LineState.NEUTRAL, LineType.NORMAL);
                                }
                            }
                            else
                            {
                                // A failed insert result is only reported. Unlike an exception, it
                                // adds nothing to r.Exceptions, so on its own it does not turn the
                                // final status to warning.
                                string message = string.Format(Resources.ImportRoutine_ErrorInsertRow, index, resultInsertInto?.MessageList?.Count > 0 ? resultInsertInto.MessageList.First() : "");
                                request.Reporter?.ReportProgress((int)currentIncrement, 1, message, LineState.ERROR, LineType.NORMAL);
                            }
                            // lineInserted counts every insert call that returned, whether it
                            // succeeded or not; a thrown exception skips the count.
                            lineInserted++;
                        }
                        catch (Exception ex)
                        {
                            // An exception on one row is recorded and the loop goes on with the
                            // next line; rows already inserted stay in the transaction.
                            string message = string.Format(Resources.ImportRoutine_ErrorInsertRow, index, ex.Message);
                            request.Reporter?.ReportProgress((int)currentIncrement, 1, message, LineState.ERROR, LineType.NORMAL);
                            r.AddException(ex, message);
                        }
                    }
                }

                index++;
                currentIncrement += increments;
                // NumberOfLinesToImport counts file lines, header and empty lines included; a
                // value of 0 or less imports the whole file.
                if (request.NumberOfLinesToImport > 0 && index >= request.NumberOfLinesToImport)
                {
                    break;
                }
            }
            reader.Close();
            // On a failed commit the method returns an error result with a null exception list and
            // an empty message. The finally block still disposes the transaction and drops the
            // temporary table.
            ResponseResult commitResult = await repository.CommitTransaction(transaction);
            if (!commitResult.Successfull)
            {
                return new RoutineFinalResult()
                {
                    Exceptions = null,
                    RoutineFinalResultEnumId = RoutineFinalResultEnum.error,
                    RoutineIdentity = tableName,
                    FinalMessage = ""
                };
            }
            // The transaction is disposed and set to null here, so the finally block does not
            // dispose it a second time.
            await repository.DisposeTransaction(transaction);
            transaction = null;
            request.Reporter?.ReportProgress(90, 1, string.Format(Resources.ImportRoutine_LinesProcessed, totalLines, lineInserted, tableName), LineState.INFO, LineType.NORMAL);

            request.Reporter?.ReportProgress(90, 1, Resources.ImportRoutine_FindBestDataType, LineType.NORMAL);
            // Appending keeps the existing table's column types, so types are chosen only when a
            // table is to be created.
            if (!append)
            {
                foreach (int key in cols.Keys)
                {
                    // A column definition suggestion of the request gives the type; the other
                    // columns get the type their data suggests.
                    ResponseResult<DataTypeEnum> result = request.ColumnDefinitionSuggestionDic.TryGetValue(key, out ImportFile_TableColumn? suggestion)
                        ? ResponseResult<DataTypeEnum>.Succeed(suggestion.TableColumnType)
                        : await repository.GetDataTypeSuggestionByColumnName(tempTableName, cols[key].Name, request.Settings.DateFormatSettings);
                    // When no type is found, the column falls back to nvarchar and a warning is
                    // reported at level 2.
                    if (!(result?.Successfull == true))
                    {
                        cols[key].TableColumnType = DataTypeEnum._nvarchar;
                        var data = new ProgressReportData()
                        {
                            LogTxt = string.Format(Resources.ImportRoutine_FailFindingBestTypeForColumn, cols[key].Name, cols[key].TableColumnType.ToString(), result?.MessageList?.First() ?? ""),
                            AdditionalTxt = result?.MessageList?.First() ?? "",
                            Level = 1,
                            State = LineState.WARNING,
                        };
                        request.Reporter?.ReportProgress(90, 2, data);
                    }
                    else
                    {
                        cols[key].TableColumnType = result.Data;
                    }
                    request.Reporter?.ReportProgress(90, 1, string.Format(Resources.ImportRoutine_FindBestDataTypeForColumn, cols[key].Name, cols[key].TableColumnType.ToString()), LineType.NORMAL);
                }
            }
            try
            {
                // Only the override_ policy drops the existing table. createDifferent already uses
                // a free name, and append keeps the table.
                if (override_ && request.Settings.TableExistsPolicy == ImportSettingsTableExistsEnum.override_)
                {
                    ResponseResult? dropTable = await repository.DropTable(tableName);
                    if (!(dropTable?.Successfull == true))
                    {
                        throw new Exception(dropTable?.MessageList?.FirstOrDefault());
                    }
                }
                request.Reporter?.ReportProgress(90, 1, Resources.ImportRoutine_FindBestDataType, LineType.NORMAL);
                ResponseResult? finalTable;
                if (!append)
                {
                    // The final table is created outside the transaction, with the identity column
                    // setting; for append, only the columns it lacks are added.
                    finalTable = await repository.CreateTable(tableName, cols, request.Settings.AddIdentityColumn, null);
                }
                else
                {
                    finalTable = await repository.AddMissingColumns(tableName, cols);
                }
                if (!(finalTable?.Successfull == true))
                {
                    throw new Exception(finalTable?.MessageList?.FirstOrDefault());
                }
                request.Reporter?.ReportProgress(95, 1, string.Format(Resources.ImportRoutine_FinalTableCreated, tableName), LineType.NORMAL);
            }
            catch (Exception ex)
            {
                string m = Resources.ImportRoutine_TableCreationFailed;
                r.AddException(ex, m);
                r.FinalMessage = m;
                r.RoutineFinalResultEnumId = RoutineFinalResultEnum.error;
                // Setting this flag keeps the temporary table, so the rows loaded into it are not
                // lost. The move below is not attempted, so no rows go into a table left in place.
                errorPriorToImport = true;
                return r;
            }

            try
            {
                // The move gets cols with their chosen types, together with the same date format
                // settings used for the inserts.
                ResponseResult? result = await repository.MoveDataToOtherTable(tempTableName, tableName, cols, request.Settings.DateFormatSettings);
                if (result?.Successfull == true)
                {
                    request.Reporter?.ReportProgress(95, 1, string.Format(Resources.ImportRoutine_DataMigrateFromTempTable, tableName), LineType.NORMAL);
                }
                else
                {
                    // The first message is appended to the headline, and each other message is
                    // reported on its own line; any later message equal to the first is skipped
                    // too.
                    string m1 = Resources.ImportRoutine_ModingDataFromTempTableFailed;
                    string m2 = "- " + result?.MessageList?.First();
                    string m = m1 + m2;
                    request.Reporter?.ReportProgress(95, 1, m, LineState.ERROR, LineType.NORMAL);
                    if (result?.MessageList?.Count > 1)
                    {
                        foreach (string message in result?.MessageList)
                        {
                            if (message != result?.MessageList?.First())
                            {
                                request.Reporter?.ReportProgress(95, 1, message, LineState.ERROR, LineType.NORMAL);
                            }
                        }
                    }
                    r.FinalMessage = m;
                    // A failed move keeps the temporary table with the committed rows, while the
                    // final table, already created or extended, stays in place without them.
                    errorPriorToImport = true;
                    r.RoutineFinalResultEnumId = RoutineFinalResultEnum.error;
                }
            }
            catch (Exception ex)
            {
                string m1 = Resources.ImportRoutine_ModingDataFromTempTableFailed;
                r.AddException(ex, m1);
                r.FinalMessage = m1;
                r.RoutineFinalResultEnumId = RoutineFinalResultEnum.error;
                errorPriorToImport = true;
            }
        }
        catch (Exception ex)
        {
            // Any other exception from reading the file, the row loop, the commit or type
            // selection ends here with the same message, whatever its cause.
            string message = "Bad file format.";
            request.Reporter?.ReportProgress(100, 1, message, LineState.ERROR, LineType.NORMAL);
            r.AddException(ex, message);
            r.RoutineFinalResultEnumId = RoutineFinalResultEnum.error;
        }
        finally
        {
            // The finally block also runs on the early returns above, so a transaction still open
            // is rolled back and released, and the temporary table is dropped in those cases too,
            // unless a table-creation or move failure flagged it to be kept.
            await repository.DisposeTransaction(transaction);
            // The drop is attempted even when the temporary table was never created, as after a
            // column validation failure.
            if (!errorPriorToImport)
            {
                await repository.DropTable(tempTableName);
                request.Reporter?.ReportProgress(100, 1, Resources.ImportRoutine_TempTableDroped, LineType.NORMAL);
            }
        }
        // An error status set above, by a failed move or file read, stays. Otherwise any recorded
        // exception, such as one from a failed row, sets the final status to warning.
        if (r.RoutineFinalResultEnumId == RoutineFinalResultEnum.error)
        {
        }
        else if (r.Exceptions.Count > 0)
        {
            r.RoutineFinalResultEnumId = RoutineFinalResultEnum.warning;
        }
        else if (override_)
        {
            // createDifferent, override_ and append all end here when nothing failed and no
            // exception was recorded.
            r.RoutineFinalResultEnumId = RoutineFinalResultEnum.override_;
        }
        else
        {
            r.RoutineFinalResultEnumId = RoutineFinalResultEnum.completed;
        }
        stopWatch.Stop();
        // Minutes and Seconds are TimeSpan components, so 75 seconds is reported as 1 and 15, and
        // whole hours do not appear.
        string message_ = string.Format(Resources.ImportRoutine_FileImportTimeReport, stopWatch.Elapsed.Minutes, stopWatch.Elapsed.Seconds);
        request?.Reporter?.ReportProgress(100, 1, message_, LineState.INFO, LineType.NORMAL);
        return r;
    }

    /// <summary>
    /// Checks every column name for repeats and against the database's naming check, collecting all
    /// problems rather than stopping at the first. The call itself always reports success, and Data
    /// is true only when no name is invalid and none repeats. For names a, b, a, Data is false and
    /// a is listed once as duplicated.
    /// </summary>
    private static async Task<ResponseResult<bool>> ValidateColumnsBeforeImport(IDatabase_Repository repository, List<string> cols, string filePath)
    {
        bool colsValid = true;
        List<string> messageList = [];
        List<string> badCols = [];
        List<string> duplicatedCols = [];
        Dictionary<string, string> dic = [];
        foreach (string col in cols)
        {
            // The dictionary uses the default case-sensitive string comparer, so Name and name do
            // not count as duplicates here.
            if (dic.ContainsKey(col))
            {
                duplicatedCols.Add(col);
            }
            else
            {
                dic.Add(col, col);
            }
            ResponseResult<bool> colResult = await DatabaseImplementation.ValidateColumnName(repository, new ValidateColumnNameQuery(col));
            // A failed check adds a message for that column at once, while a name that is only
            // invalid is collected silently; both kinds appear in the summary message below.
            if (!(colResult?.Successfull == true))
            {
                badCols.Add(col);
                messageList.Add(string.Format(Resources.DataImport_Implementation_ColumnFailFormat, col));
                colsValid = false;
            }
            else
            {
                if (!colResult.Data)
                {
                    badCols.Add(col);
                }
                colsValid &= colResult.Data;
            }
        }
        if (!colsValid)
        {
            messageList.Add(string.Format(Resources.DataImport_Implementation_ColumnFailFormat, string.Join(",", badCols)));
        }
        if (duplicatedCols.Count() > 0)
        {
            messageList.Add(string.Format(Resources.DataExport_Implementation_DuplicatedColumnsNotAllowed, string.Join(",", duplicatedCols), filePath));
        }
        return new ResponseResult<bool>()
        {
            Successfull = true,
            Data = colsValid && duplicatedCols.Count() == 0,
            MessageList = messageList
        };
    }

    /// <summary>
    /// Tries tableName1, tableName2 and so on and returns the first that does not exist, so Sales
    /// gives Sales2 when Sales1 exists; the bare name is never returned.
    /// </summary>
    private static async Task<string> GetNewTableName(IDatabase_Repository repository, string tableName)
    {
        int index = 1;
        while ((await repository.TableExists(tableName + index.ToString())).Data)
        {
            index++;
        }
        return tableName + index.ToString();
    }

    /// <summary>
    /// Maps the delimiter setting to its character as a string; any value without a case falls back
    /// to a comma.
    /// </summary>
    private static string GetDelimiterByEnum(ImportSettingsDelimiterEnum delimiter)
    {
        switch (delimiter)
        {
            case ImportSettingsDelimiterEnum.comma:
                return ",";
            case ImportSettingsDelimiterEnum.semiColon:
                return ";";
            case ImportSettingsDelimiterEnum.tab:
                return "\t";
            case ImportSettingsDelimiterEnum.space:
                return " ";
            default:
                return ",";
        }
    }

    /// <summary>
    /// Builds one nvarchar column per header field, keyed by its position. A field exactly equal to
    /// table, in that casing only, is renamed table1.
    /// </summary>
    private static Dictionary<int, ImportFile_TableColumn> GetColumnNames(string[] columnNames)
    {
        Dictionary<int, ImportFile_TableColumn> dCols = [];
        int i = 0;
        foreach (string colNameRaw in columnNames)
        {
            string colName = colNameRaw;
            if (colName is "table")
            {
                colName = "table1";
            }
            dCols.Add(i, new ImportFile_TableColumn()
            {
                Name = colName ?? "",
                TableColumnType = DataTypeEnum._nvarchar
            });
            i++;
        }
        return dCols;
    }

    /// <summary>
    /// Generates the names Col0 up to one less than the count, all nvarchar; a count of zero gives
    /// an empty dictionary.
    /// </summary>
    private static Dictionary<int, ImportFile_TableColumn> GetColumnNames(int numberOfColumns)
    {
        Dictionary<int, ImportFile_TableColumn> dCols = [];
        for (int i = 0; i < numberOfColumns; i++)
        {
            dCols.Add(i, new ImportFile_TableColumn()
            {
                Name = "Col" + i.ToString(""),
                TableColumnType = DataTypeEnum._nvarchar
            });
        }
        return dCols;
    }

    /// <summary>
    /// Maps a column type to the CLR type of a DataTable column. unKnown and any value without a
    /// case become string, and both char kinds become char.
    /// </summary>
    private static Type GetDtDataTypeByEnum(DataTypeEnum tableColumnType)
    {
        switch (tableColumnType)
        {
            case DataTypeEnum._nvarchar:
                return typeof(string);
            case DataTypeEnum.unKnown:
                return typeof(string);
            case DataTypeEnum._varchar:
                return typeof(string);
            case DataTypeEnum._bigint:
                return typeof(long);
            case DataTypeEnum._int:
                return typeof(int);
            case DataTypeEnum._datetime:
                return typeof(DateTime);
            case DataTypeEnum._decimal:
                return typeof(decimal);
            case DataTypeEnum._float:
                return typeof(float);
            case DataTypeEnum._image:
                return typeof(System.Drawing.Image);
            case DataTypeEnum._varbinary:
                return typeof(byte[]);
            case DataTypeEnum._char:
                return typeof(char);
            case DataTypeEnum._nchar:
                return typeof(char);
            default:
                return typeof(string);
        }
    }

    private static string GetTableNameByFilename(string filename)
    {
        return Path.GetFileNameWithoutExtension(filename);
    }

    /// <summary>
    /// Maps an encoding setting to a .NET encoding. unicodeUTF8 and utf8 give the same UTF-8
    /// instance, ansi gives Encoding.Default, and none or an unmatched value gives null.
    /// </summary>
    private static System.Text.Encoding? GetEncodingFromEnum(EncodingEnum ee)
    {
        switch (ee)
        {
            case EncodingEnum.unicodeUTF8:
                return System.Text.Encoding.UTF8;
            case EncodingEnum.ascii:
                return System.Text.Encoding.ASCII;
            case EncodingEnum.none:
                return null;
            case EncodingEnum.iso88591:
                return System.Text.Encoding.Latin1;
            case EncodingEnum.utf8:
                return System.Text.Encoding.UTF8;
            case EncodingEnum.ansi:
                return System.Text.Encoding.Default;
            case EncodingEnum.unicodeUTF32:
                return System.Text.Encoding.UTF32;
            case EncodingEnum.bigEndianUnicode:
                return System.Text.Encoding.BigEndianUnicode;
            case EncodingEnum.unicodeUTF16:
                return System.Text.Encoding.Unicode;
            default:
                return null;
        }
    }

    /// <summary>
    /// Reads the file synchronously into column definitions, the proposed table name and, when
    /// ReturnDataByDataTable is set, a DataTable of the later lines, then returns an already
    /// completed task.
    /// </summary>
    internal static Task<FilePreCheckImportResult> RunImportPrecheck(IDatabase_Repository repository, RunImportPrecheckCommand request)
    {
        int index = 0;
        DataTable dt = new DataTable();
        Dictionary<int, ImportFile_TableColumn> cols = [];
        Dictionary<int, Dictionary<int, string>> data = [];
        bool columNamesByBuildBySystem = false;

        // This reader uses StreamReader's default UTF-8 with byte order mark detection. Unlike
        // ImportFile it keeps empty lines, so an empty line becomes a row with one empty field.
        using (StreamReader reader = new StreamReader(request.FilePath))
        {
            string? row = "";
            while ((row = reader.ReadLine()) != null)
            {
                string[] arr = row.Split(GetDelimiterByEnum(request.Settings.Delimiter));
                if (index == 0)
                {
                    if (request.Settings.FirstLineIsColumnNames)
                    {
                        cols = GetColumnNames(arr);
                    }
                    else if (!request.Settings.FirstLineIsColumnNames)
                    {
                        cols = GetColumnNames(arr.Length);
                        columNamesByBuildBySystem = true;
                    }
                }
                else
                {
                    if (request.ReturnDataByDataTable)
                    {
                        // Data rows are keyed by line index, starting at 1; the first line never
                        // becomes data, even when it is not a header.
                        data.Add(index, GetRowData(arr));
                    }
                }

                index++;
                // As in ImportFile, the limit counts the first line too, so a limit of 11 previews
                // at most 10 data lines.
                if (request.NumberOfLinesToImport > 0 && index >= request.NumberOfLinesToImport)
                {
                    break;
                }
            }
            reader.Close();

            string tableName = GetTableNameByFilename(request.FilePath);
            if (request.ReturnDataByDataTable)
            {
                dt = GetDataTable(tableName, cols, data);
            }

            return Task.FromResult(new FilePreCheckImportResult()
            {
                ColumnNameByBuiltBySystem = columNamesByBuildBySystem,
                Columns = cols,
                DbTableName = tableName,
                FilePath = request.FilePath,
                ImportedDt = dt,
            });
        }
    }

    /// <summary>
    /// Builds the preview table: one column per entry of cols, in the dictionary's order, then one
    /// row per data line. Duplicate column names make Columns.Add throw, since a DataTable needs
    /// unique column names. A row with fewer fields leaves the remaining cells as DBNull.
    /// </summary>
    private static DataTable GetDataTable(string tableName, Dictionary<int, ImportFile_TableColumn> cols, Dictionary<int, Dictionary<int, string>> data)
    {
        DataTable dt = new DataTable(tableName);
        foreach (int row in cols.Keys)
        {
            dt.Columns.Add(new DataColumn(cols[row].Name, GetDtDataTypeByEnum(cols[row].TableColumnType)));
        }

        foreach (int row in data.Keys)
        {
            DataRow dr = dt.NewRow();
            foreach (int col in data[row].Keys.Where(c => c < dt.Columns.Count))
            {
                // Values are set by column position; fields beyond the columns are left out, as
                // the import leaves them out.
                dr[col] = data[row][col];
            }
            dt.Rows.Add(dr);
        }

        return dt;
    }

    /// <summary>
    /// Wraps each field in square brackets and keys it by position, so the fields 5 and x become
    /// [5] and [x], and an empty field becomes [].
    /// </summary>
    private static Dictionary<int, string> GetRowData(string[] arr)
    {
        Dictionary<int, string> data = [];
        int i = 0;
        foreach (string t in arr)
        {
            data.Add(i, "[" + t + "]");
            i++;
        }
        return data;
    }

    /// <summary>
    /// Counts lines by scanning raw bytes in 1 MiB blocks from the stream's current position to its
    /// end. The first CR or LF byte seen is taken as the line end, and from then on only that byte
    /// is counted, so a CRLF file counts each CR once. An empty stream gives 0.
    /// </summary>
    public static long CountLinesSmarter(Stream stream)
    {
        long lineCount = 0;
        byte[] buffer = new byte[1024 * 1024];
        char rowEnd = NULL;
        int bytesRead;
        char currentChar = NULL;

        while ((bytesRead = stream.Read(buffer, 0, buffer.Length)) > 0)
        {
            for (int i = 0; i < bytesRead; i++)
            {
                currentChar = (char)buffer[i];

                if (rowEnd != NULL)
                {
                    if (currentChar == rowEnd)
                        lineCount++;
                }
                else
                {
                    if (currentChar == LF || currentChar == CR)
                    {
                        rowEnd = currentChar;
                        lineCount++;
                    }
                }
            }
        }

        // One more line is added when the last byte is not CR, LF or zero, for a final line
        // without a terminator. For a\r\nb, the CR counts 1, the LF is ignored and the final b
        // adds 1, giving 2, while a\nb\n gives 2 with nothing added.
        if (currentChar != LF && currentChar != CR && currentChar != NULL)
        {
            lineCount++;
        }
        return lineCount;
    }
}
