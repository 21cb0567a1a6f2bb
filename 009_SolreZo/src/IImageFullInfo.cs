/*
 * Declares the contract for an image record: its encoded bytes, float width and height, size in
 * bytes, file name and description, plus methods that read and assign identifiers.
 */
namespace SolreZo
{
    /// <summary>
    /// Interface for Full Info on an image
    /// </summary>
    public interface IImageFullInfo
    {
        public byte[]? ImgData { get; set; }

        public float ImgWidth { get; set; }

        public float ImgHeight { get; set; }

        public Int32 ImgSizeBytes { get; set; }

        public string ImgFileName { get; set; }

        public string ImgDescription { get; set; }

        public int GetMediumId();
        public string GetId();
        public void SetId(int id);
    }
}
