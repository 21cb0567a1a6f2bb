// Stand-in for DevExpress WinForms 22.2 (DevExpress.XtraBars): bars shown as WinForms ToolStrips in their dock controls, items raising ItemClick.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public enum BarDockStyle { None, Top, Bottom }
    public enum BarCanDockStyle { All, Bottom }
    public enum BarItemVisibility { Always, Never }
    public enum BarItemPaintStyle { Standard, CaptionGlyph }
    public enum BarLinkUserDefines { None, PaintStyle, Width }

    public class BarShortcut
    {
        public BarShortcut(Keys key) { Key = key; }

        public Keys Key { get; }
    }

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, LinkPersistInfo link) { Item = item; Link = link; }

        public BarItem Item { get; }
        public LinkPersistInfo Link { get; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class BarItemImageOptions
    {
        internal event EventHandler Changed;
        SvgImage svgImage;
        Image image;

        public SvgImage SvgImage { get => svgImage; set { svgImage = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public Image Image { get => image; set { image = value; Changed?.Invoke(this, EventArgs.Empty); } }

        /// <summary>
        /// SVG glyphs are drawn at a fixed 16×16 with no skin palette or DPI scaling in this stub,
        /// unlike DevExpress, which colours and scales SVG glyphs to the skin and screen.
        /// </summary>
        internal Image GetImage() => image ?? svgImage?.Render(new Size(16, 16));
    }

    /// <summary>A command or text on a bar; each link to it shows as a ToolStrip item that follows its Caption, Enabled and Visibility.</summary>
    public abstract class BarItem : Component
    {
        readonly List<ToolStripItem> shown = new List<ToolStripItem>();
        string caption = "";
        bool enabled = true;
        BarItemVisibility visibility;

        protected BarItem()
        {
            ImageOptions.Changed += (s, e) => UpdateShown();
        }

        public string Caption { get => caption; set { caption = value ?? ""; UpdateShown(); } }
        public bool Enabled { get => enabled; set { enabled = value; UpdateShown(); } }
        public BarItemVisibility Visibility { get => visibility; set { visibility = value; UpdateShown(); } }
        public int Id { get; set; }
        public string Name { get; set; }
        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();
        public BarShortcut ItemShortcut { get; set; }
        public BarManager Manager { get; internal set; }

        public event ItemClickEventHandler ItemClick;

        internal void PerformClick(LinkPersistInfo link) => ItemClick?.Invoke(this, new ItemClickEventArgs(this, link));

        /// <summary>Makes the ToolStrip item for one link.</summary>
        internal ToolStripItem CreateShown(LinkPersistInfo link, bool inMenu)
        {
            ToolStripItem item = CreateToolStripItem(link, inMenu);
            item.Click += (s, e) => PerformClick(link);
            item.Tag = link;
            shown.Add(item);
            Apply(item);
            return item;
        }

        protected abstract ToolStripItem CreateToolStripItem(LinkPersistInfo link, bool inMenu);

        void UpdateShown()
        {
            foreach (ToolStripItem item in shown)
                Apply(item);
        }

        protected virtual void Apply(ToolStripItem item)
        {
            var link = (LinkPersistInfo)item.Tag;
            item.Enabled = enabled;
            item.Visible = visibility != BarItemVisibility.Never && link.Visible;
            if (!(item is ToolStripControlHost))
            {
                // A doubled && becomes a literal & and a single & is dropped, so "Save && &Close"
                // shows as "Save & Close". No access key comes from the caption in this stub,
                // unlike DevExpress, where the letter after a single & is the item's mnemonic.
                item.Text = caption.Replace("&&", "\u0001").Replace("&", "").Replace("\u0001", "&");
                item.Image = ImageOptions.GetImage();
                item.DisplayStyle = item.Image == null ? ToolStripItemDisplayStyle.Text
                    : link.PaintStyle == BarItemPaintStyle.CaptionGlyph || item is ToolStripMenuItem ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Image;
            }
        }
    }

    public class BarButtonItem : BarItem
    {
        protected override ToolStripItem CreateToolStripItem(LinkPersistInfo link, bool inMenu) => inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
    }

    public class BarStaticItem : BarItem
    {
        public BorderStyles Border { get; set; }

        protected override ToolStripItem CreateToolStripItem(LinkPersistInfo link, bool inMenu)
        {
            var label = new ToolStripStatusLabel();
            if (Border != BorderStyles.NoBorder)
                label.BorderSides = ToolStripStatusLabelBorderSides.All;
            return label;
        }
    }

    /// <summary>An editor on a bar, made from its Edit repository item; EditValue is the editor's value.</summary>
    public class BarEditItem : BarItem
    {
        readonly List<BaseEdit> editors = new List<BaseEdit>();
        object editValue;

        public RepositoryItem Edit { get; set; }

        public object EditValue
        {
            get => editValue;
            set
            {
                if (Equals(editValue, value))
                    return;
                editValue = value;
                foreach (BaseEdit editor in editors)
                    editor.EditValue = value;
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler EditValueChanged;

        protected override ToolStripItem CreateToolStripItem(LinkPersistInfo link, bool inMenu)
        {
            BaseEdit editor = (Edit ?? new RepositoryItemTextEdit()).CreateEditor();
            editor.EditValue = editValue;
            editor.EditValueChanged += (s, e) => EditValue = editor.EditValue;
            editors.Add(editor);
            editor.Width = link.Width > 0 ? link.Width : 100;
            return new ToolStripControlHost(editor) { AutoSize = false, Width = editor.Width, ToolTipText = Caption };
        }

        protected override void Apply(ToolStripItem item)
        {
            base.Apply(item);
            ((ToolStripControlHost)item).Control.Enabled = Enabled;
        }
    }

    /// <summary>One link of an item on a bar or menu.</summary>
    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) : this(item, false) { }

        public LinkPersistInfo(BarItem item, bool beginGroup)
        {
            Item = item;
            BeginGroup = beginGroup;
            Visible = true;
        }

        public LinkPersistInfo(BarLinkUserDefines userDefines, BarItem item, BarItemPaintStyle paintStyle) : this(item)
        {
            PaintStyle = paintStyle;
        }

        /// <summary>
        /// The userDefines, caption, mostRecentlyUsed and keyTip arguments are ignored in this
        /// stub, unlike DevExpress, where the link keeps them and a link caption can replace the
        /// item's.
        /// </summary>
        public LinkPersistInfo(BarLinkUserDefines userDefines, BarItem item, string caption, bool beginGroup, bool mostRecentlyUsed, bool visible, int width)
            : this(item, beginGroup)
        {
            Visible = visible;
            Width = width;
        }

        public LinkPersistInfo(BarLinkUserDefines userDefines, BarItem item, string caption, bool beginGroup, bool mostRecentlyUsed, bool visible, int width, string keyTip, BarItemPaintStyle paintStyle)
            : this(userDefines, item, caption, beginGroup, mostRecentlyUsed, visible, width)
        {
            PaintStyle = paintStyle;
        }

        public BarItem Item { get; }
        public bool BeginGroup { get; }
        public bool Visible { get; }
        public int Width { get; }
        public BarItemPaintStyle PaintStyle { get; }
    }

    public class LinksInfo : Collection<LinkPersistInfo>
    {
        public void AddRange(LinkPersistInfo[] links)
        {
            foreach (LinkPersistInfo l in links)
                Add(l);
        }
    }

    public class OptionsBar
    {
        public bool AllowQuickCustomization { get; set; } = true;
        public bool DrawDragBorder { get; set; } = true;
        public bool UseWholeRow { get; set; }
    }

    /// <summary>A tool bar or status bar: its links are shown in the dock control of its DockStyle.</summary>
    public class Bar
    {
        public string BarName { get; set; }
        public string Text { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; }
        public BarCanDockStyle CanDockStyle { get; set; }
        public LinksInfo LinksPersistInfo { get; } = new LinksInfo();
        public OptionsBar OptionsBar { get; } = new OptionsBar();

        internal ToolStrip Strip { get; set; }
    }

    public class BarsCollection : Collection<Bar>
    {
        public void AddRange(Bar[] bars)
        {
            foreach (Bar b in bars)
                Add(b);
        }
    }

    public class BarItemsCollection : Collection<BarItem>
    {
        readonly BarManager manager;

        internal BarItemsCollection(BarManager manager) { this.manager = manager; }

        public void AddRange(BarItem[] items)
        {
            foreach (BarItem i in items)
                Add(i);
        }

        protected override void InsertItem(int index, BarItem item)
        {
            base.InsertItem(index, item);
            item.Manager = manager;
        }
    }

    /// <summary>The space at one side of a form where bars are shown.</summary>
    public class BarDockControl : Control
    {
        public BarManager Manager { get; set; }
    }

    /// <summary>Holds the bars of a form or user control, shows them when initialised, and runs item shortcuts while the form has focus.</summary>
    public class BarManager : Component, ISupportInitialize, IMessageFilter
    {
        bool filterAdded;

        public BarManager() { Items = new BarItemsCollection(this); }

        public BarManager(IContainer container) : this() { container?.Add(this); }

        public BarsCollection Bars { get; } = new BarsCollection();
        public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();
        public BarItemsCollection Items { get; }
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public Control Form { get; set; }
        public int MaxItemId { get; set; }
        public Bar StatusBar { get; set; }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() => ShowBars();

        void ShowBars()
        {
            foreach (Bar bar in Bars)
            {
                if (bar.Strip != null)
                    continue;
                DockStyle dock = bar.DockStyle == BarDockStyle.Bottom ? DockStyle.Bottom : DockStyle.Top;
                BarDockControl host = DockControls.FirstOrDefault(d => d.Dock == dock);
                // Bars get a hidden grip and are fixed in their dock control; DockCol, DockRow,
                // CanDockStyle and OptionsBar are ignored in this stub, unlike DevExpress, where
                // bars can be dragged, floated and re-docked.
                ToolStrip strip = bar == StatusBar ? new StatusStrip { SizingGrip = false } : new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
                strip.Dock = DockStyle.Fill;
                strip.Text = bar.Text;
                foreach (LinkPersistInfo link in bar.LinksPersistInfo)
                {
                    if (link.BeginGroup && strip.Items.Count > 0)
                        strip.Items.Add(new ToolStripSeparator());
                    strip.Items.Add(link.Item.CreateShown(link, false));
                }
                bar.Strip = strip;
                if (host != null)
                {
                    host.Controls.Add(strip);
                    host.Height = strip.PreferredSize.Height;
                }
                else
                    Form?.Controls.Add(strip);
            }
            if (!filterAdded && Items.Any(i => i.ItemShortcut != null))
            {
                Application.AddMessageFilter(this);
                filterAdded = true;
            }
        }

        bool IMessageFilter.PreFilterMessage(ref Message m)
        {
            const int WM_KEYDOWN = 0x100, WM_SYSKEYDOWN = 0x104;
            if ((m.Msg != WM_KEYDOWN && m.Msg != WM_SYSKEYDOWN) || Form == null || Form.IsDisposed || !Form.ContainsFocus)
                return false;
            Keys key = ((Keys)(long)m.WParam & Keys.KeyCode) | Control.ModifierKeys;
            BarItem item = Items.FirstOrDefault(i => i.ItemShortcut != null && i.ItemShortcut.Key == key && i.Enabled && i.Visibility != BarItemVisibility.Never);
            if (item == null)
                return false;
            item.PerformClick(null);
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && filterAdded)
            {
                Application.RemoveMessageFilter(this);
                filterAdded = false;
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>A context menu of bar items, shown as a WinForms ContextMenuStrip.</summary>
    public class PopupMenu : Component, ISupportInitialize
    {
        ContextMenuStrip menu;

        public PopupMenu() { }

        public PopupMenu(IContainer container) { container?.Add(this); }

        public LinksInfo LinksPersistInfo { get; } = new LinksInfo();
        public BarManager Manager { get; set; }
        public string Name { get; set; }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }

        public void ShowPopup(Point screenPoint)
        {
            if (menu == null)
            {
                menu = new ContextMenuStrip();
                foreach (LinkPersistInfo link in LinksPersistInfo)
                {
                    if (link.BeginGroup && menu.Items.Count > 0)
                        menu.Items.Add(new ToolStripSeparator());
                    menu.Items.Add(link.Item.CreateShown(link, true));
                }
            }
            menu.Show(screenPoint);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                menu?.Dispose();
            base.Dispose(disposing);
        }
    }
}
