using SkiaSharp;

namespace SolreZo
{
    /// <summary>
    /// Static helpers that load images from files, bytes or streams and encode SKImage values back
    /// to bytes or streams.
    /// </summary>
    public static class ImageLoader
    {
        /// <summary>
        /// Returns an empty array when the file does not exist, and the out values stay at zero and
        /// null.
        /// </summary>
        public static byte[] LoadImageBytesFromFile_FixOrientation(string fileName, out float width, out float height, out SKCodec? codec, int qualityPercent = 100)
        {
            width = 0f; height = 0f; codec = null;
            if (!File.Exists(fileName))
                return new byte[0];

            using MemoryStream inputStream = new MemoryStream(File.ReadAllBytes(fileName), true);
            // Quality is fixed at 100 here, whatever qualityPercent holds. The codec handed back
            // is already disposed.
            Stream resultStream = ImageManipulation.FixImageOrientation(
                inputStream,
                out width, out height,
                out codec,
                100 /*qualityPercent*/
            );
            using MemoryStream outputStream = new MemoryStream();
            // The result stream is positioned at its end after writing, so it is rewound first.
            resultStream.Position = 0;
            resultStream.CopyTo(outputStream);
            return outputStream.ToArray();
        }
        public static byte[] LoadImageBytesFromFile_FixOrientation(string fileName)
        {
            return LoadImageBytesFromFile_FixOrientation(fileName, out _, out _, out _);
        }

        public static SKImage? LoadImageFromFile(string fileName)
        {
            return SKImage.FromEncodedData(fileName);
        }

        public static byte[] LoadImageBytesFromFile(string fileName)
        {
            if (!File.Exists(fileName))
                return new byte[0];
            else
                return File.ReadAllBytes(fileName);
        }

        /// <summary>
        /// A missing file gives an empty stream, not null.
        /// </summary>
        public static Stream? LoadImageStreamFromFile(string fileName)
        {
            return new MemoryStream(LoadImageBytesFromFile(fileName), true);
        }

        /// <summary>
        /// Encodes with Png, or else the first other format in enum order that succeeds, using the
        /// same rule as ImageToByteArray(SKImage).
        /// </summary>
        public static Stream? LoadStreamFromSkImage(SKImage? image)
        {
            if (image == null)
                return null;

            return new MemoryStream(ImageToByteArray(image));
        }

        public static Stream? LoadStreamFromSkImage(SKImage? image, SKEncodedImageFormat imageFormat)
        {
            if (image == null)
                return null;
            // Encode the image
            SKData? encoded = image.Encode(imageFormat, 100);
            return encoded?.AsStream();
        }

        public static SKImage? LoadImageFromFile_FixOrientation(string fileName)
        {
            return ImageManipulation.FixImageOrientationToImage(
                    new MemoryStream(File.ReadAllBytes(fileName)),
                    out _, out _,
                    out _,
                    100 /*qualityPercent*/);
        }

        /// <summary>
        /// Carica un'immagine da uno stream e restituisce una SKImage
        /// </summary>
        /// <param name="stream">Lo stream contenente i dati dell'immagine</param>
        /// <param name="width">La larghezza dell'immagine (output)</param>
        /// <param name="height">L'altezza dell'immagine (output)</param>
        /// <param name="codec">Il codec utilizzato per la decodifica (output)</param>
        /// <returns>Un'istanza di SKImage con l'immagine</returns>
        public static SKImage? LoadSKImageFromStream(Stream stream, out float width, out float height, out SKCodec? codec)
        {
            // The out values are set before the null check because C# requires them on every
            // return path.
            width = 0;
            height = 0;
            codec = null;

            if (stream == null)
                return null;

            // The stream is rewound so it can be decoded again after an earlier read. Streams that
            // cannot seek are decoded from their current position.
            try
            {
                if (stream.CanSeek)
                    stream.Position = 0;
            }
            catch (NotSupportedException)
            {
                // Ignore if seek not supported
            }

            using (SKManagedStream managedStream = new SKManagedStream(stream))
            {
                codec = SKCodec.Create(managedStream);
                if (codec == null)
                    return null;
                // This flag is computed but never read.
                bool transformedDimensions = codec.EncodedFormat != SKEncodedImageFormat.Bmp;

                try
                {
                    // Decode the image
                    using SKBitmap? originalBitmap = SKBitmap.Decode(codec);
                    int useWidth = originalBitmap.Width;
                    int useHeight = originalBitmap.Height;

                    // No orientation step is applied, so the pixels keep their stored orientation.
                    // The ImageManipulation methods apply the EXIF rotation instead.
                    Action<SKCanvas> adjustOrientation = (canvas) => { };

                    var imageInfo = new SKImageInfo(useWidth, useHeight);
                    using (var surface = SKSurface.Create(imageInfo))
                    using (var paint = new SKPaint())
                    {
                        paint.IsAntialias = true;
                        adjustOrientation(surface.Canvas);
                        surface.Canvas.DrawBitmap(originalBitmap, imageInfo.Rect, new SKSamplingOptions(SKFilterMode.Linear, SKMipmapMode.Linear), paint);
                        surface.Canvas.Flush();
                        width = useWidth;
                        height = useHeight;
                        return surface.Snapshot();
                    }
                }
                catch
                {
                    // The codec is disposed only when decoding fails; on success the caller owns
                    // the one returned through the out parameter.
                    codec?.Dispose();
                    throw;
                }
            }
        }

        public static SKImage? LoadSKImageFromStream(Stream stream)
        {
            return LoadSKImageFromStream(stream, out _, out _, out _);
        }

        public static byte[]? ImageToByteArray(SKImage? image, SKEncodedImageFormat imageFormat)
        {
            if (image == null)
                return null;
            // Encode the image
            SKData? encoded = image.Encode(imageFormat, 100);
            return encoded?.ToArray();
        }

        public static byte[]? ImageToByteArray(SKImage? skImage)
        {
            return ImageToByteArray(skImage, out _);
        }

        /// <summary>
        /// Tries Png first, which loses no quality and keeps the alpha channel, then each other
        /// SKEncodedImageFormat in enum order, and keeps the first that SkiaSharp can encode. Png
        /// is reported when nothing was encoded.
        /// </summary>
        public static byte[]? ImageToByteArray(SKImage? skImage, out SKEncodedImageFormat detectedFormat)
        {
            detectedFormat = SKEncodedImageFormat.Png; // default
            if (skImage == null)
                return null;
            // Try Png, then each other format in enum order
            foreach (SKEncodedImageFormat fmt in Enum.GetValues(typeof(SKEncodedImageFormat)).Cast<SKEncodedImageFormat>().OrderBy(f => f != SKEncodedImageFormat.Png))
            {
                using (SKData? data = skImage.Encode(fmt, 100))
                {
                    if (data != null)
                    {
                        detectedFormat = fmt;
                        return data.ToArray();
                    }
                }
            }
            // Reached only when no format in the enum produced data.
            return null;
        }

        static bool ImageSizeWithinLimits(SKSize size, float minWidth, float minHeight, float maxWidth, float maxHeight)
        {
            return
                size.Width >= minWidth &&
                size.Height >= minHeight &&
                size.Width <= maxWidth &&
                size.Height <= maxHeight;
        }

        /// <summary>
        /// Load an image from a byte array, fixing orientation as well
        /// </summary>
        public static SKImage? LoadImageFromBytes(byte[] imageBytes)
        {
            // Null or empty input gives null, not an exception.
            if (imageBytes == null || imageBytes.Length == 0)
                return null;
            return ImageManipulation.FixImageOrientationToImage(
                new MemoryStream(imageBytes),
                out _, out _, out _);
        }

        public static int GetImageSizeInKb(byte[] imageBytes)
        {
            if (imageBytes == null) return 0;
            // Integer division rounds down, so 1023 bytes report 0 KB and 2047 bytes report 1 KB.
            return imageBytes.Length / 1024;
        }

        public static Stream? ConvertByteArrayToStream(byte[]? byteArray)
        {
            if (byteArray == null)
                return null;

            // The stream is rewound to its start, so readers can read it directly.
            MemoryStream stream = new MemoryStream();
            stream.Write(byteArray, 0, byteArray.Length);
            stream.Position = 0;
            return stream;
        }
    }
}
