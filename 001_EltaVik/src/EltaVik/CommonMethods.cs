/*
 * Stamps audit fields on user-owned records and writes byte arrays to files that are then opened
 * with the shell's default handler. The OpenFile overloads that take data chain three steps: build
 * a temp path, write the bytes there with Download, then open that path. Opening by path is
 * silently skipped when the file does not exist.
 */
using EltaVik.Interfaces;
using ZalraVia;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;


namespace EltaVik;
public static class CommonMethods
{
    public static void SetUserSpecificValues(IUserSpecific o, int loginUserId)
    {
        // One timestamp is taken, so a new record gets identical creation and modification dates.
        DateTime dateTime = DateTime.UtcNow;
        // An id of "0" marks an unsaved record, which also gets its creator fields; otherwise only
        // the modifier fields change.
        if (o.GetId() == "0")
        {
            o.CreatedByUserId = loginUserId;
            o.CreationDate = dateTime;
            o.ModificationDate = dateTime;
            o.ModifiedByUserId = loginUserId;
        }
        else
        {
            o.ModificationDate = dateTime;
            o.ModifiedByUserId = loginUserId;
        }
    }

    public static class FileManipulationHelper
    {
        public static void OpenFile(IDocumentGallery file)
        {
            string tempFileName = GetTempFileName(file.Filename, file.FileExtension);
            Download(file.FileData, tempFileName);
            OpenFile(tempFileName);
        }

        public static string OpenFile([NotNull] string filename, string fileExtension, [NotNull] byte[] fileData)
        {
            string tempFileName = GetTempFileName(filename, fileExtension);
            Download(fileData, tempFileName);
            OpenFile(tempFileName);
            return tempFileName;
        }

        public static void OpenFile(string filepath)
        {
            if (File.Exists(filepath))
            {
                // UseShellExecute lets the operating system pick the program associated with the
                // file's extension.
                new Process()
                {
                    StartInfo = new ProcessStartInfo(filepath)
                    {
                        UseShellExecute = true
                    }
                }.Start();
            }
        }

        public static string Download([NotNull] byte[] fileData, [NotNull] string FilePath)
        {
            MemoryStream memoryStream = new(fileData);
            // Create truncates an existing file, so no old bytes stay at the end when the new data
            // is shorter.
            FileStream fileStream = new(FilePath, FileMode.Create);
            memoryStream.WriteTo(fileStream);
            fileStream.Close();
            memoryStream.Close();
            return FilePath;
        }

        [return: NotNull]
        public static string GetTempFileName([NotNull] string filename, [NotNull] string fileType)
        {
            return ZalraVia.CommonMethods.GetTempFileName(filename, fileType, null);
        }

        [return: NotNull]
        public static string GetUniqueTempFileNameInGivenFolder(string folder, [NotNull] string filename, [NotNull] string fileType)
        {
            // The counter starts at 1 and is always appended: folder C:\t, name "a", type "pdf"
            // tries C:\t\a1.pdf, then C:\t\a2.pdf if that exists.
            string fileName = folder;
            int num = 1;
            while (File.Exists(string.Format("{3}\\{0}{2}.{1}", filename, fileType, num, fileName)))
            {
                num++;
            }

            fileName = string.Format("{3}\\{0}{2}.{1}", filename, fileType, num, fileName);
            return fileName;
        }
    }
}
