/*
 * Implements the repository contract on SQLite. It lists tables and columns, creates, alters and
 * drops tables, imports rows and exports query results to delimited files, and computes column
 * statistics in SQL. Statements run through the Sqlite helper using the connection string decoded
 * once in the constructor. An import can share one transaction: GetTransactionObject creates it,
 * CreateTable, InsertInto and MoveDataToOtherTable take it, and then CommitTransaction and
 * DisposeTransaction finish it. Most methods return completed tasks from synchronous work and turn
 * exceptions into unsuccessful ResponseResults. Export is an exception to this, because it throws
 * when the target file exists under the throw policy.
 */
using System.Data;
using System.Data.Common;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using DataManagementApp.Entities;
using DataManagementApp.Interfaces;
using Microsoft.Data.Sqlite;
using VelvaTor;
using GarmeVo;
using ZalraVia.Conversions;
using ZalraVia.ImportExport;
using RhoLogic;
using CaldeNor;

namespace DataManagementApp.Repositories;

public class Database_SqliteRepository : IDatabase_Repository
{
    /// <summary>
    /// Set only by the constructor; every call that is not handed a transaction opens its own work
    /// against this string.
    /// </summary>
    private string _connectionString = "";


    public Database_SqliteRepository( IDataConnectionToken token)
    {
        // The token supplies the connection string already decoded, so nothing else in the class
        // transforms it again.
        _connectionString= token.GetConnectionString_ByVars_Decoded();
    }

    public Task<ResponseResult<IEnumerable<string>>> GetAllTables()
    {
        // sqlite_sequence is the internal table SQLite keeps for AUTOINCREMENT counters, and
        // sqlite_stat tables come from ANALYZE; excluding them leaves only user tables, sorted by
        // name.
        string query = @"
                            SELECT name FROM sqlite_master 
                                WHERE type = 'table' AND (name not like 'sqlite_sequence%' AND name not like 'sqlite_stat%' )
                                ORDER BY name";
        try
        {
            // A null result from Select falls back to an empty DataTable, giving an empty list;
            // ToList reads all rows before the result is returned.
            return Task.FromResult(ResponseResult<IEnumerable<string>>.Succeed(
            (Sqlite.Select(query, this._connectionString, null) ?? new DataTable()).AsEnumerable().
                Select(dr => dr["name"].ToString("", "")).ToList().AsEnumerable()));
        }
        catch (Exception ex)
        {
            return Task.FromResult(ResponseResult<IEnumerable<string>>.UnSucceed(null, ex));
        }
    }

    /// <summary>
    /// Returns every column of every table in one flat list by calling
    /// GetTableColumnInfoListByTableName once per table name.
    /// </summary>
    public async Task<ResponseResult<IEnumerable<TableColumnInfo>>> GetTableColumnInfoForAll()
    {
        var result = new List<TableColumnInfo>();
        var tabs = await GetAllTables();
        if ( (tabs?.Data ==null)|| (tabs.Successfull==false))
        {
            // A failed table listing passes its own messages through; no per-table lookups are
            // attempted.
            return ResponseResult<IEnumerable<TableColumnInfo>>.UnSucceed(null,tabs.MessageList);
        }
        foreach(var iTable in tabs.Data)
        {
            var y=await GetTableColumnInfoListByTableName(iTable);
            // A table whose column lookup yields no data is skipped rather than failing the whole
            // call.
            if(y?.Data!=null)
            {
                result.AddRange(y.Data);
            }
        }
        return ResponseResult<IEnumerable<TableColumnInfo>>.Succeed(result);
    }


    /// <summary>
    /// Maps a declared SQLite type text to DataTypeEnum by case-insensitive prefix, and the first
    /// matching test wins, so the order of the checks decides the result. For example, "INTEGER"
    /// becomes "integer" and returns _int, "nvarchar(50)" returns _nvarchar, "datetime" matches
    /// "date" and returns _datetime, and an empty string or "varchar" falls through to unKnown.
    /// </summary>
    private DataTypeEnum GetDataTypeEnum( string str)
    {
        if (str.ToLower()
                .StartsWith("integer")
            || str.ToLower()
                .StartsWith("int")
            || str.ToLower()
                .StartsWith("identity")
            || str.ToLower()
                .StartsWith("smallint")
                )
            return DataTypeEnum._int;
        // A declared type of "REAL" is caught by this check and comes back as _decimal.
        if (str.ToLower()
                .StartsWith("decimal")
            || str.ToLower()
                .StartsWith("real"))
            return DataTypeEnum._decimal;
        if (str.ToLower()
                .StartsWith("float"))
            return DataTypeEnum._float;
        if (str.ToLower()
                .StartsWith("real"))
            return DataTypeEnum._float;
        if (str.ToLower()
                .StartsWith("bigint"))
            return DataTypeEnum._bigint;
        // Any text-like declaration, including SQLite's own TEXT affinity name, is treated as
        // _nvarchar.
        if (str.ToLower()
                .StartsWith("nvarchar")
            ||
            str.ToLower()
                .StartsWith("memo")
            ||
            str.ToLower()
                .StartsWith("text")
           ||
            str.ToLower()
                .StartsWith("ntext")
            )
            return DataTypeEnum._nvarchar;
        if (str.ToLower()
                .StartsWith("date"))
            return DataTypeEnum._datetime;
        if (str.ToLower()
                .StartsWith("image"))
            return DataTypeEnum._image;
        if (
            str.ToLower()
                .StartsWith("varbinary")
            )
            return DataTypeEnum._varbinary;
        // "nchar" does not start with "char", so it passes this test and reaches the next one.
        if (
            str.ToLower()
                .StartsWith("char")
            )
            return DataTypeEnum._char;
        if (
            str.ToLower()
                .StartsWith("nchar")
            )
            return DataTypeEnum._nchar;
        return DataTypeEnum.unKnown;
    }
    public Task<ResponseResult<IEnumerable<TableColumnInfo>>> GetTableColumnInfoListByTableName( string tableName)
    {
        List<TableColumnInfo> list = new List<TableColumnInfo>();
        // The table name is wrapped in brackets so names with spaces or reserved words still
        // parse.
        string query =
            $"PRAGMA table_info([{tableName}]);";

        try
        {
            var dt = Sqlite.Select(query,
                                    _connectionString);

            foreach (DataRow dr in dt.Rows)
            {
                // Catalog and TableName both carry the table name and TableSchema is left empty.
                list.Add(new TableColumnInfo()
                {
                    Catalog = tableName,
                    ColumnId = dr["cid"].ToInt(0),
                    ColumnName = dr["name"].ToString("", ""),
                    DataType = GetDataTypeEnum(dr["type"].ToString("", "")),
                    IsIdentity = dr["pk"].ToInt(0) == 1,
                    IsNullable = dr["notnull"].ToInt(0) != 1,
                    IsPrimaryKey = dr["pk"].ToInt(0) == 1,
                    TableName = tableName,
                    TableSchema = ""
                });
            }
            return Task.FromResult(ResponseResult<IEnumerable<TableColumnInfo>>.Succeed(list.AsEnumerable()));
        }
        catch (Exception ex)
        {
            return Task.FromResult(ResponseResult<IEnumerable<TableColumnInfo>>.UnSucceed(null, ex));
        }

    }
    /// <summary>
    /// Looks up one column by exact, case-sensitive name among the table's columns.
    /// </summary>
    public async Task<ResponseResult<TableColumnInfo>> GetColumnInfo( string tableName, string columnName)
    {
        var lst = await GetTableColumnInfoListByTableName(tableName);
        if ((lst?.Data==null)||(lst.Successfull==false))
        {
            // A failed lookup is reported as success with null data, so callers must test Data
            // rather than Successfull to detect a missing column.
            return ResponseResult<TableColumnInfo>.Succeed(null);
        }
        try
        {
            // When no column matches, FirstOrDefault gives null, again as a successful result.
            return ResponseResult<TableColumnInfo>.Succeed(lst.Data?.Where(col => col.ColumnName == columnName)?.FirstOrDefault());
        }
        catch (Exception ex)
        {
            return ResponseResult<TableColumnInfo>.UnSucceed(null, ex);
        }
    }
    /// <summary>
    /// Answers by scanning the full table list; the comparison is ordinal, so a name differing only
    /// in letter case reports false.
    /// </summary>
    public async Task<ResponseResult<bool>> TableExists( string tableName)
    {
        try
        {
            var returnValue = await GetAllTables();
            if ((returnValue?.Data==null) || returnValue.Successfull==false)
            {
                return ResponseResult<bool>.UnSucceed(false, returnValue?.MessageList);
            }
            return ResponseResult<bool>.Succeed(returnValue?.Data?.Where(t => t == tableName)?.Any() ?? false);
        }
        catch (Exception ex)
        {
            return ResponseResult<bool>.UnSucceed(false, ex);
        }
    }
    /// <summary>
    /// Builds and runs a CREATE TABLE from colList, ordered by key. When addIdentityColumn is set,
    /// it first inserts an auto-increment integer column under key -1 so it sorts first. The
    /// caller's dictionary must not already hold key -1, because Add would throw before the try
    /// block.
    /// </summary>
    public  Task<ResponseResult> CreateTable( string tableName
        , Dictionary<int, ImportFile_TableColumn> colList, bool addIdentityColumn,DbTransaction? transactionObj = null)
    {
        if (addIdentityColumn)
        {
            string IdentityCol = "Id";
            int index = 0;
            // The name starts as "Id". If it is taken, suffixes 0, 1, 2 and so on are tried until
            // a free one is found. For example, with "Id" and "Id0" present, index rises to 1 and
            // the column is named "Id1".
            if (colList.Where(t => t.Value.Name == IdentityCol).Any())
            {//Identity already exists so we add a new identity column
                while (colList.Where(t => t.Value.Name == IdentityCol + index.ToString()).Any())
                {
                    index++;
                }
                IdentityCol += index.ToString();
            }

            //Add identity column
            colList.Add(-1, new ImportFile_TableColumn() { IsIdentity = true, Name = IdentityCol, TableColumnType = DataTypeEnum._int });
        }


        // With {-1: Id int identity, 0: Name nvarchar, 1: Age int} this yields CREATE TABLE [T](Id
        // integer NOT NULL PRIMARY KEY AUTOINCREMENT,Name text,Age [integer]).
        string query = @"CREATE TABLE [" + tableName + @"](" + GetColumnListForCreateTable(colList) + ")";
        try
        {
            // Only a SqliteTransaction joins the statement to the shared transaction; null or any
            // other DbTransaction type runs it on a separate connection from the connection
            // string.
            if ((transactionObj != null) && (transactionObj is SqliteTransaction sqliteTransaction))
            {
                Sqlite.ExecuteNoneQuery(query, sqliteTransaction);
            }
            else
            {
                Sqlite.ExecuteNoneQuery(query, _connectionString);
            }

            // Removes the temporary identity entry so the caller's dictionary is back to its input
            // columns; if the statement throws, the catch returns first and the -1 entry stays in
            // the dictionary.
            if(colList.ContainsKey(-1))
            {//Identity Columns is deleted
                colList.Remove(-1);
            }
            
        }
        catch (Exception ex)
        {
            return Task.FromResult(ResponseResult.UnSucceed(ex));
        }
        return Task.FromResult(ResponseResult.Succeed());
    }
    /// <summary>
    /// Inserts one imported row using named parameters. The column list and the parameter list are
    /// built by two helpers that walk colList in the same key order and skip the same identity
    /// columns, so names and values line up.
    /// </summary>
    public Task<ResponseResult> InsertInto( string tableName, Dictionary<int, string> row, Dictionary<int, ImportFile_TableColumn> colList,
        List<string> nullRepresentative, bool treatEmptyStringAsNull, DateFormatParameters dateFormatParameters, DbTransaction? transactionObj = null)
    {
        List<SqliteParameter> plist;
        // plist is filled by the out parameter while the query string is composed, so it is ready
        // before either execution branch runs.
        string query = $"INSERT INTO [{tableName}] ({GetColumnListForInsertInto(colList)}) VALUES ({GetColumnValuesForInsertInto(colList, row , nullRepresentative, treatEmptyStringAsNull, out plist)})";

        try
        {
            // Same transaction rule as CreateTable: only a SqliteTransaction is used, otherwise
            // the statement runs on its own connection.
            if ((transactionObj != null) && (transactionObj is SqliteTransaction sqliteTransaction))
            {
                Sqlite.ExecuteNoneQuery(query, sqliteTransaction, plist);
            }
            else
            {
                Sqlite.ExecuteNoneQuery(query, _connectionString, plist);
            }
        }
        catch (Exception ex)
        {
            return Task.FromResult(ResponseResult.UnSucceed(ex));
        }

        return Task.FromResult(ResponseResult.Succeed());
    }
    public Task<ResponseResult> DropTable(string tableName)
    {
        // Runs outside any transaction, directly on the connection string.
        string query = "DROP TABLE [" + tableName + "]";

        try
        {

            Sqlite.ExecuteNoneQuery(query, _connectionString);
        }
        catch (Exception ex)
        {
            return Task.FromResult(ResponseResult.UnSucceed(ex));
        }

        return Task.FromResult(ResponseResult.Succeed());
    }

    public Task<ResponseResult> RenameTable( string tableName, string newName)
    {
        // The names are inserted without brackets, so they must be plain identifiers such as those
        // accepted by ValidateTableName.
        string query = $@"
                            ALTER TABLE {tableName}
                            RENAME TO {newName}; ";

        try
        {

            Sqlite.ExecuteNoneQuery(query, _connectionString);
        }
        catch (Exception ex)
        {
            return Task.FromResult(ResponseResult.UnSucceed(ex));
        }

        return Task.FromResult(ResponseResult.Succeed());

    }

    public Task<ResponseResult> RenameColumn( string tableName, string colName, string newName)
    {
        // As in RenameTable, both column names and the table name are used unbracketed and the
        // statement runs on its own connection.
        string query = $@"
                            ALTER TABLE {tableName}
                            RENAME COLUMN {colName} TO {newName};";

        try
        {

            Sqlite.ExecuteNoneQuery(query, _connectionString);
        }
        catch (Exception ex)
        {
            return Task.FromResult(ResponseResult.UnSucceed(ex));
        }

        return Task.FromResult(ResponseResult.Succeed());

    }

    public Task<ResponseResult> DropColumn( string tableName, string columnName)
    {
        // Table and column names are again unbracketed; the statement never joins a shared
        // transaction.
        string query = $"ALTER TABLE {tableName} DROP COLUMN {columnName};";

        try
        {
            Sqlite.ExecuteNoneQuery(query, _connectionString);
        }
        catch (Exception ex)
        {
            return Task.FromResult(ResponseResult.UnSucceed(ex));
        }

        return Task.FromResult(ResponseResult.Succeed());
    }
    /// <summary>
    /// Row holder for the type-suggestion query; its property names match the query's column
    /// aliases _orig, _int, _decimal and _float, which GetObjByDataReader reads by name.
    /// </summary>
    public class SQLiteTypeSuggestion
    {
        public decimal _decimal { get; set; }
        public float _float { get; set; }
        public int _int { get; set; }
        public string _orig { get; set; } = "";


        /// <summary>
        /// Each value is converted with 0 or an empty string as the fallback.
        /// </summary>
        public static SQLiteTypeSuggestion GetObjByDataReader(IDataReader dr)
        {
            return new SQLiteTypeSuggestion()
            {
                _decimal = dr["_decimal"].ToDecimal(0),
                _float = dr["_float"].ToFloat(0),
                _int = dr["_int"].ToInt(0),
                _orig = dr["_orig"].ToString("", "")
            };
        }
    }
    /// <summary>
    /// Suggests a type for a column by casting every value and checking whether the decimal cast
    /// reproduces the original text. If all rows match, it returns _float; otherwise it returns
    /// _nvarchar, which is also the value given on failure.
    /// </summary>
    public Task<ResponseResult<DataTypeEnum>> GetDataTypeSuggestionByColumnName( string tableName, string colName, DateFormatParameters? dateFormatParameters = null)
    {
        try
        {
            // NULL values are replaced by 0 before casting, so they always count as numeric.
            string query = $"select ifnull({colName},'0') as _orig, cast(ifnull({colName},0) as int) as _int,cast(ifnull({colName},0) as decimal) as _decimal,cast(ifnull({colName},0) as float) as _float from [{tableName}] ";
            var lst = Sqlite.SelectFromDB<SQLiteTypeSuggestion>(SQLiteTypeSuggestion.GetObjByDataReader, query, _connectionString);
            // Comparison is in invariant culture: "7" casts to 7 and matches, while "007" becomes
            // "7" and "abc" becomes "0", and either mismatch makes the result text. An empty table
            // gives 0 matches out of 0 rows, which counts as all matching.
            if (lst.Where(t => t._decimal.ToString(System.Globalization.CultureInfo.InvariantCulture) == t._orig).Count() == lst.Count())
            {
                return Task.FromResult(ResponseResult<DataTypeEnum>.Succeed(DataTypeEnum._float));
            }
            else
            {
                return Task.FromResult(ResponseResult<DataTypeEnum>.Succeed(DataTypeEnum._nvarchar));

            }
        }
        catch (Exception ex)
        {
            return Task.FromResult(ResponseResult<DataTypeEnum>.UnSucceed(DataTypeEnum._nvarchar, ex));
        }
    }

    /// <summary>
    /// Copies all rows from one table to another in a single INSERT ... SELECT, using the same
    /// column list on both sides; identity columns are left out, so the target assigns fresh
    /// identity values.
    /// </summary>
    public Task<ResponseResult> MoveDataToOtherTable( string fromTableName, string toTableName, Dictionary<int, ImportFile_TableColumn> colList,
        DateFormatParameters dateFormatParameters, DbTransaction? transactionObj = null) 
    {
        string columnValues = GetColumnListForInsertInto(colList);


        string query = $@"
                        INSERT INTO [{toTableName}]({columnValues})
                        SELECT {columnValues} FROM [{fromTableName}]";

        try
        {
            // Joins the shared transaction only when handed a SqliteTransaction; otherwise it runs
            // on its own connection.
            if ((transactionObj != null) && (transactionObj is SqliteTransaction sqliteTransaction))
            {
                Sqlite.ExecuteNoneQuery(query, sqliteTransaction);
            }
            else
            {
                Sqlite.ExecuteNoneQuery(query, _connectionString);
            }
        }
        catch (Exception ex)
        {
            return Task.FromResult(ResponseResult.UnSucceed(ex));
        }

        return Task.FromResult(ResponseResult.Succeed());
    }

    /// <summary>
    /// Adds to an existing table any column from cols whose name is not already present, one ALTER
    /// TABLE statement per column, always as a non-identity column.
    /// </summary>
    public async Task<ResponseResult> AddMissingColumns( string tableName, Dictionary<int, ImportFile_TableColumn> cols)
    {
        var lst = await GetTableColumnInfoListByTableName(tableName);
        if ((lst?.Data==null)||(lst.Successfull==false))
            return lst;

        // Existing names are bracketed on both sides so the containment test compares like with
        // like; it is case-sensitive.
        var existingCols = lst.Data.Select(t => "[" + t.ColumnName + "]").ToList();

        var missingCols = cols.Values.Where(c=> !existingCols.Contains("[" + c.Name + "]"));

        try
        {
            // Runs outside any transaction, so columns added before a failing statement remain in
            // the table.
            foreach (var col in missingCols)
            {
                Sqlite.ExecuteNoneQuery(@$"
                                ALTER TABLE [{tableName}]
                                ADD [{col.Name}] {GetCreateTableColumnType(col.TableColumnType, false)}", _connectionString);

            }
        }
        catch (Exception ex)
        {
            return ResponseResult.UnSucceed(ex);
        }

        return ResponseResult.Succeed();
    }
    /// <summary>
    /// Produces "name type," for each column in ascending key order and then trims the last comma;
    /// colList must hold at least one column, since an empty string makes Substring throw.
    /// </summary>
    private string GetColumnListForCreateTable(Dictionary<int, ImportFile_TableColumn> colList)
    {
        string q = "";
        foreach (int i in colList.Keys.OrderBy(k => k))
            q += colList[i].Name + " " + GetCreateTableColumnType(colList[i].TableColumnType, colList[i].IsIdentity) + ",";
        q = q.Substring(0, q.Length - 1);
        return q;
    }
    /// <summary>
    /// Translates DataTypeEnum into SQLite column declaration text. The identity flag only changes
    /// the integer kinds, which become an AUTOINCREMENT primary key. SQLite accepts AUTOINCREMENT
    /// only on an INTEGER PRIMARY KEY column, which is the form used for those kinds.
    /// </summary>
    private string GetCreateTableColumnType( DataTypeEnum dataType, bool identity = false)
    {
        switch (dataType)
        {
            case DataTypeEnum._nvarchar:
                return "text";
            case DataTypeEnum.unKnown:
                return "text";
            case DataTypeEnum._varchar:
                return "text";
            case DataTypeEnum._bigint:
                return identity ? "integer NOT NULL PRIMARY KEY AUTOINCREMENT" : "[integer]";
            case DataTypeEnum._int:
                return identity ? "integer NOT NULL PRIMARY KEY AUTOINCREMENT" : "[integer]";
            case DataTypeEnum._datetime:
                return "date";
            case DataTypeEnum._decimal:
                // The NULL constraint is part of the returned text, so it lands in the column
                // definition as-is.
                return "decimal(15, 0) NULL";
            case DataTypeEnum._float:
                return "real";
            case DataTypeEnum._image:
                return "image";
            case DataTypeEnum._varbinary:
                return "varbinary";
            case DataTypeEnum._char:
                return "char";
            case DataTypeEnum._nchar:
                return "char";
            default:
                return "text";
        }
    }
    /// <summary>
    /// Comma-separated column names in ascending key order, skipping identity columns. It returns
    /// an empty string when nothing remains.
    /// </summary>
    private string GetColumnListForInsertInto(Dictionary<int, ImportFile_TableColumn> colList)
    {
        string q = "";
        foreach (int i in colList.Keys.OrderBy(k => k))
        {
            if (colList[i].IsIdentity) continue;
            q += colList[i].Name + ",";
        }
        if (q.EndsWith(",")) q = q.Substring(0, q.Length - 1);
        return q;
    }

    /// <summary>
    /// Builds the VALUES placeholders and their SqliteParameter list for one row, keyed by the same
    /// ordering and identity skipping as GetColumnListForInsertInto. row must contain every
    /// non-identity key of colList, since a missing key throws.
    /// </summary>
    private string GetColumnValuesForInsertInto( Dictionary<int, ImportFile_TableColumn> colList, Dictionary<int, string> row, List<string> nullRepresentative, bool treatEmptyStringAsNull, out List<SqliteParameter> plist)
    {
        plist = new List<SqliteParameter>();

        string q = "";
        foreach (int i in colList.Keys.OrderBy(k => k))
        {
            if (colList[i].IsIdentity) continue;
            string colName = colList[i].Name;
            // Strips one leading and one trailing bracket and turns spaces into underscores to
            // form the parameter name, so "[First Name]" becomes the placeholder @First_Name.
            if (colName.StartsWith("["))
                colName = colName.Substring(1);
            if (colName.EndsWith("]"))
                colName = colName.Substring(0, colName.Length - 1);
            colName = colName.Replace(" ", "_");
            // A null or empty cell becomes NULL when treatEmptyStringAsNull is set. Otherwise any
            // cell equal to an entry of nullRepresentative, for example "NA", becomes NULL, and
            // all other cells are sent as their raw string. SQLite's column affinity then converts
            // a numeric string like "42" for INTEGER columns.
            object parameterValue = ((string.IsNullOrEmpty(row[i])) && treatEmptyStringAsNull) ? DBNull.Value : (nullRepresentative.Contains(row[i]) ? DBNull.Value : row[i]);
            q += "@" + colName + ",";
            plist.Add(new SqliteParameter(colName, parameterValue));
        }
        if (q.EndsWith(",")) q = q.Substring(0, q.Length - 1);
        return q;
    }
    public Task<ResponseResult<DataTable>> GetTableData( string tableName, int rowCount = 0)
    {

        // A rowCount of 0 or less returns every row; 50 appends "Limit 50".
        string limitStr = rowCount > 0 ? "Limit " + rowCount.ToString() : "";
        string query = @"
                            SELECT *
                            FROM [" + tableName + "] " + limitStr;
        try
        {
            return Task.FromResult(ResponseResult<DataTable>.Succeed(Sqlite.Select(query, _connectionString)));
        }
        catch (Exception ex)
        {
            return Task.FromResult(ResponseResult<DataTable>.UnSucceed(null, ex));
        }
    }

    /// <summary>
    /// Runs the given text unchanged as a query and returns the resulting DataTable.
    /// </summary>
    public Task<ResponseResult<DataTable>> GetDataByQueryString( string queryString)
    {
        try
        {
            return Task.FromResult(ResponseResult<DataTable>.Succeed(Sqlite.Select(queryString, _connectionString)));
        }
        catch (Exception ex)
        {
            return Task.FromResult(ResponseResult<DataTable>.UnSucceed(null, ex));
        }
    }

    /// <summary>
    /// Exports the rows of settings.Sql to a delimited file. It sizes progress from a count query,
    /// applies the file-exists policy, and probes the directory for write access. It then streams
    /// rows through a data reader, recording the outcome in settings.ExportResult.
    /// </summary>
    public Task<ResponseResult> Export( ExportSettings settings, string computerName_clientPart, IProgressReporter? reporter = null)
    {
        //Get Count from query 
        string? countQuery = ExportHelper.GetCountQueryByQuery(settings.Sql);
        int recordCount = 0;
        // When the helper can derive no count query, 100 is assumed, so each row adds exactly 1 to
        // the progress value.
        if (countQuery == null)
        {
            recordCount = 100;
        }
        else
        {
            recordCount = Sqlite.ExecuteScalar(countQuery, _connectionString).ToInt(0);
        }

        // Per-row progress share: 400 rows give 0.25 per row, and the integer cast reports 0 after
        // 3 rows and 1 after 4. A count of 0 gives a step of 0.
        decimal progressValue = recordCount > 0 ? 100m / recordCount : 0;

        string exportFileAddress = settings.GetUNCPath(computerName_clientPart);
        // Under the throw policy an existing file is recorded in ExportResult and then thrown, not
        // returned as an unsuccessful result.
        if ((settings.FileExistsPolicy == ExportSettingsFileExistsPolicy.ThrowErrorIfExists) && (File.Exists(exportFileAddress)))
        {
            settings.ExportResult.StoppedByException = new Exception("FileExists");
            throw settings.ExportResult.StoppedByException;
        }

        //Check Access To Dir
        try
        {
            // Writes and deletes a uniquely named empty file in the target directory; any failure
            // records CanNotCreateFile and returns the underlying exception.
            string testfileName = Guid.NewGuid().ToString();
            testfileName = Path.GetDirectoryName(exportFileAddress) + @"\" + testfileName;
            using (var testStream = new StreamWriter(testfileName))
            {
                testStream.WriteLine(@"");
                testStream.Close();
                File.Delete(testfileName);
            }
        }
        catch (Exception ex2)
        {
            settings.ExportResult.StoppedByException = new Exception("CanNotCreateFile");
            return Task.FromResult(ResponseResult.UnSucceed(ex2));
        }

        // The existing file is deleted only after the write probe has succeeded, so an unwritable
        // directory leaves it untouched.
        if ((settings.FileExistsPolicy == ExportSettingsFileExistsPolicy.DeleteExistingAndCreateNew) && (File.Exists(exportFileAddress)))
        {
            File.Delete(exportFileAddress);
        }

        try
        {
            string delimiter = ExportHelper.GetDelimiterStr(settings.Delimiter);
            // A fresh connection is used for the export itself, separate from the one used for the
            // count query.
            using (SqliteConnection connection = new SqliteConnection(this._connectionString))
            {

                if (connection.State == ConnectionState.Closed) connection.Open();
                decimal progressValueReport = 0;
                using (SqliteCommand command = new SqliteCommand(settings.Sql, connection))
                {
                    using (SqliteDataReader dr = command.ExecuteReader())
                    {
                        // The file is opened only when the query returns rows; an empty result
                        // creates no file yet still succeeds and reports 100.
                        if (dr.HasRows)
                        {
                            //Create File and save header



                            using (StreamWriter streamWriter = new StreamWriter(exportFileAddress, true))
                            {
                                settings.ExportResult.FileCreated = true;
                                int row = 1;

                                while (dr.Read())
                                {
                                    // Cancellation is checked before each row; breaking out still
                                    // ends in a successful result, with StoppedInTheMiddleManually
                                    // marking the partial file.
                                    if (reporter?.CancelPending == true)
                                    {
                                        settings.ExportResult.StoppedInTheMiddleManually = true;
                                        break;
                                    }
                                    // The header is written once, just before the first data row.
                                    if ((row == 1) && (settings.FirstLineIsColumnNames))
                                    {
                                        streamWriter.WriteLine(ExportHelper.GetColumnListByDataReader(dr, delimiter));
                                    }
                                    streamWriter.WriteLine(ExportHelper.GetLineByDataReader(dr, delimiter, settings.NullValue));

                                    progressValueReport += progressValue;

                                    reporter?.ReportProgress((int)progressValueReport, 1, LineType.Single);
                                    // WrittenLines counts data rows only, not the header line.
                                    settings.ExportResult.WrittenLines = row;
                                    row++;
                                }
                                streamWriter.Close();
                            }

                        }
                        dr.DisposeAsync();
                    }
                    command.Dispose();
                }
                connection.Close();
                connection.Dispose();

                reporter?.ReportProgress(100, 1, LineType.Single);

            }
            return Task.FromResult(ResponseResult.Succeed());
        }
        catch (Exception ex)
        {
            settings.ExportResult.StoppedByException = ex;
            return Task.FromResult(ResponseResult.UnSucceed(ex));
        }
    }

    /// <summary>
    /// Tests a script by wrapping it as a subquery, for example "SELECT a FROM t" becomes SELECT *
    /// FROM (SELECT a FROM t) AS TBL LIMIT 1. Any error, including a trailing semicolon in the
    /// script, yields a successful result whose value is false. The query really runs, reading at
    /// most one row.
    /// </summary>
    public Task<ResponseResult<bool>> IsScriptCorrect(  string script)
    {

        string query = "SELECT * FROM (" + script + ") AS TBL LIMIT 1";
        try
        {
            _ = Sqlite.Select(query, _connectionString);
            return Task.FromResult(ResponseResult<bool>.Succeed(true));
        }
        catch
        {
            return Task.FromResult(ResponseResult<bool>.Succeed(false));
        }

    }

    /// <summary>
    /// Computes summary statistics for a numeric column; a non-numeric column gives success with
    /// null data.
    /// </summary>
    public Task<ResponseResult<StatisticResults>> GetColumnStatisticResults( TableColumnInfo columnInfo)
    {
        try
        {
            string tableName = columnInfo.TableName;
            string colName = columnInfo.ColumnName;

            if (!columnInfo.IsNumeric())
            {
                return Task.FromResult(ResponseResult<StatisticResults>.Succeed(null));
            }

            // Mode, variance and median are computed by separate queries first and their values
            // are embedded into the main query as literals.
            var modeResults = GetMode(columnInfo);

            decimal v = GetVariance(columnInfo);

            // FormattableString.Invariant formats the embedded decimals with a dot separator
            // regardless of the current culture, which keeps the SQL parseable. The aggregates
            // cover non-null rows only, while Missing Values counts NULLs over the whole table.
            string query = FormattableString.Invariant($@"
                            SELECT 
		                            COUNT([{colName}]) AS [NOT NULL Count],
		                            MAX([{colName}]) AS [Maximum],
		                            MIN([{colName}]) AS [Minimum],
		                            AVG([{colName}]) AS [Mean],
		                            {GetMedian(columnInfo)} AS Median,
		                            {modeResults.MinMode} AS [Mode (Minimum)],
		                            {modeResults.MaxMode} AS [Mode (Maximum)],
		                            {modeResults.MinModeFrequency}  AS [Min Mode Frequency],
                                    {modeResults.MaxModeFrequency}  AS [Max Mode Frequency],
                                    {v}  AS [Variance],
		                            sqrt({v}) AS [Standard Deviation],
                                    (SELECT COUNT(*) FROM [{tableName}] WHERE [{colName}] IS NULL) AS [Missing Values]
                            FROM [{tableName}]
                            WHERE [{colName}] IS NOT NULL;");

            var dt = Sqlite.Select(query, _connectionString);
            if (dt == null || dt.Rows.Count == 0)
            {
                return Task.FromResult(ResponseResult<StatisticResults>.Succeed(null));
            }
            var dr = dt.Rows[0];
            List<StatisticsResultItem> stat = new List<StatisticsResultItem>();
            // Produces one item per result column, titled by its alias, in SELECT order.
            foreach (DataColumn drCol in dt.Columns)
            {
                stat.Add(new StatisticsResultItem() { Title = drCol.ColumnName, Value = dr[drCol.ColumnName].ToString("", "") });
            }
            return Task.FromResult(ResponseResult<StatisticResults>.Succeed(new StatisticResults() { Column = columnInfo, StatisticsItemList = stat }));
        }
        catch (Exception ex)
        {
            return Task.FromResult(ResponseResult<StatisticResults>.UnSucceed(null, ex));
        }
    }

    /// <summary>
    /// Population variance of the non-null values: the mean comes from the subquery and the squared
    /// deviations are averaged over N. For 2, 4 and 6 the mean is 4, the squared deviations are 4,
    /// 0 and 4, and the variance is 12/3 = 4.
    /// </summary>
    public decimal GetVariance( TableColumnInfo columnInfo)
    {
        string tableName = columnInfo.TableName;
        string colName = columnInfo.ColumnName;

        var sq = @$"
                        SELECT AVG(([{colName}] - sub.a) * ([{colName}] - sub.a)) as var 
                        FROM [{tableName}], 
                        (SELECT AVG([{colName}]) AS a FROM [{tableName}]) AS sub;";
        var x = Sqlite.ExecuteScalar(sq, _connectionString);

        return x.ToDecimal();
    }

    public async Task<ResponseResult<StatisticResults>> GetColumnStatisticResults( string tableName, string columnName)
    {
        var s = await GetColumnInfo(tableName, columnName);
        if ((s?.Data==null)||( s.Successfull==false))
        {
            return ResponseResult<StatisticResults>.UnSucceed(null, s.MessageList);
        }
        var returnValue = await GetColumnStatisticResults(s.Data);
        if ((returnValue?.Data==null)||(returnValue.Successfull==false))
        {
            return ResponseResult<StatisticResults>.UnSucceed(null, returnValue.MessageList);
        }
        return ResponseResult<StatisticResults>.Succeed(returnValue.Data);
    }

    /// <summary>
    /// Returns how many times the most frequent non-null value occurs, with ties broken by the
    /// smallest value; it returns that count, not the value. For example 1, 1, 2 yields 2.
    /// </summary>
    private decimal GetMean( TableColumnInfo columnInfo)
    {
        string tableName = columnInfo.TableName;
        string colName = columnInfo.ColumnName;

        var sq = @$"			
            SELECT COUNT(*) as Mean
			FROM [{tableName}]
            WHERE [{colName}] IS NOT NULL
            GROUP BY [{colName}]
            ORDER BY COUNT(*) DESC , {colName}
            LIMIT 1;";

        var x = Sqlite.ExecuteScalar(sq, _connectionString);
        return x.ToDecimal();
    }

    /// <summary>
    /// Median of the non-null values: skips (n-1)/2 sorted values and averages the next one or two.
    /// For n=5 the offset is 2 and the limit is 1, giving the third value. For n=4 the offset is 1
    /// and the limit is 2, averaging the second and third.
    /// </summary>
    private decimal GetMedian( TableColumnInfo columnInfo)
    {
        string colName = columnInfo.ColumnName;
        string tableName = columnInfo.TableName;

        var sq = @$"			
                        SELECT AVG([{colName}]) as Median
                        FROM (SELECT [{colName}]
                              FROM [{tableName}]
                              WHERE [{colName}] IS NOT NULL
                              ORDER BY [{colName}]
                              LIMIT 2 - (SELECT COUNT([{colName}]) FROM [{tableName}]) % 2    -- odd 1, even 2 (NULLs left out)
                              OFFSET (SELECT (COUNT([{colName}]) - 1) / 2
                                      FROM [{tableName}]));";

        var x = Sqlite.ExecuteScalar(sq, _connectionString);
        return x.ToDecimal();
    }

    /// <summary>
    /// Carries the smallest and largest tied modes together with their frequencies.
    /// </summary>
    public readonly record struct ModeStruct(decimal MinMode, decimal MinModeFrequency, decimal MaxMode, decimal MaxModeFrequency);

    /// <summary>
    /// Finds the lowest and the highest value among those sharing the top frequency; with no
    /// non-null values all four results stay 0.
    /// </summary>
    private ModeStruct GetMode( TableColumnInfo columnInfo)
    {
        decimal minMode = 0;
        decimal maxMode = 0;
        decimal minModeFreq = 0;
        decimal maxModeFreq = 0;
        string tableName = columnInfo.TableName;
        string colName = columnInfo.ColumnName;
        // Sorts by frequency descending and then by value ascending, so the first row is the
        // smallest most frequent value. For 1, 1, 3, 3, 5 this gives mode 1 with frequency 2.
        var sqMin = @$"
                            SELECT  [{colName}] AS MinMode,   COUNT(*) AS MinModeFrequency
                            FROM [{tableName}]
                            WHERE [{colName}] IS NOT NULL
                            GROUP BY [{colName}]
                            ORDER BY COUNT(*) DESC , [{colName}]
							LIMIT 1;";

        var dt = Sqlite.Select(sqMin, _connectionString);
        if (dt != null && dt.Rows.Count > 0)
        {

            minMode = dt.Rows[0]["MinMode"].ToDecimal();
            minModeFreq = dt.Rows[0]["MinModeFrequency"].ToDecimal();
        }
        // Keeps only values whose count reaches the maximum count and then takes the largest of
        // them. For 1, 1, 3, 3, 5 this gives mode 3 with frequency 2.
        var sq = @$"
                            SELECT [{colName}] as MaxMode, COUNT(*) as MaxModeFrequency
                            FROM [{tableName}]
                            WHERE [{colName}] IS NOT NULL
                            GROUP BY [{colName}]
                            HAVING COUNT(*) >= (SELECT MAX(c) FROM
                               (SELECT COUNT(*) as c
                               FROM [{tableName}]
                               WHERE [{colName}] IS NOT NULL
                               GROUP BY [{colName}]) as tbl)
                            ORDER BY [{colName}] DESC
							LIMIT 1;	";

        dt = Sqlite.Select(sq, _connectionString);
        if (dt != null && dt.Rows.Count > 0)
        {
            maxMode = dt.Rows[0]["MaxMode"].ToDecimal();
            maxModeFreq = dt.Rows[0]["MaxModeFrequency"].ToDecimal();
        }

        return new ModeStruct(minMode, minModeFreq, maxMode, maxModeFreq);
    }

    /// <summary>
    /// Pearson correlation over rows where both columns are non-null, using the sum form (Σxy −
    /// ΣxΣy/n) / (√(Σx² − (Σx)²/n) · √(Σy² − (Σy)²/n)).
    /// </summary>
    public Task<ResponseResult<decimal>> GetPearsonCorrelationCoefficient( string tableName, string columnName1,
        string columnName2)
    {
        // For x = 1, 2, 3 and y = 2, 4, 6 the numerator is 28 − 72/3 = 4. The factors under the
        // roots are 14 − 36/3 = 2 and 56 − 144/3 = 8. The result is 4 / (√2·√8) = 1.
        string query = @$"
                            SELECT
                              (
                                (
                                  SUM([{columnName1}] * [{columnName2}]) - (SUM([{columnName1}]) * SUM([{columnName2}])) / COUNT(*)
                                )
                              )
                              /
                              (
                                SQRT(
                                  SUM(CAST([{columnName1}] AS decimal) * CAST([{columnName1}] AS decimal)) - (SUM(CAST([{columnName1}] AS decimal)) * SUM(CAST([{columnName1}] AS decimal))) / COUNT(*)
                                ) * SQRT(
                                  SUM(CAST([{columnName2}] AS decimal) * CAST([{columnName2}] AS decimal)) - (SUM(CAST([{columnName2}] AS decimal)) * SUM(CAST([{columnName2}] AS decimal))) / COUNT(*)
                                )
                              ) AS [Pearson Correlation Coefficient]
                            FROM
	                            [{tableName}]
                            WHERE [{columnName1}] IS NOT NULL AND [{columnName2}] IS NOT NULL;";
        try
        {
            return Task.FromResult(ResponseResult<decimal>.Succeed(Sqlite.ExecuteScalar(query, _connectionString).ToDecimal()));
        }
        catch (Exception ex)
        {
            return Task.FromResult(ResponseResult<decimal>.UnSucceed(0, ex));
        }
    }

    /// <summary>
    /// Spearman rho over rows where both columns are non-null: 1 − 6Σd²/(n(n²−1)), computed on
    /// tie-averaged ranks.
    /// </summary>
    public Task<ResponseResult<decimal>> GetSpearmanRhoCorrelationCoefficient(  string tableName,  string columnName1, string columnName2)
    {
        // Adding (tie count − 1)/2 to RANK gives the average rank of a tie, so 10, 20, 20, 30 rank
        // as 1, 2.5, 2.5, 4. The difference is squared, so which rank column belongs to which
        // input makes no difference. 1e0 forces real arithmetic.
        string query = @$"
                            WITH RankedSampleData([{columnName1}],[{columnName2}],rk_x,rk_y) AS (
	                            SELECT
			                            [{columnName1}],
			                            [{columnName2}],
			                            RANK() OVER (ORDER BY [{columnName2}]) +(COUNT(*) OVER (partition by [{columnName2}]) - 1)/2.0 AS rk_x,
			                            RANK() OVER (order by [{columnName1}]) +(COUNT(*) over (partition by [{columnName1}]) - 1)/2.0 AS rk_y
	                            FROM [{tableName}]
	                            WHERE [{columnName1}] IS NOT NULL AND [{columnName2}] IS NOT NULL
                            )
                            SELECT
		                            1e0 -
		                            (
		                            6
		                            *SUM((rk_x-rk_y)*(rk_x-rk_y))
		                            /COUNT(*)
		                            /((COUNT(*) * COUNT(*)) - 1)
		                            ) AS [Spearman Rho]
                            FROM RankedSampleData;";
        try
        {
            return Task.FromResult(ResponseResult<decimal>.Succeed(Sqlite.ExecuteScalar(query, _connectionString).ToDecimal()));
        }
        catch (Exception ex)
        {
            return Task.FromResult(ResponseResult<decimal>.UnSucceed(0, ex));
        }
    }

    /// <summary>
    /// Explicit interface implementation, so it is reachable only through IDatabase_Repository.
    /// </summary>
    Task<ResponseResult<IEnumerable<FrequencyDistributionItem>>> IDatabase_Repository.GetFrequencyDistribution(string tableName, string columnName1)
    {
        // Builds one row per distinct value with its count, its share of all table rows (NULLs
        // included) rounded to two places, and running totals of both over values up to the
        // current one. For 1, 1, 2, 3 this gives value 1 with 2 rows and 50 percent, value 2 at a
        // cumulative 75, and value 3 at 100.
        string query = $@"
                            WITH freqCTE AS
                            (

                            SELECT v.[{columnName1}],
                             COUNT(v.[{columnName1}]) AS AbsFreq,
                             CAST(ROUND(100.00 * (COUNT(v.[{columnName1}])) /
                                   (SELECT COUNT(*) FROM [{tableName}]), 2) AS float) AS AbsPerc
                            FROM [{tableName}] AS v
                            GROUP BY v.[{columnName1}]
                            )
                            SELECT 
		                            c1.[{columnName1}] AS val,
		                            c1.AbsFreq,
		                            (
			                            SELECT SUM(c2.AbsFreq)
			                            FROM freqCTE AS c2
			                            WHERE c2.[{columnName1}] <= c1.[{columnName1}]
		                            ) AS CumFreq,
		                            c1.AbsPerc,
		                            (
			                            SELECT SUM(c2.AbsPerc)
			                            FROM freqCTE AS c2
			                            WHERE c2.[{columnName1}] <= c1.[{columnName1}]
		                            ) AS CumPerc
                            FROM freqCTE AS c1
                            ORDER BY c1.[{columnName1}]";
        try
        {
            var dt = Sqlite.Select(query, _connectionString);
            if ((dt == null) || (dt.Rows.Count == 0))
            {
                return Task.FromResult(ResponseResult<IEnumerable<FrequencyDistributionItem>>.Succeed(null));
            }

            List<FrequencyDistributionItem> returnValue = new List<FrequencyDistributionItem>();
            foreach (DataRow dr in dt.Rows)
            {
                // FreqPercent receives the cumulative percentage, not the per-value one.
                returnValue.Add(new FrequencyDistributionItem() { FreqPercent = dr["CumPerc"].ToDecimal(), Frequency = dr["AbsFreq"].ToInt(), Value = dr["val"].ToDecimal() });
            }
            return Task.FromResult(ResponseResult<IEnumerable<FrequencyDistributionItem>>.Succeed(returnValue.AsEnumerable()));
        }
        catch (Exception ex)
        {
            return Task.FromResult(ResponseResult<IEnumerable<FrequencyDistributionItem>>.UnSucceed(null, ex));
        }
    }

    /// <summary>
    /// The second column is optional; a null or empty columnName2 selects only the first column.
    /// </summary>
    public Task<ResponseResult<DataTable>> GetTableDataByColumnName(string tableName, string columnName1, string columnName2)
    {
        string col2 = string.IsNullOrEmpty(columnName2) ? "" : ",[" + columnName2 + "]";
        string query = @$"
                            SELECT [{columnName1}] {col2}
                            FROM [{tableName}]";
        try
        {
            return Task.FromResult(ResponseResult<DataTable>.Succeed(Sqlite.Select(query, _connectionString)));
        }
        catch (Exception ex)
        {
            return Task.FromResult(ResponseResult<DataTable>.UnSucceed(null, ex));
        }
    }

    /// <summary>
    /// Returns, for each listed column, the percentage of rows that are NULL, keyed by column name.
    /// All columns are computed in one FROM-less SELECT made of scalar subqueries. An empty list
    /// leaves a bare SELECT that fails and comes back unsuccessful.
    /// </summary>
    public Task<ResponseResult<Dictionary<string, decimal>>> GetMissingValueData( string tableName, List<string> list)
    {
        try
        {
            Dictionary<string, decimal> returnValue = new Dictionary<string, decimal>();
            List<string> colMissings = new List<string>();
            foreach (string s in list)
            {
                colMissings.Add(GetColumnMissingDataByColumnName(tableName, s));
            }

            DataTable dataTable = Sqlite.Select("SELECT " + string.Join(",", colMissings), _connectionString);
            if (dataTable == null || dataTable.Rows.Count == 0)
            {
                return Task.FromResult(ResponseResult<Dictionary<string, decimal>>.Succeed(returnValue));
            }

            DataRow dr = dataTable.Rows[0];
            foreach (DataColumn drCol in dataTable.Columns)
            {
                // The result aliases are the column names, so they serve directly as dictionary
                // keys; 2 NULLs in 8 rows give 25.
                returnValue.Add(drCol.ColumnName, dr[drCol].ToDecimal());
            }
            return Task.FromResult(ResponseResult<Dictionary<string, decimal>>.Succeed(returnValue));
        }
        catch (Exception ex)
        {
            return Task.FromResult(ResponseResult<Dictionary<string, decimal>>.UnSucceed(null, ex));
        }
    }

    private string GetColumnMissingDataByColumnName(string tableName, string columnName)
    {
        // SQLite keeps "CAST(.. AS decimal)" an integer, so the share is cast to REAL to avoid integer division.
        return $"(CAST(IFNULL((SELECT COUNT(*) FROM [{tableName}] WHERE [{tableName}].[{columnName}] IS NULL),0) AS REAL) /CAST(IFNULL((SELECT COUNT(*) FROM {tableName}),1)AS REAL))*100 as [{columnName}]";

    }

    /// <summary>
    /// CREATE TABLE ... AS SELECT takes column names from the query result and defines no primary
    /// key or constraints on the new table.
    /// </summary>
    public Task<ResponseResult> CopyDataToNewTableByQuery( string newTableName, string query)
    {
        string q = $"CREATE TABLE {newTableName} as  SELECT * FROM ({query}) as tbl000";
        try
        {
            Sqlite.ExecuteNoneQuery(q, _connectionString);
        }
        catch (Exception ex)
        {
            return Task.FromResult(ResponseResult.UnSucceed(ex));
        }
        return Task.FromResult(ResponseResult.Succeed());
    }
    /// <summary>
    /// Accepts ASCII letters, digits and underscores with no leading digit: "sales_2" passes and
    /// "1abc" fails.
    /// </summary>
    private static readonly Regex regexForTableName = new("^[a-zA-Z_][a-zA-Z0-9_]*$");
    public Task<ResponseResult<bool>> ValidateTableName( string tableName)
    {
        return Task.FromResult(ResponseResult<bool>.Succeed(regexForTableName.IsMatch(tableName)));
    }

    private static readonly Regex regexForColumnName = new("^[a-zA-Z_][a-zA-Z0-9_]*$");
    /// <summary>
    /// Applies the same pattern as table names and additionally rejects six SQL keywords, compared
    /// case-insensitively, so "Select" is refused.
    /// </summary>
    public Task<ResponseResult<bool>> ValidateColumnName( string columnName)
    {
        bool containsKeywordes = columnName.Equals("default", StringComparison.CurrentCultureIgnoreCase)
            || columnName.Equals("select", StringComparison.CurrentCultureIgnoreCase)
            || columnName.Equals("where", StringComparison.CurrentCultureIgnoreCase)
            || columnName.Equals("order", StringComparison.CurrentCultureIgnoreCase)
            || columnName.Equals("insert", StringComparison.CurrentCultureIgnoreCase)
            || columnName.Equals("update", StringComparison.CurrentCultureIgnoreCase);

        return Task.FromResult(ResponseResult<bool>.Succeed(regexForColumnName.IsMatch(columnName) && (!containsKeywordes)));
    }

    /// <summary>
    /// The transaction returned here is the one CreateTable, InsertInto and MoveDataToOtherTable
    /// recognise when passed back to them.
    /// </summary>
    public Task<ResponseResult<DbTransaction>> GetTransactionObject()
    {
        return Task.FromResult(ResponseResult<DbTransaction>.Succeed(Sqlite.GetTransactionObj(_connectionString)));
    }

    public Task<ResponseResult> CommitTransaction(DbTransaction transactionObj)
    {
        try
        {
            // Null or any non-Sqlite transaction is refused with a "transaction has wrong type"
            // message rather than an exception.
            if ((transactionObj != null) && (transactionObj is SqliteTransaction sqlTransaction))
            {
                Sqlite.CommitTransaction(sqlTransaction);
                return Task.FromResult(ResponseResult.Succeed());
            }
            else
            {
                return Task.FromResult(ResponseResult.UnSucceed("transaction has wrong type"));
            }
        }
        catch (Exception ex)
        {
            return Task.FromResult(ResponseResult.UnSucceed(ex));
        }
    }

    /// <summary>
    /// Closes and disposes the transaction's connection, then the transaction itself, and always
    /// reports success. Call CommitTransaction first, or the pending work is lost here. Null or
    /// non-Sqlite transactions are ignored.
    /// </summary>
    public Task<ResponseResult> DisposeTransaction(DbTransaction transactionObj)
    {
        if ((transactionObj != null) && (transactionObj is SqliteTransaction sqlTransaction))
        {
            // Closing the connection rolls an open transaction back and clears its Connection, so
            // the connection is held in a local.
            if (sqlTransaction?.Connection is SqliteConnection connection)
            {

                if (connection.State == ConnectionState.Open)
                {
                    connection.Close();
                }

                connection.Dispose();
            }
            sqlTransaction?.Dispose();

        }
        return Task.FromResult(ResponseResult.Succeed());
    }


}
