// Stand-in for DevExpress WinForms 22.2 (DevExpress.XtraReports.UI): only the members the project
// calls. Controls hold what the report designer sets; ReportLayout lays their text out.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Drawing;

namespace DevExpress.XtraReports.UI
{
    /// <summary>
    /// Report controls that keep the values their designer code assigns, linked into a tree: the
    /// collections a control, table row, table and report create set the Parent of every item
    /// added. FindStyle walks up that chain to the nearest StyleName that names a style in the
    /// report's StyleSheet. The GetEffective methods take that style's value when it has one and
    /// the control either has no own value or has its StylePriority flag set; otherwise they take
    /// the nearest own value up the chain, otherwise TopLeft, black or the report's font.
    /// RaiseBeforePrint writes BeforePrint bindings into same-named writable properties, then
    /// raises BeforePrint.
    /// </summary>
    public delegate void BeforePrintEventHandler(object sender, CancelEventArgs e);

    /// <summary>
    /// Only None and Right exist here; the DevExpress enum also has Left and Both.
    /// </summary>
    public enum HorizontalAnchorStyles
    {
        None,
        Right
    }

    /// <summary>
    /// Only None and Bottom exist here; the DevExpress enum also has Top and Both.
    /// </summary>
    public enum VerticalAnchorStyles
    {
        None,
        Bottom
    }

    /// <summary>A list that the designer code fills with AddRange.</summary>
    public class XRCollection<T> : Collection<T>
    {
        readonly Action<T> onAdd;

        internal XRCollection(Action<T> onAdd = null)
        {
            this.onAdd = onAdd;
        }

        public void AddRange(T[] items)
        {
            foreach (var item in items)
                Add(item);
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            onAdd?.Invoke(item);
        }
    }

    /// <summary>Which of the control's own appearance values win over its style's.</summary>
    public class StylePriority
    {
        public bool UseFont { get; set; } = true;
        public bool UseForeColor { get; set; } = true;
        public bool UseBorderColor { get; set; } = true;
        public bool UseBorders { get; set; } = true;
        public bool UseBorderWidth { get; set; } = true;
        public bool UsePadding { get; set; } = true;
        public bool UseTextAlignment { get; set; } = true;
    }

    public class XRControlStyle
    {
        public string Name { get; set; }
        public DXFont Font { get; set; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public BorderSide Borders { get; set; }
        public float BorderWidth { get; set; }
        public PaddingInfo Padding { get; set; }

        internal TextAlignment? textAlignment;
        public TextAlignment TextAlignment
        {
            get => textAlignment ?? TextAlignment.TopLeft;
            set => textAlignment = value;
        }
    }

    /// <summary>Sets a control property from an expression when the named event is raised.</summary>
    public class ExpressionBinding
    {
        public ExpressionBinding(string eventName, string propertyName, string expression)
        {
            EventName = eventName;
            PropertyName = propertyName;
            Expression = expression;
        }

        public string EventName { get; set; }
        public string PropertyName { get; set; }
        public string Expression { get; set; }
    }

    public class CalculatedField
    {
        public string Name { get; set; }
        public string Expression { get; set; }
    }

    public class XRControl : Component
    {
        public XRControl()
        {
            Controls = new XRCollection<XRControl>(c => c.Parent = this);
        }

        internal XRControl Parent { get; set; }

        public string Name { get; set; }
        public virtual string Text { get; set; } = "";
        public bool Visible { get; set; } = true;

        public DXFont Font { get; set; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public BorderSide Borders { get; set; }
        public float BorderWidth { get; set; }
        public PaddingInfo Padding { get; set; }

        internal TextAlignment? OwnTextAlignment { get; private set; }
        public TextAlignment TextAlignment
        {
            get => OwnTextAlignment ?? TextAlignment.TopLeft;
            set => OwnTextAlignment = value;
        }

        public string StyleName { get; set; }
        public StylePriority StylePriority { get; } = new StylePriority();

        public PointFloat LocationFloat { get; set; }
        public SizeF SizeF { get; set; }
        public virtual float HeightF
        {
            get => SizeF.Height;
            set => SizeF = new SizeF(SizeF.Width, value);
        }

        public XRCollection<XRControl> Controls { get; }
        public XRCollection<ExpressionBinding> ExpressionBindings { get; } = new XRCollection<ExpressionBinding>();

        public event BeforePrintEventHandler BeforePrint;

        /// <summary>
        /// Applies the BeforePrint expression bindings and raises BeforePrint; false when a handler
        /// cancelled the print of this control.
        /// </summary>
        internal bool RaiseBeforePrint(XtraReport report)
        {
            foreach (var binding in ExpressionBindings)
            {
                if (binding.EventName != "BeforePrint")
                    continue;
                var property = GetType().GetProperty(binding.PropertyName);
                if (property != null && property.CanWrite)
                    property.SetValue(this, report.EvaluateExpression(binding.Expression));
            }
            var e = new CancelEventArgs();
            BeforePrint?.Invoke(this, e);
            return !e.Cancel;
        }

        internal XRControlStyle FindStyle(XtraReport report)
        {
            for (var c = this; c != null; c = c.Parent)
            {
                if (!string.IsNullOrEmpty(c.StyleName))
                {
                    foreach (var style in report.StyleSheet)
                        if (style.Name == c.StyleName)
                            return style;
                }
            }
            return null;
        }

        internal DXFont GetEffectiveFont(XtraReport report)
        {
            var style = FindStyle(report);
            if (style?.Font != null && (Font == null || StylePriority.UseFont))
                return style.Font;
            for (var c = this; c != null; c = c.Parent)
                if (c.Font != null)
                    return c.Font;
            return report.Font;
        }

        internal Color GetEffectiveForeColor(XtraReport report)
        {
            var style = FindStyle(report);
            if (style != null && !style.ForeColor.IsEmpty && (ForeColor.IsEmpty || StylePriority.UseForeColor))
                return style.ForeColor;
            for (var c = this; c != null; c = c.Parent)
                if (!c.ForeColor.IsEmpty)
                    return c.ForeColor;
            return Color.Black;
        }

        internal TextAlignment GetEffectiveTextAlignment(XtraReport report)
        {
            var style = FindStyle(report);
            if (style?.textAlignment != null && (OwnTextAlignment == null || StylePriority.UseTextAlignment))
                return style.textAlignment.Value;
            for (var c = this; c != null; c = c.Parent)
                if (c.OwnTextAlignment != null)
                    return c.OwnTextAlignment.Value;
            return TextAlignment.TopLeft;
        }
    }

    public class XRLabel : XRControl
    {
        public bool Multiline { get; set; }
        public bool CanShrink { get; set; }
        public string TextFormatString { get; set; }
    }

    public class XRPageInfo : XRLabel
    {
        public PageInfo PageInfo { get; set; } = PageInfo.NumberOfTotal;
    }

    public class XRLine : XRControl
    {
    }

    public class XRPictureBox : XRControl
    {
        public ImageSource ImageSource { get; set; }
        public ImageSizeMode Sizing { get; set; }
        public ImageAlignment ImageAlignment { get; set; }
        public HorizontalAnchorStyles AnchorHorizontal { get; set; }
        public VerticalAnchorStyles AnchorVertical { get; set; }
    }

    public class XRRichText : XRControl, ISupportInitialize
    {
        /// <summary>The RTF text shown by the control.</summary>
        public string Rtf { get; set; }

        public string SerializableRtfString
        {
            get => Rtf;
            set => Rtf = value;
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class XRSubreport : XRControl
    {
        public XtraReport ReportSource { get; set; }
    }

    public class XRTableCell : XRLabel
    {
        public double Weight { get; set; } = 1;
    }

    public class XRTableRow : XRControl
    {
        public XRTableRow()
        {
            Cells = new XRCollection<XRTableCell>(c => c.Parent = this);
        }

        public XRCollection<XRTableCell> Cells { get; }
        public double Weight { get; set; } = 1;
    }

    public class XRTable : XRControl, ISupportInitialize
    {
        public XRTable()
        {
            Rows = new XRCollection<XRTableRow>(r => r.Parent = this);
        }

        public XRCollection<XRTableRow> Rows { get; }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class Band : XRControl
    {
        float height;
        public override float HeightF
        {
            get => height;
            set => height = value;
        }
    }

    public class TopMarginBand : Band { }
    public class BottomMarginBand : Band { }
    public class DetailBand : Band { }
    public class PageHeaderBand : Band { }
    public class PageFooterBand : Band { }
    public class ReportHeaderBand : Band { }
    public class ReportFooterBand : Band { }
}
