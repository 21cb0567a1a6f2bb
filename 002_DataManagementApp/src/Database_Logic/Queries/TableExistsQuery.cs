/*
 * Request naming the table whose existence DatabaseImplementation.TableExists asks the repository
 * about.
 */
using MediatR;
using RhoLogic;
using DataManagementApp.Database_Logic;
using DataManagementApp.Database_Logic.Queries;
using DataManagementApp.Interfaces;
using RhoAppSettingsManagement.Logic;

namespace DataManagementApp.Database_Logic.Queries
{
    public class TableExistsQuery : IRequest<ResponseResult<bool>>
    {
        public string TableName { get; set; }
    }
}
