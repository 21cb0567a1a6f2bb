// Stand-in for DevExpress WinForms 22.2 (DevExpress.XtraRichEdit): only the members the project
// calls. RichEditControl is a RichTextBox; RichEditDocumentServer converts between RTF and HTML.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraRichEdit
{
    public enum RichEditViewType
    {
        PrintLayout,
        Simple
    }

    public enum DocumentLayoutUnit
    {
        Document,
        Pixel
    }

    public enum RichEditRulerVisibility
    {
        Auto,
        Hidden
    }

    public enum RichEditScrollbarVisibility
    {
        Auto,
        Hidden
    }

    /// <summary>A rich edit control the commands work on.</summary>
    public interface IRichEditControl
    {
        bool Focus();
    }

    public class RulerOptions
    {
        /// <summary>
        /// The value is only stored in this stub and no ruler is drawn, while the DevExpress
        /// control shows or hides its rulers by it.
        /// </summary>
        public RichEditRulerVisibility Visibility { get; set; }
    }

    public class ScrollbarOptions
    {
        readonly Action changed;

        internal ScrollbarOptions(Action changed)
        {
            this.changed = changed;
        }

        RichEditScrollbarVisibility visibility;
        public RichEditScrollbarVisibility Visibility
        {
            get => visibility;
            set
            {
                visibility = value;
                changed();
            }
        }
    }

    public class RichEditControlOptions
    {
        internal RichEditControlOptions(Action scrollbarsChanged)
        {
            HorizontalScrollbar = new ScrollbarOptions(scrollbarsChanged);
            VerticalScrollbar = new ScrollbarOptions(scrollbarsChanged);
        }

        public RulerOptions HorizontalRuler { get; } = new RulerOptions();
        public RulerOptions VerticalRuler { get; } = new RulerOptions();
        public ScrollbarOptions HorizontalScrollbar { get; }
        public ScrollbarOptions VerticalScrollbar { get; }
    }

    /// <summary>The view that shows a rich edit control's document.</summary>
    public class RichEditView
    {
        readonly RichTextBox owner;

        internal RichEditView(RichTextBox owner)
        {
            this.owner = owner;
        }

        public System.Drawing.Color BackColor
        {
            get => owner.BackColor;
            set => owner.BackColor = value;
        }
    }

    public class RichEditControl : RichTextBox, IRichEditControl
    {
        public RichEditControl()
        {
            Options = new RichEditControlOptions(UpdateScrollBars);
            ActiveView = new RichEditView(this);
        }

        public RichEditControlOptions Options { get; }
        public RichEditView ActiveView { get; }
        /// <summary>
        /// ActiveViewType and LayoutUnit are only stored in this stub and the RichTextBox shows the
        /// same view either way, whereas the DevExpress control switches between its print layout
        /// and simple views.
        /// </summary>
        public RichEditViewType ActiveViewType { get; set; }
        public DocumentLayoutUnit LayoutUnit { get; set; }

        /// <summary>The document as RTF; null clears it.</summary>
        public string RtfText
        {
            get => Rtf;
            set
            {
                if (string.IsNullOrEmpty(value))
                    Clear();
                else
                    Rtf = value;
            }
        }

        /// <summary>
        /// In this stub every value other than NoBorder gives a Fixed3D border and reads back as
        /// Default, so a style such as Simple or Flat is lost on a round trip; the DevExpress
        /// control keeps and draws each style.
        /// </summary>
        public new BorderStyles BorderStyle
        {
            get => base.BorderStyle == System.Windows.Forms.BorderStyle.None ? BorderStyles.NoBorder : BorderStyles.Default;
            set => base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.Fixed3D;
        }

        void UpdateScrollBars()
        {
            bool horizontal = Options.HorizontalScrollbar.Visibility != RichEditScrollbarVisibility.Hidden;
            bool vertical = Options.VerticalScrollbar.Visibility != RichEditScrollbarVisibility.Hidden;
            ScrollBars = horizontal && vertical ? RichTextBoxScrollBars.Both
                : horizontal ? RichTextBoxScrollBars.Horizontal
                : vertical ? RichTextBoxScrollBars.Vertical
                : RichTextBoxScrollBars.None;
        }
    }

    public delegate void BeforeExportEventHandler(object sender, BeforeExportEventArgs e);

    public class BeforeExportEventArgs : EventArgs
    {
        public BeforeExportEventArgs(object options)
        {
            Options = options;
        }

        /// <summary>The exporter's options, which a handler may change.</summary>
        public object Options { get; }
    }

    /// <summary>
    /// A document without a window. The document is kept as HTML; RTF put in is kept as given until
    /// the document is changed.
    /// </summary>
    public class RichEditDocumentServer : IDisposable
    {
        string rtf;

        public RichEditDocumentServer()
        {
            Document = new API.Native.Document(this);
        }

        internal string BodyHtml { get; set; } = "";

        public API.Native.Document Document { get; }

        public event BeforeExportEventHandler BeforeExport;

        public string RtfText
        {
            get => rtf ?? HtmlRtfConverter.HtmlToRtf(BodyHtml);
            set
            {
                rtf = value;
                BodyHtml = HtmlRtfConverter.RtfToHtml(value);
            }
        }

        public string HtmlText
        {
            get => Document.GetHtmlText(Document.Range, null);
            set => SetBodyHtml(HtmlRtfConverter.GetBody(value));
        }

        public void CreateNewDocument()
        {
            SetBodyHtml("");
        }

        internal void SetBodyHtml(string html)
        {
            BodyHtml = html ?? "";
            rtf = null;
        }

        internal void RaiseBeforeExport(object options)
        {
            BeforeExport?.Invoke(this, new BeforeExportEventArgs(options));
        }

        /// <summary>
        /// This stub releases nothing, while the DevExpress server frees its document when
        /// disposed.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
