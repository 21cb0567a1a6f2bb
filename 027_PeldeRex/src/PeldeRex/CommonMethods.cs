/*
 * Extension helpers convert System.Drawing images to streams, byte arrays and SkiaSharp images,
 * convert SkiaSharp colors back to System.Drawing colors, and report whether the process runs in a
 * terminal server session. ConvertDrawingImageToSKImage goes through ImageToByteArray, so the
 * image is first encoded in its own raw format (or JPEG) and those bytes are handed to
 * ImageLoader.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout.Customization;
using Microsoft.SqlServer.Management.Smo;
using SolreZo;
using SkiaSharp;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace PeldeRex {
   public static class CommonMethods {

      /// <summary>
      /// Position is reset to 0 so a reader starts at the first encoded byte; the stream is
      /// returned undisposed, so the caller owns and must dispose it.
      /// </summary>
      public static Stream ImageToStream(this Image image, ImageFormat format) {
         var stream = new MemoryStream();
         image.Save(stream, format);
         stream.Position = 0;
         return stream;
      }
      public static byte[] ImageToByteArray(this Image image) {
         if(image == null)
            return null;

         using(var stream = new MemoryStream()) {
            // Determine the image format dynamically
            var format = image.RawFormat;

            // Find the encoder (codec) for that particular format
            var codec = ImageCodecInfo.GetImageEncoders().FirstOrDefault(c => c.FormatID == format.Guid);

            // High quality encoder params
            var encParams = new EncoderParameters(1);
            // Quality 100 is offered to whichever encoder matches the image's raw format.
            encParams.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 100L);

            // The codec is the encoder whose FormatID equals the RawFormat Guid; when no encoder
            // matches, the image is written as JPEG instead.
            if(codec != null) {
               // Save using the original codec to retain format & quality
               image.Save(stream, codec, encParams);
            }
            else {
               // Fallback if codec isn't found
               image.Save(stream, System.Drawing.Imaging.ImageFormat.Jpeg);
            }

            return stream.ToArray();
         }
      }
      public static SKImage ConvertDrawingImageToSKImage(this Image img) {
         return ImageLoader.LoadImageFromBytes(img.ImageToByteArray());
      }
      public static Color ConvertToDrawingColor(this SKColor skColor) {
         // Channels are passed in alpha, red, green, blue order, the order FromArgb expects.
         return Color.FromArgb(skColor.Alpha, skColor.Red, skColor.Green, skColor.Blue);
      }
      public static bool IsTerminalServerSession() {
         return SystemInformation.TerminalServerSession;
      }

   }
}
