/*
 * Implements IDatabase_Repository against SQL Server. It builds T-SQL text and runs it through the
 * statically imported Select, ExecuteScalar and ExecuteNoneQuery helpers, using the connection
 * string taken in the constructor and one shared timeout. It reads table and column metadata,
 * creates, alters, renames and drops tables for imported file data, and inserts rows or copies
 * them between tables with date conversion. It also computes column statistics and correlations
 * and streams query results to a delimited file. Most methods catch exceptions into a
 * ResponseResult returned through Task.FromResult, so their work is finished before the task is
 * handed back.
 */
namespace DataManagementApp.Repositories
{
    using DataManagementApp.Entities;
    using DataManagementApp.Interfaces;
    using Microsoft.Data.SqlClient;
    using RhoAppSettingsManagement;
    using ZalraVia.Conversions;
    using ZalraVia.ImportExport;
    using RhoLogic;
    using CaldeNor;
    using System.Data;
    using System.Data.Common;
    using System.Text.RegularExpressions;
    using static VelvaTor.SqlServer;

    /// <summary>
    /// Keeps no state besides the connection string, so one instance can serve many calls.
    /// Identifiers go into SQL text either through QuoteName or inside literal square brackets.
    /// Values go through SqlParameter where parameters are used. A transactional import takes a
    /// DbTransaction from GetTransactionObject and passes it to CreateTable, InsertInto or
    /// MoveDataToOtherTable. It then calls CommitTransaction and finally DisposeTransaction.
    /// </summary>
    public class Database_ADONetRepository : IDatabase_Repository
    {
        /// <summary>
        /// Accepts an ASCII letter or underscore followed by letters, digits or underscores. For
        /// example "Sales_2024" and "_tmp" match, while "2024Sales" and "My Table" do not.
        /// </summary>
        private static readonly Regex regexForTableName = new Regex(@"^[a-zA-Z_][a-zA-Z0-9_]*$");
        /// <summary>
        /// Same pattern as the table-name rule; ValidateColumnName applies it after removing one
        /// pair of enclosing brackets.
        /// </summary>
        private static readonly Regex regexForColumnName = new Regex(@"^[a-zA-Z_][a-zA-Z0-9_]*$");

        /// <summary>
        /// Static, so one value is shared by every instance. It is passed as the timeout argument
        /// to each helper call and, in Export, assigned to SqlCommand.CommandTimeout.
        /// </summary>
        private static int timeOut = 30000;
        /// <summary>
        /// Set only by the constructor and read by every query; no method changes it afterwards.
        /// </summary>
        private string _connectionString = "";

        public Database_ADONetRepository(GarmeVo.IDataConnectionToken token)
        {
            // Read once here; later queries reuse this string instead of asking the token again.
            _connectionString = token.GetConnectionString_ByVars_Decoded();
        }

        public Task<ResponseResult<IEnumerable<string>>> GetAllTables()
        {
            // Lists base tables only, so views are left out. Names come without their schema, so
            // equal names in two schemas appear twice, sorted by name.
            string queryStr = $@"
                            SELECT TABLE_NAME
                            FROM INFORMATION_SCHEMA.TABLES
                            WHERE TABLE_TYPE = 'BASE TABLE' 
                            ORDER BY TABLE_NAME";
            try
            {
                // A null DataTable from Select is replaced by an empty one, so success then
                // carries an empty list. ToList forces the projection to run inside the try, so a
                // conversion error is caught here rather than when the caller enumerates.
                return Task.FromResult(ResponseResult<IEnumerable<string>>.Succeed((Select(queryStr, _connectionString, null, timeOut) ?? new DataTable()).AsEnumerable()
                    .Select(dr => dr["TABLE_NAME"].ToString("")).ToList().AsEnumerable()));
            }
            catch (Exception ex)
            {
                return Task.FromResult(ResponseResult<IEnumerable<string>>.UnSucceed(null, ex));
            }
        }

        public Task<ResponseResult<IEnumerable<TableColumnInfo>>> GetTableColumnInfoForAll()
        {
            // TBL1 takes every column from INFORMATION_SCHEMA.COLUMNS and sets IsPrimaryKey to 1
            // when the column appears in a PRIMARY KEY constraint of a table with the same name.
            // OBJECT_ID on the bare table name gives TBL_ID. TBL adds column_id, max_length,
            // nullability and identity from sys.columns, matched on that id and the column name.
            // The sysname type is excluded because it shares its system_type_id with nvarchar and
            // would duplicate nvarchar columns. TBL2 keeps only rows whose table is a base table.
            string queryStr = $@"
					        SELECT TBL1.*,TBL.column_id AS ColumnId, TBL.max_length AS MaxLength,TBL.is_nullable IsNullable,TBL.is_identity AS IsIdentity
					        FROM 
					        (
                                    SELECT COL.TABLE_CATALOG AS Catalog,COL.TABLE_SCHEMA AS TableSchema,COL.TABLE_NAME AS TableName,COL.COLUMN_NAME AS ColumnName,COL.DATA_TYPE AS DataType, 
                                           CASE WHEN T_KEYS.CONSTRAINT_TYPE IS NULL THEN 0 ELSE 1 END AS IsPrimaryKey,OBJECT_ID(COL.TABLE_NAME) TBL_ID
                                    FROM
  	                                    INFORMATION_SCHEMA.COLUMNS COL
			                                    LEFT JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE C_KEYS ON COL.COLUMN_NAME = C_KEYS.COLUMN_NAME AND C_KEYS.TABLE_NAME = COL.TABLE_NAME
			                                    LEFT JOIN (SELECT * FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS WHERE CONSTRAINT_TYPE='PRIMARY KEY') AS T_KEYS ON C_KEYS.CONSTRAINT_NAME = T_KEYS.CONSTRAINT_NAME AND C_KEYS.TABLE_NAME = T_KEYS.TABLE_NAME
					        ) AS TBL1
					        LEFT JOIN 
					        (
    					          SELECT c.[object_id] as TBL_ID,C.is_identity, c.column_id, c.name, c.max_length, c.is_nullable, system_type_name = t.name
						          FROM sys.columns AS c
								          INNER JOIN sys.types AS t ON c.system_type_id = t.system_type_id
						          WHERE T.name <> 'sysname' 
					        ) AS TBL 
								ON TBL.TBL_ID =TBL1.TBL_ID AND TBL.name  = TBL1.ColumnName
							LEFT JOIN 
							(
								SELECT TABLE_NAME TN, TABLE_SCHEMA AS TS, TABLE_TYPE FROM INFORMATION_SCHEMA.TABLES 
							) AS TBL2
							ON TBL2.TN = TBL1.TableName AND TBL2.TS = TBL1.TableSchema
							WHERE TBL2.TABLE_TYPE = 'BASE TABLE'
                            ORDER BY TBL1.TableName";

            try
            {
                // Each result row becomes one TableColumnInfo through GetObjByDataReader. An
                // exception from the query or the mapping becomes UnSucceed with null data.
                return Task.FromResult(ResponseResult<IEnumerable<TableColumnInfo>>.Succeed(SelectFromDB(TableColumnInfo.GetObjByDataReader,
                    queryStr, _connectionString, null, timeOut)));
            }
            catch (Exception ex)
            {
                return Task.FromResult(ResponseResult<IEnumerable<TableColumnInfo>>.UnSucceed(null, ex));
            }
        }

        public Task<ResponseResult<IEnumerable<TableColumnInfo>>> GetTableColumnInfoListByTableName(string tableName)
        {
            // Same column query as GetTableColumnInfoForAll but without the base-table filter, so
            // a view with the requested name also yields rows. The name is compared with = through
            // @TableName across all schemas. Rows are ordered by column name, not by column_id.
            string queryStr = $@"
					        SELECT TBL1.*,TBL.column_id AS ColumnId, TBL.max_length AS MaxLength,TBL.is_nullable IsNullable,TBL.is_identity AS IsIdentity
					        FROM 
					        (
                                    SELECT COL.TABLE_CATALOG AS Catalog,COL.TABLE_SCHEMA AS TableSchema,COL.TABLE_NAME AS TableName,COL.COLUMN_NAME AS ColumnName,COL.DATA_TYPE AS DataType, 
                                           CASE WHEN T_KEYS.CONSTRAINT_TYPE IS NULL THEN 0 ELSE 1 END AS IsPrimaryKey,OBJECT_ID(COL.TABLE_NAME) TBL_ID
                                    FROM
  	                                    INFORMATION_SCHEMA.COLUMNS COL
			                                    LEFT JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE C_KEYS ON COL.COLUMN_NAME = C_KEYS.COLUMN_NAME AND C_KEYS.TABLE_NAME = COL.TABLE_NAME
			                                    LEFT JOIN (SELECT * FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS WHERE CONSTRAINT_TYPE='PRIMARY KEY') AS T_KEYS ON C_KEYS.CONSTRAINT_NAME = T_KEYS.CONSTRAINT_NAME AND C_KEYS.TABLE_NAME = T_KEYS.TABLE_NAME
					        ) AS TBL1
					        LEFT JOIN 
					        (
    					          SELECT c.[object_id] as TBL_ID,C.is_identity, c.column_id, c.name, c.max_length, c.is_nullable, system_type_name = t.name
						          FROM sys.columns AS c
								          INNER JOIN sys.types AS t ON c.system_type_id = t.system_type_id
						          WHERE T.name <> 'sysname' 
					        ) AS TBL 
					        ON TBL.TBL_ID =TBL1.TBL_ID AND TBL.name  = TBL1.ColumnName
                            WHERE TableName = @TableName
                            ORDER BY TBL1.TableName,TBL1.ColumnName
                            ";
            // The table name travels as an nvarchar parameter rather than as SQL text.
            List<SqlParameter> parameters = new List<SqlParameter>()
            {
                new SqlParameter("TableName", tableName) { SqlDbType = SqlDbType.NVarChar },
            };
            try
            {
                return Task.FromResult(ResponseResult<IEnumerable<TableColumnInfo>>.Succeed(SelectFromDB(TableColumnInfo.GetObjByDataReader,
                    queryStr, _connectionString, parameters, timeOut)));
            }
            catch (Exception ex)
            {
                return Task.FromResult(ResponseResult<IEnumerable<TableColumnInfo>>.UnSucceed(null, ex));
            }
        }

        public Task<ResponseResult<bool>> TableExists(string tableName)
        {
            // LIKE makes % and _ inside tableName act as wildcards, so "Sales_1" also matches a
            // table named "SalesX1". A name without such characters matches only itself.
            string queryStr = @"
                            SELECT TABLE_NAME
                            FROM INFORMATION_SCHEMA.TABLES
                            WHERE TABLE_TYPE = 'BASE TABLE' AND TABLE_NAME like @TableName
                            ";
            List<SqlParameter> parameters = new List<SqlParameter>()
            {
                new SqlParameter("TableName", tableName) { SqlDbType = SqlDbType.NVarChar },
            };
            ResponseResult<bool> response;
            try
            {
                // ExecuteScalar yields the first matching TABLE_NAME. The table counts as existing
                // when the converted scalar text differs from the empty string.
                response = ResponseResult<bool>.Succeed(ExecuteScalar(queryStr, _connectionString, parameters, timeOut).ToString("") != "");
            }
            catch (Exception e)
            {
                // On failure the data is false, so callers must check Successfull to tell an error
                // from a missing table.
                response = ResponseResult<bool>.UnSucceed(false, e);
            }
            return Task.FromResult(response);
        }

        public Task<ResponseResult> CreateTable(string tableName, Dictionary<int, ImportFile_TableColumn> colList
            , bool addIdentityColumn, DbTransaction transactionObj = null)
        {
            // Names the identity column Id, or Id1, Id2 and so on when that name is taken.
            // Example: with columns Id and Id1 present, index moves from 1 to 2 and the column
            // becomes Id2.
            if (addIdentityColumn)
            {
                string IdentityCol = "Id";
                int index = 1;
                if (colList.Where(t=> t.Value.Name == IdentityCol).Any())
                {
                    while (colList.Where(t => t.Value.Name == IdentityCol+index.ToString()).Any())
                    {
                        index++;
                    }
                    IdentityCol += index.ToString();
                }
                // The key is minus index, so it sorts before every non-negative key and the
                // identity column comes first in CREATE TABLE. The caller's dictionary is changed
                // in place. Dictionary.Add throws if the key already exists, and because this runs
                // before the try block, that exception reaches the caller.
                colList.Add(-1 * index, new ImportFile_TableColumn() {IsIdentity = true, Name = IdentityCol, TableColumnType = DataTypeEnum._int });
            }
            // Each column definition from GetColumnListForCreateTable ends with ", ", including
            // the last, and the closing parenthesis follows directly after it.
            string queryStr = $@"CREATE TABLE [{tableName}]({GetColumnListForCreateTable(colList)}";
            queryStr += $@")";

            try
            {
                // A transaction that is not a SqlTransaction is ignored, and the statement runs on
                // its own connection outside that transaction.
                if (transactionObj == null || !(transactionObj is SqlTransaction))
                {
                    ExecuteNoneQuery(queryStr, _connectionString, null, timeOut);
                }
                else
                {
                    ExecuteNoneQuery(queryStr, (SqlTransaction)transactionObj, null, timeOut);
                }
                // After success only the entry under key -1 is removed, which is the key used when
                // the plain name Id was free. If the statement fails, the added entry stays in the
                // dictionary.
                if (colList.ContainsKey(-1))
                {
                    colList.Remove(-1);
                }
            }
            catch (Exception ex)
            {
                return Task.FromResult(ResponseResult.UnSucceed(ex));
            }

            return Task.FromResult(ResponseResult.Succeed());
        }

        public Task<ResponseResult> InsertInto(string tableName, Dictionary<int, string> row
            , Dictionary<int, ImportFile_TableColumn> colList, List<string> nullRepresentative, bool treatEmptyStringAsNull,
            DateFormatParameters dateFormatParameters, DbTransaction transactionObj = null)
        {
            List<SqlParameter>? paraList = null;
            string selectCols = "";
            // Style for TRY_CONVERT on datetime columns; without parameters the default SQL Server
            // style from DateFormatParameters is used.
            string format = dateFormatParameters?.GetDateFormatString_SqlServer() ?? DateFormatParameters.GetDefaultDateFormatString_SqlServer();
            // Both the column list and the value list walk colList keys in ascending order and
            // skip identity columns, so the nth name lines up with the nth value. row must hold an
            // entry for every non-identity key, since the value builder indexes row by those keys.
            string queryStr = $@"INSERT INTO [{tableName}] ({GetColumnListForInsertInto(colList, format, out selectCols)}) " +
                                $"VALUES ({GetColumnValuesForInsertInto(colList, row, nullRepresentative, treatEmptyStringAsNull, format, out paraList)})";
            
            try
            {
                // Unlike CreateTable, any non-null transaction is cast here. One of another type
                // throws InvalidCastException inside the try and becomes an UnSucceed result.
                if (transactionObj == null)
                {
                    ExecuteNoneQuery(queryStr, _connectionString, paraList, timeOut);
                }
                else
                {
                    ExecuteNoneQuery(queryStr, (SqlTransaction)transactionObj, paraList, timeOut);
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
            // Runs on its own connection, outside any transaction.
            string queryStr = $@"DROP TABLE [{tableName}]";
            try
            {
                ExecuteNoneQuery(queryStr, _connectionString, null, timeOut);
            }
            catch (Exception ex)
            {
                return Task.FromResult(ResponseResult.UnSucceed(ex));
            }

            return Task.FromResult(ResponseResult.Succeed());
        }

        public Task<ResponseResult> RenameTable(string tableName,string newName)
        {
            // The old name goes through QuoteName, so sp_rename reads it as one object name even
            // when it contains dots. The new name is passed unchanged and sp_rename takes it as
            // the literal new name.
            string queryStr = $@"EXEC sp_rename @ObjName, @NewName; ";
            List<SqlParameter> parameters = new List<SqlParameter>()
            {
                new SqlParameter("ObjName", QuoteName(tableName)) { SqlDbType = SqlDbType.NVarChar },
                new SqlParameter("NewName", newName) { SqlDbType = SqlDbType.NVarChar },
            };
            try
            {
                ExecuteNoneQuery(queryStr, _connectionString, parameters, timeOut);
            }
            catch (Exception ex)
            {
                return Task.FromResult(ResponseResult.UnSucceed(ex));
            }

            return Task.FromResult(ResponseResult.Succeed());
        }

        public Task<ResponseResult> RenameColumn(string tableName, string colName, string newName)
        {
            // The table and column are placed inside a quoted '[table].[column]' literal, and
            // 'COLUMN' tells sp_rename to rename a column rather than an object.
            string queryStr = $@"EXEC sp_rename '[{tableName}].[{colName}]', [{newName}], 'COLUMN'; ";
            try
            {
                ExecuteNoneQuery(queryStr, _connectionString, null, timeOut);
            }
            catch (Exception ex)
            {
                return Task.FromResult(ResponseResult.UnSucceed(ex));
            }

            return Task.FromResult(ResponseResult.Succeed());
        }

        public Task<ResponseResult> DropColumn(string tableName, string columnName)
        {
            // Runs without a transaction. A server error, such as a constraint that still
            // references the column, becomes an UnSucceed result.
            string queryStr = $@"
                            ALTER TABLE [{tableName}]
                            DROP COLUMN [{columnName}];";
            try
            {
                ExecuteNoneQuery(queryStr, _connectionString, null, timeOut);
            }
            catch (Exception ex)
            {
                return Task.FromResult(ResponseResult.UnSucceed(ex));
            }

            return Task.FromResult(ResponseResult.Succeed());
        }

        /// <summary>
        /// Check if all values of the column has numeric format, the Decimal will return
        /// Otherwise check if the values are in a specific date format defined by dateFormatParameters, the DateTime will return, but 
        /// if such a check is not demanded an empty string will be passed or this check fails, string will returned.
        /// </summary>
        public Task<ResponseResult<DataTypeEnum>> GetDataTypeSuggestionByColumnName(string tableName, string colName,
            DateFormatParameters dateFormatParameters = null)
        {
            try
            {
                // A column that is empty or all NULL gives a count of 0 and so nvarchar. Any
                // failure inside NotNullCount does the same.
                if (NotNullCount(tableName, colName) == 0)
                {
                    return Task.FromResult(ResponseResult<DataTypeEnum>.Succeed(DataTypeEnum._nvarchar));
                }
                string quotedCol = QuoteName(colName);
                // Needs one round trip: IF EXISTS looks for a single non-NULL value that ISNUMERIC
                // rejects. Example: '12', '3.5' and NULL give 'Is numeric', while adding 'abc'
                // gives 'Is not numeric'. ISNUMERIC also accepts forms such as '$5' or '1e3', so
                // those count as numeric too.
                var result = ExecuteScalar(
                            $@"if (exists (select {quotedCol} from {QuoteName(tableName)} where {quotedCol} is not null and ISNUMERIC({quotedCol})=0))
                                select 'Is not numeric'
                            else 
                                select 'Is numeric'"
                            , _connectionString, null, timeOut).ToString("");
                            
                if (result == "Is numeric")
                {
                    return Task.FromResult(ResponseResult<DataTypeEnum>.Succeed(DataTypeEnum._decimal));
                }

                // The date test runs only when dateFormatParameters is not null; otherwise a
                // non-numeric column ends as nvarchar.
                string dateFormat = dateFormatParameters?.GetDateFormatString_SqlServer() ?? DateFormatParameters.GetDefaultDateFormatString_SqlServer();
                if (dateFormatParameters != null && ColIsDate(tableName,colName, dateFormat))
                {
                    return Task.FromResult(ResponseResult<DataTypeEnum>.Succeed(DataTypeEnum._datetime));
                }
            }
            catch (Exception ex) 
            {
                // On failure the data carries _datetime, so callers must check Successfull before
                // using the value.
                return Task.FromResult(ResponseResult<DataTypeEnum>.UnSucceed(DataTypeEnum._datetime, ex));
            }
            return Task.FromResult(ResponseResult<DataTypeEnum>.Succeed(DataTypeEnum._nvarchar));
        }

        /// <summary>
        ///  Checks if all the none NULL values of column are entitled to be converted to the given date format.
        /// </summary>
        public bool ColIsDate(string tableName, string columnName, string dateFormat)
        {
            try
            {
                string quotedCol = QuoteName(columnName);
                // TRY_CONVERT returns NULL for text that does not parse in the given style, so one
                // unparsable non-NULL value gives 'NOT DATE'. dateFormat is inserted as SQL text,
                // so it must be a style expression SQL Server accepts.
                var result = ExecuteScalar(
                            $@"IF (EXISTS(SELECT {quotedCol} FROM {QuoteName(tableName)} WHERE {quotedCol} IS NOT NULL AND TRY_CONVERT(DATETIME, {quotedCol}, {dateFormat}) IS NULL))
                                 SELECT 'NOT DATE'
                                 ELSE 
                                 SELECT 'IS DATE'"
                            , _connectionString, null, timeOut).ToString("");
                return (result == "IS DATE");
            }
            catch
            {
                // Any failure, such as a bad style or a missing table, reads as not a date.
                return false;
            }
        }

        private int NotNullCount(string tableName, string columnName)
        {
            try
            {
                // The count text is turned into an int with 0 as fallback, and an exception also
                // gives 0. Callers therefore cannot tell an error from an empty column.
                var result = ExecuteScalar(
                            $@"SELECT COUNT(*) FROM {QuoteName(tableName)} WHERE {QuoteName(columnName)} IS NOT NULL;"
                            , _connectionString, null, timeOut).ToString("").ToInt(0);
                return result;
            }
            catch
            {
                return 0;
            }
        }

        private static string QuoteName(string name)
        {
            // Null is treated as an empty name, giving [].
            string n = name ?? "";
            // A name already wrapped in brackets is unwrapped first, with doubled ]] restored to
            // ], so quoting twice gives the same result. Example: "[x]]y]" becomes "x]y" and then
            // "[x]]y]", while "Order Date" becomes "[Order Date]".
            if (n.Length >= 2 && n.StartsWith("[") && n.EndsWith("]"))
            {
                n = n.Substring(1, n.Length - 2).Replace("]]", "]");
            }
            // Doubling each ] is how T-SQL escapes it inside a bracketed identifier.
            return "[" + n.Replace("]", "]]") + "]";
        }

        public Task<ResponseResult> MoveDataToOtherTable(string fromTableName, string toTableName, Dictionary<int,
            ImportFile_TableColumn> colList, DateFormatParameters dateFormatParameters, DbTransaction transactionObj = null)
        {
            var str = "";
            string format = dateFormatParameters?.GetDateFormatString_SqlServer() ?? DateFormatParameters.GetDefaultDateFormatString_SqlServer();
            // s is the target column list and str the matching select list, in which datetime
            // columns are read with TRY_CONVERT in the given style. Both skip identity columns and
            // follow ascending keys. Example: {1: Name, 2: Born as datetime} gives "[Name],[Born]"
            // and "[Name],TRY_CONVERT(DATETIME, [Born], <style>)". Dates that fail to parse arrive
            // as NULL.
            string s = GetColumnListForInsertInto(colList, format, out str);
            // The source table must have columns with the same names as colList, because the
            // select list reads those names from fromTableName.
            string queryStr =
                    $@"
                        INSERT INTO {QuoteName(toTableName)}({s})
                        SELECT {str} FROM [{fromTableName}]";
            try
            {
                // A non-null transaction is cast to SqlTransaction; a transaction of another type
                // fails inside the try.
                if (transactionObj == null)
                {
                    ExecuteNoneQuery(queryStr, _connectionString, null, timeOut);
                }
                else
                {
                    ExecuteNoneQuery(queryStr, (SqlTransaction)transactionObj, null, timeOut);
                }
            }
            catch (Exception ex)
            {
                return Task.FromResult(ResponseResult.UnSucceed(ex));
            }
            return Task.FromResult(ResponseResult.Succeed());
        }

        public async Task<ResponseResult> AddMissingColumns(string tableName, Dictionary<int, ImportFile_TableColumn> cols)
        {
            // If the lookup fails or has no data, its own result is returned as is; a null lookup
            // result returns null.
            var tmpResult = await GetTableColumnInfoListByTableName(tableName);
            if (tmpResult == null || !tmpResult.Successfull || tmpResult.Data == null)
            {
                return tmpResult;
            }
            // Names are compared with exact, case-sensitive string equality on the bracketed
            // forms.
            List<string> existingCols = tmpResult.Data.Select(t => "[" + t.ColumnName + "]").ToList();
            var missingCols = cols.Values.Where(c => !existingCols.Contains("[" + c.Name + "]"));
            try
            {
                // Each missing column is added by its own ALTER TABLE outside a transaction, so a
                // failure midway leaves the earlier columns in place. New columns are always
                // nullable, since identity is not requested.
                foreach (var column in missingCols)
                {

                    ExecuteNoneQuery($@"
                                ALTER TABLE [{tableName}]
                                ADD {QuoteName(column.Name)} {GetCreateTableColumnType(column.TableColumnType)}", _connectionString, null, timeOut);
                }
            }
            catch (Exception ex)
            {
                return ResponseResult.UnSucceed(ex);
            }
            return ResponseResult.Succeed();
        }

        private string GetColumnListForCreateTable(Dictionary<int, ImportFile_TableColumn> colList)
        {
            string res = "";
            // Keys are sorted ascending, so column order follows the keys and not the order of
            // insertion into the dictionary.
            foreach (var key in colList.Keys.OrderBy(k => k))
            {
                res += $@"{QuoteName(colList[key].Name)} {GetCreateTableColumnType(colList[key].TableColumnType, colList[key].IsIdentity)}, ";
            }
            return res;
        }

        private string GetCreateTableColumnType(DataTypeEnum dataType, bool identity = false)
        {
            // Maps each DataTypeEnum to a column definition. unKnown and any unlisted value fall
            // back to nvarchar(MAX), and every result is nullable except the identity forms.
            // varbinary, char and nchar get no length, so the server's default length applies.
            switch (dataType)
            {
                case DataTypeEnum._nvarchar:
                    return $@"[nvarchar](MAX) NULL";

                case DataTypeEnum.unKnown:
                    return $@"[nvarchar](MAX) NULL";

                case DataTypeEnum._varchar:
                    return $@"[varchar](MAX) NULL";

                case DataTypeEnum._bigint:
                    // The identity flag matters only for bigint and int; every other type ignores
                    // it.
                    if (!identity)
                    {
                        return $@"[bigint] NULL";
                    }
                    else
                    {
                        return $@"[bigint] IDENTITY(1,1) NOT NULL";
                    }
                    
                case DataTypeEnum._int:
                    if (!identity)
                    {
                        return $@"[int] NULL";
                    }
                    else
                    {
                        // IDENTITY(1,1) starts at 1 and adds 1 per row, and the column must be NOT
                        // NULL.
                        return $@"[int] IDENTITY(1,1) NOT NULL";

                    }

                case DataTypeEnum._datetime:
                    return $@"[datetime] NULL";

                case DataTypeEnum._decimal:
                    // decimal(28, 10) keeps 18 digits before the point and 10 after it.
                    return $@"[decimal](28, 10) NULL";

                case DataTypeEnum._float:
                    return $@"[float] NULL";

                case DataTypeEnum._image:
                    return $@"[image] NULL";

                case DataTypeEnum._varbinary:
                    return $@"[varbinary] NULL";

                case DataTypeEnum._char:
                    return $@"[char] NULL";

                case DataTypeEnum._nchar:
                    return $@"[nchar] NULL";

                default:
                    return $@"[nvarchar](MAX) NULL";
            }
        }

        private string GetColumnListForInsertInto(Dictionary<int, ImportFile_TableColumn> colList, string dateFormat, out string selectColList)
        {
            string res = "";
            selectColList = "";
            // Walks keys ascending and leaves out identity columns so the server fills them
            // itself.
            foreach (var key in colList.Keys.OrderBy(k => k))
            {
                if (!colList[key].IsIdentity)
                {
                    string quotedCol = QuoteName(colList[key].Name);
                    res += $@"{quotedCol},";
                    if (colList[key].TableColumnType == DataTypeEnum._datetime)
                        selectColList += $@"TRY_CONVERT(DATETIME, {quotedCol}, {dateFormat}),";
                    else
                        selectColList += $@"{quotedCol},";
                }
            }
            // The loop's trailing comma is dropped from both lists. When every column is identity,
            // both lists stay empty.
            if (selectColList.EndsWith(","))
            {
                selectColList = selectColList.Substring(0, selectColList.Length - 1);
            }
            if (res.EndsWith(","))
            {
                res = res.Substring(0, res.Length - 1);
            }
            return res;
        }

        /// <summary>
        /// Col is not identity
        /// </summary>
        private string GetColumnValuesForInsertInto(Dictionary<int, ImportFile_TableColumn> colList, Dictionary<int, string> row,
            List<string> nullRepresentative, bool treatEmptyStringAsNull, string dateFormat, out List<SqlParameter> plist)
        {
            plist = new List<SqlParameter>();

            string res = "";
            foreach (var key in colList.Keys.OrderBy(k => k))
            {
                if (!colList[key].IsIdentity) 
                {
                    // Parameter names come from the column name with one leading [ and one
                    // trailing ] removed and spaces turned into underscores. Example: "[First
                    // Name]" gives @First_Name.
                    string paraName = colList[key].Name;
                    if (paraName.StartsWith("[")) paraName = paraName.Substring(1);
                    if (paraName.EndsWith("]")) paraName = paraName.Substring(0, paraName.Length-1);
                    paraName = paraName.Replace(" ", "_");

                    // An empty or null cell becomes DBNull only when treatEmptyStringAsNull is
                    // set. Otherwise a cell equal to an entry of nullRepresentative becomes
                    // DBNull, and every other cell stays text. Example: with nullRepresentative
                    // ["NA"], cell "NA" becomes NULL, while "" stays "" unless the flag is on.
                    object val = string.IsNullOrEmpty(row[key]) && treatEmptyStringAsNull ? DBNull.Value : nullRepresentative.Contains(row[key]) ? DBNull.Value : row[key];

                    SqlParameter para;

                    // Non-null datetime cells go to the server as text and are converted there, so
                    // an unparsable date becomes NULL instead of failing the insert.
                    if(val != DBNull.Value && colList[key].TableColumnType == DataTypeEnum._datetime)
                    {
                        // The text is read in the given date style, as MoveDataToOtherTable reads it.
                        para = new SqlParameter(paraName, val);
                        res += $"TRY_CONVERT(DATETIME, @{paraName}, {dateFormat}),";
                    }
                    else
                    {
                        // Other cells go as nvarchar text. The server converts them to the column
                        // type, and a failed conversion fails the insert.
                        para = new SqlParameter(paraName, val);
                        res += $"@{paraName},";
                    }
                    
                    // One parameter per non-identity column, in the same order as the placeholders
                    // in the VALUES list.
                    plist.Add(para);
                }
            }
            if (res.EndsWith(","))
            {
                res = res.Substring(0, res.Length - 1);
            }
            return res;
        }

        /// <summary>
        /// Executes the statistical queries on the given numeric column and returns the values resulting from them.
        /// </summary>
        public Task<ResponseResult<StatisticResults>> GetColumnStatisticResults(TableColumnInfo columnInfo)
        {
            try
            {
                var tableName = columnInfo.TableName;
                var columnName = columnInfo.ColumnName;
                // Non-numeric columns return success with null data, so null data means either not
                // numeric or no result row.
                if (!columnInfo.IsNumeric()) return Task.FromResult(ResponseResult<StatisticResults>.Succeed(null));
                // Median takes the lower half of the non-NULL values in ascending order and keeps
                // its largest. So 1,2,3,4 gives 2, and 1..5 gives 3 because TOP PERCENT rounds up.
                // MinMode orders groups by frequency and then by value, taking the smallest most
                // frequent value. MaxMode keeps groups whose count is at least every other count
                // and takes the largest value. Example: 1,1,3,3,5 gives modes 1 and 3 with
                // frequency 2. Mode Frequency is MinMode's count, which equals MaxMode's.
                string queryStr = $@"
                            DECLARE @Median sql_variant 
                            SELECT TOP 1 @Median =[{columnName}]
                            FROM
                            (
	                            SELECT TOP 50 PERCENT *
	                            FROM [{tableName}]
	                            WHERE [{columnName}] IS NOT NULL
	                            ORDER BY [{columnName}] ASC
                            ) AS DT
                            ORDER BY [{columnName}] DESC

                            DECLARE @MinMode sql_variant 
                            DECLARE @MinModeFrequency  int
                            DECLARE @MaxMode sql_variant 
                            DECLARE @MaxModeFrequency int

                            SELECT TOP 1 @MinMode =[{columnName}],  @MinModeFrequency  = COUNT_BIG(*) 
                            FROM [{tableName}]
                            WHERE [{columnName}] IS NOT NULL
                            GROUP BY [{columnName}]
                            ORDER BY COUNT_BIG(*) DESC , [{columnName}];

                            SELECT TOP 1 @MaxMode =[{columnName}], @MaxModeFrequency = COUNT_BIG(*)
                            FROM [{tableName}]
                            WHERE [{columnName}] IS NOT NULL
                            GROUP BY [{columnName}]
                            HAVING COUNT_BIG(*) >= ALL
                               (SELECT COUNT_BIG(*)
                               FROM [{tableName}]
                               WHERE [{columnName}] IS NOT NULL
                               GROUP BY [{columnName}])
                            ORDER BY [{columnName}] DESC;

                            SELECT 
		                            COUNT_BIG([{columnName}]) AS [NOT NULL Count],
		                            MAX([{columnName}]) AS [Maximum],
		                            MIN([{columnName}]) AS [Minimum],
		                            @Median AS Median,
		                            @MinMode AS [Mode (Minimum)],
		                            @MaxMode AS [Mode (Maximum)],
		                            @MinModeFrequency  AS [Mode Frequency],
		                            AVG([{columnName}]) AS [Mean],
		                            VAR([{columnName}]) AS [Variance],
		                            STDEV([{columnName}]) AS [Standard Deviation],
                                    (SELECT COUNT(*) FROM [{tableName}] WHERE [{columnName}] IS NULL) AS [Missing Values]
                            FROM [{tableName}]
                            WHERE [{columnName}] IS NOT NULL
                            ";
                DataTable dt = Select(queryStr, _connectionString, null, timeOut);
                if (dt == null || dt.Rows.Count == 0)
                {
                    return Task.FromResult(ResponseResult<StatisticResults>.Succeed(null));
                }
                DataRow dr = dt.Rows[0];
                List<StatisticsResultItem> resultItems = new List<StatisticsResultItem>();
                // Each column of the single result row becomes an item titled with its alias, such
                // as "Standard Deviation", in SELECT order.
                foreach (DataColumn column in dt.Columns)
                {
                    resultItems.Add(new StatisticsResultItem() { Title = column.ColumnName, Value = dr[column.ColumnName].ToString("")});
                }
                
                return Task.FromResult(ResponseResult<StatisticResults>.Succeed(new StatisticResults() { Column = columnInfo, StatisticsItemList = resultItems }));
            }
            catch (Exception ex)
            {
                return Task.FromResult(ResponseResult<StatisticResults>.UnSucceed(null, ex));
            }
        }

        public async Task<ResponseResult<StatisticResults>> GetColumnStatisticResults(string tableName, string columnName)
        {
            // Looks up the column first. If it is not found, the lookup still succeeds with null
            // data, and the call below then fails inside its try and returns UnSucceed.
            var tmpResult = await this.GetColumnInfo(tableName, columnName);
            if (tmpResult == null || !tmpResult.Successfull)
                return ResponseResult<StatisticResults>.UnSucceed(null, tmpResult.MessageList);
            return await GetColumnStatisticResults(tmpResult.Data);
        }

        public async Task<ResponseResult<TableColumnInfo>> GetColumnInfo(string tableName, string columnName)
        {
            var tmpResult = await this.GetTableColumnInfoListByTableName(tableName);
            if (tmpResult?.Data == null || !tmpResult.Successfull)
                return ResponseResult<TableColumnInfo>.UnSucceed(null, tmpResult.MessageList);
            // The column name is matched with exact, case-sensitive equality. No match gives
            // success with null data.
            return ResponseResult<TableColumnInfo>.Succeed(tmpResult.Data?.Where(col => col.ColumnName == columnName)?.FirstOrDefault());
        }

        /// <summary>
        /// Returns the pearson's correlation between the two given numeric columns.
        /// </summary>
        public Task<ResponseResult<decimal>> GetPearsonCorrelationCoefficient(string tableName, string columnName1, string columnName2)
        {
            // Computes (Σxy − ΣxΣy/n) / (sqrt(Σx² − (Σx)²/n) · sqrt(Σy² − (Σy)²/n)) over rows
            // where both columns are non-NULL, with n from COUNT_BIG(*). The denominator works in
            // float. Example: x = 1,2,3 and y = 2,4,6 give 28 − 24 = 4 on top and sqrt(2) ·
            // sqrt(8) = 4 below, so 1.
            string queryStr = $@"
                            SELECT
                              (
                                (
                                  SUM([{columnName1}] * [{columnName2}]) - (SUM([{columnName1}]) * SUM([{columnName2}])) / COUNT_BIG(*)
                                )
                              )
                              /
                              (
                                SQRT(
                                  SUM(CAST([{columnName1}] AS float) * CAST([{columnName1}] AS float)) - (SUM(CAST([{columnName1}] AS float)) * SUM(CAST([{columnName1}] AS float))) / COUNT_BIG(*)
                                ) * SQRT(
                                  SUM(CAST([{columnName2}] AS float) * CAST([{columnName2}] AS float)) - (SUM(CAST([{columnName2}] AS float)) * SUM(CAST([{columnName2}] AS float))) / COUNT_BIG(*)
                                )
                              ) AS [Pearson Correlation Coefficient]
                            FROM
	                            [{tableName}]
                            WHERE [{columnName1}] IS NOT NULL AND [{columnName2}] IS NOT NULL;
                            ";
            try
            {
                DataTable dt = Select(queryStr, _connectionString, null, timeOut);
                if (dt == null || dt.Rows.Count == 0)
                {
                    // No result row is reported as a successful 0. Otherwise the first cell is
                    // converted with ToDecimal, using 0 as its fallback.
                    return Task.FromResult(ResponseResult<decimal>.Succeed(0));
                }
                return Task.FromResult(ResponseResult<decimal>.Succeed(dt.Rows[0][0].ToDecimal(0)));
            }
            catch (Exception ex)
            {
                return Task.FromResult(ResponseResult<decimal>.UnSucceed(0, ex));
            }
        }

        public Task<ResponseResult<decimal>> GetSpearmanRhoCorrelationCoefficient(string tableName, string columnName1, string columnName2)
        {
            // Each value's rank is RANK() plus half the number of extra ties, which is the average
            // rank of a tie group; 10,20,20,30 rank 1, 2.5, 2.5, 4. The result is 1 −
            // 6·Σd²/(n(n²−1)), where d is the rank difference per row, and 1e0 makes the
            // arithmetic float. Example: identical orderings give d = 0 on every row and a rho of
            // 1.
            string queryStr = $@"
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
		                            *SUM(SQUARE(rk_x-rk_y))
		                            /COUNT(*)
		                            /(SQUARE(COUNT(*)) - 1)
		                            ) AS [Spearman Rho]
                            FROM RankedSampleData;";
            try
            {
                DataTable dt = Select(queryStr, _connectionString, null, timeOut);
                if (dt == null || dt.Rows.Count == 0)
                {
                    return Task.FromResult(ResponseResult<decimal>.Succeed(0));
                }
                return Task.FromResult(ResponseResult<decimal>.Succeed(dt.Rows[0][0].ToDecimal(0)));
            }
            catch (Exception ex)
            {
                return Task.FromResult(ResponseResult<decimal>.UnSucceed(0, ex));
            }
        }

        public Task<ResponseResult<IEnumerable<FrequencyDistributionItem>>> GetFrequencyDistribution(string tableName, string columnName)
        {
            // freqCTE groups by value, counting non-NULL occurrences against all rows of the table
            // as a percent rounded to 2 places, so a NULL group shows count 0. Cumulative
            // frequency and percent sum every group whose value is less than or equal to the
            // current one. Example: 1,1,2,3 gives counts 2,1,1, percents 50, 25, 25 and cumulative
            // percents 50, 75, 100. Histogram repeats * once per whole percent. The grouped rows
            // are read from schema dbo.
            string queryStr = $@"
                            WITH freqCTE AS
                            (
                            SELECT v.[{columnName}],
                             COUNT_BIG(v.[{columnName}]) AS AbsFreq,
                             CAST(ROUND(100.00 * (COUNT_BIG(v.[{columnName}])) /
                                   (SELECT COUNT_BIG(*) FROM [{tableName}]), 2) AS decimal(5,2)) AS AbsPerc
                            FROM dbo.[{tableName}] AS v
                            GROUP BY v.[{columnName}]
                            )
                            SELECT 
		                            c1.[{columnName}] AS val,
		                            c1.AbsFreq,
		                            (
			                            SELECT SUM(c2.AbsFreq)
			                            FROM freqCTE AS c2
			                            WHERE c2.[{columnName}] <= c1.[{columnName}]
		                            ) AS CumFreq,
		                            c1.AbsPerc,
		                            (
			                            SELECT SUM(c2.AbsPerc)
			                            FROM freqCTE AS c2
			                            WHERE c2.[{columnName}] <= c1.[{columnName}]
		                            ) AS CumPerc,
		                            CAST(REPLICATE('*',c1.AbsPerc) AS varchar(100)) AS Histogram
                            FROM freqCTE AS c1
                            ORDER BY c1.[{columnName}];
                            ";
            try
            {
                DataTable dt = Select(queryStr, _connectionString, null, timeOut);
                if (dt == null || dt.Rows.Count == 0)
                {
                    return Task.FromResult(ResponseResult<IEnumerable<FrequencyDistributionItem>>.Succeed(null));
                }
                var items = new List<FrequencyDistributionItem>();
                foreach (DataRow dr in dt.Rows)
                {
                    // FreqPercent receives the cumulative percent, not the group's own percent.
                    items.Add(new FrequencyDistributionItem() { FreqPercent = dr["CumPerc"].ToDecimal(0), Frequency = dr["AbsFreq"].ToInt(0), Value = dr["val"].ToDecimal(0)});
                }
                return Task.FromResult(ResponseResult<IEnumerable<FrequencyDistributionItem>>.Succeed(items.AsEnumerable()));
            }
            catch (Exception ex)
            {
                return Task.FromResult(ResponseResult<IEnumerable<FrequencyDistributionItem>>.UnSucceed(null, ex));
            }
        }

        public Task<ResponseResult<DataTable>> GetTableData(string tableName, int rowCount)
        {
            // A rowCount of 0 or less returns every row; 5 gives "SELECT Top 5 *". With no ORDER
            // BY, the server decides which rows TOP returns.
            string top = (rowCount > 0) ? $"Top {rowCount.ToString()}" : "";
            string queryStr = $@"
                            SELECT {top} *
                            FROM [{tableName}]";

            try
            {
                return Task.FromResult(ResponseResult<DataTable>.Succeed(Select(queryStr, _connectionString, null, timeOut)));
            }
            catch (Exception ex)
            {
                return Task.FromResult(ResponseResult<DataTable>.UnSucceed(null, ex));
            }

        }

        public Task<ResponseResult<DataTable>> GetDataByQueryString(string queryString)
        {

            try
            {
                // The text is run exactly as given, with no parameters.
                return Task.FromResult(ResponseResult<DataTable>.Succeed(Select(queryString, _connectionString, null, timeOut)));
            }
            catch (Exception ex)
            {
                return Task.FromResult(ResponseResult<DataTable>.UnSucceed(null, ex));
            }

        }
        public Task<ResponseResult> Export(ExportSettings settings, string computerName_ClientPart, IProgressReporter reporter = null)
        {
            // The row count drives progress. When ExportHelper gives no count query, a count of
            // 100 is used, so each row adds one percent. The count query runs outside any try, so
            // its exception reaches the caller.
            string countQueryByQuery = ExportHelper.GetCountQueryByQuery(settings.Sql);
            int count = 0;
            if (countQueryByQuery == null)
            {
                count = 100;
            }
            else
            {
                count = ExecuteScalar(countQueryByQuery, _connectionString, null, timeOut).ToInt(0);
            }

            // Example: 400 rows give 0.25 percent per row, so the reported value reaches 1 after
            // four rows. A count of 0 gives 0 per row, and only the final 100 is reported.
            decimal progressPart = count > 0 ? 100 / ((decimal)count) : 0;

            string filePath = settings.GetUNCPath(computerName_ClientPart);

            // KeepOld with an existing file stops before any query runs. It puts "FileExists"
            // first in the messages and on ExportResult.
            if(settings.FileExistsPolicy == ExportSettingsFileExistsPolicy.KeepOld)
            {
                if (File.Exists(filePath))
                {
                    var response = ResponseResult.UnSucceed((Exception)null);
                    response.MessageList.Insert(0, "FileExists");
                    settings.ExportResult.StoppedByException = new Exception("FileExists");
                    return Task.FromResult(response);
                }
            }


            try
            {
                // Creates and deletes a uniquely named file in the target directory to learn
                // whether files can be created there before the export query runs.
                string uuid = Guid.NewGuid().ToString();
                uuid = System.IO.Path.GetDirectoryName(filePath) + "\\" + uuid;
                using (var sw = new StreamWriter(uuid))
                {
                    sw.WriteLine("");
                    sw.Close();
                    File.Delete(uuid);
                }
            }
            catch (Exception ex)
            {
                ResponseResult response = ResponseResult.UnSucceed(ex);
                response.MessageList.Insert(0, $"CanNotCreateFile");
                settings.ExportResult.StoppedByException = new Exception("CanNotCreateFile");
                return Task.FromResult(response);
            }

            // DeleteOld removes the old file outside any try, so a failure here propagates. With
            // any other policy the writer below appends to an existing file.
            if (settings.FileExistsPolicy == ExportSettingsFileExistsPolicy.DeleteOld && File.Exists(filePath))
            {
                File.Delete(filePath);
            }


            try
            {
                var delimiter = ExportHelper.GetDelimiterStr(settings.Delimiter);
                using (SqlConnection conn = new SqlConnection(_connectionString))
                {
                    if (conn.State == ConnectionState.Closed)
                        conn.Open();

                    decimal percent = 0;
                    // The export runs settings.Sql itself and reads it forward, so each line is
                    // written as its row is read instead of after all rows are loaded.
                    using (SqlCommand cmd = new SqlCommand(settings.Sql, conn))
                    {
                        cmd.CommandTimeout = timeOut;
                        using (SqlDataReader dr = cmd.ExecuteReader())
                        {
                            // No rows means no file is opened, and FileCreated keeps its previous
                            // value.
                            if (dr.HasRows)
                            {
                                using (var sw = new StreamWriter(filePath, true))
                                {
                                    settings.ExportResult.FileCreated = true;
                                    int i = 1;
                                    while (dr.Read())
                                    {
                                        // Cancellation is checked before each row. Stopping keeps
                                        // the lines already written and still ends in a success
                                        // result.
                                        if (reporter != null && reporter.CancelPending)
                                        {
                                            settings.ExportResult.StoppedInTheMiddleManually = true;
                                            break;
                                        }

                                        // The header line is written just before the first data
                                        // row and is not counted in WrittenLines.
                                        if (i == 1 && settings.FirstLineIsColumnNames)
                                        {
                                            sw.WriteLine(ExportHelper.GetColumnListByDataReader(dr, delimiter));
                                        }
                                       string line = ExportHelper.GetLineByDataReader(dr, delimiter, settings.NullValue);
                                        sw.WriteLine(line);
                                        percent += progressPart;
                                        if (reporter != null)
                                        {
                                            // The cast to int truncates, so 2.75 percent reports
                                            // 2.
                                            reporter.ReportProgress((int)percent, 1, LineType.Progress);
                                        }
                                        settings.ExportResult.WrittenLines= i;
                                        i++;

                                    }
                                    sw.Close();
                                }
                            }
                            dr.DisposeAsync();
                        }
                        cmd.Dispose();
                    }
                    conn.Close();
                    conn.Dispose();
                    // The final 100 percent is reported even after a cancel.
                    if (reporter != null)
                    {
                        reporter.ReportProgress(100, 1, LineType.Progress);
                    }
                }

                    return Task.FromResult(ResponseResult.Succeed());
            }
            catch (Exception ex)
            {
                return Task.FromResult(ResponseResult.UnSucceed(ex));
            }
        }

        public Task<ResponseResult<bool>> IsScriptCorrect(string script)
        {
            // The script becomes a derived table and only its first row is fetched, so it really
            // executes. Text that is not valid as a subquery, such as one ending in a semicolon or
            // using ORDER BY without TOP, is reported as incorrect.
            string queryStr = $@"SELECT TOP 1 * FROM ({script}) AS TBL";

            try
            {
                Select(queryStr, _connectionString, null, timeOut);
                return Task.FromResult(ResponseResult<bool>.Succeed(true));
            }
            catch (Exception ex)
            {
                return Task.FromResult(ResponseResult<bool>.UnSucceed(false, ex));
            }
        }

        public Task<ResponseResult<DataTable>> GetTableDataByColumnName(string tableName, string columnName1, string columnName2)
        {
            // The second column is optional; a null or empty name selects only the first.
            string queryStr = string.IsNullOrEmpty(columnName2)? "" : $@",[{columnName2}]";
            queryStr = $@"
                            SELECT [{columnName1}] {queryStr}
                            FROM [{tableName}]";

            try
            {
                return Task.FromResult(ResponseResult<DataTable>.Succeed(Select(queryStr, _connectionString, null, timeOut)));
            }
            catch (Exception ex)
            {
                return Task.FromResult(ResponseResult<DataTable>.UnSucceed(null, ex));
            }

        }

        public Task<ResponseResult<Dictionary<string,decimal>>> GetMissingValueData(string tableName, List<string> list)
        {
            Dictionary<string, decimal> dictionary = new Dictionary<string, decimal>();
            try
            {
                // Builds one SELECT with one expression per requested column, so all percentages
                // come back from a single round trip.
                List<string> strings = new List<string>();
                foreach (var col in list)
                {
                    strings.Add(GetColumnMissingDataByColumnName(tableName, col));
                }
                string queryStr = @"SELECT " + string.Join(",", strings);
                DataTable dt = Select(queryStr, _connectionString, null, timeOut);
                if (dt == null || dt.Rows.Count == 0)
                {
                    return Task.FromResult(ResponseResult<Dictionary<string,decimal>>.Succeed(dictionary));
                }
                var dr = dt.Rows[0];
                foreach (DataColumn dataColumn in dt.Columns)
                {
                    // Result column aliases are the requested column names, so those names become
                    // the dictionary keys.
                    dictionary.Add(dataColumn.ColumnName, dr[dataColumn].ToDecimal(0));
                }
                return Task.FromResult(ResponseResult<Dictionary<string, decimal>>.Succeed(dictionary));
            }
            catch (Exception ex)
            {
                return Task.FromResult(ResponseResult<Dictionary<string, decimal>>.UnSucceed(null, ex));
            }
        }

        private string GetColumnMissingDataByColumnName(string tableName, string columnName)
        {
            // NULL count divided by row count, times 100; for example 3 NULLs in 10 rows give 30.
            // Both counts are cast to decimal so the division is not integer division, which would
            // give 0 here.
            return $@"(CAST(ISNULL((SELECT COUNT(*) FROM [{tableName}] WHERE [{tableName}].[{columnName}] IS NULL),0) AS decimal) /CAST(ISNULL((SELECT COUNT(*) FROM {QuoteName(tableName)}),1)AS DECIMAL))*100 as [{columnName}]";
        }

        public Task<ResponseResult> CopyDataToNewTableByQuery(string newTableName, string query)
        {

            // SELECT INTO creates newTableName with the query's columns and types, so the table
            // must not exist yet and every column of the query needs a unique name.
            string queryStr = $@"SELECT * INTO [{newTableName}] FROM ({query}) AS TBL";
            try
            {
                ExecuteNoneQuery(queryStr, _connectionString, null, timeOut);
            }
            catch (Exception ex)
            {
                return Task.FromResult(ResponseResult.UnSucceed(ex));
            }

            return Task.FromResult(ResponseResult.Succeed());

        }

        public Task<ResponseResult<bool>> ValidateTableName(string tableName)
        {
            // Only the pattern is checked; unlike ValidateColumnName, enclosing brackets are not
            // stripped first.
            return Task.FromResult(ResponseResult<bool>.Succeed(regexForTableName.IsMatch(tableName)));
        }

        public Task<ResponseResult<bool>> ValidateColumnName(string columnName)
        {
            string colName = columnName;
            // One pair of enclosing brackets is removed before testing, so "[Amount]" validates
            // like "Amount".
            if (colName.StartsWith("[") && colName.EndsWith("]"))
            {
                colName = colName.Substring(1);
                colName = colName.Substring(0, colName.Length - 1);
            }
            // These keywords are rejected in any letter case even though they match the pattern;
            // for example "Select" gives false.
            var isUnquotableName = colName.Equals("default", StringComparison.CurrentCultureIgnoreCase) ||
                                    colName.Equals("table", StringComparison.CurrentCultureIgnoreCase) ||
                                    colName.Equals("select", StringComparison.CurrentCultureIgnoreCase) ||
                                    colName.Equals("where", StringComparison.CurrentCultureIgnoreCase) ||
                                    colName.Equals("order", StringComparison.CurrentCultureIgnoreCase) ||
                                    colName.Equals("insert", StringComparison.CurrentCultureIgnoreCase) ||
                                    colName.Equals("update", StringComparison.CurrentCultureIgnoreCase);
            return Task.FromResult(ResponseResult<bool>.Succeed(regexForColumnName.IsMatch(colName) && (!isUnquotableName)));
        }

        public Task<ResponseResult<DbTransaction>> GetTransactionObject()
        {
            // There is no try here, so an exception from creating the transaction reaches the
            // caller. DisposeTransaction later closes the connection the transaction is bound to.
            return Task.FromResult(ResponseResult<DbTransaction>.Succeed(GetTransactionObj(_connectionString)));
        }

        public Task<ResponseResult> CommitTransaction(DbTransaction transactionObj)
        {
            try
            {
                // A null transaction returns UnSucceed with a type message. A non-null one of
                // another type throws InvalidCastException on the cast and becomes UnSucceed
                // through the catch.
                if (transactionObj != null)
                {
                    VelvaTor.SqlServer.CommitTransaction((SqlTransaction)transactionObj);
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

        public Task<ResponseResult> DisposeTransaction(DbTransaction? transactionObj)
        {
            // Only SqlTransaction instances are cleaned up; null and other types still return
            // success.
            if (transactionObj != null && transactionObj is SqlTransaction)
            {
                SqlTransaction? tmp = (SqlTransaction)transactionObj;
                // Closing the connection rolls an open transaction back and clears its Connection,
                // so the connection is held in a local.
                if (tmp?.Connection is SqlConnection connection)
                {
                    if (connection.State == ConnectionState.Open)
                    {
                        connection.Close();
                    }
                    connection.Dispose();
                }
                // The transaction is disposed whether or not its connection was still open.
                tmp.Dispose();
            }
            return Task.FromResult(ResponseResult.Succeed());
        }

    }

}
