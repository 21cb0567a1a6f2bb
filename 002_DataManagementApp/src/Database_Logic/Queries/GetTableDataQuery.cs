using DataManagementApp.Database_Logic;
using DataManagementApp.Interfaces;
using MediatR;
using RhoLogic;
using System.Data;
using RhoAppSettingsManagement.Logic;

namespace DataManagementApp.Database_Logic.Queries
{
    /// <summary>
    /// Request for table rows. TopRows limits the number of rows read; null passes no limit to the
    /// repository.
    /// </summary>
    public partial class GetTableDataQuery : IRequest<ResponseResult<DataTable>>
    {
        // Constructor, TableName and TopRows (int) are in GetTableDataQuery.2.cs.
    }
}
