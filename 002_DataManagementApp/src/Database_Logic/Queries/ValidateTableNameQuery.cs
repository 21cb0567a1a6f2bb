/*
 * Sends one table name for checking by DatabaseImplementation.ValidateTableName, with a bool
 * result inside a ResponseResult; the nested handler supplies the IDatabase_Repository it received
 * through its constructor.
 */
using DataManagementApp.Interfaces;
using MediatR;
using RhoLogic;

namespace DataManagementApp.Database_Logic.Queries
{
    public class ValidateTableNameQuery : IRequest<ResponseResult<bool>>
    {

        public string TableName { get; set; }

        /// <summary>
        /// The name is stored as given, null included, with no check here.
        /// </summary>
        public ValidateTableNameQuery(string tableName)
        {
            TableName = tableName;
        }

        public class ValidateTableNameQueryHandler : IRequestHandler<ValidateTableNameQuery, ResponseResult<bool>>
        {
            private readonly IDatabase_Repository _repository;

            public ValidateTableNameQueryHandler(IDatabase_Repository repository)
            {
                _repository = repository;
            }

            public Task<ResponseResult<bool>> Handle(
                ValidateTableNameQuery request, CancellationToken cancellationToken)
            {
                return DatabaseImplementation.ValidateTableName(_repository, request);
            }
        }
    }
}
