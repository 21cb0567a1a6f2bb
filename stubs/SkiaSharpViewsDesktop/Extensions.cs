// Stand-in for SkiaSharp.Views.Desktop.Common (SkiaSharp.Views.Desktop.Extensions):
// only the conversions to System.Drawing that 027 calls.
using System.Drawing;
using System.IO;

namespace SkiaSharp.Views.Desktop
{
    public static class Extensions
    {
        public static Color ToDrawingColor(this SKColor color)
        {
            return Color.FromArgb(color.Alpha, color.Red, color.Green, color.Blue);
        }

        /// <summary>The image as a System.Drawing bitmap (through a PNG copy).</summary>
        public static Bitmap ToBitmap(this SKImage skiaImage)
        {
            using (var data = skiaImage.Encode(SKEncodedImageFormat.Png, 100))
            using (var stream = new MemoryStream(data.ToArray()))
            using (var decoded = new Bitmap(stream))
            {
                return new Bitmap(decoded);
            }
        }
    }
}
