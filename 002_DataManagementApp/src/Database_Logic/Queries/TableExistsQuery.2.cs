/*
 * Asks whether a table with the given name exists, answered as a bool in a ResponseResult; the
 * nested handler hands the injected repository and the request to
 * DatabaseImplementation.TableExists.
 */
using DataManagementApp.Interfaces;
using MediatR;
using RhoLogic;

namespace DataManagementApp.Database_Logic.Queries
{
    public class TableExistsQuery : IRequest<ResponseResult<bool>>
    {


        public TableExistsQuery(string tableName)
        {

            TableName = tableName;


        }

        public string TableName { get; set; }

        /// <summary>
        /// Not set by the constructor, so it stays 0 unless assigned.
        /// </summary>
        public int Id { get; set; }

        public class TableExistsQueryHandler : IRequestHandler<TableExistsQuery, ResponseResult<bool>>
        {
            private readonly IDatabase_Repository _repository;

            public TableExistsQueryHandler(IDatabase_Repository repository)
            {
                _repository = repository;
            }

            public Task<ResponseResult<bool>> Handle(
                TableExistsQuery request, CancellationToken cancellationToken)
            {
                return DatabaseImplementation.TableExists(_repository, request);
            }
        }
    }
}
