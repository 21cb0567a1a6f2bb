/*
 * Token for an attached file whose value is its full path and whose description is the file name
 * with its extension.
 */
using EltaVik.Attributes;
using System.IO;

namespace EltaVik.Tokens;


public class AttachmentFileToken : IToken
{
    [TokenValue]
    public string FileFullPath { get; set; } = "";

    [TokenDescription]
    public string Filename
    {
        // For "C:\docs\report.pdf" Filename gives "report" and FileExtension ".pdf" with its dot,
        // so GetDescription returns "report.pdf"; an empty path gives "" for both.
        get
        {
            if (!string.IsNullOrEmpty(FileFullPath))
                return Path.GetFileNameWithoutExtension(FileFullPath);
            else
                return "";
        }
    }
    public string FileExtension
    {
        get
        {
            return Path.GetExtension(FileFullPath);
        }
    }

    public ShortContactInfoIntroduction FloyOutInfo { get; set; } = new ShortContactInfoIntroduction();

    public long FileSize { get; set; }
    public int AttachmentDataId { get; set; }
    public byte[]? FileIcon { get; set; }

    public object GetValue()
    {
        return FileFullPath;
    }

    public string GetDescription()
    {
        return Filename + FileExtension;
    }
}
