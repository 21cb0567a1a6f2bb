/*
 * Holds the string constants the application uses as fixed keys and names for its stored settings,
 * connections and files. Apart from PREFIX, INITIAL_DB_FILENAME, RHO_SETTINGS and RHO_LOG, each
 * constant's value is the same text as its name. The constants are grouped by region into general,
 * import, export, date format and export statistics keys.
 */
namespace DataManagementApp
{
    /// <summary>
    /// Every member is a const string, so its value is copied into each caller at compile time. An
    /// assembly built against an old value keeps using that value until it is rebuilt.
    /// </summary>
    public static class ConfigKeys
    {
        #region Fields
        public const string PREFIX = "LastVal";
        public const string INITIAL_DB_FILENAME = "Initial_Db.sqlite";

        public const string CONFIG_CONNECTIONS = "CONFIG_CONNECTIONS";
        public const string CONFIG_SELECTED_CONNECTION = "CONFIG_SELECTED_CONNECTION";


        public const string RHO_SETTINGS = "Rho_Settings";
        public const string RHO_LOG = "Rho_Log";
        #endregion

        #region Import
        /// <summary>
        /// Import keys all start with RHO_IMPORT_SETTINGS_. RHO_IMPORT_SETTINGS_EmptyAsNull is the
        /// only one with a mixed-case suffix, so any code that matches these keys by text must keep
        /// that case.
        /// </summary>
        public const string RHO_IMPORT_SETTINGS_TABLE_EXISTS_POLICY = "RHO_IMPORT_SETTINGS_TABLE_EXISTS_POLICY";
        public const string RHO_IMPORT_SETTINGS_DELIMITER = "RHO_IMPORT_SETTINGS_DELIMITER";
        public const string RHO_IMPORT_SETTINGS_FIRST_LINE_IS_COLUMN_NAMES = "RHO_IMPORT_SETTINGS_FIRST_LINE_IS_COLUMN_NAMES";
        public const string RHO_IMPORT_SETTINGS_PATH = "RHO_IMPORT_SETTINGS_PATH";
        public const string RHO_IMPORT_SETTINGS_RUN_PREIMPORT = "RHO_IMPORT_SETTINGS_RUN_PREIMPORT";
        public const string RHO_IMPORT_SETTINGS_NULL_VALUES = "RHO_IMPORT_SETTINGS_NULL_VALUES";
        public const string RHO_IMPORT_SETTINGS_ADD_IDENTITY_COLUMN = "RHO_IMPORT_SETTINGS_ADD_IDENTITY_COLUMN";
        public const string RHO_IMPORT_SETTINGS_IMPORT_SUBFOLDERS = "RHO_IMPORT_SETTINGS_IMPORT_SUBFOLDERS";
        public const string RHO_IMPORT_SETTINGS_ENCODING = "RHO_IMPORT_SETTINGS_ENCODING";
        public const string RHO_IMPORT_SETTINGS_EmptyAsNull = "RHO_IMPORT_SETTINGS_EmptyAsNull";
        #endregion Import


        #region Export
        public const string RHO_EXPORT_SETTINGS_FILE_EXISTS_POLICY = "RHO_EXPORT_SETTINGS_FILE_EXISTS_POLICY";
        public const string RHO_EXPORT_SETTINGS_DELIMITER = "RHO_EXPORT_SETTINGS_DELIMITER";
        public const string RHO_EXPORT_SETTINGS_PATH = "RHO_EXPORT_SETTINGS_PATH";
        public const string RHO_EXPORT_SETTINGS_NULL_VALUE = "RHO_EXPORT_SETTINGS_NULL_VALUE";
        public const string RHO_EXPORT_SETTINGS_FIRST_LINE_AS_COLUMN_NAMES = "RHO_EXPORT_SETTINGS_FIRST_LINE_AS_COLUMN_NAMES";
        public const string RHO_EXPORT_SETTINGS_OPEN_CONTAINING_FOLDER = "RHO_EXPORT_SETTINGS_OPEN_CONTAINING_FOLDER";

        public const string RHO_EXPORT_SETTINGS_INCLUDE_TABLE_NAME_TO_COLUMN_AS_ALIAS = "RHO_EXPORT_SETTINGS_INCLUDE_TABLE_NAME_TO_COLUMN_AS_ALIAS";




        #endregion Export

        #region Date Format
        /// <summary>
        /// These date format keys share the RHO_IMPORT_SETTINGS_DATE_FORMAT prefix with the import
        /// group, even though they sit in their own region.
        /// </summary>
        public const string RHO_IMPORT_SETTINGS_DATE_FORMAT = "RHO_IMPORT_SETTINGS_DATE_FORMAT";
        public const string RHO_IMPORT_SETTINGS_DATE_FORMAT_YEAR = "RHO_IMPORT_SETTINGS_DATE_FORMAT_YEAR";
        public const string RHO_IMPORT_SETTINGS_DATE_FORMAT_SEPERATOR = "RHO_IMPORT_SETTINGS_DATE_FORMAT_SEPERATOR";
        public const string RHO_IMPORT_SETTINGS_DATE_FORMAT_TIME = "RHO_IMPORT_SETTINGS_DATE_FORMAT_TIME";
        public const string RHO_IMPORT_SETTINGS_DATE_FORMAT_TIME_HOUR = "RHO_IMPORT_SETTINGS_DATE_FORMAT_TIME_HOUR";
        public const string RHO_IMPORT_SETTINGS_DATE_FORMAT_TIME_WITH_AM_PM = "RHO_IMPORT_SETTINGS_DATE_FORMAT_TIME_WITH_AM_PM";
        #endregion

        #region Export Statistics

        /// <summary>
        /// The statistics export keys use their own RHO_EXPORT_STATISTICS_SETTINGS_ prefix,
        /// separate from the general export keys above. This lets the two groups hold different
        /// delimiter, path and folder values.
        /// </summary>
        public const string RHO_EXPORT_STATISTICS_SETTINGS_DELIMITER = "RHO_EXPORT_STATISTICS_SETTINGS_DELIMITER";
        public const string RHO_EXPORT_STATISTICS_SETTINGS_PATH = "RHO_EXPORT_STATISTICS_SETTINGS_PATH";
        public const string RHO_EXPORT_STATISTICS_SETTINGS_OPEN_CONTAINING_FOLDER = "RHO_EXPORT_STATISTICS_SETTINGS_OPEN_CONTAINING_FOLDER";
        #endregion Export Statistics
    }
}
