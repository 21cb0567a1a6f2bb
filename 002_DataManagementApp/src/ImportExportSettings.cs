using System.Data;
using DataManagementApp.Entities;
using ZalraVia.ImportExport;

namespace DataManagementApp
{
    /// <summary>
    /// How a delimited file is read into a table (the RHO_IMPORT_SETTINGS_* keys of ConfigKeys).
    /// </summary>
    public class ImportSettings
    {
        public ImportSettingsTableExistsEnum TableExistsPolicy { get; set; }
        public ImportSettingsDelimiterEnum Delimiter { get; set; }
        public bool FirstLineIsColumnNames { get; set; }
        public List<string> NullValueList { get; set; } = new List<string>();
        public bool EmptyAsNull { get; set; }
        public DateFormatParameters DateFormatSettings { get; set; } = new DateFormatParameters();
        public bool AddIdentityColumn { get; set; }
    }

    /// <summary>
    /// One column of a table made from an imported file.
    /// </summary>
    public class ImportFile_TableColumn
    {
        public string Name { get; set; } = "";
        public DataTypeEnum TableColumnType { get; set; }
        public bool IsIdentity { get; set; }
    }

    /// <summary>
    /// What a file pre-check found: the columns, the table name it would get and a preview.
    /// </summary>
    public class FilePreCheckImportResult
    {
        public bool ColumnNameByBuiltBySystem { get; set; }
        public Dictionary<int, ImportFile_TableColumn> Columns { get; set; } = new Dictionary<int, ImportFile_TableColumn>();
        public string DbTableName { get; set; } = "";
        public string FilePath { get; set; } = "";
        public DataTable ImportedDt { get; set; }
    }

    /// <summary>
    /// How the result of a query is written to a delimited file (the RHO_EXPORT_SETTINGS_* keys
    /// of ConfigKeys), and what the export did.
    /// </summary>
    public class ExportSettings
    {
        public string Sql { get; set; } = "";
        public string FilePath { get; set; } = "";
        public ImportSettingsDelimiterEnum Delimiter { get; set; }
        public bool FirstLineIsColumnNames { get; set; }
        public string NullValue { get; set; } = "";
        public ExportSettingsFileExistsPolicy FileExistsPolicy { get; set; }
        public ExportResult ExportResult { get; set; } = new ExportResult();

        /// <summary>
        /// The file path as the named computer shares it: a local drive path "C:\dir\f.csv"
        /// becomes "\\computer\C$\dir\f.csv". Without a computer name, or for a path that has no
        /// drive letter, the path is returned as it is.
        /// </summary>
        public string GetUNCPath(string computerName_ClientPart)
        {
            if (string.IsNullOrEmpty(computerName_ClientPart) || FilePath.Length < 3 || FilePath[1] != ':' || !char.IsLetter(FilePath[0]))
            {
                return FilePath;
            }
            return @"\\" + computerName_ClientPart + @"\" + FilePath[0] + "$" + FilePath.Substring(2);
        }
    }

    public class ExportResult
    {
        public Exception StoppedByException { get; set; }
        public bool FileCreated { get; set; }
        public bool StoppedInTheMiddleManually { get; set; }
        public int WrittenLines { get; set; }
    }
}
