/*
 * Declares the asynchronous contract for a repository that lists, creates, alters, fills, queries,
 * exports and drops tables and computes column statistics. Every member returns a Task of
 * ResponseResult, either bare or carrying a value, so callers read the outcome from that wrapper.
 * CreateTable, InsertInto and MoveDataToOtherTable accept an optional DbTransaction of the same
 * type that GetTransactionObject yields and that CommitTransaction and DisposeTransaction take. A
 * caller can therefore run several of these writes under one transaction.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Threading.Tasks;
using DataManagementApp.Entities;
using RhoLogic;

namespace DataManagementApp.Interfaces;

public interface IDatabase_Repository
{
    Task<ResponseResult<IEnumerable<string>>> GetAllTables();

    Task<ResponseResult<bool>> TableExists(string tableName);

    Task<ResponseResult<IEnumerable<TableColumnInfo>>> GetTableColumnInfoForAll();

    Task<ResponseResult<DataTypeEnum>> GetDataTypeSuggestionByColumnName(string tableName, string colName, DateFormatParameters dateFormatParameters = null);

    Task<ResponseResult> CreateTable(string tableName, Dictionary<int, ImportFile_TableColumn> colList, bool addIdentityColumn, DbTransaction transactionObj = null);

    /// <summary>
    /// The row values and the column definitions are both keyed by int. Unlike
    /// GetDataTypeSuggestionByColumnName, this method and MoveDataToOtherTable give
    /// dateFormatParameters no default, so callers must always pass it.
    /// </summary>
    Task<ResponseResult> InsertInto(string tableName, Dictionary<int, string> row, Dictionary<int, ImportFile_TableColumn> colList, List<string> nullRepresentative, bool treatEmptyStringAsNull, DateFormatParameters dateFormatParameters, DbTransaction transactionObj = null);

    Task<ResponseResult> DropTable(string tableName);


    Task<ResponseResult> RenameTable(string tableName, string newName);

    Task<ResponseResult> MoveDataToOtherTable(string fromTableName, string toTableName, Dictionary<int, ImportFile_TableColumn> colList, DateFormatParameters dateFormatParameters, DbTransaction transactionObj = null);


    Task<ResponseResult> AddMissingColumns(string tableName, Dictionary<int, ImportFile_TableColumn> cols);

    /// <summary>
    /// This overload takes a TableColumnInfo, while the next one takes the table and column names.
    /// GetColumnInfo returns a TableColumnInfo, so its result can feed this overload directly.
    /// </summary>
    Task<ResponseResult<StatisticResults>> GetColumnStatisticResults(TableColumnInfo columnInfo);

    Task<ResponseResult<StatisticResults>> GetColumnStatisticResults(string tableName, string columnName);

    Task<ResponseResult<TableColumnInfo>> GetColumnInfo(string tableName, string columnName);

    Task<ResponseResult<decimal>> GetPearsonCorrelationCoefficient(string tableName, string columnName1, string columnName2);

    Task<ResponseResult<decimal>> GetSpearmanRhoCorrelationCoefficient(string tableName, string columnName1, string columnName2);

    Task<ResponseResult<IEnumerable<FrequencyDistributionItem>>> GetFrequencyDistribution(string tableName, string columnName1);

    Task<ResponseResult<System.Data.DataTable>> GetTableData(string tableName, int rowCount = 0);

    Task<ResponseResult<IEnumerable<TableColumnInfo>>> GetTableColumnInfoListByTableName(string tableName);

    Task<ResponseResult<System.Data.DataTable>> GetDataByQueryString(string queryString);

    Task<ResponseResult> Export(ExportSettings settings, string computerName_ClientPart, CaldeNor.IProgressReporter reporter = null);

    Task<ResponseResult<bool>> IsScriptCorrect(string script);

    Task<ResponseResult<System.Data.DataTable>> GetTableDataByColumnName(string tableName, string columnName1, string columnName2);

    Task<ResponseResult<Dictionary<string, decimal>>> GetMissingValueData(string tableName, List<string> list);

    Task<ResponseResult> CopyDataToNewTableByQuery(string newTableName, string query);

    Task<ResponseResult> RenameColumn(string tableName, string colName, string newName);

    Task<ResponseResult<bool>> ValidateTableName(string tableName);

    Task<ResponseResult<bool>> ValidateColumnName(string columnName);

    Task<ResponseResult> DropColumn(string tableName, string columnName);

    /// <summary>
    /// The transaction arrives inside a ResponseResult, so callers must unwrap it before passing it
    /// to the write methods above, then to CommitTransaction and DisposeTransaction.
    /// </summary>
    Task<ResponseResult<System.Data.Common.DbTransaction>> GetTransactionObject();

    Task<ResponseResult> CommitTransaction(System.Data.Common.DbTransaction trasactionObj);

    Task<ResponseResult> DisposeTransaction(System.Data.Common.DbTransaction transactionObj);
}
