/*
 * Asks whether an SQL script is correct, with the answer as a bool inside a ResponseResult; the
 * nested handler forwards its injected repository and the request to
 * DatabaseImplementation.IsScriptCorrect.
 */
using DataManagementApp.Interfaces;
using MediatR;
using RhoLogic;

namespace DataManagementApp.Database_Logic.Queries
{
    public class IsScriptCorrectQuery : IRequest<ResponseResult<bool>>
    {


        /// <summary>
        /// No check for null or empty text is made here.
        /// </summary>
        public IsScriptCorrectQuery(string sql)
        {

            Script = sql;


        }

        public string Script { get; set; }

        public class IsScriptCorrectHandler : IRequestHandler<IsScriptCorrectQuery, ResponseResult<bool>>
        {
            private readonly IDatabase_Repository _repository;

            public IsScriptCorrectHandler(IDatabase_Repository repository)
            {
                _repository = repository;
            }

            public Task<ResponseResult<bool>> Handle(
                IsScriptCorrectQuery request, CancellationToken cancellationToken)
            {
                return DatabaseImplementation.IsScriptCorrect(_repository, request);
            }
        }
    }
}
