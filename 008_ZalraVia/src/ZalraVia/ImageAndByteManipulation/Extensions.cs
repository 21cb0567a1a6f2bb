/*
 * Converts between database cell values, byte arrays, files and SkiaSharp images. Values headed
 * for a database use DBNull.Value to mean no data. Values coming back return the caller's default
 * on null or on failure, and decoding and encoding go through ImageLoader.
 */
using System;
using System.Text;
using System.IO;
using SkiaSharp;
using static ZalraVia.FileHelper.Extensions;
using ZalraVia.Conversions;

namespace ZalraVia.ImageAndByteManipulation
{
    public static class Extensions
    {
        /// <summary>
        /// A byte array is decoded and an SKImage is passed through; null, DBNull and other types
        /// give the default. An empty array gives null rather than the default.
        /// </summary>
        public static SKImage ToImage(this object dataObject, SKImage defaultValueIfNullOrError = null)
        {
            if (dataObject == DBNull.Value || dataObject == null)
                return defaultValueIfNullOrError;

            if (dataObject is byte[] b)
            {
                if (b.Length == 0)
                    return null;
                // convert from byte array to image
                var ms = new MemoryStream(b);
                try 
                {
                    return SolreZo.ImageLoader.LoadSKImageFromStream(ms);
                }
                catch 
                {
                    return defaultValueIfNullOrError;
                }
            }
            else if (dataObject is SKImage iO)
                return iO;

            return defaultValueIfNullOrError;
        }

        /// <summary>
        /// A missing file or a load failure gives the default; loading goes through the
        /// orientation-fixing loader.
        /// </summary>
        public static SKImage ToImageByFilePath(this string dataObject, SKImage defaultValueIfNullOrError = null)
        {
            if (!File.Exists(dataObject))
                return defaultValueIfNullOrError;

            try
            {
                return SolreZo.ImageLoader.LoadImageFromFile_FixOrientation(dataObject);
            }
            catch 
            {
                return defaultValueIfNullOrError;
            }
        }

        /// <summary>
        /// Reads the whole file into memory; an I/O failure gives the default.
        /// </summary>
        public static byte[] ToByteArrayByFilePath(this string dataObject, byte[] defaultValueIfNullOrError = null)
        {
            if (!File.Exists(dataObject))
                return defaultValueIfNullOrError;
            try
            {
                return File.ReadAllBytes(dataObject);
            }
            catch 
            {
                return defaultValueIfNullOrError;
            }
        }

        /// <summary>
        /// A null image, a null conversion result or a thrown exception all give DBNull.Value.
        /// </summary>
        public static object ToByteArrayByImageForDatabase(this SKImage dataObject)
        {
            try
            {
                return (dataObject != null ?
                    (object)SolreZo.ImageLoader.ImageToByteArray(dataObject) : 
                    DBNull.Value)
                ?? DBNull.Value;
            }
            catch 
            {
                return DBNull.Value;
            }
        }

        public static object ToByteArrayForDb(this object dataObject)
        {
            if (dataObject == DBNull.Value || dataObject == null)
                return DBNull.Value;

            if (dataObject is SKImage s)
                return (object)SolreZo.ImageLoader.ImageToByteArray(s) ?? DBNull.Value;
            else
            {
                // Callers must pass null, DBNull, an SKImage or a byte array; any other type
                // throws InvalidCastException here, outside the try.
                if (((byte[])dataObject).Length == 0)
                    return DBNull.Value;

                try
                {
                    return (byte[])dataObject;
                }
                catch 
                {
                    return DBNull.Value;
                }
            }
        }

        public static string ToRichTextStr(this byte[] dataObject)
        {
            if (dataObject == null)
                return "";

            string str = "";
            // Encoding.Default is UTF-8 on .NET Core and later but the system ANSI code page on
            // .NET Framework, so ToRichTextStr and ToRichTextBytes round-trip only on the same
            // runtime.
            var enc = Encoding.Default;
            if (dataObject.Length != 0)
                str = enc.GetString(dataObject);
            return str;
        }

        public static byte[] ToRichTextBytes(this string text)
        {
            var ret = new byte[0];
            if (!string.IsNullOrEmpty(text))
                ret = Encoding.Default.GetBytes(text);
            return ret;
        }

        /// <summary>
        /// Null or DBNull gives null, and a failed cast leaves the result null, because the
        /// exception is swallowed.
        /// </summary>
        public static byte[] ToByteArray(this object dataObject)
        {
            byte[] list = null;
            if (dataObject == DBNull.Value || dataObject == null)
                list = null;
            else if (dataObject is SKImage iO)
                list = SolreZo.ImageLoader.ImageToByteArray(iO);
            else
            {
                try
                {
                    list = (byte[])dataObject;
                }
                catch { }
            }
            return list;
        }
    }
}
