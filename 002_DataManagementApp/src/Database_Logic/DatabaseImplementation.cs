/*
 * Static routines that turn request objects into calls on an IDatabase_Repository; the MediatR
 * handlers nested in the query classes call them with the repository they were given. Most methods
 * unpack the request's fields and return the repository's task or awaited result unchanged. A few
 * do work of their own: building table definitions from column metadata, mapping stored data types
 * to .NET types, skipping failed tables in a batch, returning early on empty missing-value
 * requests, and walking a table's numeric columns to gather statistics with progress reporting and
 * cancellation. Nothing is kept between calls; all input comes from the repository and request
 * passed in.
 */
using DataManagementApp.Database_Logic.Commands;
using DataManagementApp.Database_Logic.Dto;
using DataManagementApp.Database_Logic.Queries;
using DataManagementApp.Database_Logic;
using DataManagementApp.Entities;
using DataManagementApp.Interfaces;
using RhoLogic;
using CaldeNor;
using System.Data;
using System.Linq;

namespace DataManagementApp.Database_Logic
{
    /// <summary>
    /// All members are internal, so only code in this assembly, such as the nested request
    /// handlers, can reach them.
    /// </summary>
    public static class DatabaseImplementation
    {
        internal static Task<ResponseResult> CreateTable(
            IDatabase_Repository repository,
            CreateTableCommand request)
        {
            return repository.CreateTable(request.TableName, request.ColList, request.addIdentityColumn);
        }

        internal static Task<ResponseResult> DropTable(
            IDatabase_Repository repository,
            DropTableCommand request)
        {
            return repository.DropTable(request.TableName);
        }

        internal static Task<ResponseResult<IEnumerable<string>>>
            GetAllTables(IDatabase_Repository repository, GetAllTablesQuery request)
        {
            return repository.GetAllTables();
        }

        internal static async Task<ResponseResult<StatisticResults>> GetColumnStatisticResults(
            IDatabase_Repository repository, GetColumnStatisticResultsQuery request)
        {
            return await repository.GetColumnStatisticResults(request.TableName, request.ColumnName);
        }

        internal static Task<ResponseResult<DataTypeEnum>> GetDataTypeSuggestionByColumnName(
            IDatabase_Repository repository, GetDataTypeSuggestionByColumnNameQuery request)
        {
            return repository.GetDataTypeSuggestionByColumnName(request.TableName, request.ColName,
                request.DateFormatParameters);
        }

        internal static async Task<ResponseResult<IEnumerable<FrequencyDistributionItem>>> GetFrequencyDistribution(
            IDatabase_Repository repository, GetFrequencyDistributionQuery request)
        {
            return await repository.GetFrequencyDistribution(request.TableName, request.ColumnName);
        }

        internal static async Task<ResponseResult<decimal>> GetPearsonCorrelationCoefficient(
            IDatabase_Repository repository, GetPearsonCorrelationCoefficientQuery request)
        {
            return await repository.GetPearsonCorrelationCoefficient(request.TableName, request.ColumnName1,
                request.ColumnName2);
        }

        internal static async Task<ResponseResult<decimal>> GetSpearmanRhoCorrelationCoefficient(
            IDatabase_Repository repository, GetSpearmanRhoCorrelationCoefficientQuery request)
        {
            return await repository.GetSpearmanRhoCorrelationCoefficient(request.TableName, request.ColumnName1,
                request.ColumnName2);
        }

        internal static Task<ResponseResult<IEnumerable<TableColumnInfo>>> GetTableColumnInfoForAll(
            IDatabase_Repository repository, GetTableColumnInfoForAllQuery request)
        {
            return repository.GetTableColumnInfoForAll();
        }

        internal static Task<ResponseResult<IEnumerable<TableColumnInfo>>> GetTableColumnInfoListByTableName(
            IDatabase_Repository repository,
            GetTableColumnInfoListByTableNameQuery request)
        {
            return repository.GetTableColumnInfoListByTableName(request.TableName);
        }

        internal static Task<ResponseResult<DataTable>> GetTableData(
            IDatabase_Repository repository,
            GetTableDataQuery request)
        {
            return repository.GetTableData(request.TableName, request.TopRows);
        }

        /// <summary>
        /// Builds one definition per requested name by calling GetTableDefinitionByTableName in
        /// sequence, awaiting each before starting the next, so the results keep the input order.
        /// </summary>
        internal static async Task<ResponseResult<IEnumerable<TableDefinition>>> GetTableDefinitionListByTableNameList(
            IDatabase_Repository repository,
            GetTableDefinitionListByTableNameListQuery request)
        {
            var tableDefinitionList = new List<TableDefinition>();

            // A null name list is not an error: the caller gets a successful, empty list.
            if (request.TableNameList == null)
            {
                return ResponseResult<IEnumerable<TableDefinition>>.Succeed(tableDefinitionList);
            }

            foreach (var tableName in request.TableNameList)
            {
                var getTableDefinitionResponse = await GetTableDefinitionByTableName(repository, new(tableName));
                // Names whose lookup gives no Data are dropped without any message, so the list
                // can be shorter than the input. For names A, B and C where B's column lookup
                // fails, the result holds A and C and still reports success.
                if (getTableDefinitionResponse?.Data != null)
                {
                    tableDefinitionList.Add(getTableDefinitionResponse.Data);
                }
            }

            return ResponseResult<IEnumerable<TableDefinition>>.Succeed(tableDefinitionList);
        }

        /// <summary>
        /// Converts column metadata rows into Dto.ColumnDefinition objects, one per row, in the
        /// same order.
        /// </summary>
        private static ResponseResult<IEnumerable<Dto.ColumnDefinition>> GetColumnDefinitionListByColumnInfList(
            IEnumerable<TableColumnInfo> columnList)
        {
            // Null input yields a successful empty sequence rather than null.
            if (columnList == null)
            {
                return ResponseResult<IEnumerable<Dto.ColumnDefinition>>.Succeed(Enumerable.Empty<Dto.ColumnDefinition>());
            }

            var returnList = new List<Dto.ColumnDefinition>();

            foreach (var columnRecord in columnList)
            {
                // An identity column is marked as primary key even when its metadata does not flag
                // it as one, so IsPrimaryKey is true if either flag is set.
                returnList.Add(new Dto.ColumnDefinition
                {
                    IsPrimaryKey = columnRecord.IsPrimaryKey || columnRecord.IsIdentity,
                    Name = columnRecord.ColumnName,
                    TableName = columnRecord.TableName,
                    VSDataType = GetVSDataType(columnRecord.DataType),
                });
            }

            return ResponseResult<IEnumerable<Dto.ColumnDefinition>>.Succeed(returnList);
        }

        /// <summary>
        /// Maps a stored column type to the .NET type placed in the definition. Both nchar and char
        /// become char, image and varbinary both become byte[], bigint becomes Int64 and int
        /// becomes Int32. Any DataTypeEnum value without a case here falls back to string.
        /// </summary>
        private static Type GetVSDataType(DataTypeEnum dataType)
        {
            switch (dataType)
            {
                case DataTypeEnum._nchar:
                case DataTypeEnum._char:
                    return typeof(char);
                case DataTypeEnum._float:
                    return typeof(float);
                case DataTypeEnum._decimal:
                    return typeof(decimal);
                case DataTypeEnum._image:
                    return typeof(byte[]);
                case DataTypeEnum._bigint:
                    return typeof(Int64);
                case DataTypeEnum._int:
                    return typeof(Int32);
                case DataTypeEnum._nvarchar:
                case DataTypeEnum._varchar:
                    return typeof(string);
                case DataTypeEnum._varbinary:
                    return typeof(byte[]);
                case DataTypeEnum._datetime:
                    return typeof(DateTime);
                default:
                    return typeof(string);
            }
        }

        /// <summary>
        /// The row, the column list, the null-handling options (NullRepresentative,
        /// TreatEmptyStringAsNull), the date format parameters and TransactionObj all go to the
        /// repository unchanged; they are interpreted there.
        /// </summary>
        internal static Task<ResponseResult> InsertInto(
            IDatabase_Repository repository,
            InsertIntoCommand request)
        {
            return repository.InsertInto(request.TableName, request.Row, request.ColList, request.NullRepresentative,
                request.TreatEmptyStringAsNull, request.DateFormatParameters, request.TransactionObj);
        }

        /// <summary>
        /// The repository receives TempTableName before TableName, followed by the column list, the
        /// date format parameters and TransactionObj.
        /// </summary>
        internal static Task<ResponseResult> MoveDataToOtherTable(
            IDatabase_Repository repository,
            MoveDataToOtherTableCommand request)
        {
            return repository.MoveDataToOtherTable(request.TempTableName, request.TableName, request.ColList,
                request.DateFormatParameters, request.TransactionObj);
        }

        internal static Task<ResponseResult<bool>> TableExists(
            IDatabase_Repository repository,
            TableExistsQuery request)
        {
            return repository.TableExists(request.TableName);
        }

        /// <summary>
        /// Fetches the table's column metadata, converts it with
        /// GetColumnDefinitionListByColumnInfList, and wraps the result in a TableDefinition named
        /// after the requested table.
        /// </summary>
        internal static async Task<ResponseResult<Dto.TableDefinition>> GetTableDefinitionByTableName(
            IDatabase_Repository repository,
            GetTableDefinitionByTableNameQuery request)
        {
            var getColumnsResponse = await repository.GetTableColumnInfoListByTableName(request.TableName);
            // A response with no Data counts as a failure even if it is flagged successful; the
            // repository's messages are passed on with a null definition.
            if (getColumnsResponse?.Data == null || getColumnsResponse.Successfull == false)
            {
                return ResponseResult<Dto.TableDefinition>.UnSucceed(null, getColumnsResponse.MessageList);
            }

            var getColumnDefinitionListResponse = GetColumnDefinitionListByColumnInfList(getColumnsResponse.Data);

            if (getColumnDefinitionListResponse?.Data == null || getColumnDefinitionListResponse.Successfull == false)
            {
                return ResponseResult<Dto.TableDefinition>.UnSucceed(null,
                    getColumnDefinitionListResponse.MessageList);
            }

            // Name is taken from the request, not from the column rows.
            return ResponseResult<Dto.TableDefinition>.Succeed(
                new Dto.TableDefinition(getColumnDefinitionListResponse.Data) { Name = request.TableName });
        }

        internal static async Task<ResponseResult<DataTable>> GetDataByQueryString(
            IDatabase_Repository repository,
            GetDataByQueryStringQuery request)
        {
            return await repository.GetDataByQueryString(request.QueryString);
        }

        internal static async Task<ResponseResult<bool>> IsScriptCorrect(
            IDatabase_Repository repository,
            IsScriptCorrectQuery request)
        {
            return await repository.IsScriptCorrect(request.Script);
        }

        internal static async Task<ResponseResult<DataTable>> GetTableDataByColumnName(
            IDatabase_Repository repository,
            GetTableDataByColumnNameQuery request)
        {
            return await repository.GetTableDataByColumnName(request.TableName, request.ColumnName1, request.ColumnName2);
        }

        /// <summary>
        /// Returns a map keyed by string with decimal values, built by the repository from one
        /// table name and a list of column names.
        /// </summary>
        internal static async Task<ResponseResult<Dictionary<string, decimal>>> GetMissingValueData(
            IDatabase_Repository repository, GetMissingValueDataQuery request)
        {
            // A null request, a null column list or an empty list returns a successful empty
            // dictionary without touching the repository.
            if (request == null || request.ColumnList == null || request.ColumnList.Count == 0)
            {
                return ResponseResult<Dictionary<string, decimal>>.Succeed(new Dictionary<string, decimal>());
            }

            // The table name comes from the first column alone, so every listed column is sent as
            // part of that table. For columns from tables T1 and T2, only T1 is named to the
            // repository.
            return await repository.GetMissingValueData(request.ColumnList.First().TableName,
                request.ColumnList.Select(c => c.ColumnName)
                    .ToList());
        }

        internal static async Task<ResponseResult> CopyDataToNewTableByQuery(
            IDatabase_Repository repository, CopyDataToNewTableByQueryCommand request)
        {
            return await repository.CopyDataToNewTableByQuery(request.TableName, request.Query);
        }

        internal static async Task<ResponseResult> RenameTable(
            IDatabase_Repository repository, RenameTableCommand request)
        {
            return await repository.RenameTable(request.TableName, request.NewName);
        }

        internal static async Task<ResponseResult<bool>> ValidateTableName(
            IDatabase_Repository repository,
            ValidateTableNameQuery request)
        {
            return await repository.ValidateTableName(request.TableName);
        }

        internal static async Task<ResponseResult<bool>> ValidateColumnName(
            IDatabase_Repository repository,
            ValidateColumnNameQuery request)
        {
            return await repository.ValidateColumnName(request.ColumnName);
        }

        /// <summary>
        /// Gathers per-column statistics for a table. It loads the table's columns, then calls
        /// GetColumnStatisticResults for each numeric column in turn, reporting progress and
        /// checking for cancellation between columns.
        /// </summary>
        internal static async Task<ResponseResult<IEnumerable<StatisticResults>>> GetTableStatisticResults(
            IDatabase_Repository repository, GetTableStatisticResultsQuery request)
        {
            var getTableColumnInfoListResponse = await GetTableColumnInfoListByTableName(repository,
                new GetTableColumnInfoListByTableNameQuery(request.TableName));

            // If the column lookup is unsuccessful, the repository's messages are returned with no
            // results.
            if (getTableColumnInfoListResponse == null || !getTableColumnInfoListResponse.Successfull)
            {
                return ResponseResult<IEnumerable<StatisticResults>>.UnSucceed(null,
                    getTableColumnInfoListResponse.MessageList);
            }

            var result = new List<StatisticResults>();
            var progress = 0;
            var count = 0;
            // Progress is spread over 0 to 90 in equal steps, one step per column whether numeric
            // or not; for 4 columns the step is 22.5.
            var increment = new decimal(90) / getTableColumnInfoListResponse.Data.Count();

            foreach (var column in getTableColumnInfoListResponse.Data)
            {
                // Cancellation is checked before each column. A pending cancel returns success
                // with the statistics gathered so far, not a failure.
                if (request.Reporter != null)
                {
                    if (request.Reporter.CancelPending)
                    {
                        return ResponseResult<IEnumerable<StatisticResults>>.Succeed(result);
                    }
                }

                // Non-numeric columns are skipped, but they still advance the progress counter
                // below.
                if (column.IsNumeric())
                {
                    // Any exception while reporting or fetching one column is caught and
                    // discarded, so the loop moves on to the next column.
                    try
                    {
                        // Progress is reported before the fetch, so the value shown reflects only
                        // the columns already processed. With 4 numeric columns the reports carry
                        // 0, 22, 45 and 68, and the final 90 is computed but never reported.
                        request.Reporter?.ReportProgress(progress, 1, string.Format(Properties.Resources.Database_LogicImplementation_FetchingStatResultForColumn, column.ColumnName), LineType.Percentage);

                        var colResponse = await GetColumnStatisticResults(repository,
                            new GetColumnStatisticResultsQuery(request.TableName, column.ColumnName));

                        // Columns whose statistics come back without Data, or unsuccessful, are
                        // left out instead of failing the whole call.
                        if (colResponse?.Data != null && colResponse.Successfull)
                        {
                            result.Add(colResponse.Data);
                        }
                    }
                    catch { }
                }

                count++;
                // Convert.ToInt32 on a decimal rounds to nearest with ties to even, so 22.5
                // becomes 22 and 67.5 becomes 68.
                progress = Convert.ToInt32(increment * count);
            }

            return ResponseResult<IEnumerable<StatisticResults>>.Succeed(result);
        }

        internal static async Task<ResponseResult> DropColumn(
            IDatabase_Repository repository,
            DropColumnCommand request)
        {
            return await repository.DropColumn(request.TableName, request.ColumnName);
        }

        internal static async Task<ResponseResult> RenameColumn(
            IDatabase_Repository repository,
            RenameColumnCommand request)
        {
            return await repository.RenameColumn(request.TableName, request.ColumnName, request.NewName);
        }

        /// <summary>
        /// The request carries no data; the repository alone supplies the DbTransaction. InsertInto
        /// and MoveDataToOtherTable forward a TransactionObj taken from their own requests.
        /// </summary>
        internal static Task<ResponseResult<System.Data.Common.DbTransaction>> GetTransactionObject(
            IDatabase_Repository repository,
            GetTransactionObjectQuery request)
        {
            return repository.GetTransactionObject();
        }
    }
}
