/*
 * Extension helpers that turn System.Drawing images into streams, byte arrays and SkiaSharp
 * images, convert colors between System.Drawing and SkiaSharp, and report whether the app runs in
 * a remote desktop session. ConvertDrawingImageToSKImage builds on ImageToByteArray and passes its
 * bytes to ImageLoader.LoadImageFromBytes.
 */
using System.Drawing.Imaging;
using Common_Maui_ImageUtility;
using SkiaSharp;

namespace Common_WinGUI;

public static class CommonMethods
{
    public static Stream ImageToStream(this Image image, ImageFormat format)
    {
        var ms = new MemoryStream();
        image.Save(ms, format);
        // Rewinds to the start so the caller reads the whole encoded image; the caller owns the
        // stream and must dispose it.
        ms.Position = 0;
        return ms;
    }

    public static byte[] ImageToByteArray(this Image image)
    {
        if (image == null) return null;

        using (var ms = new MemoryStream())
        {
            var format = image.RawFormat;
            // Despite the variable name, this looks for an encoder matching the image's own raw
            // format, saved at quality 100; if no encoder matches, the image is saved as JPEG with
            // default settings instead.
            var jpegEncoder =
                ImageCodecInfo.GetImageEncoders().FirstOrDefault(c => c.FormatID == format.Guid);
            var encoderParameters = new EncoderParameters(1);
            encoderParameters.Param[0] = new EncoderParameter(Encoder.Quality, 100L);

            if (jpegEncoder != null)
                image.Save(ms, jpegEncoder, encoderParameters);
            else
                image.Save(ms, ImageFormat.Jpeg);

            return ms.ToArray();
        }
    }


    public static SKImage ConvertDrawingImageToSKImage(this Image img)
    {
        var skImage = ImageLoader.LoadImageFromBytes(img.ImageToByteArray());
        return skImage;
    }

    public static SKColor ConvertToSKColor(this Color sourceColor)
    {
        // SKColor takes components in R, G, B, A order while Color.FromArgb takes A first, so each
        // channel maps one to one.
        return new SKColor(sourceColor.R, sourceColor.G, sourceColor.B, sourceColor.A);
    }

    public static Color ConvertToDrawingColor(this SKColor skColor)
    {
        return Color.FromArgb(skColor.Alpha, skColor.Red, skColor.Green, skColor.Blue);
    }

    public static Color ConvertToDrawingColor(this int skColorInt)
    {
        // Treats the int as a packed 32-bit ARGB value.
        return Color.FromArgb(skColorInt);
    }

    public static bool IsTerminalServerSession()
    {
        return SystemInformation.TerminalServerSession;
    }
}
