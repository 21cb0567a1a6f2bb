/*
 * Packages a table-creation request for MediatR: the caller supplies the table name, the column
 * map and whether to add an identity column. The nested handler is built with an
 * IDatabase_Repository, passes that repository and the whole request to
 * DatabaseImplementation.CreateTable, and returns its task as is.
 */
using DataManagementApp.Interfaces;
using MediatR;
using RhoLogic;
using System.Data.Common;

namespace DataManagementApp.Database_Logic.Commands
{
    public class CreateTableCommand : IRequest<ResponseResult>
    {


        public string TableName { get; set; } = "";

        public Dictionary<int, ImportFile_TableColumn> ColList { get; set; }

        public bool addIdentityColumn { get; set; }

        /// <summary>
        /// Not set by the constructor, so it stays null unless assigned before the request is sent.
        /// </summary>
        public string DateFormat { get; set; }

        public CreateTableCommand(string tableName, Dictionary<int, ImportFile_TableColumn> colList, bool addIdentityColumn)
        {
            TableName = tableName;
            ColList = colList;
            this.addIdentityColumn = addIdentityColumn;
        }

        /// <summary>
        /// Also left null by the constructor.
        /// </summary>
        public object Obj { get; set; }

        public class CreateTableCommandHandler : IRequestHandler<CreateTableCommand, ResponseResult>
        {
            private readonly IDatabase_Repository _repository;

            public CreateTableCommandHandler(IDatabase_Repository repository)
            {
                _repository = repository;
            }

            public Task<ResponseResult> Handle(
                CreateTableCommand request, CancellationToken cancellationToken)
            {
                // Only the repository and the request are passed on; the cancellation token is
                // not.
                return DatabaseImplementation.CreateTable(_repository, request);
            }
        }
    }
}
