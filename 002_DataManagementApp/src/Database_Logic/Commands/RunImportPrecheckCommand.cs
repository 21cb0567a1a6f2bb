/*
 * Defines the MediatR request for the import precheck of one file, together with its handler. The
 * handler hands the repository and the whole request to
 * DataImport_Implementation.RunImportPrecheck and returns that task unchanged. The request has the
 * same path, settings and reporter fields as the import command, plus the ReturnDataByDataTable
 * flag and a line count.
 */
using DataManagementApp.DataImport_Logic;
using DataManagementApp.Interfaces;
using MediatR;
using CaldeNor;

namespace DataManagementApp.Database_Logic.Commands
{
    public class RunImportPrecheckCommand : IRequest<FilePreCheckImportResult>
    {
        #region Properties

        public string FilePath { get; set; }
        public ImportSettings Settings { get; set; }
        public IProgressReporter? Reporter { get; set; }
        public bool ReturnDataByDataTable { get; set; }
        public int NumberOfLinesToImport { get; set; } = -1;

        #endregion Properties

        #region Constructor

        /// <summary>
        /// The only constructor always sets both values, so a caller never sees the -1 initializer
        /// on NumberOfLinesToImport. Omitting the arguments gives a count of 20 and
        /// ReturnDataByDataTable set to true.
        /// </summary>
        public RunImportPrecheckCommand(string filePath, ImportSettings settings, IProgressReporter? reporter = null,
            bool returnDataByDataTable = true, int numberOfLinesToImport = 20)
        {
            FilePath = filePath;
            Settings = settings;
            Reporter = reporter;
            ReturnDataByDataTable = returnDataByDataTable;
            NumberOfLinesToImport = numberOfLinesToImport;
        }

        #endregion Constructor

        #region Command

        public class RunImportPrecheckCommandHandler : IRequestHandler<RunImportPrecheckCommand, FilePreCheckImportResult>
        {
            #region Fields

            private readonly IDatabase_Repository _repository;

            #endregion Fields

            #region Constructors

            public RunImportPrecheckCommandHandler(IDatabase_Repository repository)
            {
                _repository = repository;
            }

            #endregion Constructors

            #region Methods

            public Task<FilePreCheckImportResult> Handle(RunImportPrecheckCommand request, CancellationToken cancellationToken)
            {
                return DataImport_Implementation.RunImportPrecheck(_repository, request);
            }

            #endregion Methods
        }

        #endregion Command
    }
}
