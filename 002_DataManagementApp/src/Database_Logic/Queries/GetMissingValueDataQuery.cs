/*
 * MediatR request carrying the columns whose missing values are wanted. Its nested handler
 * forwards the request, with the injected IDatabase_Repository, to
 * DatabaseImplementation.GetMissingValueData.
 */
using MediatR;
using RhoLogic;
using DataManagementApp.Interfaces;
using DataManagementApp.Entities;
using RhoAppSettingsManagement.Logic;

namespace DataManagementApp.Database_Logic.Queries
{
    public class GetMissingValueDataQuery : IRequest<ResponseResult<Dictionary<string, decimal>>>
    {
        public GetMissingValueDataQuery(List<TableColumnInfo> columnList)
        {
            ColumnList = columnList;
        }

        /// <summary>
        /// Only the first entry's TableName is sent to the repository, together with every entry's
        /// column name, so all entries are treated as columns of that one table. A null or empty
        /// list yields an empty successful result.
        /// </summary>
        public List<TableColumnInfo> ColumnList { get; set; }

        public class GetMissingValueDataHandler : IRequestHandler<GetMissingValueDataQuery, ResponseResult<Dictionary<string, decimal>>>
        {
            private readonly IDatabase_Repository _repository;

            public GetMissingValueDataHandler(IDatabase_Repository repository)
            {
                _repository = repository;
            }

            public Task<ResponseResult<Dictionary<string, decimal>>> Handle(
                GetMissingValueDataQuery request,
                CancellationToken cancellationToken)
            {
                return DatabaseImplementation.GetMissingValueData(_repository, request);
            }
        }
    }
}
