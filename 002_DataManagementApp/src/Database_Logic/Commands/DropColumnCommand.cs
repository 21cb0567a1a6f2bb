/*
 * Requests removal of one column from a table: the command holds the table and column names, and
 * its nested handler forwards the request with the injected repository to
 * DatabaseImplementation.DropColumn, returning that task without awaiting it.
 */
using DataManagementApp.Interfaces;
using MediatR;
using RhoLogic;

namespace DataManagementApp.Database_Logic.Commands
{
    public class DropColumnCommand : IRequest<ResponseResult>
    {


        public DropColumnCommand(string tableName, string columnName)
        {

            TableName = tableName;
            ColumnName = columnName;


        }

        public string TableName { get; set; }


        public string ColumnName { get; set; }

        public class DropColumnCommandHandler : IRequestHandler<DropColumnCommand, ResponseResult>
        {
            private readonly IDatabase_Repository _repository;

            public DropColumnCommandHandler(IDatabase_Repository repository)
            {
                _repository = repository;
            }

            public Task<ResponseResult> Handle(
                DropColumnCommand request, CancellationToken cancellationToken)
            {
                // The cancellation token is not forwarded; only the repository and request reach
                // DropColumn.
                return DatabaseImplementation.DropColumn(_repository, request);
            }
        }
    }
}
