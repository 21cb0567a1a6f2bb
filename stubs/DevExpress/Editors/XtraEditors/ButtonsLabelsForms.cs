// Stand-in for DevExpress WinForms 22.2 (DevExpress.XtraEditors buttons, labels, forms, user controls and split container) on plain WinForms controls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }
    public enum ImageAlignToText { None, LeftCenter, TopCenter }
    public enum ImageLocation { Default, MiddleLeft }
    public enum LineLocation { Default, Center, Bottom }
    public enum FormBorderEffect { Default, Glow }

    /// <summary>The image of a button or label: a bitmap, or an SVG image drawn at SvgImageSize.</summary>
    public class ImageOptions
    {
        Image image;
        SvgImage svgImage;
        Size svgImageSize;
        SvgImageColorizationMode colorization;

        internal event EventHandler Changed;

        public Image Image { get => image; set { image = value; OnChanged(); } }
        /// <summary>
        /// GetImage never reads ImageIndex in the stub, so setting it shows nothing; in DevExpress
        /// it picks an image from the control's image list.
        /// </summary>
        public int ImageIndex { get; set; } = -1;
        public SvgImage SvgImage { get => svgImage; set { svgImage = value; OnChanged(); } }
        public Size SvgImageSize { get => svgImageSize; set { svgImageSize = value; OnChanged(); } }
        public SvgImageColorizationMode SvgImageColorizationMode { get => colorization; set { colorization = value; OnChanged(); } }

        void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);

        /// <summary>The image to draw; an SVG image takes <paramref name="foreColor"/> when it is coloured by the current colour.</summary>
        internal Image GetImage(Color foreColor)
        {
            if (image != null)
                return image;
            if (svgImage == null)
                return null;
            Size size = svgImageSize.IsEmpty ? new Size(16, 16) : svgImageSize;
            return colorization == SvgImageColorizationMode.CurrentColor ? svgImage.Render(size, foreColor) : svgImage.Render(size);
        }
    }

    public class SimpleButtonImageOptions : ImageOptions
    {
        public ImageAlignToText ImageToTextAlignment { get; set; }
        /// <summary>
        /// Stored but never read in the stub; in DevExpress a True value paints the glyph in the
        /// skin's foreground colour.
        /// </summary>
        public DefaultBoolean AllowGlyphSkinning { get; set; }
        public ImageLocation Location { get; set; }
    }

    public class LabelControlImageOptions : ImageOptions
    {
        public ContentAlignment Alignment { get; set; } = ContentAlignment.MiddleCenter;
    }

    /// <summary>A WinForms Button with the editor library's appearance and image options.</summary>
    public class SimpleButton : Button
    {
        readonly ToolTip toolTip = new ToolTip();
        string toolTipText;

        public SimpleButton()
        {
            Appearance.Changed += (s, e) => ApplyLook();
            ImageOptions.Changed += (s, e) => ApplyLook();
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public SimpleButtonImageOptions ImageOptions { get; } = new SimpleButtonImageOptions();
        /// <summary>
        /// Only stored in the stub; in DevExpress a StyleController supplies the appearance of the
        /// controls that are assigned to it.
        /// </summary>
        public IStyleController StyleController { get; set; }

        public bool AllowFocus
        {
            get => GetStyle(ControlStyles.Selectable);
            set { SetStyle(ControlStyles.Selectable, value); TabStop = value; }
        }

        /// <summary>
        /// PaintStyle and ButtonStyle are stored but do not change drawing in the stub; in
        /// DevExpress, PaintStyles.Light draws the button without borders until it is hovered.
        /// </summary>
        public PaintStyles PaintStyle { get; set; }
        public DefaultBoolean ShowFocusRectangle { get; set; }
        public BorderStyles ButtonStyle { get; set; }

        public string ToolTip
        {
            get => toolTipText;
            set
            {
                toolTipText = value;
                toolTip.SetToolTip(this, value);
            }
        }

        protected override bool ShowFocusCues => ShowFocusRectangle != DefaultBoolean.False && base.ShowFocusCues;

        void ApplyLook()
        {
            Appearance.ApplyTo(this);
            if (Appearance.Options.UseBorderColor && !Appearance.BorderColor.IsEmpty)
            {
                FlatStyle = FlatStyle.Flat;
                FlatAppearance.BorderColor = Appearance.BorderColor;
            }
            Image = ImageOptions.GetImage(ForeColor);
            TextImageRelation = ImageOptions.ImageToTextAlignment == ImageAlignToText.TopCenter ? TextImageRelation.ImageAboveText
                : Image != null && Text.Length > 0 ? TextImageRelation.ImageBeforeText : TextImageRelation.Overlay;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            ApplyLook();
        }
    }

    /// <summary>A WinForms Label with appearance, auto-size modes and an optional line.</summary>
    public class LabelControl : Label
    {
        LabelAutoSizeMode autoSizeMode = LabelAutoSizeMode.Default;
        bool lineVisible;
        Color lineColor = Color.Empty;
        LineLocation lineLocation;

        public LabelControl()
        {
            AutoSize = true;
            Appearance.Changed += (s, e) => ApplyLook();
            ImageOptions.Changed += (s, e) => ApplyLook();
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public LabelControlImageOptions ImageOptions { get; } = new LabelControlImageOptions();
        public IStyleController StyleController { get; set; }
        public ImageAlignToText ImageAlignToText { get; set; }

        public LabelAutoSizeMode AutoSizeMode
        {
            get => autoSizeMode;
            set
            {
                autoSizeMode = value;
                AutoSize = value == LabelAutoSizeMode.Default || value == LabelAutoSizeMode.Horizontal;
                FitHeight();
            }
        }

        public new BorderStyles BorderStyle
        {
            get => base.BorderStyle == System.Windows.Forms.BorderStyle.FixedSingle ? BorderStyles.Simple : BorderStyles.NoBorder;
            set => base.BorderStyle = value == BorderStyles.Simple ? System.Windows.Forms.BorderStyle.FixedSingle : System.Windows.Forms.BorderStyle.None;
        }

        public bool LineVisible { get => lineVisible; set { lineVisible = value; Invalidate(); } }
        public Color LineColor { get => lineColor; set { lineColor = value; Invalidate(); } }
        public LineLocation LineLocation { get => lineLocation; set { lineLocation = value; Invalidate(); } }

        void ApplyLook()
        {
            Appearance.ApplyTo(this);
            TextAlign = Appearance.GetAlignment(ContentAlignment.TopLeft);
            Image = ImageOptions.GetImage(ForeColor);
            if (Image != null)
                ImageAlign = ImageOptions.Alignment;
            FitHeight();
        }

        /// <summary>With vertical auto-size the width stays and the height takes the wrapped text.</summary>
        void FitHeight()
        {
            if (autoSizeMode != LabelAutoSizeMode.Vertical || Width <= 0)
                return;
            int h = string.IsNullOrEmpty(Text) ? (lineVisible ? 3 : Font.Height)
                : TextRenderer.MeasureText(Text, Font, new Size(Width, int.MaxValue), TextFormatFlags.WordBreak).Height;
            if (Height != h)
                Height = h;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            FitHeight();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            FitHeight();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!lineVisible)
                return;
            int y = lineLocation == LineLocation.Bottom ? Height - 1 : Height / 2;
            int x = 0;
            if (lineLocation != LineLocation.Bottom && Text.Length > 0)
                x = TextRenderer.MeasureText(Text, Font).Width + 4;
            using (var pen = new Pen(lineColor.IsEmpty ? SystemColors.ControlDark : lineColor))
                e.Graphics.DrawLine(pen, x, y, Width, y);
        }
    }

    /// <summary>A WinForms UserControl whose Appearance gives its colours and font.</summary>
    public class XtraUserControl : UserControl
    {
        public XtraUserControl()
        {
            Appearance.Changed += (s, e) => Appearance.ApplyTo(this);
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        /// <summary>Called when the skin changes; the stand-in has one plain skin, so it is only a hook for subclasses.</summary>
        protected virtual void OnLookAndFeelChanged()
        {
        }
    }

    public class FormIconOptions
    {
        readonly Form form;

        internal FormIconOptions(Form form) { this.form = form; }

        public Icon Icon { get => form.Icon; set => form.Icon = value; }
    }

    /// <summary>A WinForms Form whose Appearance gives its colours and font.</summary>
    public class XtraForm : Form
    {
        public XtraForm()
        {
            IconOptions = new FormIconOptions(this);
            Appearance.Changed += (s, e) => Appearance.ApplyTo(this);
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public FormIconOptions IconOptions { get; }
        /// <summary>
        /// Stored but not used in the stub; in DevExpress, Glow draws a glow around the form's
        /// border.
        /// </summary>
        public FormBorderEffect FormBorderEffect { get; set; }
    }

    /// <summary>One side of a split container.</summary>
    public class SplitGroupPanel : Panel, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() => SuspendLayout();

        void ISupportInitialize.EndInit() => ResumeLayout();
    }

    /// <summary>Two panels with a splitter between them; SplitterPosition is the first panel's width (or height when not Horizontal).</summary>
    public class SplitContainerControl : Control, ISupportInitialize
    {
        readonly Splitter splitter = new Splitter();
        bool horizontal = true;

        public SplitContainerControl()
        {
            Panel1 = new SplitGroupPanel();
            Panel2 = new SplitGroupPanel { Dock = DockStyle.Fill };
            Controls.Add(Panel2);
            Controls.Add(splitter);
            Controls.Add(Panel1);
            ApplyOrientation();
            Panel1.Width = Panel1.Height = 100;
        }

        public SplitGroupPanel Panel1 { get; }
        public SplitGroupPanel Panel2 { get; }

        public bool Horizontal
        {
            get => horizontal;
            set { horizontal = value; ApplyOrientation(); }
        }

        public int SplitterPosition
        {
            get => horizontal ? Panel1.Width : Panel1.Height;
            set
            {
                if (horizontal)
                    Panel1.Width = value;
                else
                    Panel1.Height = value;
            }
        }

        void ApplyOrientation()
        {
            Panel1.Dock = horizontal ? DockStyle.Left : DockStyle.Top;
            splitter.Dock = horizontal ? DockStyle.Left : DockStyle.Top;
        }

        void ISupportInitialize.BeginInit() => SuspendLayout();

        void ISupportInitialize.EndInit() => ResumeLayout();
    }
}
