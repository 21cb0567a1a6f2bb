namespace RhoWin32_API.IconReader
{
    /// <summary>
    /// The shell icon kept for one file extension; empty until first read.
    /// </summary>
    public class FileExtentionIcon
    {
        public System.Drawing.Image IconInf { get; set; }
    }
}
