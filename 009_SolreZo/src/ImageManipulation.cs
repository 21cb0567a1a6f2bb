/*
 * Decodes images with SkiaSharp, redraws their pixels according to the EXIF origin the codec
 * reports, and can scale them to a requested size or fit them inside a box. Stream overloads
 * decode, pick a canvas transform for the origin, draw onto a new surface and snapshot it. SKImage
 * overloads first encode the image through ImageLoader.LoadStreamFromSkImage and feed that stream
 * back into the stream path. Stream-returning variants then encode the snapshot into a
 * MemoryStream that is left positioned at its end. Thumbnail helpers chain orientation, the
 * box-fit size calculation and the resize, using a 300x300 box when no size is given, and byte
 * helpers encode the result through ImageLoader.ImageToByteArray.
 */
using SkiaSharp;

namespace SolreZo
{
    /// <summary>
    /// Its only shared state is MaxThumbnailSize, which the thumbnail overloads that take no size
    /// read.
    /// </summary>
    public static class ImageManipulation
    {
        /// <summary>
        /// Resize dell'immagine per mantenere l'orientamento corretto
        /// Will eventually rotate or scale the image to fix orientation from the EXIF data and from the code direction
        /// The image resolution as passed-in will remain the same as output
        /// </summary>
        /// <param name="stream">Input stream</param>
        /// <param name="width">Output image width</param>
        /// <param name="height">Output image height</param>
        /// <param name="codec">Output codec</param>
        /// <param name="qualityPercent">Image quality, from 1 to 100</param>
        /// <returns>SKImage processed with correct orientation</returns>
        public static SKImage? FixImageOrientationToImage(Stream stream, out float width, out float height, out SKCodec? codec, int qualityPercent = 100)
        {
            // The out values start at zero and null so that the early null returns below leave
            // them defined.
            width = 0; height = 0;
            codec = null;
            // A null stream gives a null image with zero sizes instead of an exception.
            if (stream == null)
                return null;
            try
            {
                // Rewinding lets a stream that was just written, or read by an earlier call, be
                // decoded from its first byte; a non-seekable stream is decoded from wherever it
                // stands.
                if (stream.CanSeek)
                    stream.Position = 0;
            }
            catch (NotSupportedException)
            {
                // Ignore if seek not supported
            }
            using (SKManagedStream managedStream = new(stream))
            {
                // SKCodec.Create reads the header to learn the format and the EXIF origin; data
                // Skia cannot recognise gives null, and the method returns null with zero sizes.
                codec = SKCodec.Create(managedStream);
                if (codec == null)
                    return null;
                bool transformedDimensions = codec.EncodedFormat != SKEncodedImageFormat.Bmp;

                try
                {
                    // Apply a transformation to keep the same orientation
                    using SKBitmap? originalBitmap = SKBitmap.Decode(codec);
                    // The decoded pixel size is the output size unless the origin swaps the axes.
                    int useWidth = originalBitmap.Width;
                    int useHeight = originalBitmap.Height;

                    // The default no-op transform covers TopLeft and any origin not listed, so the
                    // bitmap is drawn as decoded.
                    Action<SKCanvas> adjustOrientation = (canvas) => { };

                    // Skia applies the last canvas call to the geometry first, so in the swapping
                    // cases the scale acts before the rotation.
                    switch (codec.EncodedOrigin)
                    {
                        // TopRight mirrors horizontally about the vertical centre line.
                        case SKEncodedOrigin.TopRight:
                            adjustOrientation = (canvas) => { canvas.Scale(-1, 1, useWidth / 2, useHeight / 2); };
                            break;
                        // BottomRight is a half turn about the centre, and the width and height
                        // stay as they are.
                        case SKEncodedOrigin.BottomRight:
                            adjustOrientation = (canvas) => { canvas.RotateDegrees(180, useWidth / 2, useHeight / 2); };
                            break;
                        // BottomLeft mirrors vertically about the horizontal centre line.
                        case SKEncodedOrigin.BottomLeft:
                            adjustOrientation = (canvas) => { canvas.Scale(1, -1, useWidth / 2, useHeight / 2); };
                            break;
                        // For a 4000x3000 bitmap the surface becomes 3000x4000. Drawing into that
                        // rect squeezes the bitmap by 0.75 across and stretches it by 1.333 down.
                        // The scale by 4000/3000 and 3000/4000 about the centre restores a
                        // 4000x3000 shape, and the quarter turn then makes it fill 3000x4000. The
                        // negative y factor adds a mirror.
                        case SKEncodedOrigin.LeftTop:
                            useWidth = originalBitmap.Height;
                            useHeight = originalBitmap.Width;
                            // The lambda captures useWidth and useHeight as variables, so when it
                            // runs it sees the swapped values assigned just above.
                            adjustOrientation = (canvas) =>
                            {
                                canvas.RotateDegrees(90, useWidth / 2, useHeight / 2);
                                canvas.Scale(useHeight * 1f / useWidth, -useWidth * 1f / useHeight, useWidth / 2, useHeight / 2);
                            };
                            break;
                        // RightTop applies the same undoing scale and quarter turn with both
                        // factors positive, so no mirror is added.
                        case SKEncodedOrigin.RightTop:
                            useWidth = originalBitmap.Height;
                            useHeight = originalBitmap.Width;
                            adjustOrientation = (canvas) =>
                            {
                                canvas.RotateDegrees(90, useWidth / 2, useHeight / 2);
                                canvas.Scale(useHeight * 1f / useWidth, useWidth * 1f / useHeight, useWidth / 2, useHeight / 2);
                            };
                            break;
                        // RightBottom negates the x factor, which mirrors the restored image
                        // horizontally before the quarter turn.
                        case SKEncodedOrigin.RightBottom:
                            useWidth = originalBitmap.Height;
                            useHeight = originalBitmap.Width;
                            adjustOrientation = (canvas) =>
                            {
                                canvas.RotateDegrees(90, useWidth / 2, useHeight / 2);
                                canvas.Scale(-useHeight * 1f / useWidth, useWidth * 1f / useHeight, useWidth / 2, useHeight / 2);

                            };
                            break;
                        // LeftBottom negates both factors, which equals a half turn, so together
                        // with the quarter turn the image turns three quarters.
                        case SKEncodedOrigin.LeftBottom:
                            useWidth = originalBitmap.Height;
                            useHeight = originalBitmap.Width;
                            adjustOrientation = (canvas) =>
                            {
                                canvas.RotateDegrees(90, useWidth / 2, useHeight / 2);
                                canvas.Scale(-useHeight * 1f / useWidth, -useWidth * 1f / useHeight, useWidth / 2, useHeight / 2);
                            };
                            break;
                    }
                    // The surface takes the output size, so for the four swapping origins its
                    // sides are the bitmap's sides exchanged.
                    var imageInfo = new SKImageInfo(useWidth, useHeight);
                    using (var surface = SKSurface.Create(imageInfo))
                    using (var paint = new SKPaint())
                    {
                        // Antialiasing together with linear sampling and mipmaps smooths the
                        // rotated or stretched draw.
                        paint.IsAntialias = true;
                        // The transform must be set on the canvas before DrawBitmap, because it
                        // only affects what is drawn after it.
                        adjustOrientation(surface.Canvas);
                        // DrawBitmap maps the whole bitmap onto imageInfo.Rect, which is the full
                        // surface.
                        surface.Canvas.DrawBitmap(originalBitmap, imageInfo.Rect, new SKSamplingOptions(SKFilterMode.Linear, SKMipmapMode.Linear), paint);
                        // Flush completes any pending drawing before the snapshot is taken.
                        surface.Canvas.Flush();
                        // The reported width and height are the output size, which differs from
                        // the bitmap size only for the axis-swapping origins.
                        width = useWidth;
                        height = useHeight;
                        // Snapshot gives an image that stays valid after the surface is disposed
                        // at the end of the using block.
                        return surface.Snapshot();
                    }
                }
                catch
                {
                    // The codec is disposed only when decoding fails; on success the caller owns
                    // the one returned through the out parameter.
                    codec?.Dispose();
                    // The bare throw passes the original exception on with its stack trace.
                    throw;
                }
            }
        }

        /// <summary>
        /// Encodes the image first, as Png by the rule of ImageToByteArray(SKImage), then decodes it
        /// again so the origin can be read. Encoded image data often carries no EXIF origin, which leaves
        /// the pixels unchanged.
        /// </summary>
        public static SKImage? FixImageOrientationToImage(SKImage? image, out float width, out float height, out SKCodec? codec, int qualityPercent = 100)
        {
            // LoadStreamFromSkImage returns null for a null image, and the stream overload turns
            // that into a null result with zero sizes.
            Stream? decodedStream = ImageLoader.LoadStreamFromSkImage(image);
            return FixImageOrientationToImage(
                    decodedStream,
                    out width, out height, out codec,
                    qualityPercent /*qualityPercent*/);
        }

        /// <summary>
        /// Mantenimento dell'orientamento dell'immagine corretto
        /// </summary>
        /// <param name="stream">Input stream</param>
        /// <param name="width">Output image width</param>
        /// <param name="height">Output image height</param>
        /// <param name="codec">Output codec</param>
        /// <param name="qualityPercent">Output quality percent</param>
        /// <returns>output stream</returns>
        public static Stream? FixImageOrientation(Stream stream, out float width, out float height, out SKCodec? codec, int qualityPercent = 100)
        {
            // The call below overwrites these out values whenever the stream is not null.
            width = 0; height = 0; codec = null;
            if (stream == null)
                return null;

            // The processed image is disposed when this block ends, and only its encoded bytes
            // leave the method.
            using (SKImage? processedImage = FixImageOrientationToImage(stream, out width, out height, out codec, qualityPercent))
            {
                // A non-null image means a codec was created, so codec is set when the encode
                // below reads its format.
                if (processedImage == null)
                    return null;

                // Convert back to Stream only once, using the processed image
                var outputStream = new MemoryStream();
                // Re-encodes in the source's own format, read from the codec's EncodedFormat, or
                // as Png when SkiaSharp cannot encode that format (Gif, Bmp, Ico).
                using (SKData data = processedImage.Encode(codec.EncodedFormat, qualityPercent) ?? processedImage.Encode(SKEncodedImageFormat.Png, 100))
                {
                    // SaveTo leaves outputStream positioned at its end, so callers rewind it
                    // before reading, as LoadImageBytesFromFile_FixOrientation does.
                    data.SaveTo(outputStream);
                    // Returning from inside the using blocks disposes data and the processed image
                    // but not outputStream, which now belongs to the caller.
                    return outputStream;
                }
            }
        }
        public static Stream? FixImageOrientation(SKImage? image, out float width, out float height, out SKCodec? codec, int qualityPercent = 100)
        {
            // This follows the same Png-first round trip as the SKImage overload of
            // FixImageOrientationToImage, but it ends in a re-encoded stream instead of an image.
            Stream? decodedStream = ImageLoader.LoadStreamFromSkImage(image);
            return FixImageOrientation(
                    decodedStream,
                    out width, out height, out codec,
                    qualityPercent /*qualityPercent*/);
        }

        /// <summary>
        /// Decodes the stream and draws it into a width x height surface, applying the EXIF origin;
        /// an origin that swaps the axes gives a height x width surface. The float sizes are cut
        /// to int, so 299.9 becomes 299. The format and quality are not used at this stage.
        /// </summary>
        public static SKImage? FixImageOrientationToImage_Resize(Stream stream, float width, float height, SKEncodedImageFormat imageFormat, int qualityPercent = 100)
        {
            // A null stream gives null; this overload has no out values to set.
            if (stream == null)
                return null;
            try
            {
                if (stream.CanSeek)
                    stream.Position = 0;
            }
            catch (NotSupportedException)
            {
                // Ignore if seek not supported
            }
            // The codec and the bitmap are disposed when their blocks end, and only the snapshot
            // is returned.
            using (SKManagedStream managedStream = new SKManagedStream(stream))
            using (SKCodec codec = SKCodec.Create(managedStream))
            {
                // The bitmap keeps its decoded size; the resize happens when DrawBitmap maps it
                // onto the surface rect of the requested size.
                using (var originalBitmap = SKBitmap.Decode(codec))
                {
                    // For the axis-swapping origins below, the requested width and height are
                    // swapped, so the upright result is height x width.
                    float useWidth = width;
                    float useHeight = height;
                    // TopLeft and any origin not listed get no transform, so the bitmap is only
                    // scaled to width x height.
                    Action<SKCanvas> adjustOrientation = (canvas) => { };
                    // The transforms match FixImageOrientationToImage, but the pivots are float
                    // halves of the requested size, not integer halves of the bitmap size.
                    switch (codec.EncodedOrigin)
                    {
                        case SKEncodedOrigin.TopRight:
                            adjustOrientation = (canvas) => { canvas.Scale(-1, 1, useWidth / 2, useHeight / 2); };
                            break;
                        case SKEncodedOrigin.BottomRight:
                            adjustOrientation = (canvas) => { canvas.RotateDegrees(180, useWidth / 2, useHeight / 2); };
                            break;
                        case SKEncodedOrigin.BottomLeft:
                            adjustOrientation = (canvas) => { canvas.Scale(1, -1, useWidth / 2, useHeight / 2); };
                            break;
                        case SKEncodedOrigin.LeftTop:
                            // A requested 300x200 gives a 200x300 surface. The factors 300/200 and
                            // 200/300 undo the stretch of drawing into that rect, and the quarter
                            // turn follows.
                            useWidth = height;
                            useHeight = width;
                            adjustOrientation = (canvas) =>
                            {
                                canvas.RotateDegrees(90, useWidth / 2, useHeight / 2);
                                canvas.Scale(useHeight * 1f / useWidth, -useWidth * 1f / useHeight, useWidth / 2, useHeight / 2);
                            };
                            break;
                        // The mirror and turn here match the RightTop branch of the stream
                        // overload above.
                        case SKEncodedOrigin.RightTop:
                            useWidth = height;
                            useHeight = width;
                            adjustOrientation = (canvas) =>
                            {
                                canvas.RotateDegrees(90, useWidth / 2, useHeight / 2);
                                canvas.Scale(useHeight * 1f / useWidth, useWidth * 1f / useHeight, useWidth / 2, useHeight / 2);
                            };
                            break;
                        case SKEncodedOrigin.RightBottom:
                            useWidth = height;
                            useHeight = width;
                            adjustOrientation = (canvas) =>
                            {
                                canvas.RotateDegrees(90, useWidth / 2, useHeight / 2);
                                canvas.Scale(-useHeight * 1f / useWidth, useWidth * 1f / useHeight, useWidth / 2, useHeight / 2);
                            };
                            break;
                        // Negating both factors adds a half turn, as in the LeftBottom branch
                        // above.
                        case SKEncodedOrigin.LeftBottom:
                            useWidth = height;
                            useHeight = width;
                            adjustOrientation = (canvas) =>
                            {
                                canvas.RotateDegrees(90, useWidth / 2, useHeight / 2);
                                canvas.Scale(-useHeight * 1f / useWidth, -useWidth * 1f / useHeight, useWidth / 2, useHeight / 2);
                            };
                            break;
                    }
                    var imageInfo = new SKImageInfo((int)useWidth, (int)useHeight);
                    using (var surface = SKSurface.Create(imageInfo))
                    using (var paint = new SKPaint())
                    {
                        paint.IsAntialias = true;
                        adjustOrientation(surface.Canvas);
                        surface.Canvas.DrawBitmap(originalBitmap, imageInfo.Rect, new SKSamplingOptions(SKFilterMode.Linear, SKMipmapMode.Linear), paint);
                        surface.Canvas.Flush();
                        return surface.Snapshot();
                    }
                }
            }
        }

        /// <summary>
        /// The image is first encoded by the Png-first rule of ImageLoader and then decoded by the
        /// stream overload, so orientation acts only on an origin that the encoded data reports.
        /// </summary>
        public static SKImage? FixImageOrientationToImage_Resize(SKImage? originalImg, float width, float height, SKEncodedImageFormat imageFormat, int qualityPercent = 100)
        {
            if (originalImg == null)
                return null;
            return FixImageOrientationToImage_Resize(
                    ImageLoader.LoadStreamFromSkImage(originalImg),
                    width, height, imageFormat,
                    qualityPercent /*qualityPercent*/);
        }

        /// <summary>
        /// The image overload orients and resizes, and this method then encodes with the requested
        /// format and quality, the only stage at which they apply.
        /// </summary>
        public static Stream? FixImageOrientation_Resize(Stream stream, float width, float height, SKEncodedImageFormat imageFormat, int qualityPercent = 100)
        {
            if (stream == null)
                return null;

            using (SKImage? processedImage = FixImageOrientationToImage_Resize(stream, width, height, imageFormat, qualityPercent))
            {
                if (processedImage == null)
                    return null;

                var outputStream = new MemoryStream();
                using (SKData data = processedImage.Encode(imageFormat, qualityPercent))
                {
                    // SaveTo leaves the stream at its end, just as in FixImageOrientation.
                    data.SaveTo(outputStream);
                    return outputStream;
                }
            }
        }

        /// <summary>
        /// A null image gives a null stream from LoadStreamFromSkImage, and so a null result.
        /// </summary>
        public static Stream? FixImageOrientation_Resize(SKImage? image, float width, float height, SKEncodedImageFormat imageFormat, int qualityPercent = 100)
        {
            return FixImageOrientation_Resize(
                    ImageLoader.LoadStreamFromSkImage(image),
                    width, height, imageFormat,
                    qualityPercent /*qualityPercent*/);
        }

        /// <summary>
        /// Resize dell'immagine se necessario (fixing orientation automatically)
        /// (mantenimento dell'orientamento dell'immagine corretto)
        /// </summary>
        public static SKImage? Resize_JpgLightVersion(Stream stream, SKSize maxSize, bool keepRatio = true, SKEncodedImageFormat format = SKEncodedImageFormat.Jpeg, int qualityPercent = 100)
        {
            if (stream == null)
                return null;
            try
            {
                if (stream.CanSeek)
                    stream.Position = 0;
            }
            catch (NotSupportedException)
            {
                // Ignore if seek not supported
            }
            // The EXIF orientation is applied while the stream still carries it, as the image is
            // encoded again without it before any resize.
            SKImage? originalImg = FixImageOrientationToImage(stream, out _, out _, out _);
            // The EXIF-oriented image goes to the SKImage overload. Format and quality reach
            // FixImageOrientationToImage_Resize, which does not use them, so the returned image is
            // not encoded in them.
            return Resize_JpgLightVersion(originalImg, maxSize, keepRatio, format, qualityPercent);
        }

        public static SKImage? Resize_JpgLightVersion(byte[]? bytes, SKSize maxSize, bool keepRatio = true, SKEncodedImageFormat format = SKEncodedImageFormat.Jpeg, int qualityPercent = 100)
        {
            if (bytes == null)
                return null;
            // LoadImageFromBytes applies the EXIF origin; empty bytes give a null image, which
            // ShouldChangeSize lets through as null.
            return Resize_JpgLightVersion(ImageLoader.LoadImageFromBytes(bytes), maxSize, keepRatio, format, qualityPercent);
        }

        /// <summary>
        /// Resize dell'immagine se necessario, per evitare che sia troppo grande, e fix dell'orientamento
        /// </summary>
        public static SKImage? Resize_JpgLightVersion(SKImage? originalImg, SKSize maxSize, bool keepRatio = true, SKEncodedImageFormat format = SKEncodedImageFormat.Jpeg, int qualityPercent = 100)
        {
            // When the image fits, when either max dimension is zero, or when the image is null,
            // the same instance comes back, not a copy.
            if (!ShouldChangeSize(originalImg, maxSize))
                return originalImg;
            // For example, 1200x800 fitted into 300x300 with keepRatio gives a 300x200 target.
            SKSize size = GetImageSize(originalImg, maxSize, keepRatio);
            // The image overload encodes the image and decodes it again before drawing it at the
            // new size.
            return FixImageOrientationToImage_Resize(
                originalImg,
                size.Width, size.Height,
                format,
                qualityPercent
                );
        }

        /// <summary>
        /// Get an empty transparent image of specified size.
        /// </summary>
        public static SKImage GetEmptyImage(int width, int height)
        {
            // Passing false for isOpaque keeps an alpha channel.
            return SKImage.FromBitmap(new SKBitmap(width, height, false));
        }

        /// <summary>
        /// Side length of the default square box, 300x300, used by the thumbnail overloads that
        /// take no size.
        /// </summary>
        private static int MaxThumbnailSize = 300;

        // Thumbnail images are generally saved as lower quality than other images, here configured as constant
        private const int ThumbnailQualityPercent = 50;

        /// <summary>
        /// A stream input still carries its EXIF origin, which FixImageOrientationToImage applies
        /// before the box fit.
        /// </summary>
        public static SKImage? GetThumbnailJpg(Stream? stream, SKSize maxSize, bool keepRatio = true, int qualityPercent = ThumbnailQualityPercent)
        {
            return Resize_JpgLightVersion(stream, maxSize, keepRatio, SKEncodedImageFormat.Jpeg, qualityPercent);
        }

        /// <summary>
        /// A byte input goes through LoadImageFromBytes, which applies the EXIF origin before the
        /// box fit.
        /// </summary>
        public static SKImage? GetThumbnailJpg(byte[]? bytes, SKSize maxSize, bool keepRatio = true, int qualityPercent = ThumbnailQualityPercent)
        {
            return Resize_JpgLightVersion(bytes, maxSize, keepRatio, SKEncodedImageFormat.Jpeg, qualityPercent);
        }

        /// <summary>
        /// The image is encoded by the Png-first rule and decoded again before the fit, always with
        /// the fixed thumbnail quality.
        /// </summary>
        public static SKImage? GetThumbnailJpg(SKImage? image, SKSize size)
        {
            return GetThumbnailJpg(ImageLoader.LoadStreamFromSkImage(image), size, true, ThumbnailQualityPercent);
        }

        public static SKImage? GetThumbnailJpg(SKImage? image)
        {
            return GetThumbnailJpg(ImageLoader.LoadStreamFromSkImage(image), new SKSize(MaxThumbnailSize, MaxThumbnailSize), true, ThumbnailQualityPercent);
        }

        public static byte[]? GetThumbnailBytes(SKImage? image, SKSize size)
        {
            // This overload encodes, decodes and resizes the image. Its result is encoded again
            // by the rule of ImageToByteArray(SKImage), as Png, not JPEG.
            SKImage img = GetThumbnailJpg(ImageLoader.LoadStreamFromSkImage(image), size, true, ThumbnailQualityPercent);
            // A null image from the chain, such as the one a null input produces, gives null
            // bytes.
            if (img != null)
                return ImageLoader.ImageToByteArray(img);
            else
                return null;
        }

        /// <summary>
        /// Uses the default 300x300 box.
        /// </summary>
        public static byte[]? GetThumbnailBytes(SKImage? image)
        {
            return GetThumbnailBytes(image, new SKSize(MaxThumbnailSize, MaxThumbnailSize));
        }

        public static byte[]? GetThumbnailBytes(byte[] imageByte, SKSize size)
        {
            // The bytes are decoded with their EXIF origin, then encoded and decoded again inside
            // GetThumbnailJpg before the fit; the result bytes follow the Png-first rule.
            SKImage? img = ImageManipulation.GetThumbnailJpg(ImageLoader.LoadImageFromBytes(imageByte), size);
            if (img != null)
                return ImageLoader.ImageToByteArray(img);
            else
                return null;
        }

        public static byte[]? GetThumbnailBytes(byte[] imageByte)
        {
            SKImage? img = ImageManipulation.GetThumbnailJpg(ImageLoader.LoadImageFromBytes(imageByte), new SKSize(MaxThumbnailSize, MaxThumbnailSize));
            if (img != null)
                return ImageLoader.ImageToByteArray(img);
            else
                return null;
        }

        /// <summary>
        /// An image needs a change only when it is larger than maxSize in width or height and both
        /// max dimensions are non-zero.
        /// </summary>
        private static bool ShouldChangeSize(SKImage? image, SKSize maxSize)
        {
            if (image == null)
                return false;
            // With a 300x300 box, 301x250 needs a change and 300x250 does not. A 0x300 box never
            // needs one, so a zero dimension turns resizing off.
            if (!(maxSize.Width == 0 || maxSize.Height == 0) && (image.Width > maxSize.Width || image.Height > maxSize.Height))
                return true;
            else
                return false;
        }

        private static SKSize GetImageSize(SKImage image, SKSize maxSize, bool keepRatio)
        {
            if (image == null)
                return new SKSize(0, 0);

            float bitmapWidth = maxSize.Width;
            float bitmapHeight = maxSize.Height;

            // A zero dimension gives 0x0, which matches ShouldChangeSize treating that box as no
            // limit.
            if (bitmapWidth == 0 || bitmapHeight == 0)
                return new SKSize(0, 0);

            // An image that already fits keeps its own size.
            if (image.Width <= maxSize.Width && image.Height <= maxSize.Height)
                return image.Info.Size;

            // The smaller of the two ratios makes both sides fit. For 1200x800 into 300x300 the
            // ratios are 0.25 and 0.375, so 0.25 gives 300x200. The cast truncates: 1000x333 gives
            // 300x99.
            if (keepRatio)
            {
                int w = image.Width;
                int h = image.Height;

                var ratioX = (float)(maxSize.Width) / w;
                var ratioY = (float)(maxSize.Height) / h;
                var ratio = Math.Min(ratioX, ratioY);

                bitmapWidth = (int)(w * ratio);
                bitmapHeight = (int)(h * ratio);
            }
            // Without keepRatio the box itself is returned, so the image is stretched to fill it.
            return new SKSize(bitmapWidth, bitmapHeight);
        }

        public static SKImage SetImageOpacity(SKImage img, float opacity)
        {
            // The range check also keeps opacity * 255 within a byte, from 0 up to 255.
            if (opacity < 0 || opacity > 1)
            {
                throw new ArgumentOutOfRangeException(nameof(opacity), "Opacity must be between 0 and 1.");
            }

            // The result is drawn on a new surface of the same size, and the input image is left
            // as it was.
            using (var surface = SKSurface.Create(new SKImageInfo(img.Width, img.Height)))
            {
                var canvas = surface.Canvas;
                // Clearing to transparent makes the blend start from empty pixels.
                canvas.Clear(SKColors.Transparent);

                // Imposta l'opacità desiderata
                byte alpha = (byte)(opacity * 255);

                // Disegna l'immagine corrente con l'opacità impostata
                using (var paint = new SKPaint())
                {
                    // When an image is drawn, only the paint's alpha applies to it, so every
                    // pixel's alpha is scaled by it. An opacity of 0.5 gives 127, because the cast
                    // truncates 127.5.
                    paint.Color = SKColors.White.WithAlpha(alpha);
                    // SKRect.Create with the image's own width and height covers the full surface
                    // from the origin, so no scaling takes place.
                    canvas.DrawImage(img, SKRect.Create(img.Width, img.Height), new SKSamplingOptions(SKFilterMode.Linear, SKMipmapMode.Linear), paint);
                }

                // Restituisce l'immagine con l'opacità impostata
                return surface.Snapshot();
            }
        }
    }

}
