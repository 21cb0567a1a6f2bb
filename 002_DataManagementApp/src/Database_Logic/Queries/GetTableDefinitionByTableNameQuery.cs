/*
 * Request naming one table whose definition is wanted.
 * DatabaseImplementation.GetTableDefinitionByTableName builds that definition from the table's
 * column metadata, and the list variant creates one of these requests per name.
 */
using MediatR;
using RhoAppSettingsManagement.Logic;
using RhoLogic;
using DataManagementApp.Database_Logic;
using Dto = DataManagementApp.Database_Logic.Dto;
using DataManagementApp.Interfaces;
using DataManagementApp.Extensions;

namespace DataManagementApp.Database_Logic.Queries
{
    public class GetTableDefinitionByTableNameQuery : IRequest<ResponseResult<Dto.TableDefinition>>
    {
        public GetTableDefinitionByTableNameQuery(string tableName)
        {
            TableName = tableName;
        }
        
        public string TableName { get; set; }
    }
}
