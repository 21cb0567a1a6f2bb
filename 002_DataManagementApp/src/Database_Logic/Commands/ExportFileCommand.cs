/*
 * Defines a MediatR request for an export and a nested handler that runs
 * DataExport_Implementation.Export against the repository supplied to its constructor. The request
 * holds the export settings, a ComputerName_clientPart string and an optional progress reporter.
 * The handler returns null once the export finishes and reports failure by returning the caught
 * exception instead of throwing it.
 */
using DataManagementApp.Database_Logic;
using DataManagementApp.Interfaces;
using MediatR;
using RhoLogic;
using CaldeNor;

namespace DataManagementApp.Database_Logic.Commands
{
    public class ExportFileCommand : IRequest<Exception?>
    {
        #region Properties

        public IProgressReporter? Reporter { get; set; }

        /// <summary>
        /// The initializer only matters for code that bypasses the constructor; the constructor
        /// always replaces it with its argument.
        /// </summary>
        public ExportSettings Settings { get; set; } = new ExportSettings();

        public string ComputerName_clientPart { get; set; } = "";

        #endregion Properties

        #region Constructors

        public ExportFileCommand(ExportSettings settings, string computerName_clientPart, IProgressReporter? reporter = null)
        {
            Settings = settings;
            Reporter = reporter;
            ComputerName_clientPart = computerName_clientPart;
        }

        #endregion Constructors

        public class ExportFileCommandHandler : IRequestHandler<ExportFileCommand, Exception?>
        {
            #region Fields

            private readonly IDatabase_Repository _repository;

            #endregion Fields

            #region Constructors

            public ExportFileCommandHandler(IDatabase_Repository repository)
            {
                _repository = repository;
            }

            #endregion Constructors

            #region Methods

            public async Task<Exception?> Handle(ExportFileCommand request, CancellationToken cancellationToken)
            {
                // Any exception from the awaited export is caught here. Callers must therefore
                // test the returned value for null rather than catching an exception.
                try
                {
                    await DataExport_Implementation.Export(_repository, request);
                    return null;
                }
                catch (Exception ex)
                {
                    return (ex);
                }
            }

            #endregion Methods
        }
    }
}
