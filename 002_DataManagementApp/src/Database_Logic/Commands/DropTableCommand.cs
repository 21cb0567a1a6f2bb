/*
 * Requests that a named table be dropped; the nested handler receives an IDatabase_Repository by
 * injection and returns the task from DatabaseImplementation.DropTable, which gets the repository
 * and this request.
 */
using DataManagementApp.Interfaces;
using MediatR;
using RhoLogic;

namespace DataManagementApp.Database_Logic.Commands
{
    public class DropTableCommand : IRequest<ResponseResult>
    {


        public DropTableCommand(string tableName)
        {

            TableName = tableName;
        }

        public string TableName { get; set; }

        public class DropTableCommandHandler : IRequestHandler<DropTableCommand, ResponseResult>
        {
            private readonly IDatabase_Repository _repository;

            public DropTableCommandHandler(IDatabase_Repository repository)
            {
                _repository = repository;
            }

            public Task<ResponseResult> Handle(
                DropTableCommand request, CancellationToken cancellationToken)
            {
                // Only the repository and the request are passed on; the cancellation token is
                // not.
                return DatabaseImplementation.DropTable(_repository, request);
            }
        }
    }
}
