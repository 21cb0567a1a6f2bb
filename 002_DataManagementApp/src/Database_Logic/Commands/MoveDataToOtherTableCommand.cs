/*
 * Carries a source table name, a target table name and a column map, optionally with a
 * DbTransaction. The nested handler hands the injected repository and the request to
 * DatabaseImplementation.MoveDataToOtherTable and returns its task without awaiting it.
 */
using DataManagementApp.Entities;
using DataManagementApp.Interfaces;
using MediatR;
using RhoLogic;
using System.Data.Common;

namespace DataManagementApp.Database_Logic.Commands
{
    public class MoveDataToOtherTableCommand : IRequest<ResponseResult>
    {
        public string TempTableName { get; set; } = "";
        public string TableName { get; set; } = "";

        public Dictionary<int, ImportFile_TableColumn> ColList { get; set; }

        /// <summary>
        /// The constructor does not set this, so it is null unless assigned after construction.
        /// </summary>
        public DateFormatParameters DateFormatParameters { get; set; }



        /// <summary>
        /// Null when the constructor's optional argument is omitted.
        /// </summary>
        public DbTransaction TransactionObj { get; set; }

        public MoveDataToOtherTableCommand(string tempTableName, string tableName, Dictionary<int, ImportFile_TableColumn> colList, DbTransaction transactionObj = null)
        {
            TempTableName = tempTableName;
            TableName = tableName;
            ColList = colList;
            TransactionObj = transactionObj;
        }

        /// <summary>
        /// Also left null by the constructor.
        /// </summary>
        public object Obj { get; set; }

        public class MoveDataToOtherTableCommandHandler : IRequestHandler<MoveDataToOtherTableCommand, ResponseResult>
        {
            private readonly IDatabase_Repository _repository;

            public MoveDataToOtherTableCommandHandler(IDatabase_Repository repository)
            {
                _repository = repository;
            }

            public Task<ResponseResult> Handle(
                MoveDataToOtherTableCommand request, CancellationToken cancellationToken)
            {
                // The cancellation token is not forwarded.
                return DatabaseImplementation.MoveDataToOtherTable(_repository, request);
            }
        }
    }
}
