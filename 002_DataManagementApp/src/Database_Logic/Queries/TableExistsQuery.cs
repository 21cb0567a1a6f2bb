using MediatR;
using RhoLogic;
using DataManagementApp.Database_Logic;
using DataManagementApp.Database_Logic.Queries;
using DataManagementApp.Interfaces;
using RhoAppSettingsManagement.Logic;

namespace DataManagementApp.Database_Logic.Queries
{
    /// <summary>
    /// Request that checks whether a table exists. It carries only the table name.
    /// </summary>
    public partial class TableExistsQuery : IRequest<ResponseResult<bool>>
    {
        // TableName, constructor and handler are in TableExistsQuery.2.cs.
    }
}
