/*
 * Request naming a table and a nullable row count; DatabaseImplementation.GetTableData passes both
 * to the repository exactly as set.
 */
using DataManagementApp.Database_Logic;
using DataManagementApp.Interfaces;
using MediatR;
using RhoLogic;
using System.Data;
using RhoAppSettingsManagement.Logic;

namespace DataManagementApp.Database_Logic.Queries
{
    public class GetTableDataQuery : IRequest<ResponseResult<DataTable>>
    {
        public GetTableDataQuery(string tableName, int? topRows)
        {
            TableName = tableName;
            TopRows = topRows;
        }

        public string TableName { get; set; }
        public int? TopRows { get; set; }
    }
}
