/*
 * Defines a MediatR request to export statistics for one table to a file. The request holds the
 * table name, target path, delimiter and an optional progress reporter. Its nested handler awaits
 * DataExport_Implementation.ExportTableStatistics with the repository given at construction and
 * returns that ResponseResult. Unlike the file export handler, it does not catch exceptions, so
 * any failure reaches the caller.
 */
using DataManagementApp.Database_Logic;
using DataManagementApp.Interfaces;
using DataManagementApp.Properties;
using MediatR;
using ZalraVia.EnumAndResourceHelper;
using ZalraVia.ImportExport;
using ZalraVia.StringManipulation;
using RhoLogic;
using CaldeNor;

namespace DataManagementApp.Database_Logic.Commands
{
    public class ExportTableStatisticsCommand : IRequest<ResponseResult>
    {
        public string TableName { get; set; } = "";
        public string FilePath { get; set; } = "";

        /// <summary>
        /// Only code inside this assembly can change the delimiter after construction; outside code
        /// sets it once through the constructor.
        /// </summary>
        public ImportSettingsDelimiterEnum Delimiter { get; internal set; }

        public IProgressReporter? Reporter { get; set; }

        public ExportTableStatisticsCommand(string tableName, string filePath, ImportSettingsDelimiterEnum delimiter, IProgressReporter? reporter = null)
        {
            TableName = tableName;
            FilePath = filePath;
            Delimiter = delimiter;
            Reporter = reporter;
        }

        public class ExportTableStatisticsCommandHandler : IRequestHandler<ExportTableStatisticsCommand, ResponseResult>
        {
            #region Fields

            private readonly IDatabase_Repository _repository;

            #endregion Fields

            #region Constructors

            public ExportTableStatisticsCommandHandler(IDatabase_Repository repository)
            {
                _repository = repository;
            }

            #endregion Constructors

            #region Methods

            public async Task<ResponseResult> Handle(ExportTableStatisticsCommand request, CancellationToken cancellationToken)
            {
                return await DataExport_Implementation.ExportTableStatistics(_repository, request);
            }

            #endregion Methods
        }
    }
}
