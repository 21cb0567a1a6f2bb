/*
 * Saves document bytes to a path the user picks in a SaveFileDialog filtered to the file's
 * extension, and hands the write to the EltaVik helper of the same name. Also returns icon images
 * for file extensions. Extensions already keyed in the shared IconDic get their image read once
 * from a temporary empty file with that extension, then cached. Other extensions go to
 * DevExpress's file-system image cache.
 */
using DevExpress.Utils.Helpers;
using static EltaVik.CommonMethods;
using EltaVik.Interfaces;
using RhoWin32_API.IconReader;

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;


using DevExpress.Utils;
using System.IO;

namespace PeldeRex.Helpers
{
    public static class FileManipulationHelper
    {
        /// <summary>
        /// Keys are lower-case extensions with a leading dot, such as ".pdf". Only keys already
        /// present are filled lazily; other extensions never enter the dictionary here.
        /// </summary>
        public static Dictionary<string, FileExtentionIcon> IconDic = new Dictionary<string, FileExtentionIcon>();

        /// <summary>
        /// Returns the EltaVik Download result, or null when the dialog is cancelled.
        /// </summary>
        public static string Download(IDocumentGallery file)
        {
            // ساخت دیالوگ ذخیره فایل
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.FileName = file.Title;
            sfd.RestoreDirectory = true;
            sfd.AddExtension = true;
            // Extension pdf gives the filter "pdf files (*.pdf)|*.pdf"; unlike the overload below,
            // a leading dot is not stripped here.
            sfd.Filter = string.Format("{0} files (*.{0})|*.{0}", file.FileExtension);
            sfd.DefaultExt = file.FileExtension;

            // نمایش دیالوگ ذخیره فایل
            DialogResult dr = sfd.ShowDialog();

            if (dr == DialogResult.OK)
            {
                return EltaVik.CommonMethods.FileManipulationHelper.Download(file.FileData, sfd.FileName);
            }

            return null;
        }

        /// <summary>
        /// Returns nothing; the EltaVik Download result is discarded.
        /// </summary>
        public static void Download(string filename, string fileExtension, byte[] fileData)
        {
            // ساخت دیالوگ ذخیره فایل
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.FileName = filename;
            sfd.RestoreDirectory = true;
            sfd.AddExtension = true;
            string ext = fileExtension;
            // Drops a leading dot: ".pdf" becomes "pdf", and "pdf" stays. A one-character
            // extension is kept as it is.
            if (fileExtension.Length > 1 && fileExtension[0] == '.')
            {
                ext = fileExtension.Substring(1);
            }
            sfd.Filter = string.Format("{0} files (*.{0})|*.{0}", ext);
            sfd.DefaultExt = ext;

            // نمایش دیالوگ ذخیره فایل
            DialogResult dr = sfd.ShowDialog();
            if (dr == DialogResult.OK)
            {
                EltaVik.CommonMethods.FileManipulationHelper.Download(fileData, sfd.FileName);
            }
        }

        public static Image GetFileExtensionImage(string ext, IconSizeType sizeType, Size itemSize)
        {
            // A null extension is treated as "0"; "PDF" becomes the key ".pdf".
            if (ext == null) ext = "0";
            string newExt = "." + ext.ToLower();

            if (IconDic.ContainsKey(newExt))
            {
                if (IconDic[newExt].IconInf == null)
                {
                    // The temporary file keeps the caller's casing and sits in the application
                    // folder. The finally block deletes it whether or not reading the image
                    // succeeds.
                    string path = Path.Combine(Application.StartupPath, "dummy." + ext);
                    try
                    {
                        if (!File.Exists(path))
                        {
                            using (StreamWriter sw = new StreamWriter(path))
                            {
                                sw.Close();
                            }
                        }
                        IconDic[newExt].IconInf = FileSystemHelper.GetImage(path, sizeType, itemSize);
                    }
                    finally
                    {
                        File.Delete(path);
                    }
                }

                return IconDic[newExt].IconInf;
            }
            else
            {
                // This branch keeps the extension's original casing and stores nothing in IconDic.
                string extNew = "." + ext;
                System.Drawing.Image img;
                try
                {
                    img =
                     DevExpress.Utils.Helpers.FileSystemImageCache.Cache.GetFileExtensionImage(extNew, sizeType, itemSize);
                }
                catch (Exception)
                {
                    // Any failure in the cache lookup yields a blank 16x16 bitmap, so this branch
                    // always returns an image.
                    img = new Bitmap(16, 16);
                }
                return img;
            }
        }
    }
}
