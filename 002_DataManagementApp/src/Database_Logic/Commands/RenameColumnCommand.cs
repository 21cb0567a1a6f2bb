/*
 * Defines a MediatR request that names a table, one of its columns and a new name for that column.
 * Its nested handler forwards the constructor-supplied repository and the request to
 * DatabaseImplementation.RenameColumn. The handler returns that call's task directly, so the
 * ResponseResult and any exception come straight from the implementation.
 */
using DataManagementApp.Database_Logic;
using DataManagementApp.Interfaces;
using MediatR;
using RhoLogic;

namespace DataManagementApp.Database_Logic.Commands
{
    public class RenameColumnCommand : IRequest<ResponseResult>
    {
        public string TableName { get; set; }
        public string ColumnName { get; set; }
        public string NewName { get; set; }

        /// <summary>
        /// Arguments are stored as given; nothing here checks for null, empty or identical names.
        /// </summary>
        public RenameColumnCommand(string tableName, string columnName, string newName)
        {
            TableName = tableName;
            ColumnName = columnName;
            NewName = newName;
        }

        public class RenameColumnCommandHandler : IRequestHandler<RenameColumnCommand, ResponseResult>
        {
            #region Fields

            private readonly IDatabase_Repository _repository;

            #endregion Fields

            #region Constructors

            public RenameColumnCommandHandler(IDatabase_Repository repository)
            {
                _repository = repository;
            }

            #endregion Constructors

            #region Methods

            public Task<ResponseResult> Handle(RenameColumnCommand request, CancellationToken cancellationToken)
            {
                return DatabaseImplementation.RenameColumn(_repository, request);
            }

            #endregion Methods
        }
    }
}
