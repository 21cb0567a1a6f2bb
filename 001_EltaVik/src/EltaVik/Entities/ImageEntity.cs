/*
 * Holds an image as raw bytes together with its file name, description, pixel size and byte count,
 * and keeps these fields consistent when the image is set from a path, a byte array or a decoded
 * SKImage. Setting by path reads the file and passes its bytes on. Setting by bytes stores and
 * counts them, then hands the decoded image to SetPropertiesByImage for size, name and
 * description. A protected helper fills the same fields on any IImageFullInfo from reader columns
 * of the same names. IsNull treats empty data like null.
 */
using EltaVik.Interfaces;
using ZalraVia;
using ZalraVia.ImageAndByteManipulation;
using System;
using System.Data;
using System.IO;
using Extensions = ZalraVia.ImageAndByteManipulation.Extensions;
using static ZalraVia.Conversions.Extensions;
using static ZalraVia.StringManipulation.Extensions;
using System.Text.Json.Serialization;
using ZalraVia.Conversions;
using SolreZo;
using SkiaSharp;


namespace EltaVik.Entities
{
    public class ImageEntity : IImageFullInfo
    {
        public byte[] ImgData { get; set; } = { };
        public string ImgFileName { get; set; } = "";
        public string ImgDescription { get; set; } = "";
        public ImageEntity()
        {

        }

        public float ImgWidth { get; set; }
        public float ImgHeight { get; set; }
        public int ImgSizeBytes { get; set; }

        #region SetObjPropertiesByDataReader
        /// <summary>
        /// Does nothing when the target is null. A null reader resets every field to empty or zero
        /// instead of reading. A null byte conversion also becomes an empty array, so this path
        /// never sets ImgData to null.
        /// </summary>
        protected static void SetObjPropertiesByDataReader_ImageInfo(IDataReader dr, IImageFullInfo obj)
        {
            if (obj == null) { return; }
            if (dr == null)
            {
                obj.ImgData = new byte[0];
                obj.ImgWidth = 0;
                obj.ImgHeight = 0;
                obj.ImgSizeBytes = 0;
                obj.ImgFileName = "";
                obj.ImgDescription = "";
                return;
            }
            
            obj.ImgData = Extensions.ToByteArray(dr["ImgData"]) ?? new byte[0];
            // Width and height are read as whole numbers and stored in the float properties.
            obj.ImgWidth = ZalraVia.Conversions.Extensions.ToInt(dr["ImgWidth"]);
            obj.ImgHeight = ZalraVia.Conversions.Extensions.ToInt(dr["ImgHeight"]);
            obj.ImgSizeBytes = ZalraVia.Conversions.Extensions.ToInt(dr["ImgSizeBytes"]);
            obj.ImgFileName = ZalraVia.Conversions.Extensions.ToString(dr["ImgFileName"]);
            obj.ImgDescription = ZalraVia.Conversions.Extensions.ToString(dr["ImgDescription"]);
        }
        #endregion

        #region SetPropertiesByImageByte, SetPropertiesByImage
        /// <summary>
        /// Only a non-null path to an existing file gives real bytes. That case stores the file
        /// name without its directory and turns a null description into an empty one. In every
        /// other case the byte-array setter receives null bytes and an empty name and description.
        /// </summary>
        public virtual void SetPropertiesByImagePath(string path, string description = "")
        {
            //Check if image path is NOT null AND file exists
            if (path != null && File.Exists(path))
                // File exists
                SetPropertiesByByteArray(path.ToByteArrayByFilePath(), Path.GetFileName(path), description ?? "");
            else
                // File not exists
                SetPropertiesByByteArray(null, "", "");
        }
        /// <summary>
        /// A null argument becomes an empty ImgData, and ImgSizeBytes takes its length, so 2048
        /// bytes give 2048 and empty gives 0. SetPropertiesByImage then sets the size and text
        /// fields with setByteArrayProperties false, which keeps the given bytes instead of a
        /// re-encoded copy.
        /// </summary>
        public virtual void SetPropertiesByByteArray(byte[] bytes, string filename, string description = "")
        {
            ImgData = bytes ?? new byte[0];
            ImgSizeBytes = IsNull(ImgData) ? 0 : ImgData.Length;
            this.SetPropertiesByImage(bytes.ToImage(), filename, description);
        }
        /// <summary>
        /// A null image sets width and height to 0. ImgData and ImgSizeBytes are replaced with the
        /// image's encoded bytes only when setByteArrayProperties is true. Because the method is
        /// virtual, a derived type can run further steps after these fields are set.
        /// </summary>
        public virtual void SetPropertiesByImage(SKImage img, string filename, string description = "",  bool setByteArrayProperties = false)
        {
            ImgDescription = description;
            ImgFileName = filename;
            ImgHeight = img?.Height ?? 0;
            ImgWidth = img?.Width ?? 0;
            if (setByteArrayProperties)
            {
                ImgData = img == null ? new byte[0]: img.ToByteArray();
                ImgSizeBytes = img == null ? 0 : ImgData.Length;
            }
        }
        #endregion

        public virtual int GetMediumId()
        {
            throw new NotImplementedException();
        }

        public virtual string GetId()
        {
            throw new NotImplementedException();
        }

        public virtual void SetId(int id)
        {
             throw new NotImplementedException();
        }

        #region GetImage
        /// <summary>
        /// Decodes ImgData anew on every call and returns null when there are no bytes.
        /// </summary>
        public virtual SKImage GetImgImage()
        {
            if (IsNull(ImgData)) { return null; }
            return ImgData.ToImage();
        }
        #endregion

        #region ValuesAreExisting

        /// <summary>
        /// A null array and a zero-length array both count as absent.
        /// </summary>
        public static bool IsNull(byte[] bytes)
        {
            if(bytes == null) { return true; }
            if(bytes.Length == 0) { return true; }
            return false;
        }
        #endregion
    }
}
