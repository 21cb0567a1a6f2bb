/*
 * Defines a MediatR request that carries a table name and an SQL text, along with the nested
 * handler that answers it with a ResponseResult. The handler keeps the repository it is given at
 * construction. It passes that repository and the whole request to
 * DatabaseImplementation.CopyDataToNewTableByQuery and returns that task without awaiting or
 * changing it.
 */
using DataManagementApp.Database_Logic;
using DataManagementApp.Interfaces;
using MediatR;
using RhoLogic;

namespace DataManagementApp.Database_Logic.Commands
{
    public class CopyDataToNewTableByQueryCommand : IRequest<ResponseResult>
    {
        public string TableName { get; set; }
        public string Query { get; set; }

        /// <summary>
        /// The sql argument is stored in Query unchanged, with no check for null or empty text.
        /// </summary>
        public CopyDataToNewTableByQueryCommand(string tableName, string sql)
        {
            TableName = tableName;
            Query = sql;
        }

        public class CopyDataToNewTableByQueryCommandHandler : IRequestHandler<CopyDataToNewTableByQueryCommand, ResponseResult>
        {
            #region Fields

            private readonly IDatabase_Repository _repository;

            #endregion Fields

            #region Constructors

            public CopyDataToNewTableByQueryCommandHandler(IDatabase_Repository repository)
            {
                _repository = repository;
            }

            #endregion Constructors

            #region Methods

            public Task<ResponseResult> Handle(CopyDataToNewTableByQueryCommand request, CancellationToken cancellationToken)
            {
                return DatabaseImplementation.CopyDataToNewTableByQuery(_repository, request);
            }

            #endregion Methods
        }
    }
}
