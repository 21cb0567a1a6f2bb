/*
 * Requests statistics for one table, returned as a sequence of StatisticResults, and carries an
 * IProgressReporter; the nested handler forwards the injected repository and the request to
 * DatabaseImplementation.GetTableStatisticResults.
 */
using DataManagementApp.Entities;
using DataManagementApp.Interfaces;
using MediatR;
using RhoLogic;
using CaldeNor;

namespace DataManagementApp.Database_Logic.Queries
{
    public class GetTableStatisticResultsQuery : IRequest<ResponseResult<IEnumerable<StatisticResults>>>
    {

        public string TableName { get; set; } = "";


        /// <summary>
        /// Leaves TableName empty and Reporter null until they are assigned.
        /// </summary>
        public GetTableStatisticResultsQuery() { }


        public GetTableStatisticResultsQuery(string tableName, IProgressReporter reporter)
        {
            TableName = tableName;
            Reporter = reporter;

        }

        public IProgressReporter Reporter { get; set; }

        /// <summary>
        /// Despite its name, this handler serves GetTableStatisticResultsQuery, as its interface
        /// shows.
        /// </summary>
        public class GetColumnStatisticResultsHandler : IRequestHandler<GetTableStatisticResultsQuery, ResponseResult<IEnumerable<StatisticResults>>>
        {
            private readonly IDatabase_Repository _repository;
            public GetColumnStatisticResultsHandler(IDatabase_Repository repository)
            {
                _repository = repository;
            }

            public Task<ResponseResult<IEnumerable<StatisticResults>>> Handle(GetTableStatisticResultsQuery request, CancellationToken cancellationToken)
            {
                return DatabaseImplementation.GetTableStatisticResults(_repository, request);
            }
        }
    }
}
