using System.IO;

namespace ZalraVia.FileHelper
{
    public static class Extensions
    {
        /// <summary>
        /// Opens Windows Explorer with the file selected. Returns false when the file does not
        /// exist or the process cannot be started.
        /// </summary>
        public static bool LocateFileByPath(this string filePath)
        {
            if (!File.Exists(filePath))
                return false;
            try
            {
                // combine the arguments together
                // it doesn't matter if there is a space after ','
                filePath = Path.GetFullPath(filePath);
                // The quotes keep a path that contains spaces as a single argument.
                System.Diagnostics.Process.Start("explorer.exe", string.Format("/select,\"{0}\"", filePath));

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Converts a local file name to a universal file name, i.e. D:\Folder1\Folder2\File.txt to 
        /// \\ClientComputerName\Folder1\Folder2\File.txt or to \\MachineName\D$\Folder1\Folder2\File.txt
        /// </summary>
        public static string GetUniversalFileName(this string sFilePath, string computerName_ClientPart)
        {
            if (sFilePath == string.Empty || sFilePath.IndexOf(":") > 1)
                return sFilePath;

            // Paths that start with a backslash are returned unchanged as well.
            if (sFilePath.StartsWith(@"\"))
                return sFilePath;

            // Drops the drive and colon: "D:\A\f.txt" with client "PC1" gives "\\PC1\A\f.txt".
            string sUniversalFileName = string.Format(@"\\{0}{1}", computerName_ClientPart, sFilePath.Substring(2));

            // if the file does not exist, the default universal name is returned
            if (!File.Exists(sFilePath))
                return sUniversalFileName;

            if (File.Exists(sUniversalFileName))
                return sUniversalFileName;

            // Falls back to the admin share, "\\MACHINE\D$\A\f.txt". The root "D:\" minus ":\"
            // leaves "D".
            return string.Format(@"\\{0}\{1}${2}",
                System.Environment.MachineName,
                Path.GetPathRoot(sFilePath).Replace(@":\", ""),
                sFilePath.Substring(2));
        }

        /// <summary>
        /// Same rules as GetUniversalFileName, but it tests for folders instead of files.
        /// </summary>
        public static string GetUniversalPath(this string sFilePath, string computerName_ClientPart)
        {
            if (sFilePath == string.Empty || sFilePath.IndexOf(":") > 1)
                return sFilePath;

            if (sFilePath.StartsWith(@"\"))
                return sFilePath;

            string sUniversalFileName = string.Format(@"\\{0}{1}", computerName_ClientPart, sFilePath.Substring(2));

            // if the folder does not exist, the default universal name is returned
            if (!Directory.Exists(sFilePath))
                return sUniversalFileName;

            if (Directory.Exists(sUniversalFileName))
                return sUniversalFileName;

            return string.Format(@"\\{0}\{1}${2}",
                System.Environment.MachineName,
                Path.GetPathRoot(sFilePath).Replace(@":\", ""),
                sFilePath.Substring(2));
        }

        public static string GetContainingFolder(this string filePath)
        {
            // Returns "" when the path is a root and has no parent.
            return Directory.GetParent(filePath)?.FullName ?? "";
        }
    }
}
