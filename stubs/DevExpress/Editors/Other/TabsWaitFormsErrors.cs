// Stand-in for DevExpress WinForms 22.2 (DevExpress.XtraTab, .XtraWaitForm, .XtraSplashScreen, .XtraEditors.DXErrorProvider) on plain WinForms controls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraTab
{
    /// <summary>A WinForms TabControl.</summary>
    public class XtraTabControl : TabControl, ISupportInitialize
    {
        public XtraTabPage SelectedTabPage
        {
            get => SelectedTab as XtraTabPage;
            set => SelectedTab = value;
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }

    /// <summary>A WinForms TabPage.</summary>
    public class XtraTabPage : TabPage
    {
    }
}

namespace DevExpress.XtraWaitForm
{
    /// <summary>A panel saying that work goes on: a caption, a description and a moving bar.</summary>
    public class ProgressPanel : Control
    {
        readonly Label caption = new Label { AutoSize = false, TextAlign = ContentAlignment.BottomLeft, Text = "Please Wait", Font = new Font(Control.DefaultFont.FontFamily, Control.DefaultFont.Size + 2) };
        readonly Label description = new Label { AutoSize = false, TextAlign = ContentAlignment.TopLeft, Text = "Loading ..." };
        readonly ProgressBar bar = new ProgressBar { Style = ProgressBarStyle.Marquee, MarqueeAnimationSpeed = 50 };
        bool showCaption = true;

        public ProgressPanel()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            Controls.Add(bar);
            Controls.Add(caption);
            Controls.Add(description);
            Appearance.Changed += (s, e) => Appearance.ApplyTo(this);
            AppearanceCaption.Changed += (s, e) => AppearanceCaption.ApplyTo(caption);
            AppearanceDescription.Changed += (s, e) => AppearanceDescription.ApplyTo(description);
            Size = new Size(246, 66);
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDescription { get; } = new AppearanceObject();
        public string Caption { get => caption.Text; set { caption.Text = value; PerformLayout(); } }
        public string Description { get => description.Text; set { description.Text = value; PerformLayout(); } }
        public bool ShowCaption { get => showCaption; set { showCaption = value; PerformLayout(); } }
        /// <summary>
        /// This value is stored but never drawn in this stub, whereas DevExpress paints the panel's
        /// border in this style.
        /// </summary>
        public BorderStyles BorderStyle { get; set; }
        public ContentAlignment ContentAlignment { get; set; } = ContentAlignment.MiddleLeft;

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            Rectangle r = DisplayRectangle;
            int lineHeight = description.Font.Height + 2;
            int contentHeight = (showCaption ? caption.Font.Height + 2 : 0) + lineHeight;
            int barWidth = Math.Min(24, r.Height);
            // Only a Top alignment is honoured here: middle and bottom alignments both centre the
            // content vertically, and the horizontal part is ignored. DevExpress places the
            // content by the whole alignment.
            int y = (ContentAlignment & (ContentAlignment.TopLeft | ContentAlignment.TopCenter | ContentAlignment.TopRight)) != 0 ? r.Y : r.Y + Math.Max(0, (r.Height - contentHeight) / 2);
            bar.Bounds = new Rectangle(r.X + 4, y + Math.Max(0, (contentHeight - 12) / 2), Math.Min(48, Math.Max(8, r.Width / 5)), 12);
            int x = bar.Right + 8;
            caption.Visible = showCaption;
            if (showCaption)
            {
                caption.Bounds = new Rectangle(x, y, Math.Max(0, r.Right - x), caption.Font.Height + 2);
                y = caption.Bottom;
            }
            description.Bounds = new Rectangle(x, y, Math.Max(0, r.Right - x), lineHeight);
        }
    }

    /// <summary>A form shown while work goes on.</summary>
    public class WaitForm : DevExpress.XtraEditors.XtraForm
    {
        public WaitForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            Size = new Size(246, 73);
        }
    }
}

namespace DevExpress.XtraSplashScreen
{
    /// <summary>Keeps which wait form a control shows and how.</summary>
    public class SplashScreenManager : Component
    {
        /// <summary>
        /// useFadeIn, useFadeOut and parentType are ignored here, whereas in DevExpress the two
        /// flags make the splash form fade in when shown and fade out when closed.
        /// </summary>
        public SplashScreenManager(Control parent, Type splashFormType, bool useFadeIn, bool useFadeOut, Type parentType)
        {
            Parent = parent;
            SplashFormType = splashFormType;
        }

        internal Control Parent { get; }
        internal Type SplashFormType { get; }
        /// <summary>
        /// This delay is only stored in this stub; nothing here waits on it before closing a form,
        /// as DevExpress does.
        /// </summary>
        public int ClosingDelay { get; set; }
    }

    /// <summary>What an overlay painter draws in: the overlay's bounds and where its image went.</summary>
    public class OverlayLayeredWindowObjectInfoArgs
    {
        public OverlayLayeredWindowObjectInfoArgs(Rectangle bounds, Rectangle imageBounds)
        {
            Bounds = bounds;
            ImageBounds = imageBounds;
        }

        public Rectangle Bounds { get; }
        public Rectangle ImageBounds { get; }
    }

    /// <summary>Draws an image on an overlay, by default in its centre.</summary>
    public class OverlayImagePainter
    {
        public OverlayImagePainter(Image image, Image hoverImage = null, Action clickAction = null)
        {
            Image = image;
            HoverImage = hoverImage;
            ClickAction = clickAction;
        }

        public Image Image { get; }
        public Image HoverImage { get; }
        public Action ClickAction { get; }

        protected virtual Rectangle CalcImageBounds(OverlayLayeredWindowObjectInfoArgs drawArgs)
        {
            Size s = Image?.Size ?? Size.Empty;
            return new Rectangle(drawArgs.Bounds.X + (drawArgs.Bounds.Width - s.Width) / 2, drawArgs.Bounds.Y + (drawArgs.Bounds.Height - s.Height) / 2, s.Width, s.Height);
        }
    }

    /// <summary>Draws a text on an overlay, by default below its image.</summary>
    public class OverlayTextPainter
    {
        public string Text { get; set; } = "Loading...";
        public Font Font { get; set; } = Control.DefaultFont;

        protected Size CalcTextSize(OverlayLayeredWindowObjectInfoArgs drawArgs) => TextRenderer.MeasureText(Text, Font);

        protected virtual Rectangle CalcTextBounds(OverlayLayeredWindowObjectInfoArgs drawArgs)
        {
            Size s = CalcTextSize(drawArgs);
            return new Rectangle(drawArgs.Bounds.X + (drawArgs.Bounds.Width - s.Width) / 2, drawArgs.ImageBounds.Bottom + 8, s.Width, s.Height);
        }
    }
}

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public enum ErrorType { Default, Information, Warning, Critical }

    /// <summary>Shows an error icon and message beside a control, with one WinForms ErrorProvider per kind of error.</summary>
    public class DXErrorProvider : Component, ISupportInitialize
    {
        readonly Dictionary<ErrorType, ErrorProvider> providers = new Dictionary<ErrorType, ErrorProvider>();
        readonly Dictionary<Control, ErrorType> errors = new Dictionary<Control, ErrorType>();
        ContainerControl containerControl;

        public DXErrorProvider() { }

        public DXErrorProvider(IContainer container) { container?.Add(this); }

        public ContainerControl ContainerControl
        {
            get => containerControl;
            set
            {
                containerControl = value;
                foreach (ErrorProvider p in providers.Values)
                    p.ContainerControl = value;
            }
        }

        public void SetError(Control control, string errorText) => SetError(control, errorText, ErrorType.Default);

        /// <summary>An editor shows the icon inside its right edge, in room it keeps beside its inner control.</summary>
        public void SetError(Control control, string errorText, ErrorType errorType)
        {
            Control target = (control as BaseEdit)?.InnerControl ?? control;
            if (errors.TryGetValue(control, out ErrorType old))
            {
                providers[old].SetError(target, "");
                errors.Remove(control);
            }
            if (control is BaseEdit edit)
                edit.Padding = new System.Windows.Forms.Padding(0, 0, string.IsNullOrEmpty(errorText) ? 0 : 18, 0);
            if (string.IsNullOrEmpty(errorText))
                return;
            ProviderFor(errorType).SetError(target, errorText);
            errors[control] = errorType;
        }

        public void ClearErrors()
        {
            foreach (Control control in new List<Control>(errors.Keys))
                SetError(control, "");
        }

        ErrorProvider ProviderFor(ErrorType type)
        {
            if (!providers.TryGetValue(type, out ErrorProvider p))
            {
                p = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink, ContainerControl = containerControl };
                Icon icon = type == ErrorType.Warning ? SystemIcons.Warning : type == ErrorType.Information ? SystemIcons.Information : SystemIcons.Error;
                p.Icon = Icon.FromHandle(new Bitmap(icon.ToBitmap(), 16, 16).GetHicon());
                providers[type] = p;
            }
            return p;
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                foreach (ErrorProvider p in providers.Values)
                    p.Dispose();
            base.Dispose(disposing);
        }
    }
}
