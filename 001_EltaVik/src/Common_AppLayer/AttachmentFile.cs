/*
 * Holds the path of an attachment file and a flag saying whether the file is temporary.
 */
namespace Common_AppLayer
{
	public class AttachmentFile
	{
		public AttachmentFile(string filePath, bool isTemporary = false)
		{
			FilePath = filePath;
			IsTemporary = isTemporary;
		}

        public string? FilePath { get; set; }

		public bool IsTemporary { get; set; }
	}
}
