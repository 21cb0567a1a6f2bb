/*
 * Sends one column name to DatabaseImplementation.ValidateColumnName, with a bool result inside a
 * ResponseResult; the nested handler supplies the IDatabase_Repository it received through its
 * constructor.
 */
using DataManagementApp.Interfaces;
using MediatR;
using RhoLogic;

namespace DataManagementApp.Database_Logic.Queries
{
    public class ValidateColumnNameQuery : IRequest<ResponseResult<bool>>
    {


        public ValidateColumnNameQuery(string colName)
        {

            ColumnName = colName;


        }

        public string ColumnName { get; set; }

        /// <summary>
        /// Not set by the constructor; it stays 0 unless assigned.
        /// </summary>
        public int Id { get; set; }

        public class ValidateColumnNameQueryHandler : IRequestHandler<ValidateColumnNameQuery, ResponseResult<bool>>
        {
            private readonly IDatabase_Repository _repository;

            public ValidateColumnNameQueryHandler(IDatabase_Repository repository)
            {
                _repository = repository;
            }

            public Task<ResponseResult<bool>> Handle(
                ValidateColumnNameQuery request, CancellationToken cancellationToken)
            {
                // Only the repository and request are passed; the cancellation token is not.
                return DatabaseImplementation.ValidateColumnName(_repository, request);
            }
        }
    }
}
