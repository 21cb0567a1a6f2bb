/*
 * Requests renaming a table from TableName to NewName; the nested handler, given an
 * IDatabase_Repository, forwards it with the request to DatabaseImplementation.RenameTable and
 * returns that task.
 */
using DataManagementApp.Interfaces;
using MediatR;
using RhoLogic;

namespace DataManagementApp.Database_Logic.Commands
{
    public class RenameTableCommand : IRequest<ResponseResult>
    {

        public string TableName { get; set; } = "";
        public string NewName { get; set; } = "";

        /// <summary>
        /// Both names overwrite the empty-string defaults exactly as passed, null included.
        /// </summary>
        public RenameTableCommand(string tableName, string newName)
        {
            TableName = tableName;
            NewName = newName;
        }

        /// <summary>
        /// Not set by the constructor; null unless assigned.
        /// </summary>
        public object Obj { get; set; }

        public class RenameTableCommandHandler : IRequestHandler<RenameTableCommand, ResponseResult>
        {
            private readonly IDatabase_Repository _repository;

            public RenameTableCommandHandler(IDatabase_Repository repository)
            {
                _repository = repository;
            }

            public Task<ResponseResult> Handle(
                RenameTableCommand request, CancellationToken cancellationToken)
            {
                return DatabaseImplementation.RenameTable(_repository, request);
            }
        }
    }
}
