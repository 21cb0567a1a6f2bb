using MediatR;
using RhoAppSettingsManagement.Logic;
using RhoLogic;
using DataManagementApp.Database_Logic;
using Dto = DataManagementApp.Database_Logic.Dto;
using DataManagementApp.Interfaces;

namespace DataManagementApp.Database_Logic.Queries
{
    /// <summary>
    /// Request for a table definition built from column info. The Name on the result is this
    /// TableName.
    /// </summary>
    public partial class GetTableDefinitionByTableNameQuery : IRequest<ResponseResult<Dto.TableDefinition>>
    {
        // Constructors, TableName and handler are in GetTableDefinitionByTableNameQuery.2.cs.
    }
}
