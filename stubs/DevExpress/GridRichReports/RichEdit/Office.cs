// Stand-in for DevExpress WinForms 22.2 (DevExpress.Office.Services, DevExpress.Office.Utils): only
// the members the project calls.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace DevExpress.Office.Services
{
    /// <summary>Gives the URI under which an exported document refers to a picture or style sheet.</summary>
    public interface IUriProvider
    {
        string CreateCssUri(string rootUri, string styleText, string relativeUri);
        string CreateImageUri(string rootUri, Utils.OfficeImage image, string relativeUri);
    }
}

namespace DevExpress.Office.Utils
{
    /// <summary>
    /// Only six formats exist in this stub; the DevExpress enum has more, such as Emf, Wmf and
    /// Tiff.
    /// </summary>
    public enum OfficeImageFormat
    {
        Bmp,
        Exif,
        Gif,
        Jpeg,
        MemoryBmp,
        Png
    }

    /// <summary>A picture of a document, kept as the bytes it was stored with.</summary>
    public class OfficeImage
    {
        readonly byte[] bytes;

        internal OfficeImage(byte[] bytes, string contentType)
        {
            this.bytes = bytes;
            switch ((contentType ?? "").ToLowerInvariant())
            {
                case "image/jpeg":
                case "image/jpg": RawFormat = OfficeImageFormat.Jpeg; break;
                case "image/gif": RawFormat = OfficeImageFormat.Gif; break;
                case "image/bmp": RawFormat = OfficeImageFormat.Bmp; break;
                default: RawFormat = OfficeImageFormat.Png; break;
            }
        }

        public OfficeImageFormat RawFormat { get; }

        /// <summary>The picture's bytes in the given format, converted when it differs from the stored one.</summary>
        public byte[] GetImageBytes(OfficeImageFormat format)
        {
            if (format == RawFormat)
                return bytes;
            using (var input = new MemoryStream(bytes))
            using (var image = Image.FromStream(input))
            using (var output = new MemoryStream())
            {
                image.Save(output, ToImageFormat(format));
                return output.ToArray();
            }
        }

        public static string GetContentType(OfficeImageFormat format)
        {
            switch (format)
            {
                case OfficeImageFormat.Jpeg: return "image/jpeg";
                case OfficeImageFormat.Gif: return "image/gif";
                case OfficeImageFormat.Bmp:
                case OfficeImageFormat.MemoryBmp: return "image/bmp";
                case OfficeImageFormat.Exif: return "image/jpeg";
                default: return "image/png";
            }
        }

        static ImageFormat ToImageFormat(OfficeImageFormat format)
        {
            switch (format)
            {
                case OfficeImageFormat.Jpeg: return ImageFormat.Jpeg;
                case OfficeImageFormat.Gif: return ImageFormat.Gif;
                case OfficeImageFormat.Bmp:
                case OfficeImageFormat.MemoryBmp: return ImageFormat.Bmp;
                case OfficeImageFormat.Exif: return ImageFormat.Exif;
                default: return ImageFormat.Png;
            }
        }
    }
}
