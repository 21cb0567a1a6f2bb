using DevExpress.XtraRichEdit;

namespace PeldeRex
{
    /// <summary>
    /// The HTML mail exporter fed from a rich edit control: the control's rich text becomes the
    /// message's HTML view, its pictures linked resources.
    /// </summary>
    public class RichEditMailMessageExporter : HtmlMailMessageExporter
    {
        public RichEditMailMessageExporter(RichEditControl control, System.Net.Mail.MailMessage message)
            : base(control.RtfText, message)
        {
        }
    }
}
