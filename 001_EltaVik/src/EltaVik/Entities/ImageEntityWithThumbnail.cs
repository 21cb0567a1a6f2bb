/*
 * Extends the image entity with a thumbnail stored as JPEG bytes, a decoded SKImage, a size and a
 * byte count. The SetPropertiesByImage override makes every image setter path rebuild the
 * thumbnail after the base fields are set, so the thumbnail follows ImgData. SetObjByDataReader
 * fills both the image fields and the thumbnail fields of any IImageInfoWithThumbnail from
 * matching reader columns.
 */
using EltaVik.Interfaces;
using SolreZo;
using ZalraVia;
using ZalraVia.ImageAndByteManipulation;
using System.Data;
using System.Drawing;
using Extensions = ZalraVia.ImageAndByteManipulation.Extensions;
using static ZalraVia.Conversions.Extensions;
using static ZalraVia.StringManipulation.Extensions;
using Image = System.Drawing.Image;

using System.Text.Json.Serialization;
using SkiaSharp;
using ZalraVia.Conversions;

namespace EltaVik.Entities
{
    public class ImageEntityWithThumbnail : ImageEntity, IImageInfoWithThumbnail
    {
        public ImageEntityWithThumbnail() : base()
        {

        }

        public byte[] ThumbnailData { get; set; } = { };
        /// <summary>
        /// Kept out of JSON. Only SetThumbnailByImage sets it; the reader path leaves it alone.
        /// </summary>
        [JsonIgnore]
        public SKImage? ThumbnailImg { get; set; }
        public int ThumbnailSizeBytes { get; set; }
        public int ThumbnailWidth { get; set; }
        public int ThumbnailHeight { get; set; }

        #region IDataReaderHandlers
        /// <summary>
        /// Fills the image fields first, then the thumbnail fields. Each half handles a null object
        /// or a null reader on its own.
        /// </summary>
        public static void SetObjByDataReader(IDataReader dr, IImageInfoWithThumbnail obj)
        {
            SetObjPropertiesByDataReader_ImageInfo(dr, obj);
            SetObjPropertiesByDataReader_Thumbnail(dr, obj);
        }
        /// <summary>
        /// A null reader zeroes the thumbnail fields, and converted bytes that come back null
        /// become an empty array.
        /// </summary>
        private static void SetObjPropertiesByDataReader_Thumbnail(IDataReader dr, IThumbnailFullInfo obj)
        {
            if (obj == null) { return; }
            if (dr == null)
            {
                obj.ThumbnailData = new byte[0];
                obj.ThumbnailWidth = 0;
                obj.ThumbnailHeight = 0;
                obj.ThumbnailSizeBytes = 0;
                return;
            }
            obj.ThumbnailData = Extensions.ToByteArray(dr["ThumbnailData"]) ?? new byte[0];
            obj.ThumbnailWidth = ZalraVia.Conversions.Extensions.ToInt(dr["ThumbnailWidth"]);
            obj.ThumbnailHeight = ZalraVia.Conversions.Extensions.ToInt(dr["ThumbnailHeight"]);
            obj.ThumbnailSizeBytes = ZalraVia.Conversions.Extensions.ToInt(dr["ThumbnailSizeBytes"]);
        }
        #endregion


        #region SetImgPropertiesByImage
        /// <summary>
        /// The base call runs first, so ImgData, re-encoded when setByteArrayProperties is true, is
        /// current before the thumbnail is built from it.
        /// </summary>
        public override void SetPropertiesByImage(SKImage img, string filename, string description = "", bool setByteArrayProperties = false)
        {
            base.SetPropertiesByImage(img, filename, description, setByteArrayProperties);
            SetThumbnailByImage();
        }
        #endregion

        #region FillThumbnailProperties
        /// <summary>
        /// Builds the thumbnail from ImgData, not from any passed image, using a 100 by 100 size
        /// argument and JPEG encoding; with no image data it yields an empty array. Width and
        /// height come from decoding the thumbnail bytes. When those bytes are empty, ThumbnailImg
        /// stays null and both sizes stay 0.
        /// </summary>
        public void SetThumbnailByImage()
        {
            ThumbnailData = IsNull(ImgData) ? new byte[0] : SolreZo.ImageLoader.ImageToByteArray(
                SolreZo.ImageManipulation.GetThumbnailJpg(ImgData, new SKSize(100, 100), true, 50),
                SKEncodedImageFormat.Jpeg);
            ThumbnailSizeBytes = ThumbnailData == null ? 0 : ThumbnailData.Length;
            ThumbnailImg = IsNull(ThumbnailData) ? null : ThumbnailData.ToImage();
            ThumbnailWidth = IsNull(ThumbnailData) ? 0 : ThumbnailImg.Width;
            ThumbnailHeight = IsNull(ThumbnailData) ? 0 : ThumbnailImg.Height;
        }
        #endregion FillThumbnailProperties

        #region GetImage
        /// <summary>
        /// Decodes ThumbnailData again rather than returning ThumbnailImg, and returns null when
        /// there are no bytes.
        /// </summary>
        public SKImage GetThumbnailImg()
        {
            if (IsNull(ThumbnailData)) { return null; }
            return ThumbnailData.ToImage();
        }
        #endregion
    }
}
