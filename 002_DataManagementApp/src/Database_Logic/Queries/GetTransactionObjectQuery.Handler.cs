/*
 * Requests a DbTransaction from the repository: the request is a partial class with a
 * parameterless constructor, and its nested handler passes the injected repository and the request
 * to DatabaseImplementation.GetTransactionObject, returning the result in a ResponseResult.
 */
using DataManagementApp.Interfaces;
using MediatR;
using RhoLogic;
using System.Data.Common;

namespace DataManagementApp.Database_Logic.Queries
{
    public partial class GetTransactionObjectQuery : IRequest<ResponseResult<DbTransaction>>
    {


        public GetTransactionObjectQuery() { }


        public class GetTransactionObjectHandler : IRequestHandler<GetTransactionObjectQuery, ResponseResult<DbTransaction>>
        {
            private readonly IDatabase_Repository _repository;

            public GetTransactionObjectHandler(IDatabase_Repository repository)
            {
                _repository = repository;
            }

            public Task<ResponseResult<DbTransaction>> Handle(
                GetTransactionObjectQuery request, CancellationToken cancellationToken)
            {
                // The cancellation token is not passed on.
                return DatabaseImplementation.GetTransactionObject(_repository, request);
            }
        }
    }
}
