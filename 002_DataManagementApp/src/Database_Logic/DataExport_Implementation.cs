using DataManagementApp.Database_Logic.Commands;
using DataManagementApp.Database_Logic.Queries;
using DataManagementApp.Entities;
using DataManagementApp.Interfaces;
using DataManagementApp.Properties;
using RhoLogic;
using CaldeNor;
using System.Data;

namespace DataManagementApp.Database_Logic
{
    /// <summary>
    /// Static bodies behind the export handlers: a query to a delimited file, and the statistics
    /// of a table to a delimited file.
    /// </summary>
    public static class DataExport_Implementation
    {
        /// <summary>
        /// Runs the repository's export. A failed export throws, so that ExportFileCommand hands
        /// the failure back to its caller.
        /// </summary>
        internal static async Task Export(IDatabase_Repository repository, ExportFileCommand request)
        {
            ResponseResult result = await repository.Export(request.Settings, request.ComputerName_clientPart, request.Reporter);
            if (!result.Successfull)
            {
                throw request.Settings.ExportResult.StoppedByException ?? new Exception(string.Join(Environment.NewLine, result.MessageList));
            }
        }

        /// <summary>
        /// Writes one line per numeric column of the table, with one field per statistic, headed
        /// by the statistic titles.
        /// </summary>
        internal static async Task<ResponseResult> ExportTableStatistics(IDatabase_Repository repository, ExportTableStatisticsCommand request)
        {
            var statResponse = await DatabaseImplementation.GetTableStatisticResults(repository,
                new GetTableStatisticResultsQuery(request.TableName, request.Reporter));
            if (!statResponse.Successfull)
            {
                return new ResponseResult { Successfull = false, MessageList = statResponse.MessageList };
            }
            if (statResponse.Data == null || !statResponse.Data.Any())
            {
                return ResponseResult.UnSucceed(Resources.DataExport_Implementation_NoStatDataInTableForExport);
            }

            request.Reporter?.ReportProgress(90, 1, Resources.DataExport_Implementation_ExportTableStatistic_MakeTable, LineType.NORMAL);
            DataTable dt = StatisticResults.GetDataTable(statResponse.Data);
            string delimiter = ExportHelper.GetDelimiterStr(request.Delimiter);
            try
            {
                using (var sw = new StreamWriter(request.FilePath, false))
                {
                    sw.WriteLine(string.Join(delimiter, dt.Columns.Cast<DataColumn>().Select(c => ExportHelper.GetField(c.ColumnName, delimiter))));
                    foreach (DataRow row in dt.Rows)
                    {
                        sw.WriteLine(string.Join(delimiter, row.ItemArray.Select(v => ExportHelper.GetField($"{v}", delimiter))));
                    }
                }
            }
            catch (Exception ex)
            {
                return ResponseResult.UnSucceed(ex);
            }
            request.Reporter?.ReportProgress(100, 1, LineType.NORMAL);
            return ResponseResult.Succeed();
        }
    }
}
