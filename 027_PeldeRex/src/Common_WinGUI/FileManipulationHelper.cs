/*
 * Lets the user save file bytes to disk through a save dialog, and supplies icons for file
 * extensions. The save dialogs build a single-extension filter and hand the bytes and the chosen
 * path to the app-layer download helper. For extensions registered in the shared IconDic, the icon
 * is filled lazily from a temporary empty file and kept there. For other extensions, the icon
 * comes from the DevExpress file system image cache.
 */
using Common_AppLayer.Interfaces;

using Common_DbSpecificationAppLayer;

using Common_Win32_API;
using Common_Win32_API.IconReader;

using DevExpress.Utils.Helpers;

using Image = System.Drawing.Image;



namespace Common_WinGUI
{

    public static partial class Helpers
    {
        public static class FileManipulationHelper
        {
            //key of dic extension
            public static Dictionary<string, FileExtentionIcon> IconDic = new Dictionary<string, FileExtentionIcon>();

            /// <summary>
            /// Returns what the app-layer download returns for the chosen path, or null when the
            /// dialog is cancelled.
            /// </summary>
            public static string? Download(IDocumentGallery @file)
            {
                SaveFileDialog dlgExport = new SaveFileDialog();
                dlgExport.FileName = @file.Title;
                dlgExport.RestoreDirectory = true;
                dlgExport.AddExtension = true;
                // Example: extension "pdf" gives the filter "pdf files (*.pdf)|*.pdf"; the
                // extension is used exactly as stored on the file.
                dlgExport.Filter = string.Format("{0} files (*.{0})|*.{0}", @file.FileExtension);
                dlgExport.DefaultExt = @file.FileExtension;
                if (dlgExport.ShowDialog() == DialogResult.OK)
                {
                    return Common_AppLayer.CommonMethods.FileManipulationHelper.Download(file.FileData, dlgExport.FileName);
                }
                return null;
            }

            /// <summary>
            /// Same dialog as above but built from raw values; the download result is not returned.
            /// </summary>
            public static void Download(string filename, string fileExtension, byte[] fileData)
            {
                SaveFileDialog dlgExport = new SaveFileDialog();
                dlgExport.FileName = filename;
                dlgExport.RestoreDirectory = true;
                dlgExport.AddExtension = true;
                // Drops a leading dot when the length is above 1, so ".pdf" and "pdf" both give "pdf".
                string ext = fileExtension.Length > 1 && fileExtension[0] == '.' ? fileExtension.Substring(1) : fileExtension; //the file extension is like: .pdf or pdf 
                dlgExport.Filter = string.Format("{0} files (*.{0})|*.{0}", ext);
                dlgExport.DefaultExt = ext;
                if (dlgExport.ShowDialog() == DialogResult.OK)
                {
                    Common_AppLayer.CommonMethods.FileManipulationHelper.Download(fileData, dlgExport.FileName);
                    return;
                }
                return;
            }

            /// <summary>
            /// Returns the icon of a file extension. For extensions registered in IconDic the icon is created once and kept there;
            /// otherwise the icon is taken from the file system image cache.
            /// </summary>
            /// <param name="ext"></param>
            /// <param name="sizeType"></param>
            /// <param name="itemSize"></param>
            /// <returns></returns>
            public static Image GetFileExtensionImage(string ext, IconSizeType sizeType, Size itemSize)
            {
                // A null extension becomes "0", so the lookup key is ".0".
                if (ext == null)
                {
                    ext = "0";
                }

                // Keys are lower-cased with a leading dot, so IconDic has to be keyed like ".pdf";
                // "PDF" and "pdf" share one entry.
                string key = "." + ext.ToLower();

                if (IconDic.ContainsKey(key))
                {
                    // First request for a registered extension: an empty dummy file with that
                    // extension is created in the startup folder so the image can be read from an
                    // existing file. The file name keeps the extension's original case.
                    if (IconDic[key].IconInf == null)
                    {
                        string fileNameWithExt = Path.Combine(Application.StartupPath, "dummy." + ext);
                        try
                        {
                            if (!File.Exists(fileNameWithExt))
                            {
                                using (StreamWriter writer = new StreamWriter(fileNameWithExt))
                                { writer.Close(); };
                            }

                            IconDic[key].IconInf = DevExpress.Utils.Helpers.FileSystemHelper.GetImage(fileNameWithExt, sizeType, itemSize);
                        }

                        finally
                        {
                            // Runs even if the file existed before this call, so any file with
                            // that name in the startup folder is removed.
                            File.Delete(fileNameWithExt);
                        }

                    }

                    // Later calls return the stored image, so the size arguments of those calls
                    // have no effect.
                    return IconDic[key].IconInf;
                }

                //else
                string extNew = "." + ext;
                Image extImg;
                try
                {
                    extImg = DevExpress.Utils.Helpers.FileSystemImageCache.Cache.GetFileExtensionImage(extNew, sizeType, itemSize);
                }
                catch
                {
                    // Any failure in the cache lookup yields a blank 16x16 bitmap instead of an
                    // exception.
                    extImg = new Bitmap(16, 16);
                }
                return extImg;

            }






        }
    }
}
