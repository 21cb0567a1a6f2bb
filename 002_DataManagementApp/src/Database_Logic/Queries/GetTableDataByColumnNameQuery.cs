/*
 * Asks for a table's data by table name and two column names; the nested handler passes its
 * injected repository and the request to DatabaseImplementation.GetTableDataByColumnName and
 * returns the DataTable result wrapped in a ResponseResult.
 */
using DataManagementApp.Interfaces;
using MediatR;
using RhoLogic;
using System.Data;

namespace DataManagementApp.Database_Logic.Queries
{
    public class GetTableDataByColumnNameQuery : IRequest<ResponseResult<DataTable>>
    {


        /// <summary>
        /// All three strings are stored as given; nothing here checks them for null or empty
        /// values.
        /// </summary>
        public GetTableDataByColumnNameQuery(string tableName, string columnName1, string columnName2)
        {
            TableName = tableName;
            ColumnName1 = columnName1;
            ColumnName2 = columnName2;

        }

        public string TableName { get; set; }


        public string ColumnName1 { get; set; }


        public string ColumnName2 { get; set; }


        public class GetTableDataByColumnNameHandler : IRequestHandler<GetTableDataByColumnNameQuery, ResponseResult<DataTable>>
        {
            private readonly IDatabase_Repository _repository;

            public GetTableDataByColumnNameHandler(IDatabase_Repository repository)
            {
                _repository = repository;
            }

            public Task<ResponseResult<DataTable>> Handle(
                GetTableDataByColumnNameQuery request, CancellationToken cancellationToken)
            {
                // The cancellation token is not passed on.
                return DatabaseImplementation.GetTableDataByColumnName(_repository, request);
            }
        }
    }
}
