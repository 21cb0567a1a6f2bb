/*
 * MediatR request for the frequency distribution of one column in one table, answered as a
 * sequence of FrequencyDistributionItem. Its nested handler keeps the IDatabase_Repository
 * injected through its constructor and hands each request to
 * DatabaseImplementation.GetFrequencyDistribution, which forwards the two names to the repository.
 */
using DataManagementApp.Entities;
using DataManagementApp.Interfaces;
using MediatR;
using RhoLogic;
using CaldeNor;
using RhoAppSettingsManagement.Logic;

namespace DataManagementApp.Database_Logic.Queries
{
    public class GetFrequencyDistributionQuery : IRequest<ResponseResult<IEnumerable<FrequencyDistributionItem>>>
    {
        /// <summary>
        /// Both names default to empty strings for objects built with the parameterless
        /// constructor.
        /// </summary>
        public string TableName { get; set; } = "";
        public string ColumnName { get; set; } = "";

        public GetFrequencyDistributionQuery()
        {
        }

        public GetFrequencyDistributionQuery(string tableName, string columnName)
        {
            TableName = tableName;
            ColumnName = columnName;
        }

        public class GetFrequencyDistributionHandler : IRequestHandler<GetFrequencyDistributionQuery, ResponseResult<IEnumerable<FrequencyDistributionItem>>>
        {
            private readonly IDatabase_Repository _repository;

            public GetFrequencyDistributionHandler(IDatabase_Repository repository)
            {
                _repository = repository;
            }

            public Task<ResponseResult<IEnumerable<FrequencyDistributionItem>>> Handle(
                GetFrequencyDistributionQuery request,
                CancellationToken cancellationToken)
            {
                return DatabaseImplementation.GetFrequencyDistribution(_repository, request);
            }
        }
    }
}
