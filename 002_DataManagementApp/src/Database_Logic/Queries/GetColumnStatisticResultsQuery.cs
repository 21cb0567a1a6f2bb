/*
 * MediatR request naming one table and one column whose statistics are wanted. Its nested handler
 * passes the request, together with the IDatabase_Repository received through its constructor, to
 * DatabaseImplementation.GetColumnStatisticResults.
 * DatabaseImplementation.GetTableStatisticResults also builds this request itself, once for each
 * numeric column.
 */
using DataManagementApp.Entities;
using DataManagementApp.Interfaces;
using MediatR;
using RhoLogic;
using RhoAppSettingsManagement.Logic;

namespace DataManagementApp.Database_Logic.Queries
{
    public class GetColumnStatisticResultsQuery : IRequest<ResponseResult<StatisticResults>>
    {
        /// <summary>
        /// Both names default to empty strings, so an object made with the parameterless
        /// constructor holds no null until a setter assigns one.
        /// </summary>
        public string TableName { get; set; } = "";
        public string ColumnName { get; set; } = "";

        public GetColumnStatisticResultsQuery()
        {
        }

        public GetColumnStatisticResultsQuery(string tableName, string columnName)
        {
            TableName = tableName;
            ColumnName = columnName;
        }

        public class GetColumnStatisticResultsHandler : IRequestHandler<GetColumnStatisticResultsQuery, ResponseResult<StatisticResults>>
        {
            private readonly IDatabase_Repository _repository;

            public GetColumnStatisticResultsHandler(IDatabase_Repository repository)
            {
                _repository = repository;
            }

            public Task<ResponseResult<StatisticResults>> Handle(
                GetColumnStatisticResultsQuery request,
                CancellationToken cancellationToken)
            {
                return DatabaseImplementation.GetColumnStatisticResults(_repository, request);
            }
        }
    }
}
