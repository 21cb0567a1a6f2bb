// Stand-in for DevExpress WinForms 22.2 (DevExpress.XtraRichEdit.API.Native, .Export, .Model):
// only the members the project calls.
using System;
using System.Text;
using System.Text.RegularExpressions;
using DevExpress.Office.Services;
using DevExpress.Office.Utils;
using DevExpress.XtraRichEdit.Export;

namespace DevExpress.XtraRichEdit.API.Native
{
    /// <summary>A part of a document; the stand-in's only range is the whole document.</summary>
    public class DocumentRange
    {
        internal DocumentRange() { }
    }

    public class Document
    {
        static readonly Regex ImageSource = new Regex(@"(<img\b[^>]*\bsrc="")data:([^;""]+);base64,([^""]*)("")", RegexOptions.IgnoreCase);

        readonly RichEditDocumentServer server;

        internal Document(RichEditDocumentServer server)
        {
            this.server = server;
        }

        public DocumentRange Range { get; } = new DocumentRange();

        public void AppendHtmlText(string htmlText)
        {
            server.SetBodyHtml(server.BodyHtml + HtmlRtfConverter.GetBody(htmlText));
        }

        /// <summary>
        /// The document as an HTML page in the encoding the BeforeExport handlers choose. Each
        /// embedded picture is handed to the URI provider, and the URI it returns is written in its place.
        /// </summary>
        public string GetHtmlText(DocumentRange range, IUriProvider provider)
        {
            var options = new HtmlDocumentExporterOptions();
            server.RaiseBeforeExport(options);
            string body = server.BodyHtml;
            if (provider != null)
            {
                body = ImageSource.Replace(body, m =>
                {
                    var image = new OfficeImage(Convert.FromBase64String(m.Groups[3].Value), m.Groups[2].Value);
                    return m.Groups[1].Value + provider.CreateImageUri("", image, "") + m.Groups[4].Value;
                });
            }
            var encoding = options.Encoding ?? Encoding.UTF8;
            return "<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=" + encoding.WebName + "\"></head><body>"
                + body + "</body></html>";
        }
    }
}

namespace DevExpress.XtraRichEdit.Export
{
    public class HtmlDocumentExporterOptions
    {
        public Encoding Encoding { get; set; } = Encoding.UTF8;
    }
}

namespace DevExpress.XtraRichEdit.Model
{
    public class HyperlinkInfo
    {
        public string NavigateUri { get; set; }
        public string Target { get; set; }
    }
}
