/*
 * Declares shared entity contracts. IBaseClass gives an entity a string id through GetId. The
 * other interfaces add capabilities such as a name, an active, favorite or default flag, a pin
 * priority, a custom color, creation and modification stamps, document or image gallery data, and
 * thumbnail fields. Most of them extend IBaseClass, so implementing one also requires GetId.
 */
using System;

namespace EltaVik.Interfaces
{
    public interface IBaseClass
    {
        public string GetId();
    }

    public interface ICustomColor : IBaseClass
    {
        /// <summary>
        /// The SKColor is kept out of JSON. The color is serialized only as the int CustomColorInt,
        /// written under the name CustomColor.
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        public SkiaSharp.SKColor CustomColor { get; set; }
        [System.Text.Json.Serialization.JsonPropertyName("CustomColor")]
        public int CustomColorInt { get; set; }
    }

    #region DocumentGallery
    /// <summary>
    /// Adds the file bytes to the metadata contract, so code that needs only metadata can work with
    /// IDocumentGalleryWithoutContent.
    /// </summary>
    public interface IDocumentGallery : IDocumentGalleryWithoutContent, IBaseClass
    {
        public byte[] FileData { get; set; }
    }

    public interface IDocumentGalleryWithoutContent :  IBaseClass
    {
        /// <summary>
        /// Title, FileIcon and FullName are left out of JSON; Description, Filename and
        /// FileExtension are serialized.
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        public string Title { get; set; }
        public string Description { get; set; }
        [System.Text.Json.Serialization.JsonIgnore]
        public byte[] FileIcon { get; set; }
        public string Filename { get; set; }
        public string FileExtension { get; set; }
        [System.Text.Json.Serialization.JsonIgnore]
        public string FullName { get; set; }

        int CreatedByUserId { get; set; }
        DateTime CreationDate { get; set; }
        int ModifiedByUserId { get; set; }
        DateTime ModificationDate { get; set; }

        public int GetId();
        public void SetId(int id);
    }
    #endregion

    public interface IHasName : IBaseClass
    {
        public string Name { get; set; }
    }

    public interface IHasActive : IBaseClass
    {
        public bool Active { get; set; }
    }

    public interface IHasFavorite : IBaseClass
    {
        public bool Favorite { get; set; }
    }

    public interface IHasDefault :  IBaseClass
    {
        public bool IsDefault { get; set; }
    }

    #region ImageGallery
    public interface IImageGallery : IBaseClass
    {
        public System.Drawing.Image? Image { get; set; }
        public string? Title { get; set; }
        public string? Description { get; set; }

        /// <summary>
        /// Should give back the presented ID field
        /// Should not be null. Must be the final id for presentation
        /// </summary>
        public int GetId();
    }
    #endregion

    public interface IPerson
    {
        #region Names
        /// <summary>
        /// Used display blank spaces!
        /// </summary>
        public string FirstName { get; set; }

        /// <summary>
        /// Used display blank spaces!
        /// </summary>
        public string LastName { get; set; }
        #endregion
    }

    #region PinableList
    public interface IPinable : IBaseClass
    {
        /// <summary>
        /// Takes PinToTop, None or PinToEnd from PositionPriorityEnum.
        /// </summary>
        public EltaVik.Enums.PositionPriorityEnum PositionPriority { get; set; }
    }
    #endregion
    #region SpecificUserCreation
    /// <summary>
    /// Creation stamps are kept apart from modification stamps so a type can carry only one half;
    /// IUserSpecific combines both.
    /// </summary>
    public interface IUserCreationSpecific : IBaseClass
    {
        int CreatedByUserId { get; set; }
        DateTime CreationDate { get; set; }

    }
    #endregion

    #region SpecificUserModification
    public interface IUserModificationSpecific : IBaseClass
    {
        int ModifiedByUserId { get; set; }
        DateTime ModificationDate { get; set; }
    }
    #endregion

    #region SpecificUser
    /// <summary>
    /// Both audit halves, as stamped by CommonMethods.SetUserSpecificValues.
    /// </summary>
    public interface IUserSpecific : IUserCreationSpecific, IUserModificationSpecific
    {
    }
    #endregion

    #region Thumbnail
    public interface IThumbnailFullInfo
    {
        byte[] ThumbnailData { get; set; }
        int ThumbnailWidth { get; set; }
        int ThumbnailHeight { get; set; }
        int ThumbnailSizeBytes { get; set; }
    }

    /// <summary>
    /// Joins the image fields of IImageFullInfo with the thumbnail fields, which is the set
    /// ImageEntityWithThumbnail.SetObjByDataReader fills.
    /// </summary>
    public interface IImageInfoWithThumbnail : SolreZo.IImageFullInfo, IThumbnailFullInfo
    {
    }
    #endregion
}
