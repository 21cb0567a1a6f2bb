/*
 * MediatR request for the column metadata of one table, answered as a sequence of TableColumnInfo.
 * The nested handler forwards it, with its injected IDatabase_Repository, to
 * DatabaseImplementation.GetTableColumnInfoListByTableName.
 * DatabaseImplementation.GetTableStatisticResults also builds this request and calls that method
 * directly, without going through the handler.
 */
using DataManagementApp.Entities;
using DataManagementApp.Interfaces;
using MediatR;
using RhoLogic;
using RhoAppSettingsManagement.Logic;

namespace DataManagementApp.Database_Logic.Queries
{
    public class GetTableColumnInfoListByTableNameQuery : IRequest<ResponseResult<IEnumerable<TableColumnInfo>>>
    {
        /// <summary>
        /// Defaults to an empty string when the parameterless constructor is used.
        /// </summary>
        public string TableName { get; set; } = "";

        public GetTableColumnInfoListByTableNameQuery()
        {
        }

        public GetTableColumnInfoListByTableNameQuery(string tableName)
        {
            TableName = tableName;
        }

        public class GetTableColumnInfoListByTableNameHandler : IRequestHandler<GetTableColumnInfoListByTableNameQuery, ResponseResult<IEnumerable<TableColumnInfo>>>
        {
            private readonly IDatabase_Repository _repository;

            public GetTableColumnInfoListByTableNameHandler(IDatabase_Repository repository)
            {
                _repository = repository;
            }

            public Task<ResponseResult<IEnumerable<TableColumnInfo>>> Handle(
                GetTableColumnInfoListByTableNameQuery request,
                CancellationToken cancellationToken)
            {
                return DatabaseImplementation.GetTableColumnInfoListByTableName(_repository, request);
            }
        }
    }
}
