// Stand-in for DevExpress WinForms 22.2 (DevExpress.Utils.Svg): SVG images drawn with the Svg package.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using DevExpress.Skins;
using DevExpress.Utils.Drawing;

namespace DevExpress.Utils.Svg
{
    /// <summary>An SVG document kept as its bytes; a resource file stores it as a byte array.</summary>
    [Serializable]
    [TypeConverter(typeof(SvgImageConverter))]
    public class SvgImage
    {
        readonly byte[] data;

        public SvgImage(Stream stream)
        {
            using (var ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                data = ms.ToArray();
            }
        }

        internal SvgImage(byte[] data) { this.data = data ?? new byte[0]; }

        /// <summary>Draws the image at <paramref name="size"/>, or at its own size when that is empty; a blank image if it cannot be read.</summary>
        internal Image Render(Size size, Color? fill = null)
        {
            try
            {
                using (var ms = new MemoryStream(data))
                {
                    var doc = global::Svg.SvgDocument.Open<global::Svg.SvgDocument>(ms);
                    if (fill.HasValue)
                        doc.Fill = new global::Svg.SvgColourServer(fill.Value);
                    if (size.IsEmpty)
                        return doc.Draw();
                    return doc.Draw(size.Width, size.Height);
                }
            }
            catch (Exception)
            {
                return new Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height));
            }
        }

        internal byte[] GetBytes() => data;
    }

    public class SvgImageConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            => sourceType == typeof(byte[]) || sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is byte[] bytes)
                return new SvgImage(bytes);
            if (value is string text)
                return new SvgImage(System.Text.Encoding.UTF8.GetBytes(text));
            return base.ConvertFrom(context, culture, value);
        }
    }

    /// <summary>The colours an SVG image is drawn in.</summary>
    public class SvgPalette
    {
        internal SvgPalette(Color foreColor) { ForeColor = foreColor; }

        internal Color ForeColor { get; }
    }

    public static class SvgPaletteHelper
    {
        public static SvgPalette GetSvgPalette(ISkinProvider provider, ObjectState state)
            => new SvgPalette(ChartSkins.GetSkin(provider).TranslateColor(SystemColors.ControlText));
    }

    /// <summary>An SVG image read from bytes, drawn to a bitmap.</summary>
    public class SvgBitmap
    {
        readonly SvgImage image;

        public SvgBitmap(byte[] data) { image = new SvgImage(data); }

        public Image Render(SvgPalette palette, double scaleFactor, DefaultBoolean useDefaultPalette, DefaultBoolean allowCache)
        {
            Image own = image.Render(Size.Empty);
            var size = new Size(Math.Max(1, (int)Math.Round(own.Width * scaleFactor)), Math.Max(1, (int)Math.Round(own.Height * scaleFactor)));
            if (size == own.Size)
                return own;
            own.Dispose();
            return image.Render(size);
        }
    }

    /// <summary>The built-in SVG images (none is used by name).</summary>
    public static class CommonSvgImages
    {
    }
}
