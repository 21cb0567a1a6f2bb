using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MySql.Data;
using VelvaTor;
using GarmeVo;
using RhoLogic;
using ZalraVia.Conversions;
using System.Data;
using MySql.Data.MySqlClient;
using DataManagementApp.Entities;
using ZalraVia;
using ZalraVia.ImportExport;
using CaldeNor;
using System.Text.RegularExpressions;
using System.IO;

namespace DataManagementApp.Repositories
{
    public class Database_MySqlRepository : Interfaces.IDatabase_Repository
    {
        string databaseName = "";

        string _connectionString = "";

        public Database_MySqlRepository(IDataConnectionToken token)
        {
            databaseName = token.DbName_Alias;
            _connectionString = token.GetConnectionString_ByVars_Decoded();
        }

        /// <summary>
        /// Retrieves a list of all table names in the database.
        /// </summary>
        /// <returns>
        /// A ResponseResult containing an IEnumerable of string table names.
        /// </returns>
        public Task<ResponseResult<IEnumerable<string>>> GetAllTables()
        {
            string q = @$"SHOW TABLES;";

            try
            {
                return Task.FromResult(
                        ResponseResult<IEnumerable<string>>.Succeed(
                            (MySqlServer.Select(q, _connectionString) ?? new DataTable())
                            .AsEnumerable()
                            .Select(dr => dr[0].ToString("", ""))
                            .ToList()
                            .AsEnumerable()
                        )
                    );
            }
            catch (System.Exception ex)
            {
                return Task.FromResult(
                        ResponseResult<IEnumerable<string>>.UnSucceed(
                            null,
                            ex
                        )
                    );
            }
        }

        /// <summary>
        /// Retrieves information about all tables and their columns in the database.
        /// </summary>
        /// <returns>A ResponseResult containing an IEnumerable of TableColumnInfo objects.</returns>
        public Task<ResponseResult<IEnumerable<TableColumnInfo>>> GetTableColumnInfoForAll()
        {
            string q = @$"
					        SELECT   col.TABLE_NAME AS TableName
                                    ,col.COLUMN_NAME AS ColumnName
                                    ,col.DATA_TYPE AS DataType
                                    ,CASE WHEN col.IS_NULLABLE='YES' THEN 1 ELSE 0 END AS IsNullable
                                    ,col.ORDINAL_POSITION AS ColumnId
                                    ,col.TABLE_SCHEMA AS Catalog
                                    ,col.CHARACTER_MAXIMUM_LENGTH AS MaxLength
                                    ,col.COLUMN_KEY
                                    ,CASE WHEN col.EXTRA='auto_increment' THEN 1 ELSE 0 END AS IsIdentity
                                    ,CASE WHEN col.COLUMN_KEY='PRI' THEN 1 ELSE 0 END AS IsPrimaryKey
                                    ,'' AS TableSchema
                            FROM INFORMATION_SCHEMA.TABLES tbl  INNER JOIN INFORMATION_SCHEMA.Columns col ON col.TABLE_NAME = tbl.TABLE_NAME
                            WHERE tbl.TABLE_SCHEMA = '{databaseName}' AND col.TABLE_SCHEMA = '{databaseName}' AND tbl.TABLE_TYPE = 'BASE TABLE'
                            ORDER BY tbl.TABLE_NAME,col.ORDINAL_POSITION";

            try
            {
                var tableColumnInfoList = new List<TableColumnInfo>();

                DataTable dt = MySqlServer.Select(q, _connectionString);
                foreach (DataRow dr in dt.Rows)
                {
                    TableColumnInfo t = TableColumnInfo.GetObjByDataRow(dr);
                    t.DataType = GetDataTypeEnum(dr["DataType"].ToString());
                    tableColumnInfoList.Add(t);
                }

                return Task.FromResult(ResponseResult<IEnumerable<TableColumnInfo>>.Succeed(
                    tableColumnInfoList.AsEnumerable()
                ));
            }
            catch (System.Exception ex)
            {
                return Task.FromResult(ResponseResult<IEnumerable<TableColumnInfo>>.UnSucceed(
                    null,
                    ex
                ));
            }
        }

        /// <summary>
        /// Retrieves a list of TableColumnInfo objects for a specified table name.
        /// </summary>
        /// <param name="tableName">The name of the table to retrieve column information for.</param>
        /// <returns>A ResponseResult containing an IEnumerable of TableColumnInfo objects.</returns>
        public Task<ResponseResult<IEnumerable<TableColumnInfo>>> GetTableColumnInfoListByTableName(string tableName)
        {
            string q = $@"
                            SELECT   col.TABLE_NAME AS TableName
                                    ,col.COLUMN_NAME AS ColumnName
                                    ,col.DATA_TYPE AS DataType
                                    ,CASE WHEN col.IS_NULLABLE='YES' THEN 1 ELSE 0 END AS IsNullable
                                    ,col.ORDINAL_POSITION AS ColumnId
                                    ,col.TABLE_SCHEMA AS Catalog
                                    ,col.CHARACTER_MAXIMUM_LENGTH AS MaxLength
                                    ,col.COLUMN_KEY
                                    ,CASE WHEN col.EXTRA='auto_increment' THEN 1 ELSE 0 END AS IsIdentity
                                    ,CASE WHEN col.COLUMN_KEY='PRI' THEN 1 ELSE 0 END AS IsPrimaryKey
                                    ,'' AS TableSchema
                            FROM INFORMATION_SCHEMA.TABLES tbl  INNER JOIN INFORMATION_SCHEMA.Columns col ON col.TABLE_NAME = tbl.TABLE_NAME
                            WHERE tbl.TABLE_NAME = @TableName AND tbl.TABLE_SCHEMA = '{databaseName}' AND col.TABLE_SCHEMA = '{databaseName}' AND tbl.TABLE_TYPE = 'BASE TABLE'
                            ORDER BY tbl.TABLE_NAME,col.ORDINAL_POSITION
                            ";

            try
            {
                List<MySqlParameter> _parameters = new() {
                    new ("TableName", tableName) {
                        MySqlDbType = MySqlDbType.VarString
                    }
                };

                DataTable dt = MySqlServer.Select(q, _connectionString, _parameters);
                var tableColumnInfoList = new List<TableColumnInfo>();
                foreach (DataRow dr in dt.Rows)
                {
                    TableColumnInfo t = TableColumnInfo.GetObjByDataRow(dr);
                    t.DataType = GetDataTypeEnum(dr["DataType"].ToString());
                    tableColumnInfoList.Add(t);
                }

                return Task.FromResult(ResponseResult<IEnumerable<TableColumnInfo>>.Succeed(
                    tableColumnInfoList.AsEnumerable()
                ));
            }
            catch (System.Exception ex)
            {
                return Task.FromResult(ResponseResult<IEnumerable<TableColumnInfo>>.UnSucceed(
                    null,
                    ex
                ));
            }
        }

        private DataTypeEnum GetDataTypeEnum(string str)
        {
            if (str.ToLower().StartsWith("int64") || str.ToLower().StartsWith("uint64") || str.ToLower().StartsWith("bigint"))
            {
                return DataTypeEnum._bigint;
            }
            if (str.ToLower().StartsWith("int") || str.ToLower().StartsWith("uint") || str.ToLower().StartsWith("year") || str.ToLower().StartsWith("byte") || str.ToLower().StartsWith("ubyte") || str.ToLower().StartsWith("tinyint") || str.ToLower().StartsWith("smallint") || str.ToLower().StartsWith("mediumint"))
            {
                return DataTypeEnum._int;
            }
            if (str.ToLower().StartsWith("decimal") || str.ToLower().StartsWith("real") || str.ToLower().StartsWith("double") || str.ToLower().StartsWith("float") || str.ToLower().StartsWith("newdecimal"))
            {
                return DataTypeEnum._decimal;
            }
            if (str.ToLower().StartsWith("varchar") || str.ToLower().StartsWith("varstring") || str.ToLower().StartsWith("tinytext") || str.ToLower().StartsWith("longtext") || str.ToLower().StartsWith("text") || str.ToLower().StartsWith("mediumtext") || str.ToLower().StartsWith("tinytext") || str.ToLower().StartsWith("string") || str.ToLower().StartsWith("json") || str.ToLower().StartsWith("char"))
            {
                return DataTypeEnum._nvarchar;
            }
            if (str.ToLower().StartsWith("date") || str.ToLower().StartsWith("time") || str.ToLower().StartsWith("newdate"))
            {
                return DataTypeEnum._datetime;
            }
            if (str.ToLower().StartsWith("binary") || str.ToLower().StartsWith("blob") || str.ToLower().StartsWith("varbinary") || str.ToLower().StartsWith("longblob") || str.ToLower().StartsWith("mediumblob") || str.ToLower().StartsWith("tinyblob"))
            {
                return DataTypeEnum._varbinary;
            }

            return DataTypeEnum.unKnown;
        }

        /// <summary>
        /// Checks if a table exists in the database.
        /// </summary>
        /// <param name="tableName">The name of the table to check.</param>
        /// <returns>A ResponseResult containing a bool value indicating whether the table exists or not.</returns>
        public async Task<ResponseResult<bool>> TableExists(string tableName)
        {
            try
            {
                ResponseResult<IEnumerable<string>> tables = await GetAllTables();
                if ((tables == null) || (tables.Data == null) || !tables.Successfull)
                {
                    return ResponseResult<bool>.UnSucceed(
                            false,
                            tables?.MessageList
                        );
                }

                return ResponseResult<bool>.Succeed(
                            tables?.Data?.Where(t => t == tableName)?.Any() ?? false
                        ); ;
            }
            catch (System.Exception ex)
            {
                return ResponseResult<bool>.UnSucceed(
                            false,
                            ex
                        );
            }
        }

        /// <summary>
        /// Creates a new table in the specified database.
        /// </summary>
        /// <param name="tableName">The name of the table to be created.</param>
        /// <param name="colList">A dictionary of columns and their data types, including any primary key or identity columns.</param>
        /// <param name="addIdentityColumn">Whether or not to add an auto-incrementing identity column as the primary key.</param>
        /// <returns>A ResponseResult indicating success or failure, and any associated messages.</returns>
        /// <remarks>
        /// If addIdentityColumn is true, an identity column named Id (with a number appended if that name is taken)
        /// is added as the primary key.
        /// </remarks>
        public Task<ResponseResult> CreateTable(string tableName, Dictionary<int, ImportFile_TableColumn> colList, bool addIdentityColumn, System.Data.Common.DbTransaction transactionObj = null)
        {
            // Add Identity Column
            if (addIdentityColumn)
            {
                // Add Identity/Primary Key
                string IdentityCol = "Id";
                int index = 1;
                if (colList.Where(t => t.Value.Name == IdentityCol).Any())
                {
                    while (colList.Where(t => t.Value.Name == IdentityCol + index.ToString()).Any())
                    {
                        ++index;
                    }
                    IdentityCol += index.ToString();
                }
                colList.Add(-1 * index,
                    new ImportFile_TableColumn
                    {
                        IsIdentity = true,
                        Name = IdentityCol,
                        TableColumnType = DataTypeEnum._int
                    });
            }

            string queCreate = @$"CREATE TABLE {tableName} ({GetColumnListForCreateTable(colList)})";

            try
            {
                if ((transactionObj != null) && (transactionObj is MySqlTransaction mysqlTransactionObj))
                {
                    MySqlServer.ExecuteNoneQuery(queCreate, mysqlTransactionObj);
                }
                else
                {
                    MySqlServer.ExecuteNoneQuery(queCreate, _connectionString);
                }

                if (colList.ContainsKey(-1))
                {
                    colList.Remove(-1);
                }
            }
            catch (System.Exception ex)
            {
                return Task.FromResult(ResponseResult.UnSucceed(ex));
            }

            return Task.FromResult(ResponseResult.Succeed());
        }

        /// <summary>
        /// Inserts a row of data into a table.
        /// </summary>
        /// <param name="tableName">The name of the table to insert the data into.</param>
        /// <param name="row">A dictionary of column indexes and their corresponding string values.</param>
        /// <param name="colList">A dictionary of column indexes and their corresponding TableColumn objects.</param>
        /// <param name="nullRepresentative">A list of strings that represent null values.</param>
        /// <param name="treatEmptyStringAsNull">A flag indicating whether to treat empty strings as null.</param>
        /// <param name="dateFormatParameters">The date format parameters to use when parsing date values.</param>
        /// <returns>A ResponseResult containing any error messages that occurred during the insert operation.</returns>
        public Task<ResponseResult> InsertInto(string tableName, Dictionary<int, string> row, Dictionary<int, ImportFile_TableColumn> colList, List<string> nullRepresentative, bool treatEmptyStringAsNull, DateFormatParameters dateFormatParameters, System.Data.Common.DbTransaction transactionObj = null)
        {
            List<MySqlParameter> _parameters = null;
            string selColList;
            string dateFormat = dateFormatParameters != null ? dateFormatParameters.GetDateFormatString_MySql() : DateFormatParameters.GetDefaultDateFormatString_MySql();

            string insColList = GetColumnListForInsertInto(colList, dateFormat, out selColList);
            string queInsert = @$"INSERT INTO [{tableName}] ({insColList}) VALUES ({GetColumnValuesForInsertInto(colList, row, nullRepresentative, treatEmptyStringAsNull, dateFormat, out _parameters)})";

            try
            {
                if ((transactionObj != null) && (transactionObj is MySqlTransaction mysqlTransactionObj))
                {
                    MySqlServer.ExecuteNoneQuery(queInsert, mysqlTransactionObj, _parameters);
                }
                else
                {
                    MySqlServer.ExecuteNoneQuery(queInsert, _connectionString, _parameters);
                }
            }
            catch (System.Exception ex)
            {
                return Task.FromResult(ResponseResult.UnSucceed(ex));
            }

            return Task.FromResult(ResponseResult.Succeed());
        }

        /// <summary>
        /// Drops the specified table from the database.
        /// </summary>
        /// <param name="tableName">The name of the table to be dropped.</param>
        /// <returns>A ResponseResult indicating success or failure of the operation.</returns>
        public Task<ResponseResult> DropTable(string tableName)
        {
            string q = @$"DROP TABLE " + tableName;
            try
            {
                MySqlServer.ExecuteNoneQuery(q, _connectionString);
            }
            catch (System.Exception ex)
            {
                return Task.FromResult(ResponseResult.UnSucceed(ex));
            }

            return Task.FromResult(ResponseResult.Succeed());
        }

        /// <summary>
        /// Renames a table in the database.
        /// </summary>
        /// <param name="tableName">The name of the table to rename.</param>
        /// <param name="newName">The new name for the table.</param>
        /// <returns>A Task that returns a ResponseResult indicating success or failure.</returns>
        public Task<ResponseResult> RenameTable(string tableName, string newName)
        {
            string q = @$"
                            ALTER TABLE {tableName}
                            RENAME TO {newName}; ";

            try
            {
                MySqlServer.ExecuteNoneQuery(q, _connectionString);
            }
            catch (System.Exception ex)
            {
                return Task.FromResult(ResponseResult.UnSucceed(ex));
            }

            return Task.FromResult(ResponseResult.Succeed());
        }

        /// <summary>
        /// Renames a column in a specified table.
        /// </summary>
        /// <param name="tableName">The name of the table containing the column to rename.</param>
        /// <param name="colName">The name of the column to rename.</param>
        /// <param name="newName">The new name to give the column.</param>
        /// <returns>A ResponseResult indicating success or failure.</returns>
        public Task<ResponseResult> RenameColumn(string tableName, string colName, string newName)
        {
            string q = @$"
                            ALTER TABLE {tableName}
                            RENAME COLUMN {colName} TO {newName}";
            try
            {
                MySqlServer.ExecuteNoneQuery(q, _connectionString);
            }
            catch (System.Exception ex)
            {
                return Task.FromResult(ResponseResult.UnSucceed(ex));
            }

            return Task.FromResult(ResponseResult.Succeed());
        }

        /// <summary>
        /// Drops a column from a specified table in the database.
        /// </summary>
        /// <param name="tableName">The name of the table to drop the column from.</param>
        /// <param name="columnName">The name of the column to drop.</param>
        /// <returns>A ResponseResult indicating success or failure of the operation.</returns>
        public Task<ResponseResult> DropColumn(string tableName, string columnName)
        {
            string q = @$"
                            ALTER TABLE [{tableName}]
                            DROP COLUMN [{columnName}]";
            try
            {
                MySqlServer.ExecuteNoneQuery(q, _connectionString);
            }
            catch (System.Exception ex)
            {
                return Task.FromResult(ResponseResult.UnSucceed(ex));
            }

            return Task.FromResult(ResponseResult.Succeed());
        }

        /// <summary>
        /// Gets the suggested data type for a given column in a specified table.
        /// </summary>
        /// <param name="tableName">The name of the table.</param>
        /// <param name="colName">The name of the column.</param>
        /// <param name="dateFormatParameters">The date format parameters.</param>
        /// <returns>The suggested data type for the specified column.</returns>
        public Task<ResponseResult<DataTypeEnum>> GetDataTypeSuggestionByColumnName(string tableName, string colName, DateFormatParameters dateFormatParameters = null)
        {
            if (NotNullCount(tableName, colName) == 0)
            {
                return Task.FromResult(ResponseResult<DataTypeEnum>.Succeed(DataTypeEnum._nvarchar));
            }

            string qToCheckDecimal = @$"SELECT IF(EXISTS (SELECT {colName} FROM {tableName} WHERE {colName} IS NOT NULL AND {colName} REGEXP ___+++___=0), ""NO"", ""YES"");"
                                        .Replace("[", "")
                                        .Replace("]", "")
                                        .Replace("___+++___", "'^[0-9]+\\\\.?[0-9]*$'");

            try
            {
                string tmp = MySqlServer.ExecuteScalar(qToCheckDecimal, _connectionString, null, false).ToString("", "");

                if (tmp == "YES")
                {
                    return Task.FromResult(ResponseResult<DataTypeEnum>.Succeed(DataTypeEnum._decimal));
                }

                if (dateFormatParameters != null)
                {
                    if (ColIsDate(tableName, colName, dateFormatParameters.GetDateFormatString_MySql()))
                    {
                        return Task.FromResult(ResponseResult<DataTypeEnum>.Succeed(DataTypeEnum._datetime));
                    }
                }

                return Task.FromResult(ResponseResult<DataTypeEnum>.Succeed(DataTypeEnum._nvarchar));

            }
            catch (System.Exception ex)
            {
                return Task.FromResult(ResponseResult<DataTypeEnum>.UnSucceed(DataTypeEnum._nvarchar, ex));
            }
        }

        /// <summary>
        /// Determines if all values in a given column are dates.
        /// </summary>
        /// <param name="tableName">The name of the table containing the column.</param>
        /// <param name="columnName">The name of the column to check.</param>
        /// <param name="dateFormat">The format of the date stored in the column.</param>
        /// <returns>True if all values in the column are dates, false otherwise.</returns>
        public bool ColIsDate(string tableName, string columnName, string dateFormat)
        {
            string q = @$"SET @a=IF(EXISTS (SELECT {columnName.Replace("[", "").Replace("]", "")} FROM {tableName.Replace("[", "").Replace("]", "")} WHERE {columnName.Replace("[", "").Replace("]", "")} IS NOT NULL AND STR_TO_DATE({columnName.Replace("[", "").Replace("]", "")}, '{dateFormat}') IS NULL), ""NO"",""YES"");
                                 SET @b=(SELECT CASE WHEN @@warning_count=0 THEN ""YES"" ELSE ""NO"" END);
                                 SELECT IF(@a=""NO"",""NO"",@b);";
            try
            {
                var obj = MySqlServer.ExecuteScalar(q, _connectionString, null, false);
                string str = obj.ToString("", "");
                return str == "YES";
            }
            catch
            {
                return false;
            }
        }

        private int NotNullCount(string tableName, string columnName)
        {
            try
            {
                var obj = MySqlServer.ExecuteScalar($@"SELECT COUNT(*) FROM {tableName} WHERE {columnName} IS NOT NULL;", _connectionString, null, true).ToString("", "");

                return obj.ToInt();
            }
            catch
            {
                return 0;
            }
        }

        public Task<ResponseResult> MoveDataToOtherTable(string fromTableName, string toTableName, Dictionary<int, ImportFile_TableColumn> colList, DateFormatParameters dateFormatParameters, System.Data.Common.DbTransaction transactionObj = null)
        {
            string columnNames;
            string dateFormat = dateFormatParameters != null ? dateFormatParameters.GetDateFormatString_MySql() : DateFormatParameters.GetDefaultDateFormatString_MySql();

            string insColList = GetColumnListForInsertInto(colList, dateFormat, out columnNames);

            string q = @$"
                        INSERT INTO {toTableName}({insColList})
                        SELECT {columnNames} FROM [{fromTableName}]";

            try
            {
                if ((transactionObj != null) && (transactionObj is MySqlTransaction mysqlTransactionObj))
                {
                    MySqlServer.ExecuteNoneQuery(q, mysqlTransactionObj);
                }
                else
                {
                    MySqlServer.ExecuteNoneQuery(q, _connectionString);
                }
            }
            catch (System.Exception ex)
            {
                return Task.FromResult(ResponseResult.UnSucceed(ex));
            }

            return Task.FromResult(ResponseResult.Succeed());
        }

        public async Task<ResponseResult> AddMissingColumns(string tableName, Dictionary<int, ImportFile_TableColumn> cols)
        {
            var columnsInfo = await GetTableColumnInfoListByTableName(tableName);
            if (columnsInfo == null || columnsInfo.Data == null || !columnsInfo.Successfull)
            {
                return columnsInfo;
            }

            List<string> existingCols = columnsInfo.Data.Select(t => "[" + t.ColumnName + "]").ToList();

            IEnumerable<ImportFile_TableColumn> missingCols = cols.Values.Where(c => !existingCols.Contains("[" + c.Name + "]"));

            try
            {
                foreach (var column in missingCols)
                {
                    MySqlServer.ExecuteNoneQuery($@"
                                ALTER TABLE [{tableName}]
                                ADD {column.Name} {GetCreateTableColumnType(column.TableColumnType)}", _connectionString);
                }
            }
            catch (System.Exception ex)
            {
                return ResponseResult.UnSucceed(ex);
            }

            return ResponseResult.Succeed();
        }

        private string GetColumnListForCreateTable(Dictionary<int, ImportFile_TableColumn> colList)
        {
            string l = "";

            foreach (int i in (from k in colList.Keys
                               orderby k
                               select k))
            {
                l += colList[i].Name + " " + GetCreateTableColumnType(colList[i].TableColumnType, colList[i].IsIdentity) + ", " + (colList[i].IsIdentity ? "" : "");
            }

            if (l.EndsWith(", "))
            {
                l = l.Substring(0, l.Length - 2);
            }

            return l;
        }

        private string GetCreateTableColumnType(DataTypeEnum dataType, bool identity = false)
        {
            switch (dataType)
            {
                case DataTypeEnum.unKnown:
                    return "TEXT NULL";
                case DataTypeEnum._varchar:
                    return "TEXT NULL";
                case DataTypeEnum._nvarchar:
                    return "TEXT NULL";
                case DataTypeEnum._char:
                    return "CHAR NULL";
                case DataTypeEnum._nchar:
                    return "CHAR NULL";
                case DataTypeEnum._datetime:
                    return "DATETIME NULL";
                case DataTypeEnum._int:
                    if (identity)
                    {
                        return "INT AUTO_INCREMENT PRIMARY KEY";
                    }
                    return "INT NULL";
                case DataTypeEnum._bigint:
                    if (identity)
                    {
                        return "BIGINT AUTO_INCREMENT PRIMARY KEY";
                    }
                    return "BIGINT";
                case DataTypeEnum._float:
                    return "REAL NULL";
                case DataTypeEnum._decimal:
                    return "REAL NULL";
                case DataTypeEnum._varbinary:
                    return "VARBINARY NULL";
                case DataTypeEnum._image:
                    return "BLOB NULL";
                default:
                    return "TEXT NULL";
            }
        }

        private string GetColumnListForInsertInto(Dictionary<int, ImportFile_TableColumn> colList, string dateFormat, out string selectColList)
        {
            string l = "";
            selectColList = "";

            foreach (int i in (from k in colList.Keys
                               orderby k
                               select k))
            {
                if (!colList[i].IsIdentity)
                {
                    l += colList[i].Name + ",";
                    if (colList[i].TableColumnType == DataTypeEnum._datetime)
                    {
                        selectColList += $@"STR_TO_DATE({colList[i].Name}, '{dateFormat}'),";
                    }
                    else
                    {
                        selectColList += $@"{colList[i].Name},";
                    }
                }
            }

            if (selectColList.EndsWith(","))
            {
                selectColList = selectColList.Substring(0, selectColList.Length - 1);
            }

            if (l.EndsWith(","))
            {
                l = l.Substring(0, l.Length - 1);
            }

            return l;
        }

        private string GetColumnValuesForInsertInto(Dictionary<int, ImportFile_TableColumn> colList, Dictionary<int, string> row5, List<string> nullRepresentative, bool treatEmptyStringAsNull, string dateFormat, out List<MySqlParameter> plist)
        {
            plist = new List<MySqlParameter>();

            string l = "";

            foreach (int i in (from k in colList.Keys
                               orderby k
                               select k))
            {
                if (!colList[i].IsIdentity)
                {
                    string colName = colList[i].Name;
                    if (colName.StartsWith("["))
                    {
                        colName = colName.Substring(1);
                    }
                    if (colName.EndsWith("]"))
                    {
                        colName = colName.Substring(0, colName.Length - 1);
                    }

                    colName = colName.Replace(" ", "_");

                    object o = (string.IsNullOrEmpty(row5[i]) && treatEmptyStringAsNull) ? DBNull.Value : (!nullRepresentative.Contains(row5[i]) ? row5[i] : DBNull.Value);

                    MySqlParameter param;

                    if (o != DBNull.Value && colList[i].TableColumnType == DataTypeEnum._datetime)
                    {
                        // The text is read in the given date format, as MoveDataToOtherTable reads it.
                        param = new MySqlParameter(colName, o);
                        l += $"STR_TO_DATE(@{colName}, '{dateFormat}'),";
                    }
                    else
                    {
                        param = new MySqlParameter(colName, o);
                        l += @"@" + colName + ",";
                    }

                    plist.Add(param);
                }
            }

            if (l.EndsWith(","))
            {
                l = l.Substring(0, l.Length - 1);
            }

            return l;
        }

        /// <summary>
        /// Retrieves the statistic results for a given column in a table from a MySQL database.
        /// </summary>
        /// <param name="columnInfo">The column information to retrieve statistics for.</param>
        /// <returns>A ResponseResult containing the statistic results for the specified column.</returns>
        public Task<ResponseResult<StatisticResults>> GetColumnStatisticResults(TableColumnInfo columnInfo)
        {
            try
            {
                string tableName = columnInfo.TableName;
                string colName = columnInfo.ColumnName;

                if (!columnInfo.IsNumeric())
                {
                    return Task.FromResult(ResponseResult<StatisticResults>.Succeed(null));
                }

                decimal modeMin = 0;
                decimal modeMax = 0;

                var dt = MySqlServer.Select(FormattableString.Invariant(@$"
                            SELECT  {GetMedian(tableName, colName)} as Median, 
		                            {GetMinMode(tableName, colName, out modeMin)} AS 'Mode (Minimum)', 
		                            {GetMaxMode(tableName, colName, out modeMax)} AS 'Mode (Maximum)', 
                                    {modeMax} AS 'Mode Frequency', 
		                            COUNT({colName}) AS Count, 
		                            MAX({colName}) AS Maximum, 
		                            MIN({colName}) AS Minimum, 
		                            AVG({colName}) AS Mean, 
		                            variance({colName}) AS Variance, 
		                            STDDEV({colName}) AS 'Standard Deviation',
                                    (SELECT COUNT(*) FROM [{tableName}] WHERE {colName} IS NULL) AS 'Missing Values'
                            FROM {tableName} 
                            WHERE {colName} IS NOT NULL; 
                            "), _connectionString);
                if (dt == null || dt.Rows.Count == 0)
                {
                    return Task.FromResult(ResponseResult<StatisticResults>.Succeed(null));
                }

                var row = dt.Rows[0];
                var l = new List<StatisticsResultItem>();

                foreach (DataColumn col in dt.Columns)
                {
                    l.Add(new StatisticsResultItem
                    {
                        Title = col.ColumnName,
                        Value = row[col.ColumnName].ToString("", "")
                    });
                }

                return Task.FromResult(ResponseResult<StatisticResults>.Succeed(
                    new StatisticResults
                    {
                        Column = columnInfo,
                        StatisticsItemList = l
                    }
                ));
            }
            catch (System.Exception ex)
            {
                return Task.FromResult(ResponseResult<StatisticResults>.UnSucceed(null, ex));
            }
        }

        /// <summary>
        /// Retrieves statistical results for a specified column in a table.
        /// </summary>
        /// <param name="tableName">The name of the table containing the column.</param>
        /// <param name="columnName">The name of the column to retrieve statistics for.</param>
        /// <returns>A ResponseResult containing the statistical results for the specified column.</returns>
        public async Task<ResponseResult<StatisticResults>> GetColumnStatisticResults(string tableName, string columnName)
        {
            var columnInfo = await GetColumnInfo(tableName, columnName);
            if (columnInfo == null || columnInfo.Data == null || !columnInfo.Successfull)
            {
                return ResponseResult<StatisticResults>.UnSucceed(null, columnInfo.MessageList);
            }

            var statisticResults = await GetColumnStatisticResults(columnInfo.Data);
            if (statisticResults == null || statisticResults.Data == null || !statisticResults.Successfull)
            {
                return ResponseResult<StatisticResults>.UnSucceed(null, statisticResults.MessageList);
            }

            return ResponseResult<StatisticResults>.Succeed(statisticResults.Data);
        }

        /// <summary>
        /// Retrieves information about a specific column in a specific table.
        /// </summary>
        /// <param name="tableName">The name of the table to retrieve the column information from.</param>
        /// <param name="columnName">The name of the column to retrieve information about.</param>
        /// <returns>A ResponseResult containing the TableColumnInfo object for the specified column.</returns>
        public async Task<ResponseResult<TableColumnInfo>> GetColumnInfo(string tableName, string columnName)
        {
            var tableColumnCollection = await GetTableColumnInfoListByTableName(tableName);

            if ((tableColumnCollection == null) || (tableColumnCollection.Data == null) || !tableColumnCollection.Successfull)
            {
                return ResponseResult<TableColumnInfo>.Succeed(null);
            }

            try
            {
                return ResponseResult<TableColumnInfo>.Succeed(tableColumnCollection.Data?.Where(col => col.ColumnName == columnName)?.FirstOrDefault());
            }
            catch (System.Exception ex)
            {
                return ResponseResult<TableColumnInfo>.UnSucceed(null, ex);
            }
        }

        /// <summary>
        /// Calculates the median value of a specified column in a MySQL table.
        /// </summary>
        /// <param name="tableName">The name of the table to query.</param>
        /// <param name="columnName">The name of the column to calculate the median for.</param>
        /// <returns>The median value of the specified column.</returns>
        public decimal GetMedian(string tableName, string columnName)
        {
            var dt = MySqlServer.Select(@$"
                            SELECT AVG({columnName}) AS median 
                            FROM (  
                                SELECT @row_index := @row_index + 1 AS row_index, p.{columnName} 
                                FROM {tableName} p, (SELECT @row_index := -1) r 
                                WHERE p.{columnName} is not null 
                                ORDER BY p.{columnName}  
                            ) AS sub 
                            WHERE sub.row_index IN (FLOOR(@row_index / 2), CEIL(@row_index / 2)) ;", _connectionString);
            if (dt == null || dt.Rows.Count == 0)
            {
                return 0;
            }

            return dt.Rows[0][0].ToDecimal();
        }

        /// <summary>
        /// Retrieves the minimum mode of a specific column in a MySQL table.
        /// </summary>
        /// <param name="tableName">The name of the table containing the column.</param>
        /// <param name="columnName">The name of the column to retrieve the minimum mode from.</param>
        /// <param name="minModeFrequency">Outputs the frequency of the minimum mode.</param>
        /// <returns>The minimum mode of the specified column.</returns>
        public decimal GetMinMode(string tableName, string columnName, out decimal minModeFrequency)
        {
            minModeFrequency = 0;
            var dt = MySqlServer.Select(@$"
                            SELECT {columnName}, COUNT(*) as c
                            FROM {tableName} 
                            WHERE {columnName} IS NOT NULL 
                            GROUP BY {columnName} 
                            ORDER BY COUNT(*) DESC , {columnName} 
							LIMIT 1; 
                            ", _connectionString);
            if (dt == null || dt.Rows.Count == 0)
            {
                return 0;
            }

            var row = dt.Rows[0];
            minModeFrequency = row[1].ToDecimal();
            return row[0].ToDecimal();
        }

        /// <summary>
        /// Retrieves the maximum mode of a specific column in a MySQL table.
        /// </summary>
        /// <param name="tableName">The name of the table.</param>
        /// <param name="columnName">The name of the column.</param>
        /// <param name="maxModeFrequency">The frequency of the maximum mode.</param>
        /// <returns>The maximum mode value.</returns>
        public decimal GetMaxMode(string tableName, string columnName, out decimal maxModeFrequency)
        {
            maxModeFrequency = 0;
            var dt = MySqlServer.Select(@$"
                            SELECT  {columnName}, COUNT(*) as c
                            FROM {tableName} 
                            WHERE {columnName} IS NOT NULL 
                            GROUP BY {columnName} 
                            HAVING COUNT(*) >= ALL  
                               (SELECT COUNT(*) 
                               FROM {tableName}  
                               WHERE {columnName} IS NOT NULL 
                               GROUP BY {columnName}) 
                            ORDER BY {columnName} DESC    
                            LIMIT 1; 
                            ", _connectionString);
            if (dt == null || dt.Rows.Count == 0)
            {
                return 0;
            }

            var row = dt.Rows[0];
            maxModeFrequency = row[1].ToDecimal();
            return row[0].ToDecimal();
        }

        /// <summary>
        /// Retrieves the Pearson Correlation Coefficient between two columns in a specified table.
        /// </summary>
        /// <param name="tableName">The name of the table to query.</param>
        /// <param name="columnName1">The name of the first column to compare.</param>
        /// <param name="columnName2">The name of the second column to compare.</param>
        /// <returns>The Pearson Correlation Coefficient between the two specified columns.</returns>
        public Task<ResponseResult<decimal>> GetPearsonCorrelationCoefficient(string tableName, string columnName1, string columnName2)
        {
            // DOUBLE, not REAL: MariaDB's CAST knows no REAL type; MySQL 8 takes both.
            var q = @$"
                            SELECT
                              (
                                (
                                  SUM({columnName1} * {columnName2}) - (SUM({columnName1}) * SUM({columnName2})) / COUNT(*)
                                )
                              )
                              /
                              (
                                SQRT(
                                  SUM(CAST({columnName1} AS double) * CAST({columnName1} AS double)) - (SUM(CAST({columnName1} AS double)) * SUM(CAST({columnName1} AS double))) / COUNT(*)
                                ) * SQRT(
                                  SUM(CAST({columnName2} AS double) * CAST({columnName2} AS double)) - (SUM(CAST({columnName2} AS double)) * SUM(CAST({columnName2} AS double))) / COUNT(*)
                                )
                              ) AS 'Pearson Correlation Coefficient'
                            FROM
	                            {tableName}
                            WHERE {columnName1} IS NOT NULL AND {columnName2} IS NOT NULL;
                            ";

            try
            {
                var dt = MySqlServer.Select(q, _connectionString);
                if (dt == null || dt.Rows.Count == 0)
                {
                    return Task.FromResult(ResponseResult<decimal>.Succeed(0));
                }

                return Task.FromResult(ResponseResult<decimal>.Succeed(dt.Rows[0][0].ToDecimal()));
            }
            catch (System.Exception ex)
            {
                return Task.FromResult(ResponseResult<decimal>.UnSucceed(0, ex));
            }
        }

        /// <summary>
        /// Calculates the Spearman's Rho correlation coefficient between two columns in a specified table.
        /// </summary>
        /// <param name="tableName">The name of the table containing the columns.</param>
        /// <param name="columnName1">The name of the first column in the correlation calculation.</param>
        /// <param name="columnName2">The name of the second column in the correlation calculation.</param>
        /// <returns>The Spearman's Rho correlation coefficient between the two specified columns.</returns>
        public Task<ResponseResult<decimal>> GetSpearmanRhoCorrelationCoefficient(string tableName, string columnName1, string columnName2)
        {
            var q = @$"
                            WITH RankedSampleData({columnName1},{columnName2},rk_x,rk_y) AS (
	                            SELECT
		                            {columnName1},
		                            {columnName2},
		                            RANK() OVER (ORDER BY {columnName2}) +(COUNT(*) OVER (partition by {columnName2}) - 1)/2.0 AS rk_x,
		                            RANK() OVER (order by {columnName1}) +(COUNT(*) over (partition by {columnName1}) - 1)/2.0 AS rk_y
	                            FROM {tableName}
	                            WHERE {columnName1} IS NOT NULL AND {columnName2} IS NOT NULL
                            )
                            SELECT
	                            1e0 -
	                            (
	                            6
	                            *SUM(POWER(rk_x-rk_y,2))
	                            /COUNT(*)
	                            /(POWER(COUNT(*),2) - 1)
	                            ) AS 'Spearman Rho'
                            FROM RankedSampleData;";

            try
            {
                var dt = MySqlServer.Select(q, _connectionString);
                if (dt == null || dt.Rows.Count == 0)
                {
                    return Task.FromResult(ResponseResult<decimal>.Succeed(0));
                }

                return Task.FromResult(ResponseResult<decimal>.Succeed(dt.Rows[0][0].ToDecimal()));
            }
            catch (System.Exception ex)
            {
                return Task.FromResult(ResponseResult<decimal>.UnSucceed(0, ex));
            }
        }

        /// <summary>
        /// Retrieves the frequency distribution of a specified column in a table.
        /// </summary>
        /// <param name="tableName">The name of the table to query.</param>
        /// <param name="columnName">The name of the column to retrieve the frequency distribution for.</param>
        /// <returns>An IEnumerable of FrequencyDistributionItem objects representing the frequency distribution of the specified column.</returns>
        public Task<ResponseResult<IEnumerable<FrequencyDistributionItem>>> GetFrequencyDistribution(string tableName, string columnName)
        {
            var q = @$"
                            WITH freqCTE AS
                            (

                            SELECT v.{columnName},
                             COUNT(v.{columnName}) AS AbsFreq,
                             ROUND(100.00 * (COUNT(v.{columnName})) /
                                   (SELECT COUNT(*) FROM {tableName}), 2) AS AbsPerc
                            FROM {tableName} AS v
                            GROUP BY v.{columnName}
                            )
                            SELECT 
		                            c1.{columnName} AS val,
		                            c1.AbsFreq,
		                            (
			                            SELECT SUM(c2.AbsFreq)
			                            FROM freqCTE AS c2
			                            WHERE c2.{columnName} <= c1.{columnName}
		                            ) AS CumFreq,
		                            c1.AbsPerc,
		                            (
			                            SELECT SUM(c2.AbsPerc)
			                            FROM freqCTE AS c2
			                            WHERE c2.{columnName} <= c1.{columnName}
		                            ) AS CumPerc
                            FROM freqCTE AS c1
                            ORDER BY c1.{columnName};";

            try
            {
                var dt = MySqlServer.Select(q, _connectionString);
                if (dt == null || dt.Rows.Count == 0)
                {
                    return Task.FromResult(ResponseResult<IEnumerable<FrequencyDistributionItem>>.Succeed(null));
                }

                var l = new List<FrequencyDistributionItem>();

                foreach (DataRow dr in dt.Rows)
                {
                    l.Add(new FrequencyDistributionItem
                    {
                        FreqPercent = dr["CumPerc"].ToDecimal(),
                        Frequency = dr["AbsFreq"].ToInt(),
                        Value = dr["val"].ToDecimal()
                    });
                }

                return Task.FromResult(ResponseResult<IEnumerable<FrequencyDistributionItem>>.Succeed(l.AsEnumerable()));
            }
            catch (System.Exception ex)
            {
                return Task.FromResult(ResponseResult<IEnumerable<FrequencyDistributionItem>>.UnSucceed(null, ex));
            }
        }

        /// <summary>
        /// Retrieves data from a specified table in a MySQL database.
        /// </summary>
        /// <param name="tableName">The name of the table to retrieve data from.</param>
        /// <param name="rowCount">The maximum number of rows to retrieve. If set to 0 or negative, all rows will be retrieved.</param>
        /// <returns>A ResponseResult containing a DataTable with the retrieved data, or an exception if an error occurred.</returns>
        public Task<ResponseResult<DataTable>> GetTableData(string tableName, int rowCount)
        {
            string limitPart = (rowCount > 0) ? $"LIMIT {rowCount}" : "";

            string q = @$"
                            SELECT *
                            FROM [" + tableName + @"]
                            " + limitPart;

            try
            {
                return Task.FromResult(ResponseResult<DataTable>.Succeed(
                    MySqlServer.Select(q, _connectionString)
                ));
            }
            catch (System.Exception ex)
            {
                return Task.FromResult(ResponseResult<DataTable>.UnSucceed(null, ex));
            }
        }

        /// <summary>
        /// Retrieves data from MySQL database by executing a query.
        /// </summary>
        /// <param name="queryString">The query string to be executed.</param>
        /// <returns>A ResponseResult object containing a DataTable with the retrieved data, or an exception if an error occurred.</returns>
        public Task<ResponseResult<DataTable>> GetDataByQueryString(string queryString)
        {
            try
            {
                return Task.FromResult(ResponseResult<DataTable>.Succeed(
                                            MySqlServer.Select(queryString, _connectionString)
                                        ));
            }
            catch (System.Exception ex)
            {
                return Task.FromResult(ResponseResult<DataTable>.UnSucceed(null, ex));
            }
        }

        public Task<ResponseResult> Export(ExportSettings settings, string computerName_ClientPart, IProgressReporter reporter=null)
        {
            var countQuery = ExportHelper.GetCountQueryByQuery(settings.Sql);

            int count = 0;
            
            if(countQuery == null)
            {
                count = 100;
            }
            else
            {
                count = MySqlServer.ExecuteScalar(countQuery, _connectionString, null, true).ToInt();    
            }

            decimal step = count > 0 ? 100 / (decimal)count : 0;

            var filepath = settings.GetUNCPath(computerName_ClientPart);

            if (settings.FileExistsPolicy == ExportSettingsFileExistsPolicy.DenyIfSameNameFileExists && System.IO.File.Exists(filepath))
            {
                settings.ExportResult.StoppedByException = new Exception("FileExists");
                return Task.FromResult(ResponseResult.UnSucceed(settings.ExportResult.StoppedByException));
            }

            try
            {
                string s = Guid.NewGuid().ToString();
                s = Path.GetDirectoryName(filepath) + "\\" + s;

                using (StreamWriter sw = new StreamWriter(s))
                {
                    sw.WriteLine("");
                    sw.Close();

                    System.IO.File.Delete(s);
                }
            }
            catch (System.Exception ex)
            {
                settings.ExportResult.StoppedByException = new Exception("CanNotCreateFile");
                return Task.FromResult(ResponseResult.UnSucceed(ex));
            }

            if (settings.FileExistsPolicy == ExportSettingsFileExistsPolicy.OverwriteIfSameNameFileExists)
            {
                if (System.IO.File.Exists(filepath))
                {
                    System.IO.File.Delete(filepath);
                }
            }

            try
            {
                var delStr = ExportHelper.GetDelimiterStr(settings.Delimiter);

                using (MySqlConnection mycon = new MySqlConnection(_connectionString))
                {
                    if (mycon.State == ConnectionState.Closed)
                    {
                        mycon.Open();
                    }

                    decimal progressValue = 0;

                    using (MySqlCommand cmd = new MySqlCommand(settings.Sql, mycon))
                    {
                        using (MySqlDataReader reader = cmd.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                using (StreamWriter sw = new StreamWriter(filepath, true))
                                {
                                    settings.ExportResult.FileCreated = true;
                                    int lineIndex = 1;
                                    while (reader.Read())
                                    {
                                        if(reporter!=null && reporter.CancelPending)
                                        {
                                            settings.ExportResult.StoppedInTheMiddleManually = true;
                                            break;
                                        }
                                        if (lineIndex == 1 && settings.FirstLineIsColumnNames)
                                        {
                                            sw.WriteLine(ExportHelper.GetColumnListByDataReader(reader, delStr));
                                        }
                                        sw.WriteLine(ExportHelper.GetLineByDataReader(reader, delStr, settings.NullValue));

                                        progressValue += step;
                                        if (reporter != null)
                                        {
                                            reporter.ReportProgress((int)progressValue, 1);
                                        }

                                        settings.ExportResult.WrittenLines = lineIndex;
                                        lineIndex++;
                                    }
                                    sw.Close();
                                }
                            }
                            reader.Dispose();
                        }
                        cmd.Dispose();
                    }
                    mycon.Close();
                    mycon.Dispose();

                    if (reporter != null)
                    {
                        reporter.ReportProgress(100, 1);
                    }
                }

                return Task.FromResult(ResponseResult.Succeed());
            }
            catch (System.Exception ex)
            {
                settings.ExportResult.StoppedByException = ex;
                return Task.FromResult(ResponseResult.UnSucceed(ex));
            }
        }

        /// <summary>
        /// Checks if the given script is correct by attempting to execute it against the database.
        /// </summary>
        /// <param name="script">The SQL script to check.</param>
        /// <returns>A task that represents the asynchronous operation. The task result contains a boolean value indicating whether the script is correct or not.</returns>
        public Task<ResponseResult<bool>> IsScriptCorrect(string script)
        {
            var q = "SELECT * FROM (" + script + ") AS TBL LIMIT 1;";

            try
            {
                MySqlServer.Select(q, _connectionString);

                return Task.FromResult(ResponseResult<bool>.Succeed(true));
            }
            catch
            {
                return Task.FromResult(ResponseResult<bool>.Succeed(false));
            }
        }

        /// <summary>
        /// Retrieves data from a MySQL table based on the specified table name and column names.
        /// </summary>
        /// <param name="tableName">The name of the table to retrieve data from.</param>
        /// <param name="columnName1">The name of the first column to retrieve data from.</param>
        /// <param name="columnName2">The name of the second column to retrieve data from. If null, only the first column will be retrieved.</param>
        /// <returns>A ResponseResult containing a DataTable with the retrieved data.</returns>
        public Task<ResponseResult<DataTable>> GetTableDataByColumnName(string tableName, string columnName1, string columnName2)
        {
            string str = string.IsNullOrEmpty(columnName2) ? "" : ("," + columnName2);

            var q = @$"
                            SELECT {columnName1} {str}
                            FROM {tableName}";

            try
            {
                return Task.FromResult(ResponseResult<DataTable>.Succeed(
                                        MySqlServer.Select(q, _connectionString)
                                    ));
            }
            catch (System.Exception ex)
            {
                return Task.FromResult(ResponseResult<DataTable>.UnSucceed(null, ex));
            }
        }

        /// <summary>
        /// Retrieves the percentage of missing data for the specified columns in a given table.
        /// </summary>
        /// <param name="tableName">The name of the table to retrieve data from.</param>
        /// <param name="list">A list of column names for which to retrieve missing data percentages.</param>
        /// <returns>A Task containing a ResponseResult object that contains a Dictionary where the keys are the column names and the values are the percentages of missing data for each column.</returns>
        public Task<ResponseResult<Dictionary<string, decimal>>> GetMissingValueData(string tableName, List<string> list)
        {
            try
            {
                var result = new Dictionary<string, decimal>();

                var l = new List<string>();
                foreach (var item in list)
                {
                    l.Add(GetColumnMissingDataByColumnName(tableName, item));
                }

                var dt = MySqlServer.Select($"SELECT " + string.Join(",", l), _connectionString);
                if (dt == null || dt.Rows.Count == 0)
                {
                    return Task.FromResult(ResponseResult<Dictionary<string, decimal>>.Succeed(result));
                }

                var row = dt.Rows[0];

                foreach (DataColumn column in dt.Columns)
                {
                    result.Add(column.ColumnName, row[column].ToDecimal());
                }

                return Task.FromResult(ResponseResult<Dictionary<string, decimal>>.Succeed(result));
            }
            catch (System.Exception ex)
            {
                return Task.FromResult(ResponseResult<Dictionary<string, decimal>>.UnSucceed(null, ex));
            }
        }
        private string GetColumnMissingDataByColumnName(string tableName, string c)
        {
            return $"(CAST(IFNULL((SELECT COUNT(*) FROM {tableName} WHERE {tableName}.{c} IS NULL),0) AS decimal) " +
                                    $"/CAST(IFNULL((SELECT COUNT(*) FROM {tableName}),1)AS DECIMAL))*100 as '{c}'";
        }

        /// <summary>
        /// Copies data to a new table by executing a query.
        /// </summary>
        /// <param name="newTableName">Name of the new table.</param>
        /// <param name="query">The query to execute.</param>
        /// <returns>A Task containing a ResponseResult indicating success or failure.</returns>
        public Task<ResponseResult> CopyDataToNewTableByQuery(string newTableName, string query)
        {
            var q = $"CREATE TABLE {newTableName} SELECT * FROM ({query}) as tbl000";

            try
            {
                MySqlServer.ExecuteNoneQuery(q, _connectionString);
            }
            catch (System.Exception ex)
            {
                return Task.FromResult(ResponseResult.UnSucceed(ex));
            }

            return Task.FromResult(ResponseResult.Succeed());
        }

        static readonly Regex regexForTableName = new Regex(@"^[a-zA-Z_][a-zA-Z0-9_]*$");

        /// <summary>
        /// Validates a table name based on the specified criteria.
        /// </summary>
        /// <param name="tableName">The table name to be validated.</param>
        /// <returns>A task that represents the asynchronous operation. The task result contains a boolean value indicating whether the table name is valid or not.</returns>
        public Task<ResponseResult<bool>> ValidateTableName(string tableName)
        {
            return Task.FromResult(ResponseResult<bool>.Succeed(regexForTableName.IsMatch(tableName)));
        }

        static readonly Regex regexForColumnName = new Regex(@"^[a-zA-Z_][a-zA-Z0-9_]*$");

        /// <summary>
        /// Validates the column name based on the following rules:
        /// - It should not be one of a few reserved SQL words.
        /// - It should match the regular expression pattern for column names.
        /// </summary>
        /// <param name="columnName">The column name to be validated.</param>
        /// <returns>A task that represents the asynchronous operation. The task result contains a boolean value indicating whether the column name is valid or not.</returns>
        public Task<ResponseResult<bool>> ValidateColumnName(string columnName)
        {
            // Perform additional validation checks
            bool isReservedWord = columnName.Equals("default", StringComparison.CurrentCultureIgnoreCase)
                                    || columnName.Equals("select", StringComparison.CurrentCultureIgnoreCase)
                                    || columnName.Equals("where", StringComparison.CurrentCultureIgnoreCase)
                                    || columnName.Equals("order", StringComparison.CurrentCultureIgnoreCase)
                                    || columnName.Equals("insert", StringComparison.CurrentCultureIgnoreCase)
                                    || columnName.Equals("update", StringComparison.CurrentCultureIgnoreCase);

            return Task.FromResult(ResponseResult<bool>.Succeed((regexForColumnName.IsMatch(columnName)) && !isReservedWord));
        }

        /// <summary>
        /// Gets a transaction object for the database that can be used in every commands of an specified transaction.
        /// </summary>
        /// <returns>The transaction object</returns>
        public Task<ResponseResult<System.Data.Common.DbTransaction>> GetTransactionObject()
        {
            return Task.FromResult(ResponseResult<System.Data.Common.DbTransaction>.Succeed(MySqlServer.GetTransactionObj(_connectionString)));
        }

        /// <summary>
        /// Commits a transaction and saves changes to the MySQL database permanently.
        /// </summary>
        /// <param name="transactionObj">The transaction object to commit.</param>
        /// <returns>A task that returns a ResponseResult indicating success or failure of the operation.</returns>
        public Task<ResponseResult> CommitTransaction(System.Data.Common.DbTransaction transactionObj)
        {
            try
            {
                if (transactionObj is MySqlTransaction)
                {
                    MySqlServer.CommitTransaction((MySqlTransaction)transactionObj);
                    return Task.FromResult(ResponseResult.Succeed());
                }

                return Task.FromResult(ResponseResult.UnSucceed("transaction has wrong type"));
            }
            catch (System.Exception ex)
            {
                return Task.FromResult(ResponseResult.UnSucceed(ex));
            }
        }

        /// <summary>
        /// Disposes a MySQL transaction object, closing the connection if it's open and disposing the connection.
        /// </summary>
        /// <param name="transactionObj">The MySQL transaction object to dispose.</param>
        /// <returns>A completed task with a successful response result.</returns>
        public Task<ResponseResult> DisposeTransaction(System.Data.Common.DbTransaction transactionObj)
        {
            if ((transactionObj != null) && (transactionObj is MySqlTransaction))
            {
                var transaction = (MySqlTransaction)transactionObj;
                if (transaction.Connection != null)
                {
                    if (transaction.Connection.State == ConnectionState.Open)
                    {
                        transaction.Connection.Close();
                    }
                    transaction.Connection.Dispose();
                }
                transaction?.Dispose();
            }
            return Task.FromResult(ResponseResult.Succeed());
        }

    }
}
