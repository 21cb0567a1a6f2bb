/*
 * Declares a string extension for importing the file at a path with table, delimiter, type, folder
 * and null-value settings; it returns false for every input without reading the file.
 */
using System.Collections.Generic;
using System.IO;
using static ZalraVia.CommonMethods;

namespace ZalraVia.ImportExport
{
    public static class Extensions
    {
        public static bool Import(
            this string filePath,
            ImportSettingsTableExistsEnum TableExistsPolicy,
            ImportSettingsDelimiterEnum Delimiter,
            ImportSettingsImportTypeEnum ImportType,
            bool RunPreImportBeforeRoutine,
            bool AddIdentityColumn,
            string Path,
            bool ImportFilesInSubFolders,
            bool FirstLineIsColumnNames,
            List<string> NullValueList)
        {
            return false;
        }
    }
}
