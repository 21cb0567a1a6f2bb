/*
 * Carries one row to insert into a table, together with the rules for turning its text values into
 * column values: the column map, the strings that stand for null, whether an empty string counts
 * as null, and date format settings. An optional DbTransaction, null by default, travels with the
 * rest. The nested handler passes the injected repository and the request to
 * DatabaseImplementation.InsertInto and returns its task.
 */
using DataManagementApp.Entities;
using DataManagementApp.Interfaces;
using MediatR;
using RhoLogic;
using System.Data.Common;

namespace DataManagementApp.Database_Logic.Commands
{
    public class InsertIntoCommand : IRequest<ResponseResult>
    {

        public string TableName { get; set; } = "";

        /// <summary>
        /// Cell values as text, keyed by int, as ColList is.
        /// </summary>
        public Dictionary<int, string> Row { get; set; } = new Dictionary<int, string>();

        public Dictionary<int, ImportFile_TableColumn> ColList { get; set; } = new Dictionary<int, ImportFile_TableColumn>();

        public List<string> NullRepresentative { get; set; } = new List<string>();

        public bool TreatEmptyStringAsNull { get; set; }
        public DateFormatParameters DateFormatParameters { get; set; }

        /// <summary>
        /// Null when the constructor's optional argument is omitted.
        /// </summary>
        public DbTransaction TransactionObj { get; set; }

        /// <summary>
        /// Each property is overwritten with the argument as given, so a null list or map passed
        /// here replaces the empty defaults.
        /// </summary>
        public InsertIntoCommand(string tableName, Dictionary<int, string> row, Dictionary<int, ImportFile_TableColumn> colList, List<string> nullRepresentative, bool treatEmptyStringAsNull, DateFormatParameters dateFormatParameters, DbTransaction transactionObj = null)
        {

            TableName = tableName;
            Row = row;
            ColList = colList;
            NullRepresentative = nullRepresentative;
            TreatEmptyStringAsNull = treatEmptyStringAsNull;
            DateFormatParameters = dateFormatParameters;
            TransactionObj = transactionObj;
        }

        public class InsertIntoCommandHandler : IRequestHandler<InsertIntoCommand, ResponseResult>
        {
            private readonly IDatabase_Repository _repository;

            public InsertIntoCommandHandler(IDatabase_Repository repository)
            {
                _repository = repository;
            }

            public Task<ResponseResult> Handle(
                InsertIntoCommand request, CancellationToken cancellationToken)
            {
                return DatabaseImplementation.InsertInto(_repository, request);
            }
        }
    }
}
