/*
 * Request listing the table names whose definitions are wanted. A null list gives an empty result,
 * and names whose definition lookup yields nothing are left out.
 */
using DataManagementApp.Database_Logic.Exceptions;
using DataManagementApp.Database_Logic.Queries;
using DataManagementApp.Interfaces;
using MediatR;
using RhoLogic;
using System.Collections.Generic;
using Dto = DataManagementApp.Database_Logic.Dto;
using RhoAppSettingsManagement.Logic;

namespace DataManagementApp.Database_Logic.Queries
{
    public class GetTableDefinitionListByTableNameListQuery : IRequest<ResponseResult<IEnumerable<Dto.TableDefinition>>>
    {
        public IEnumerable<string> TableNameList { get; set; }
    }
}
