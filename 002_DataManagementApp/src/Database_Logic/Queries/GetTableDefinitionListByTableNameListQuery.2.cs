/*
 * Asks for TableDefinition objects for a list of table names in one request; the nested handler
 * passes its injected repository and the request to
 * DatabaseImplementation.GetTableDefinitionListByTableNameList and returns the resulting sequence
 * wrapped in a ResponseResult.
 */
using DataManagementApp.Database_Logic.Dto;
using DataManagementApp.Interfaces;
using MediatR;
using RhoLogic;

namespace DataManagementApp.Database_Logic.Queries
{


    public class GetTableDefinitionListByTableNameListQuery : IRequest<ResponseResult<IEnumerable<TableDefinition>>>
    {
        public List<string> TableNameList { get; set; } = new List<string>();


        /// <summary>
        /// Starts with an empty list rather than null.
        /// </summary>
        public GetTableDefinitionListByTableNameListQuery() { }

        public GetTableDefinitionListByTableNameListQuery(List<string> tableNameList)
        {
            // Stores the caller's list itself, not a copy, so later changes to that list are seen
            // by the request.
            TableNameList = tableNameList;

        }

        public class GetTableDefinitionListByTableNameListHandler : IRequestHandler<GetTableDefinitionListByTableNameListQuery, ResponseResult<IEnumerable<TableDefinition>>>
        {
            private readonly IDatabase_Repository _repository;

            public GetTableDefinitionListByTableNameListHandler(IDatabase_Repository repository)
            {
                _repository = repository;
            }

            public Task<ResponseResult<IEnumerable<TableDefinition>>> Handle(
                GetTableDefinitionListByTableNameListQuery request, CancellationToken cancellationToken)
            {
                return DatabaseImplementation.GetTableDefinitionListByTableNameList(_repository, request);
            }
        }
    }
}
