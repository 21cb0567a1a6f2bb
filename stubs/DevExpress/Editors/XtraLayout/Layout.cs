// Stand-in for DevExpress WinForms 22.2 (DevExpress.XtraLayout): items place their controls by their Location and Size, fitted to the control.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout.Utils
{
    public enum LayoutVisibility { Always, Never }

    /// <summary>Space inside a layout item or group: left, right, top, bottom.</summary>
    public struct Padding
    {
        public Padding(int left, int right, int top, int bottom)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
        }

        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Bottom { get; set; }
    }
}

namespace DevExpress.XtraLayout
{
    using Padding = DevExpress.XtraLayout.Utils.Padding;

    public enum SizeConstraintsType { Default, Custom }
    public enum TextAlignModeItem { UseParentOptions, AutoSize }

    /// <summary>A cell of a layout: where it is in its group (Location, Size) and its caption.</summary>
    public abstract class BaseLayoutItem : Component, ISupportInitialize
    {
        Point location;
        Size size, minSize, maxSize;
        Padding? padding;
        LayoutVisibility visibility;
        string text = "";
        bool textVisible = true;
        Size textSize;
        Locations textLocation;
        int textToControlDistance = -1;

        protected BaseLayoutItem()
        {
            AppearanceItemCaption.Changed += (s, e) => Relayout();
        }

        public string Name { get; set; }
        public LayoutControlGroup Parent { get; internal set; }

        public Point Location { get => location; set { location = value; Relayout(); } }
        public Size Size { get => size; set { size = value; Relayout(); } }
        public int Width { get => size.Width; set => Size = new Size(value, size.Height); }
        public int Height { get => size.Height; set => Size = new Size(size.Width, value); }
        public Size MinSize { get => minSize; set { minSize = value; Relayout(); } }
        public Size MaxSize { get => maxSize; set { maxSize = value; Relayout(); } }
        public SizeConstraintsType SizeConstraintsType { get; set; }
        public Padding Padding { get => padding ?? DefaultPadding; set { padding = value; Relayout(); } }
        public LayoutVisibility Visibility { get => visibility; set { visibility = value; Relayout(); } }
        public string Text { get => text; set { text = value ?? ""; Relayout(); } }
        public bool TextVisible { get => textVisible; set { textVisible = value; Relayout(); } }
        public Size TextSize { get => textSize; set { textSize = value; Relayout(); } }
        public Locations TextLocation { get => textLocation; set { textLocation = value; Relayout(); } }
        public TextAlignModeItem TextAlignMode { get; set; }
        public int TextToControlDistance { get => textToControlDistance < 0 ? 5 : textToControlDistance; set { textToControlDistance = value; Relayout(); } }
        internal bool TextToControlDistanceSet => textToControlDistance >= 0;
        public bool AllowHotTrack { get; set; }
        public AppearanceObject AppearanceItemCaption { get; } = new AppearanceObject();

        internal virtual Padding DefaultPadding => new Padding(2, 2, 2, 2);

        /// <summary>The layout control this item is in.</summary>
        internal LayoutControl Owner => Parent?.Owner ?? (this as LayoutControlGroup)?.OwnerControl;

        internal void Relayout() => Owner?.RequestLayout();

        /// <summary>Whether this item and every group above it are shown.</summary>
        internal bool IsShown => visibility != LayoutVisibility.Never && (Parent?.IsShown ?? true);

        /// <summary>Size after MinSize/MaxSize, where a 0 in MaxSize leaves that side free.</summary>
        internal Size EffectiveSize
        {
            get
            {
                int w = size.Width, h = size.Height;
                // With Custom constraints this stub clamps the size only to MaxSize and never
                // applies MinSize. In the XtraLayout, an item with custom constraints is never
                // made smaller than its MinSize.
                if (SizeConstraintsType == SizeConstraintsType.Custom)
                {
                    if (maxSize.Width > 0) w = Math.Min(w, maxSize.Width);
                    if (maxSize.Height > 0) h = Math.Min(h, maxSize.Height);
                }
                return new Size(w, h);
            }
        }

        /// <summary>Scales the item's geometry with its form (auto-scaling for another font or screen).</summary>
        internal virtual void ScaleBy(SizeF factor)
        {
            Size Scale(Size s) => new Size((int)Math.Round(s.Width * factor.Width), (int)Math.Round(s.Height * factor.Height));
            location = new Point((int)Math.Round(location.X * factor.Width), (int)Math.Round(location.Y * factor.Height));
            size = Scale(size);
            minSize = Scale(minSize);
            maxSize = Scale(maxSize);
            textSize = Scale(textSize);
        }

        /// <summary>Whether the item keeps its designed width (or height) when its group is resized: a maximum size is set.</summary>
        internal virtual bool KeepsSize(bool width) => SizeConstraintsType == SizeConstraintsType.Custom && (width ? maxSize.Width : maxSize.Height) > 0;

        /// <summary>Places this item in <paramref name="cell"/> (layout control coordinates).</summary>
        internal abstract void Arrange(Rectangle cell, LayoutControl owner);

        /// <summary>Hides everything this item shows.</summary>
        internal abstract void Hide(LayoutControl owner);

        void ISupportInitialize.BeginInit() => Owner?.SuspendItemLayout();

        void ISupportInitialize.EndInit() => Owner?.ResumeItemLayout();
    }

    /// <summary>An item that holds one control, with its caption at the left or above it.</summary>
    public class LayoutControlItem : BaseLayoutItem
    {
        Control control;

        public Control Control { get => control; set { control = value; Relayout(); } }

        internal override void Arrange(Rectangle cell, LayoutControl owner)
        {
            Padding p = Padding;
            var inner = new Rectangle(cell.X + p.Left, cell.Y + p.Top, Math.Max(0, cell.Width - p.Left - p.Right), Math.Max(0, cell.Height - p.Top - p.Bottom));
            Label caption = owner.CaptionOf(this);
            bool showText = TextVisible && Text.Length > 0;
            caption.Visible = showText;
            if (showText)
            {
                caption.Text = Text;
                caption.ForeColor = owner.ForeColor;
                caption.Font = owner.Font;
                owner.Root?.AppearanceItemCaption.ApplyTo(caption);
                AppearanceItemCaption.ApplyTo(caption);
                Size measured = TextRenderer.MeasureText(Text, caption.Font);
                // Each caption takes its own measured width unless TextSize is set, whatever
                // TextAlignMode says. In the XtraLayout, captions that are aligned through the
                // parent's options share one width so that their controls line up.
                Size ts = new Size(TextSize.Width > 0 ? TextSize.Width : measured.Width, TextSize.Height > 0 ? TextSize.Height : measured.Height);
                // Only Top is handled apart. Any other TextLocation, Right and Bottom included,
                // puts the caption at the left here, whereas the XtraLayout draws the caption on
                // the side that is named.
                if (TextLocation == Locations.Top)
                {
                    int gap = TextToControlDistance;
                    caption.Bounds = new Rectangle(inner.X, inner.Y, inner.Width, ts.Height + 2);
                    inner = new Rectangle(inner.X, inner.Y + ts.Height + gap, inner.Width, Math.Max(0, inner.Height - ts.Height - gap));
                }
                else
                {
                    int gap = TextToControlDistanceSet ? TextToControlDistance : 12;
                    int controlHeight = control != null && HasOwnHeight(control) ? Math.Min(control.Height, inner.Height) : inner.Height;
                    caption.Bounds = new Rectangle(inner.X, inner.Y + Math.Max(0, (controlHeight - ts.Height) / 2), ts.Width + gap, ts.Height + 2);
                    inner = new Rectangle(inner.X + ts.Width + gap, inner.Y, Math.Max(0, inner.Width - ts.Width - gap), inner.Height);
                }
            }
            if (control == null)
                return;
            if (control.Parent != owner)
                owner.Controls.Add(control);
            int height = HasOwnHeight(control) ? Math.Min(control.Height, inner.Height) : inner.Height;
            control.Bounds = new Rectangle(inner.X, inner.Y, inner.Width, height);
            control.Visible = true;
        }

        internal override bool KeepsSize(bool width) => base.KeepsSize(width) || !width && control != null && (HasOwnHeight(control) || control is LabelControl);

        /// <summary>A one-line editor keeps its own height.</summary>
        static bool HasOwnHeight(Control c) => c is BaseEdit edit && edit.Properties.AutoHeight && !(c is MemoEdit) && !(c is TokenEdit) && !(c is RadioGroup) && !(c is PictureEdit);

        internal override void Hide(LayoutControl owner)
        {
            owner.CaptionOf(this).Visible = false;
            if (control != null)
                control.Visible = false;
        }
    }

    /// <summary>Blank space in a layout.</summary>
    public class EmptySpaceItem : BaseLayoutItem
    {
        public EmptySpaceItem() { TextVisible = false; }

        internal override void Arrange(Rectangle cell, LayoutControl owner) { }

        internal override void Hide(LayoutControl owner) { }
    }

    /// <summary>A line between items.</summary>
    public class SimpleSeparator : BaseLayoutItem
    {
        internal override bool KeepsSize(bool width) => width ? Width < Height : Height <= Width;

        internal override void Arrange(Rectangle cell, LayoutControl owner)
        {
            Label line = owner.CaptionOf(this);
            line.Text = "";
            line.BorderStyle = BorderStyle.Fixed3D;
            line.Bounds = cell.Width >= cell.Height ? new Rectangle(cell.X, cell.Y + cell.Height / 2, cell.Width, 2) : new Rectangle(cell.X + cell.Width / 2, cell.Y, 2, cell.Height);
            line.Visible = true;
        }

        internal override void Hide(LayoutControl owner) => owner.CaptionOf(this).Visible = false;
    }

    public class LayoutGroupItemCollection : Collection<BaseLayoutItem>
    {
        readonly LayoutControlGroup group;

        internal LayoutGroupItemCollection(LayoutControlGroup group) { this.group = group; }

        public void AddRange(BaseLayoutItem[] items)
        {
            foreach (BaseLayoutItem i in items)
                Add(i);
        }

        protected override void InsertItem(int index, BaseLayoutItem item)
        {
            base.InsertItem(index, item);
            item.Parent = group;
            group.Relayout();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Parent = null;
            base.RemoveItem(index);
            group.Relayout();
        }
    }

    /// <summary>A group of items, with a captioned border unless GroupBordersVisible is false.</summary>
    public class LayoutControlGroup : BaseLayoutItem
    {
        bool groupBordersVisible = true;

        public LayoutControlGroup()
        {
            Items = new LayoutGroupItemCollection(this);
        }

        public LayoutGroupItemCollection Items { get; }
        public bool GroupBordersVisible { get => groupBordersVisible; set { groupBordersVisible = value; Relayout(); } }
        public DefaultBoolean EnableIndentsWithoutBorders { get; set; }

        internal LayoutControl OwnerControl { get; set; }

        internal override Padding DefaultPadding => OwnerControl != null && !groupBordersVisible ? new Padding(10, 10, 10, 10) : new Padding(0, 0, 0, 0);

        internal override void Arrange(Rectangle cell, LayoutControl owner)
        {
            Padding p = Padding;
            var client = new Rectangle(cell.X + p.Left, cell.Y + p.Top, cell.Width - p.Left - p.Right, cell.Height - p.Top - p.Bottom);
            GroupBox frame = owner.FrameOf(this);
            if (groupBordersVisible)
            {
                frame.Text = TextVisible ? Text : "";
                frame.Bounds = cell;
                frame.Visible = true;
                frame.SendToBack();
                client = new Rectangle(client.X + 12, client.Y + 33, client.Width - 24, client.Height - 45);
            }
            else
                frame.Visible = false;
            foreach (BaseLayoutItem item in Items)
                if (item.Visibility == LayoutVisibility.Never)
                    item.Hide(owner);
            // The items keep their order and spacing in the group's room: widths follow its width, free height goes to the items that can grow.
            var shown = ShownItems();
            Dictionary<int, int> x = Fit(Spans(shown, true), client.Width), y = Fit(Spans(shown, false), client.Height);
            foreach (var (item, place) in shown)
                item.Arrange(Rectangle.FromLTRB(client.X + x[place.Left], client.Y + y[place.Top], client.X + x[place.Right], client.Y + y[place.Bottom]), owner);
        }

        internal override bool KeepsSize(bool width) => base.KeepsSize(width) || Slices(Spans(ShownItems(), width)).All(s => s.Keeps);

        /// <summary>The shown items, each where it is once the rows that hidden items left empty are closed.</summary>
        List<(BaseLayoutItem Item, Rectangle Place)> ShownItems()
        {
            List<(int Top, int Bottom)> removed = RemovedBands();
            return Items.Where(i => i.Visibility != LayoutVisibility.Never).Select(i => (i, new Rectangle(i.Location.X,
                i.Location.Y - removed.Where(b => b.Bottom <= i.Location.Y).Sum(b => b.Bottom - b.Top), i.EffectiveSize.Width, ShownHeight(i)))).ToList();
        }

        static List<(int Start, int End, bool Keeps)> Spans(List<(BaseLayoutItem Item, Rectangle Place)> shown, bool width)
            => shown.Select(s => width ? (s.Place.Left, s.Place.Right, s.Item.KeepsSize(true)) : (s.Place.Top, s.Place.Bottom, s.Item.KeepsSize(false))).ToList();

        /// <summary>The stretches between the items' edges along one side, each kept when an item that keeps its size covers it.</summary>
        static List<(int Start, int End, bool Keeps)> Slices(List<(int Start, int End, bool Keeps)> spans)
        {
            var cuts = spans.SelectMany(s => new[] { s.Start, s.End }).Append(0).Distinct().OrderBy(c => c).ToList();
            return cuts.Zip(cuts.Skip(1), (a, b) => (a, b, spans.Any(s => s.Keeps && s.Start <= a && s.End >= b))).ToList();
        }

        /// <summary>Where each edge goes when the items are fitted into <paramref name="length"/>: the stretches not kept share the difference.</summary>
        static Dictionary<int, int> Fit(List<(int Start, int End, bool Keeps)> spans, int length)
        {
            var slices = Slices(spans);
            int free = slices.Where(s => !s.Keeps).Sum(s => s.End - s.Start);
            double scale = free == 0 ? 1 : Math.Max(0, 1 + (double)(length - spans.Select(s => s.End).DefaultIfEmpty(0).Max()) / free);
            var at = new Dictionary<int, int> { [0] = 0 };
            double position = 0;
            foreach (var (start, end, keeps) in slices)
                at[end] = (int)Math.Round(position += (end - start) * (keeps ? 1 : scale));
            return at;
        }

        /// <summary>An item's height once the rows its hidden items left empty are closed.</summary>
        static int ShownHeight(BaseLayoutItem item) => item is LayoutControlGroup g ? item.EffectiveSize.Height - g.RemovedBands().Sum(b => b.Bottom - b.Top) : item.EffectiveSize.Height;

        /// <summary>
        /// The rows (in this group's coordinates) that only hidden items fill: they take no room, and the items below them move up,
        /// as a layout closes the gap of an item whose Visibility is Never.
        /// </summary>
        internal List<(int Top, int Bottom)> RemovedBands()
        {
            var shown = new List<(int Top, int Bottom)>();
            var empty = new List<(int Top, int Bottom)>();
            foreach (BaseLayoutItem item in Items)
            {
                int top = item.Location.Y, bottom = top + item.EffectiveSize.Height;
                if (item.Visibility == LayoutVisibility.Never)
                    empty.Add((top, bottom));
                else
                {
                    int shownBottom = top + ShownHeight(item);
                    shown.Add((top, shownBottom));
                    if (shownBottom < bottom)
                        empty.Add((shownBottom, bottom));
                }
            }
            // Every boundary cuts the height into slices; a slice is removed when an empty span covers it and no shown item does.
            var cuts = empty.Concat(shown).SelectMany(b => new[] { b.Top, b.Bottom }).Distinct().OrderBy(y => y).ToList();
            var bands = new List<(int Top, int Bottom)>();
            for (int i = 0; i + 1 < cuts.Count; i++)
            {
                int a = cuts[i], b = cuts[i + 1];
                if (empty.Any(e => e.Top <= a && e.Bottom >= b) && !shown.Any(s => s.Top < b && s.Bottom > a))
                {
                    if (bands.Count > 0 && bands[bands.Count - 1].Bottom == a)
                        bands[bands.Count - 1] = (bands[bands.Count - 1].Top, b);
                    else
                        bands.Add((a, b));
                }
            }
            return bands;
        }

        internal override void Hide(LayoutControl owner)
        {
            owner.FrameOf(this).Visible = false;
            foreach (BaseLayoutItem item in Items)
                item.Hide(owner);
        }

        internal override void ScaleBy(SizeF factor)
        {
            base.ScaleBy(factor);
            foreach (BaseLayoutItem item in Items)
                item.ScaleBy(factor);
        }
    }

    public class OptionsCustomizationForm
    {
        public Rectangle DesignTimeCustomizationFormPositionAndSize { get; set; }
    }

    /// <summary>
    /// A control that lays its child controls out by the items of its Root group, fitted to its client size: each control goes where its
    /// item's Location and Size say, with the item's caption beside it, and is hidden while its item's Visibility is Never.
    /// </summary>
    public class LayoutControl : Control, ISupportInitialize, IStyleController
    {
        readonly Dictionary<BaseLayoutItem, Label> captions = new Dictionary<BaseLayoutItem, Label>();
        readonly Dictionary<LayoutControlGroup, GroupBox> frames = new Dictionary<LayoutControlGroup, GroupBox>();
        LayoutControlGroup root;
        int initCount;
        bool arranging;

        public LayoutControl()
        {
            Root = new LayoutControlGroup { GroupBordersVisible = false, TextVisible = false, Name = "Root" };
        }

        public LayoutControlGroup Root
        {
            get => root;
            set
            {
                if (root != null)
                    root.OwnerControl = null;
                root = value;
                if (root != null)
                    root.OwnerControl = this;
                RequestLayout();
            }
        }

        /// <summary>
        /// AllowCustomization is only stored, so this stub offers no way to change the layout at
        /// run time. The XtraLayout lets the user customize the layout while it is true.
        /// </summary>
        public bool AllowCustomization { get; set; }
        public OptionsCustomizationForm OptionsCustomizationForm { get; } = new OptionsCustomizationForm();

        internal void SuspendItemLayout() => initCount++;

        internal void ResumeItemLayout()
        {
            if (initCount > 0)
                initCount--;
            RequestLayout();
        }

        void ISupportInitialize.BeginInit() => SuspendItemLayout();

        void ISupportInitialize.EndInit() => ResumeItemLayout();

        internal void RequestLayout()
        {
            if (initCount == 0)
                PerformLayout();
        }

        internal Label CaptionOf(BaseLayoutItem item)
        {
            if (!captions.TryGetValue(item, out Label label))
            {
                label = new Label { AutoSize = false, AutoEllipsis = true, TextAlign = ContentAlignment.MiddleLeft, Visible = false };
                captions[item] = label;
                Controls.Add(label);
            }
            return label;
        }

        internal GroupBox FrameOf(LayoutControlGroup group)
        {
            if (!frames.TryGetValue(group, out GroupBox box))
            {
                box = new GroupBox { Visible = false, TabStop = false };
                frames[group] = box;
                Controls.Add(box);
            }
            return box;
        }

        /// <summary>When the form scales its controls (another font or screen), the items scale with them.</summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
            if (root != null && (factor.Width != 1f || factor.Height != 1f))
            {
                root.ScaleBy(factor);
                RequestLayout();
            }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (initCount > 0 || root == null || arranging)
                return;
            arranging = true;
            try
            {
                SuspendLayout();
                if (root.IsShown)
                    root.Arrange(new Rectangle(Point.Empty, ClientSize), this);
                else
                    root.Hide(this);
                foreach (var frame in frames.Values)
                    frame.SendToBack();
            }
            finally
            {
                ResumeLayout(false);
                arranging = false;
            }
        }
    }
}
