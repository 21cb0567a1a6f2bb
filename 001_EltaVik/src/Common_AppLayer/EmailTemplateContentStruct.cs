/*
 * Holds an email template's name, subject, rich-text body as bytes and a list of attachments.
 */
namespace Common_AppLayer
{
    public class EmailTemplateContentStruct
    {
        public string Name { get; set; } = "";

        public string Subject { get; set; } = "";

        public byte[]? RichTextBinary { get; set; } = null;

        public List<string> AttachmentList { get; set; } = new();
    };
}
