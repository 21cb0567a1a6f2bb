/*
 * MediatR request carrying a raw query string. Its nested handler forwards the request, with the
 * injected IDatabase_Repository, to DatabaseImplementation.GetDataByQueryString, which hands the
 * text to the repository unchanged and returns the resulting DataTable response.
 */
using DataManagementApp.Interfaces;
using MediatR;
using RhoLogic;
using System.Data;
using RhoAppSettingsManagement.Logic;

namespace DataManagementApp.Database_Logic.Queries
{
    public class GetDataByQueryStringQuery : IRequest<ResponseResult<DataTable>>
    {
        public GetDataByQueryStringQuery(string queryStr)
        {
            QueryString = queryStr;
        }

        /// <summary>
        /// No default is set, so QueryString holds whatever the constructor received, null
        /// included.
        /// </summary>
        public string QueryString { get; set; }

        public class GetDataByQueryStringHandler : IRequestHandler<GetDataByQueryStringQuery, ResponseResult<DataTable>>
        {
            private readonly IDatabase_Repository _repository;

            public GetDataByQueryStringHandler(IDatabase_Repository repository)
            {
                _repository = repository;
            }

            public Task<ResponseResult<DataTable>> Handle(
                GetDataByQueryStringQuery request,
                CancellationToken cancellationToken)
            {
                return DatabaseImplementation.GetDataByQueryString(_repository, request);
            }
        }
    }
}
