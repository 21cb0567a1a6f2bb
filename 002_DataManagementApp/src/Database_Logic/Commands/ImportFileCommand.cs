/*
 * Defines the MediatR request that imports one file, together with its handler. The handler awaits
 * DataImport_Implementation.ImportFile with the constructor-supplied repository and the whole
 * request, then returns its RoutineFinalResult. The request carries the file path, import
 * settings, an optional progress reporter, a line count and column types fixed in advance, so the
 * implementation reads every option from this one object.
 */
using DataManagementApp.Database_Logic;
using DataManagementApp.DataImport_Logic;
using DataManagementApp.Interfaces;
using MediatR;
using RhoLogic.Dto;
using CaldeNor;

namespace DataManagementApp.Database_Logic.Commands
{
    public class ImportFileCommand : IRequest<RoutineFinalResult>
    {
        #region Properties

        public string FilePath { get; set; }
        public ImportSettings Settings { get; set; }
        public IProgressReporter? Reporter { get; set; }
        /// <summary>
        /// The default is -1 both here and in the constructor, so a caller that omits the count
        /// passes -1 on to the import. The handler makes no check of its own on this value.
        /// </summary>
        public int NumberOfLinesToImport { get; set; } = -1;
        /// <summary>
        /// Column types chosen ahead, keyed by column position: the import gives those columns
        /// these types instead of the ones it finds from the data. It is never null: a null
        /// argument is replaced by an empty dictionary.
        /// </summary>
        public Dictionary<int, ImportFile_TableColumn> ColumnDefinitionSuggestionDic { get; set; } = new Dictionary<int, ImportFile_TableColumn>();

        #endregion Properties

        #region Constructor

        public ImportFileCommand(string filePath, ImportSettings settings,
            IProgressReporter? reporter = null, Dictionary<int,
                ImportFile_TableColumn>? columnDefinitionSuggestionDic = null,
            int numberOfLinesToImport = -1)
        {
            FilePath = filePath;
            Settings = settings;
            Reporter = reporter;
            NumberOfLinesToImport = numberOfLinesToImport;
            ColumnDefinitionSuggestionDic = columnDefinitionSuggestionDic ?? new Dictionary<int, ImportFile_TableColumn>();
        }

        #endregion Constructor

        #region Command

        public class ImportFileCommandHandler : IRequestHandler<ImportFileCommand, RoutineFinalResult>
        {
            #region Fields

            private readonly IDatabase_Repository _repository;

            #endregion Fields

            #region Constructors

            public ImportFileCommandHandler(IDatabase_Repository repository)
            {
                _repository = repository;
            }

            #endregion Constructors

            #region Methods

            /// <summary>
            /// Exceptions from the import are not caught here and reach the caller.
            /// </summary>
            public async Task<RoutineFinalResult> Handle(ImportFileCommand request, CancellationToken cancellationToken)
            {
                return await DataImport_Implementation.ImportFile(_repository, request);
            }

            #endregion Methods
        }

        #endregion Command
    }
}
