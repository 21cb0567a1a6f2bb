/*
 * Holds an email template's name, subject, list of attachment names and optional rich-text body as
 * bytes.
 */
namespace EltaVik;


public class EmailTemplateContentStruct
{
    public string Name { get; set; } = "";
    public string Subject { get; set; } = "";
    public List<string> AttachmentList { get; set; } = [];


    public byte[]? RichTextBinary { get; set; }

}
