/*
 * MediatR request with no fields, asking for column metadata across all tables. Its nested handler
 * passes the request, with the injected IDatabase_Repository, to
 * DatabaseImplementation.GetTableColumnInfoForAll, which ignores the request and returns the
 * repository's task as is.
 */
using DataManagementApp.Entities;
using DataManagementApp.Interfaces;
using MediatR;
using RhoLogic;
using RhoAppSettingsManagement.Logic;

namespace DataManagementApp.Database_Logic.Queries
{
    public class GetTableColumnInfoForAllQuery : IRequest<ResponseResult<IEnumerable<TableColumnInfo>>>
    {
        public class GetTableColumnInfoForAllHandler : IRequestHandler<GetTableColumnInfoForAllQuery, ResponseResult<IEnumerable<TableColumnInfo>>>
        {
            private readonly IDatabase_Repository _repository;

            public GetTableColumnInfoForAllHandler(IDatabase_Repository repository)
            {
                _repository = repository;
            }

            public Task<ResponseResult<IEnumerable<TableColumnInfo>>> Handle(
                GetTableColumnInfoForAllQuery request,
                CancellationToken cancellationToken)
            {
                return DatabaseImplementation.GetTableColumnInfoForAll(_repository, request);
            }
        }
    }
}
