/*
 * MediatR request for the names of all tables. It carries no fields; its nested handler receives
 * an IDatabase_Repository through its constructor, forwards each request to
 * DatabaseImplementation.GetAllTables and returns the repository's task as is.
 */
using DataManagementApp.Interfaces;
using MediatR;
using RhoLogic;
using RhoAppSettingsManagement.Logic;

namespace DataManagementApp.Database_Logic.Queries
{
    public class GetAllTablesQuery : IRequest<ResponseResult<IEnumerable<string>>>
    {
        public class GetAllTablesHandler : IRequestHandler<GetAllTablesQuery, ResponseResult<IEnumerable<string>>>
        {
            private readonly IDatabase_Repository _repository;

            public GetAllTablesHandler(IDatabase_Repository repository)
            {
                _repository = repository;
            }

            public Task<ResponseResult<IEnumerable<string>>> Handle(
                GetAllTablesQuery request,
                CancellationToken cancellationToken)
            {
                return DatabaseImplementation.GetAllTables(_repository, request);
            }
        }
    }
}
