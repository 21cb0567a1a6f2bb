/*
 * Asks for the TableDefinition of one table by name; the nested handler, built with an
 * IDatabase_Repository, hands that repository and the request to
 * DatabaseImplementation.GetTableDefinitionByTableName and returns its task.
 */
using DataManagementApp.Database_Logic.Dto;
using DataManagementApp.Interfaces;
using MediatR;
using RhoLogic;

namespace DataManagementApp.Database_Logic.Queries
{
    public class GetTableDefinitionByTableNameQuery : IRequest<ResponseResult<TableDefinition>>
    {

        public string TableName { get; set; } = "";

        /// <summary>
        /// Leaves TableName as the empty string unless it is set afterwards.
        /// </summary>
        public GetTableDefinitionByTableNameQuery() { }


        public GetTableDefinitionByTableNameQuery(string tableName)
        {
            TableName = tableName;
        }

        public class GetTableDefinitionByTableNameHandler : IRequestHandler<GetTableDefinitionByTableNameQuery, ResponseResult<TableDefinition>>
        {
            private readonly IDatabase_Repository _repository;

            public GetTableDefinitionByTableNameHandler(IDatabase_Repository repository)
            {
                _repository = repository;
            }

            public Task<ResponseResult<TableDefinition>> Handle(
                GetTableDefinitionByTableNameQuery request, CancellationToken cancellationToken)
            {
                // The cancellation token is not forwarded.
                return DatabaseImplementation.GetTableDefinitionByTableName(_repository, request);
            }
        }
    }
}
