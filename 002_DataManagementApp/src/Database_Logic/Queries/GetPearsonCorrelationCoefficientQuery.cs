/*
 * MediatR request for the Pearson correlation coefficient between two columns of one table,
 * returned as a decimal. The nested handler takes an IDatabase_Repository through its constructor
 * and passes each request to DatabaseImplementation.GetPearsonCorrelationCoefficient, which
 * forwards table, first column and second column in that order.
 */
using DataManagementApp.Interfaces;
using MediatR;
using RhoLogic;
using RhoAppSettingsManagement.Logic;

namespace DataManagementApp.Database_Logic.Queries
{
    public class GetPearsonCorrelationCoefficientQuery : IRequest<ResponseResult<decimal>>
    {
        /// <summary>
        /// All three names default to empty strings when the parameterless constructor is used.
        /// </summary>
        public string TableName { get; set; } = "";
        public string ColumnName1 { get; set; } = "";
        public string ColumnName2 { get; set; } = "";

        public GetPearsonCorrelationCoefficientQuery()
        {
        }

        public GetPearsonCorrelationCoefficientQuery(string tableName, string columnName1, string columnName2)
        {
            TableName = tableName;
            ColumnName1 = columnName1;
            ColumnName2 = columnName2;
        }

        public class GetPearsonCorrelationCoefficientHandler : IRequestHandler<GetPearsonCorrelationCoefficientQuery, ResponseResult<decimal>>
        {
            private readonly IDatabase_Repository _repository;

            public GetPearsonCorrelationCoefficientHandler(IDatabase_Repository repository)
            {
                _repository = repository;
            }

            public Task<ResponseResult<decimal>> Handle(
                GetPearsonCorrelationCoefficientQuery request,
                CancellationToken cancellationToken)
            {
                return DatabaseImplementation.GetPearsonCorrelationCoefficient(_repository, request);
            }
        }
    }
}
