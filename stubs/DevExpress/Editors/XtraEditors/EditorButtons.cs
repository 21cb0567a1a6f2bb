// Stand-in for DevExpress WinForms 22.2 (DevExpress.XtraEditors.Controls): editor buttons, lookup columns and event arguments.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Svg;

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Combo, Glyph, Plus, Ellipsis, Search, OK, Strikeout, Redo, Remove, Up, Down, Next, Delete, Close, Cancel, Options }
    public enum BorderStyles { Default, NoBorder, Simple }
    public enum TextEditStyles { Standard, HideTextEditor }
    public enum PaintStyles { Default, Light }
    public enum PictureSizeMode { Clip, Zoom }
    public enum CameraMenuItemVisibility { Auto }

    /// <summary>A button shown at the right of a button editor.</summary>
    public class EditorButton
    {
        ButtonPredefines kind;
        string caption = "";
        bool enabled = true, visible = true;

        public EditorButton() : this(ButtonPredefines.Ellipsis) { }

        public EditorButton(ButtonPredefines kind)
        {
            this.kind = kind;
            ImageOptions = new EditorButtonImageOptions();
            ImageOptions.Changed += (s, e) => OnChanged();
        }

        /// <summary>
        /// This constructor drops isLeft, the hovered, pressed and disabled appearances, superTip
        /// and toolTipAnchor, while the library's EditorButton keeps them (it has an IsLeft
        /// property, for one).
        /// </summary>
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft,
            EditorButtonImageOptions imageOptions, KeyShortcut shortcut, AppearanceObject appearance, AppearanceObject appearanceHovered,
            AppearanceObject appearancePressed, AppearanceObject appearanceDisabled, string toolTip, object tag, object superTip, ToolTipAnchor toolTipAnchor)
        {
            this.kind = kind;
            this.caption = caption ?? "";
            Width = width;
            this.enabled = enabled;
            this.visible = visible;
            ImageOptions = imageOptions ?? new EditorButtonImageOptions();
            ImageOptions.Changed += (s, e) => OnChanged();
            Shortcut = shortcut;
            Appearance = appearance ?? new SerializableAppearanceObject();
            ToolTip = toolTip;
            Tag = tag;
        }

        internal event EventHandler Changed;

        public ButtonPredefines Kind { get => kind; set { kind = value; OnChanged(); } }
        public string Caption { get => caption; set { caption = value ?? ""; OnChanged(); } }
        public bool Enabled { get => enabled; set { enabled = value; OnChanged(); } }
        public bool Visible { get => visible; set { visible = value; OnChanged(); } }
        public int Width { get; set; } = -1;
        public EditorButtonImageOptions ImageOptions { get; }
        public KeyShortcut Shortcut { get; set; }
        public AppearanceObject Appearance { get; } = new SerializableAppearanceObject();
        public string ToolTip { get; set; }
        public object Tag { get; set; }

        void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);

        /// <summary>The text drawn on the button when it has no image.</summary>
        internal string GlyphText
        {
            get
            {
                if (caption.Length > 0)
                    return caption;
                switch (kind)
                {
                    case ButtonPredefines.Combo: case ButtonPredefines.Down: return "\u25BE";
                    case ButtonPredefines.Up: return "\u25B4";
                    case ButtonPredefines.Plus: return "+";
                    case ButtonPredefines.Ellipsis: return "...";
                    case ButtonPredefines.Search: return "?";
                    case ButtonPredefines.OK: return "\u2713";
                    case ButtonPredefines.Delete: case ButtonPredefines.Remove: return "-";
                    case ButtonPredefines.Close: case ButtonPredefines.Cancel: case ButtonPredefines.Strikeout: return "\u00D7";
                    case ButtonPredefines.Redo: return "\u21BB";
                    case ButtonPredefines.Next: return ">";
                    case ButtonPredefines.Options: return "\u2261";
                    default: return "";
                }
            }
        }
    }

    /// <summary>The image of an editor button.</summary>
    public class EditorButtonImageOptions
    {
        Image image;
        SvgImage svgImage;

        internal event EventHandler Changed;

        public Image Image { get => image; set { image = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public SvgImage SvgImage { get => svgImage; set { svgImage = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public Size SvgImageSize { get; set; }

        internal Image GetImage()
        {
            if (image != null)
                return image;
            if (svgImage != null)
                return svgImage.Render(SvgImageSize.IsEmpty ? new Size(16, 16) : SvgImageSize);
            return null;
        }
    }

    public class EditorButtonCollection : Collection<EditorButton>
    {
        internal event EventHandler Changed;

        public void AddRange(EditorButton[] buttons)
        {
            foreach (EditorButton b in buttons)
                Add(b);
        }

        protected override void InsertItem(int index, EditorButton item)
        {
            base.InsertItem(index, item);
            item.Changed += ItemChanged;
            OnChanged();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Changed -= ItemChanged;
            base.RemoveItem(index);
            OnChanged();
        }

        protected override void ClearItems()
        {
            foreach (EditorButton b in this)
                b.Changed -= ItemChanged;
            base.ClearItems();
            OnChanged();
        }

        void ItemChanged(object sender, EventArgs e) => OnChanged();

        void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);
    }

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button) { Button = button; }

        public EditorButton Button { get; }
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public class ChangingEventArgs : CancelEventArgs
    {
        public ChangingEventArgs(object oldValue, object newValue) { OldValue = oldValue; NewValue = newValue; }

        public object OldValue { get; }
        public object NewValue { get; set; }
    }

    public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);

    /// <summary>One column of a lookup's drop-down list.</summary>
    public class LookUpColumnInfo
    {
        public LookUpColumnInfo(string fieldName, string caption)
        {
            FieldName = fieldName;
            Caption = caption;
            Visible = true;
        }

        /// <summary>
        /// This constructor ignores allowSort, while the library's LookUpColumnInfo keeps it in its
        /// AllowSort property.
        /// </summary>
        public LookUpColumnInfo(string fieldName, string caption, int width, FormatType formatType, string formatString, bool visible,
            HorzAlignment alignment, ColumnSortOrder sortOrder, DefaultBoolean allowSort)
        {
            FieldName = fieldName;
            Caption = caption;
            Width = width;
            FormatType = formatType;
            FormatString = formatString;
            Visible = visible;
            Alignment = alignment;
            SortOrder = sortOrder;
        }

        public string FieldName { get; set; }
        public string Caption { get; set; }
        public int Width { get; set; }
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; }
        public bool Visible { get; set; }
        public HorzAlignment Alignment { get; set; }
        public ColumnSortOrder SortOrder { get; set; }
    }

    public class LookUpColumnInfoCollection : Collection<LookUpColumnInfo>
    {
        internal event EventHandler Changed;

        public void AddRange(LookUpColumnInfo[] columns)
        {
            foreach (LookUpColumnInfo c in columns)
                Add(c);
        }

        protected override void InsertItem(int index, LookUpColumnInfo item) { base.InsertItem(index, item); Changed?.Invoke(this, EventArgs.Empty); }

        protected override void RemoveItem(int index) { base.RemoveItem(index); Changed?.Invoke(this, EventArgs.Empty); }

        protected override void ClearItems() { base.ClearItems(); Changed?.Invoke(this, EventArgs.Empty); }
    }

    /// <summary>One entry of an image combo box: text, value and image index.</summary>
    public class ImageComboBoxItem
    {
        public ImageComboBoxItem(string description, object value, int imageIndex)
        {
            Description = description;
            Value = value;
            ImageIndex = imageIndex;
        }

        public string Description { get; set; }
        public object Value { get; set; }
        public int ImageIndex { get; set; }

        public override string ToString() => Description;
    }

    public class ImageComboBoxItemCollection : Collection<ImageComboBoxItem>
    {
        internal event EventHandler Changed;

        public void Add(string description, object value, int imageIndex) => Add(new ImageComboBoxItem(description, value, imageIndex));

        public void AddRange(ImageComboBoxItem[] items)
        {
            foreach (ImageComboBoxItem i in items)
                Add(i);
        }

        protected override void InsertItem(int index, ImageComboBoxItem item) { base.InsertItem(index, item); Changed?.Invoke(this, EventArgs.Empty); }

        protected override void RemoveItem(int index) { base.RemoveItem(index); Changed?.Invoke(this, EventArgs.Empty); }

        protected override void ClearItems() { base.ClearItems(); Changed?.Invoke(this, EventArgs.Empty); }
    }

    /// <summary>One choice of a radio group.</summary>
    public class RadioGroupItem
    {
        public RadioGroupItem(object value, string description) { Value = value; Description = description; }

        public object Value { get; set; }
        public string Description { get; set; }
    }
}
