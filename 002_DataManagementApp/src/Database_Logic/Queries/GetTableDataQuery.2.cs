/*
 * Requests rows from one table as a DataTable, with a row count held in TopRows; the nested
 * handler forwards the injected repository and the request to DatabaseImplementation.GetTableData.
 */
using DataManagementApp.Interfaces;
using MediatR;
using RhoLogic;
using System.Data;

namespace DataManagementApp.Database_Logic.Queries
{
    public class GetTableDataQuery : IRequest<ResponseResult<DataTable>>
    {


        /// <summary>
        /// TopRows is stored as given, with no check here for zero or negative values.
        /// </summary>
        public GetTableDataQuery(string tableName, int topRows)
        {
            TableName = tableName;
            TopRows = topRows;

        }

        public string TableName { get; set; }


        public int TopRows { get; set; }

        public class GetTableDataHandler : IRequestHandler<GetTableDataQuery, ResponseResult<DataTable>>
        {
            private readonly IDatabase_Repository _repository;

            public GetTableDataHandler(IDatabase_Repository repository)
            {
                _repository = repository;
            }

            public Task<ResponseResult<DataTable>> Handle(
                GetTableDataQuery request, CancellationToken cancellationToken)
            {
                return DatabaseImplementation.GetTableData(_repository, request);
            }
        }
    }
}
