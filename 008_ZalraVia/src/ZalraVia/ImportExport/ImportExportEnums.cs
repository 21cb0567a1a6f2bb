using System;

namespace ZalraVia.ImportExport
{
    /// <summary>
    /// Automatic is value 0 and so the default when no encoding is chosen; the other names match
    /// the static encodings on System.Text.Encoding.
    /// </summary>
    public enum EncodingEnum
    {
            Automatic,
            Default,
            ASCII,
            BigEndianUnicode,
            Latin1,
            Unicode,
            UTF32,
            UTF7,
            UTF8,
            // Names DataManagementApp (002) uses; utf8 stands beside unicodeUTF8 in one switch, so it keeps its own value.
            none = Automatic,
            ansi = Default,
            ascii = ASCII,
            bigEndianUnicode = BigEndianUnicode,
            iso88591 = Latin1,
            unicodeUTF16 = Unicode,
            unicodeUTF32 = UTF32,
            unicodeUTF8 = UTF8,
            utf8
    }
    /// <summary>
    /// Override is value 0, so an unset policy replaces an existing file.
    /// </summary>
    public enum ExportSettingsFileExistsPolicy
    {
            Override,
            //Special Exception for when file and sheet exists in time of export. e.x. for Excel export file: "output.xlsx", Sheet:"Sheet1" exists.
            Stop,
            Append,
            // Names the DataManagementApp (002) repositories use.
            Overwrite = Override,
            DeleteOld = Override,
            OverwriteIfSameNameFileExists = Override,
            DeleteExistingAndCreateNew = Override,
            KeepOld = Stop,
            DenyIfSameNameFileExists = Stop,
            ThrowErrorIfExists = Stop
    }
    /// <summary>
    /// Comma is value 0 and the default delimiter.
    /// </summary>
    public enum ImportSettingsDelimiterEnum
    {
            Comma,
            Semicolon,
            Tab,
            Space,
            // Names DataManagementApp (002) uses.
            comma = Comma,
            semiColon = Semicolon,
            tab = Tab,
            space = Space
    }
    public enum ImportSettingsImportTypeEnum
    {
            File,
            Folder
    }

    /// <summary>
    /// IgnoreFile is value 0, so an unset setting skips the file quietly.
    /// </summary>
    public enum ImportSettingsTableExistsEnum
    {
        //Cancels the process without Exception
        IgnoreFile,
        OverrideExisting,
        //It adds new Object(row) without properties (columns) by just created in source file of current import step.
        AppendNewRowsToTable,
        /// <summary>
        /// Creates the table under a new name instead of touching the existing one.
        /// </summary>
        CreateWithDifferentName,
        StopProcess,
        // Names DataManagementApp (002) uses.
        cancel = IgnoreFile,
        override_ = OverrideExisting,
        append = AppendNewRowsToTable,
        createDifferent = CreateWithDifferentName,
        stop = StopProcess
    }



}
