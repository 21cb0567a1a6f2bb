namespace EltaVik;
/// <summary>
/// An attachment path plus a flag that marks it as temporary, meaning it can be deleted after a
/// successful send.
/// </summary>
public class AttachmentFile
{
    /// <param name="filePath">Filepath/name of attached file</param>
    /// <param name="isTemporary">If attach file is temporary (having a savelist file) then we can call the finish-function first before sending the email. That confirms that the attachments were really sent an can be deleted after successfully sending the email</param>
    public AttachmentFile(string filePath, bool isTemporary = false)
    {
        FilePath = filePath;
        IsTemporary = isTemporary;
    }

    public string FilePath { get; set; }
    public bool IsTemporary { get; set; }
}
