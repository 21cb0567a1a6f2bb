/*
 * Turns rich text into an HTML mail body. The constructor converts the RTF to HTML and loads it
 * into a document server. Export then adds a UTF-8 text/html alternate view to the given
 * MailMessage. While the HTML is generated, the exporter acts as the URI provider, so each image
 * the server asks about becomes an in-memory linked resource referenced by a cid: URI. The
 * attachment list is shared state: Export resets it, CreateImageUri fills it, and CreateHtmlView
 * moves it into the view.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Export;
using DevExpress.XtraSplashScreen;
using DevExpress.Office.Services;
using DevExpress.Office.Utils;

namespace PeldeRex
{
    public class HtmlMailMessageExporter
        : IUriProvider
    {
        /// <summary>
        /// Holds the converted document for the exporter's lifetime; the HTML is regenerated from
        /// it on every CreateHtmlView call.
        /// </summary>
        readonly RichEditDocumentServer reds = null;

        readonly System.Net.Mail.MailMessage message = null;

        /// <summary>
        /// Created by Export before each export; CreateImageUri appends to it during GetHtmlText,
        /// so Export must run before the HTML is generated.
        /// </summary>
        List<AttachementInfo>? attachments = null;

        /// <summary>
        /// Content id counter that is not reset between exports, so a second Export continues
        /// numbering, e.g. image2 after image0 and image1.
        /// </summary>
        int imageId = 0;

        public HtmlMailMessageExporter(string rtf, System.Net.Mail.MailMessage message)
        {
            var htmlStr = Helpers.RichEditCommands.GetHtmlTextFromRichText(rtf);

            reds = new RichEditDocumentServer();
            reds.CreateNewDocument();
            reds.Document.AppendHtmlText(htmlStr);

            this.message = message;
        }

        /// <summary>
        /// 按照用户设置将 RichEditDocumentServer 中的内容按照特定格式转化为 MailMessage 导出
        /// </summary>
        public virtual void Export()
        {
            attachments = new List<AttachementInfo>();

            System.Net.Mail.AlternateView htmlView = CreateHtmlView();
            message.AlternateViews.Add(htmlView);
            message.IsBodyHtml = true;
            message.Body ??= ""; // with a null Body, Mono's SmtpClient leaves out the HTML view's opening boundary
        }

        /// <summary>
        /// 单独导出 HTML 的部分
        /// </summary>
        protected internal virtual System.Net.Mail.AlternateView CreateHtmlView()
        {

            //The event handler must be registered where a strong reference is present all time,
            //because we wish it to stay alive. Here, in the CreateHtmlView() method, the
            //event handler object instance may be garbage-collected by the GC before the GetHtmlText
            //invocation, as a result of which, the exported html hyperlinks may be broken.
            reds.BeforeExport += OnBeforeExport;

            // Passing this as the URI provider makes GetHtmlText call CreateImageUri once per
            // image it requests, which fills attachments before the loop below reads them.
            System.Net.Mail.AlternateView view = System.Net.Mail.AlternateView.CreateAlternateViewFromString(
                reds.Document.GetHtmlText(reds.Document.Range, this), Encoding.UTF8, "text/html");

            // Removed right after export so repeated calls do not stack handlers on the shared
            // document server.
            reds.BeforeExport -= OnBeforeExport;

            // Each collected image becomes a LinkedResource whose ContentId matches the cid:
            // reference already written into the HTML, so mail clients can resolve it inline.
            for (int ai = attachments.Count, i = 0; i < ai; i++)
            {
                AttachementInfo info = attachments[i];
                var attachment = new System.Net.Mail.LinkedResource(info.Stream, info.MimeType);
                attachment.ContentId = info.ContentId;
                view.LinkedResources.Add(attachment);
            }

            return view;
        }

        private void OnBeforeExport(object sender, BeforeExportEventArgs e)
        {
            // Only HTML exports are changed; the encoding is forced to UTF-8 to match the encoding
            // declared for the alternate view.
            if (e.Options is HtmlDocumentExporterOptions p)
            {
                p.Encoding = Encoding.UTF8;
            }
        }

        #region IUriProvider 成员

        public string CreateCssUri(string rootUri, string styleText, string relativeUri)
        {
            // Returns no URI for stylesheets, so no CSS is collected as a linked resource.
            return string.Empty;
        }

        public string CreateImageUri(string rootUri, OfficeImage image, string relativeUri)
        {
            // For example, the first image gets content id image0 and the method returns
            // cid:image0.
            var contentId = string.Format("image{0}", imageId);
            ++imageId;

            OfficeImageFormat actualFormat = GetActualImageFormat(image.RawFormat);

            //Note: stream will be closed and disposed by the MailMessage object.
            var stream = new MemoryStream(image.GetImageBytes(actualFormat));
            var mimeType = OfficeImage.GetContentType(actualFormat);

            var info = new AttachementInfo(stream, mimeType, contentId);
            attachments.Add(info);

            return "cid:" + contentId;
        }

        /// <summary>
        /// Maps Exif and MemoryBmp to Png, so a MemoryBmp image is exported as PNG bytes with a PNG
        /// content type; every other format passes through unchanged.
        /// </summary>
        OfficeImageFormat GetActualImageFormat(OfficeImageFormat _officeImageFormat)
        {
            if(_officeImageFormat == OfficeImageFormat.Exif || _officeImageFormat == OfficeImageFormat.MemoryBmp)
            {
                return OfficeImageFormat.Png;
            }
            else 
            {
                return _officeImageFormat;
            }
        }

        #endregion
    }

    /// <summary>
    /// Read-only record of one image for the HTML view: its byte stream, MIME type and the content
    /// id the HTML refers to.
    /// </summary>
    public class AttachementInfo
    {
        Stream? stream = null;
        string? mimeType = null;
        string? contentId = null;

        public AttachementInfo(System.IO.Stream stream, string mimeType, string contentId)
        {
            this.stream = stream;
            this.mimeType = mimeType;
            this.contentId = contentId;
        }

        public Stream? Stream
        {
            get { return stream; }
        }

        public string? MimeType
        {
            get { return mimeType; }
        }

        public string? ContentId
        {
            get { return contentId; }
        }
    }

    /// <summary>
    /// Designer-built user control with a picture box, splash screen manager, progress panel,
    /// layout control, button and picture editor at fixed positions.
    /// </summary>
    public class XtraUserControl1 : UserControls.ucGeneralInf
    {
        private System.ComponentModel.IContainer? components;
        private PictureBox? pictureBox1;
        private SplashScreenManager? splashScreenManager1;
        private DevExpress.XtraWaitForm.ProgressPanel? progressPanel1;
        private LayoutControl? layoutControl1;
        private LayoutControlGroup? Root;
        private SimpleButton? simpleButton1;
        private DevExpress.XtraEditors.PictureEdit? pictureEdit1;

        public XtraUserControl1() : base(false)
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pictureBox1 = new PictureBox();
            this.splashScreenManager1 = new SplashScreenManager(this, typeof(Frames.WaitForm2), true, true, typeof(UserControl));
            this.progressPanel1 = new DevExpress.XtraWaitForm.ProgressPanel();
            this.layoutControl1 = new LayoutControl();
            this.Root = new LayoutControlGroup();
            this.simpleButton1 = new SimpleButton();
            this.pictureEdit1 = new DevExpress.XtraEditors.PictureEdit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new Point(157, 114);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(225, 196);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // splashScreenManager1
            // 
            this.splashScreenManager1.ClosingDelay = 500;
            // 
            // progressPanel1
            // 
            this.progressPanel1.Appearance.BackColor = Color.Transparent;
            this.progressPanel1.Appearance.Options.UseBackColor = true;
            this.progressPanel1.Location = new Point(157, 471);
            this.progressPanel1.Name = "progressPanel1";
            this.progressPanel1.ShowCaption = false;
            this.progressPanel1.Size = new Size(246, 20);
            this.progressPanel1.TabIndex = 1;
            this.progressPanel1.Text = "progressPanel1";
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Location = new Point(754, 164);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new Size(180, 120);
            this.layoutControl1.TabIndex = 2;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Name = "Root";
            this.Root.Size = new Size(180, 120);
            this.Root.TextVisible = false;
            // 
            // simpleButton1
            // 
            this.simpleButton1.Location = new Point(660, 81);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new Size(287, 90);
            this.simpleButton1.TabIndex = 3;
            this.simpleButton1.Text = "simpleButton1";
            // 
            // pictureEdit1
            // 
            this.pictureEdit1.Location = new Point(557, 318);
            this.pictureEdit1.Name = "pictureEdit1";
            this.pictureEdit1.Properties.ShowCameraMenuItem = CameraMenuItemVisibility.Auto;
            this.pictureEdit1.Properties.SizeMode = PictureSizeMode.Zoom;
            this.pictureEdit1.Size = new Size(171, 176);
            this.pictureEdit1.TabIndex = 4;
            // 
            // XtraUserControl1
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.pictureEdit1);
            this.Controls.Add(this.simpleButton1);
            this.Controls.Add(this.layoutControl1);
            this.Controls.Add(this.progressPanel1);
            this.Controls.Add(this.pictureBox1);
            this.Name = "XtraUserControl1";
            this.Size = new Size(1170, 701);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
