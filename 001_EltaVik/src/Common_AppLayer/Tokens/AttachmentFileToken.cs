/*
 * Token for an attached file. Its value is the full path and its description is the file name with
 * its extension, both taken from that path, along with size, icon and contact details.
 */
using Common_AppLayer.Attributes;

using System.IO;

namespace Common_AppLayer.Tokens
{
	public class AttachmentFileToken : IToken
	{
		[TokenValue]
		public string FileFullPath { get; set; } = "";

		[TokenDescription]
		public string Filename
		{
			get
			{
				// An empty path gives an empty name without calling Path.
				return string.IsNullOrEmpty(FileFullPath) ? "" : Path.GetFileNameWithoutExtension(FileFullPath);
			}
		}

		public string FileExtension 
		{ 
			get 
			{
				// Path.GetExtension keeps the leading dot, so GetDescription joins "report" and
				// ".pdf" back into "report.pdf".
				return Path.GetExtension(FileFullPath);
			} 
		}

		public long FileSize { get; set; }

		public int AttachmentDataId { get; set; }

		public byte[]? FileIcon { get; set; }

        public ShortContactInfoIntroduction FloyOutInfo { get; set; } = new ShortContactInfoIntroduction();

        public object GetValue()
		{
			return FileFullPath;
		}

		public string GetDescription()
		{
			return Filename + FileExtension;
		}
	}
}
