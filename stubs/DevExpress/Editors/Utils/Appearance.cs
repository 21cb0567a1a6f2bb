// Stand-in for DevExpress WinForms 22.2 (DevExpress.Utils appearance types): only the members the project calls.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
    /// <summary>
    /// This enum lacks the Far value of DevExpress's HorzAlignment, so text options cannot place
    /// text at the far edge; GetAlignment gives a right column only when its fallback has one.
    /// </summary>
    public enum HorzAlignment { Default, Near, Center }
    /// <summary>
    /// This enum lacks the Bottom value of DevExpress's VertAlignment, so a bottom row comes only
    /// from GetAlignment's fallback.
    /// </summary>
    public enum VertAlignment { Default, Top, Center }
    public enum WordWrap { Default, Wrap, NoWrap }

    /// <summary>Colours, font and text options of one element; the owner applies them to its WinForms control when they change.</summary>
    public class AppearanceObject
    {
        Color backColor = Color.Empty, backColor2 = Color.Empty, borderColor = Color.Empty, foreColor = Color.Empty;
        Font font;
        float fontSizeDelta;
        FontStyle fontStyleDelta;
        LinearGradientMode gradientMode;
        Image image;

        public AppearanceObject()
        {
            Options = new AppearanceOptions(this);
            TextOptions = new TextOptions(this);
        }

        public event EventHandler Changed;

        public AppearanceOptions Options { get; }
        public TextOptions TextOptions { get; }

        public Color BackColor { get => backColor; set { backColor = value; Options.SetUse(ref Options.useBackColor, !value.IsEmpty); } }
        public Color BackColor2 { get => backColor2; set { backColor2 = value; OnChanged(); } }
        public Color BorderColor { get => borderColor; set { borderColor = value; Options.SetUse(ref Options.useBorderColor, !value.IsEmpty); } }
        public Color ForeColor { get => foreColor; set { foreColor = value; Options.SetUse(ref Options.useForeColor, !value.IsEmpty); } }
        public Font Font { get => font ?? Control.DefaultFont; set { font = value; Options.SetUse(ref Options.useFont, value != null); } }
        public float FontSizeDelta { get => fontSizeDelta; set { fontSizeDelta = value; Options.SetUse(ref Options.useFont, true); } }
        public FontStyle FontStyleDelta { get => fontStyleDelta; set { fontStyleDelta = value; Options.SetUse(ref Options.useFont, true); } }
        public LinearGradientMode GradientMode { get => gradientMode; set { gradientMode = value; OnChanged(); } }
        public Image Image { get => image; set { image = value; OnChanged(); } }

        internal void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);

        /// <summary>The font this appearance gives over a control's own font.</summary>
        internal Font GetFont(Font baseFont)
        {
            if (!Options.UseFont)
                return baseFont;
            Font f = font ?? baseFont;
            if (fontSizeDelta == 0 && fontStyleDelta == FontStyle.Regular)
                return f;
            return new Font(f.FontFamily, Math.Max(1f, f.Size + fontSizeDelta), f.Style | fontStyleDelta);
        }

        /// <summary>Puts the used colours and font on a plain control.</summary>
        internal void ApplyTo(Control control)
        {
            if (control == null)
                return;
            if (Options.UseBackColor && !backColor.IsEmpty)
                control.BackColor = backColor.A < 255 ? Color.FromArgb(255, backColor) : backColor;
            if (Options.UseForeColor && !foreColor.IsEmpty)
                control.ForeColor = foreColor;
            if (Options.UseFont)
                control.Font = GetFont(control.Font);
        }

        internal ContentAlignment GetAlignment(ContentAlignment fallback)
        {
            HorzAlignment h = Options.UseTextOptions ? TextOptions.HAlignment : HorzAlignment.Default;
            VertAlignment v = Options.UseTextOptions ? TextOptions.VAlignment : VertAlignment.Default;
            int col = h == HorzAlignment.Near ? 0 : h == HorzAlignment.Center ? 1 : ColumnOf(fallback);
            int row = v == VertAlignment.Top ? 0 : v == VertAlignment.Center ? 1 : RowOf(fallback);
            return (ContentAlignment)(1 << (row * 4 + col));
        }

        static int ColumnOf(ContentAlignment a) => (a & (ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter)) != 0 ? 1 : (a & (ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight)) != 0 ? 2 : 0;
        static int RowOf(ContentAlignment a) => (a & (ContentAlignment.MiddleLeft | ContentAlignment.MiddleCenter | ContentAlignment.MiddleRight)) != 0 ? 1 : (a & (ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight)) != 0 ? 2 : 0;
    }

    public class SerializableAppearanceObject : AppearanceObject
    {
    }

    public class AppearanceOptions
    {
        readonly AppearanceObject owner;
        internal bool useBackColor, useBorderColor, useFont, useForeColor, useTextOptions;

        internal AppearanceOptions(AppearanceObject owner) { this.owner = owner; }

        internal void SetUse(ref bool flag, bool value)
        {
            flag = value;
            owner.OnChanged();
        }

        public bool UseBackColor { get => useBackColor; set => SetUse(ref useBackColor, value); }
        public bool UseBorderColor { get => useBorderColor; set => SetUse(ref useBorderColor, value); }
        public bool UseFont { get => useFont; set => SetUse(ref useFont, value); }
        public bool UseForeColor { get => useForeColor; set => SetUse(ref useForeColor, value); }
        public bool UseTextOptions { get => useTextOptions; set => SetUse(ref useTextOptions, value); }
    }

    public class TextOptions
    {
        readonly AppearanceObject owner;
        HorzAlignment hAlignment;
        VertAlignment vAlignment;
        WordWrap wordWrap;

        internal TextOptions(AppearanceObject owner) { this.owner = owner; }

        public HorzAlignment HAlignment { get => hAlignment; set { hAlignment = value; owner.Options.SetUse(ref owner.Options.useTextOptions, true); } }
        public VertAlignment VAlignment { get => vAlignment; set { vAlignment = value; owner.Options.SetUse(ref owner.Options.useTextOptions, true); } }
        public WordWrap WordWrap { get => wordWrap; set { wordWrap = value; owner.Options.SetUse(ref owner.Options.useTextOptions, true); } }
    }
}
