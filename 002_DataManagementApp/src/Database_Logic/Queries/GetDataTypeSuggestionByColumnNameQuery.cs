/*
 * MediatR request asking the repository to suggest a DataTypeEnum value for one column of one
 * table, with date format parameters carried alongside. The nested handler takes an
 * IDatabase_Repository through its constructor and returns the task from
 * DatabaseImplementation.GetDataTypeSuggestionByColumnName directly. That method forwards the
 * three fields in the order table, column, date format parameters.
 */
using DataManagementApp.Entities;
using DataManagementApp.Interfaces;
using MediatR;
using RhoLogic;

namespace DataManagementApp.Database_Logic.Queries
{
    public class GetDataTypeSuggestionByColumnNameQuery : IRequest<ResponseResult<DataTypeEnum>>
    {
        public string TableName { get; set; }
        public string ColName { get; set; }
        public DateFormatParameters DateFormatParameters { get; set; }

        public GetDataTypeSuggestionByColumnNameQuery(string tableName, string colName,
            DateFormatParameters dateFormatParameters)
        {
            TableName = tableName;
            ColName = colName;
            DateFormatParameters = dateFormatParameters;
        }

        public class
            GetDataTypeSuggestionByColumnNameQueryHandler : IRequestHandler<GetDataTypeSuggestionByColumnNameQuery,
            ResponseResult<DataTypeEnum>>
        {
            private readonly IDatabase_Repository _repository;

            public GetDataTypeSuggestionByColumnNameQueryHandler(IDatabase_Repository repository)
            {
                _repository = repository;
            }

            public Task<ResponseResult<DataTypeEnum>> Handle(GetDataTypeSuggestionByColumnNameQuery request,
                CancellationToken cancellationToken)
            {
                return DatabaseImplementation.GetDataTypeSuggestionByColumnName(_repository, request);
            }
        }
    }
}
