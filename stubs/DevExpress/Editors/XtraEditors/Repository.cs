// Stand-in for DevExpress WinForms 22.2 (DevExpress.XtraEditors.Repository): the settings an editor reads, shared by bars and grids.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>The settings of an editor; the editor built on them follows their changes.</summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        int lockCount;
        bool readOnly, autoHeight = true;
        BorderStyles borderStyle;
        string nullText = "";

        public RepositoryItem()
        {
            Appearance.Changed += (s, e) => OnPropertiesChanged();
            AppearanceReadOnly.Changed += (s, e) => OnPropertiesChanged();
        }

        internal event EventHandler PropertiesChanged;

        public string Name { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceReadOnly { get; } = new AppearanceObject();
        public bool ReadOnly { get => readOnly; set { readOnly = value; OnPropertiesChanged(); } }
        public bool AutoHeight { get => autoHeight; set { autoHeight = value; OnPropertiesChanged(); } }
        public BorderStyles BorderStyle { get => borderStyle; set { borderStyle = value; OnPropertiesChanged(); } }
        public string NullText { get => nullText; set { nullText = value ?? ""; OnPropertiesChanged(); } }
        public string AccessibleName { get; set; }
        public string AccessibleDescription { get; set; }

        public void BeginUpdate() => lockCount++;

        public void EndUpdate()
        {
            if (lockCount > 0 && --lockCount == 0)
                OnPropertiesChanged();
        }

        void ISupportInitialize.BeginInit() => BeginUpdate();

        void ISupportInitialize.EndInit() => EndUpdate();

        protected void OnPropertiesChanged()
        {
            if (lockCount == 0)
                PropertiesChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>A new editor that works on these settings (a bar item shows it).</summary>
        internal virtual BaseEdit CreateEditor() => new TextEdit(this);
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        char passwordChar;
        bool useSystemPasswordChar;
        string nullValuePrompt = "";

        public RepositoryItemTextEdit()
        {
            MaskSettings = new MaskSettings(OnPropertiesChanged);
        }

        public char PasswordChar { get => passwordChar; set { passwordChar = value; OnPropertiesChanged(); } }
        public bool UseSystemPasswordChar { get => useSystemPasswordChar; set { useSystemPasswordChar = value; OnPropertiesChanged(); } }
        public MaskSettings MaskSettings { get; }
        public string NullValuePrompt { get => nullValuePrompt; set { nullValuePrompt = value ?? ""; OnPropertiesChanged(); } }
        public bool NullValuePromptShowForEmptyValue { get; set; }
    }

    /// <summary>Mask settings set by name; a numeric mask lets only digits in.</summary>
    public class MaskSettings
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        readonly Action changed;

        internal MaskSettings(Action changed) { this.changed = changed; }

        /// <summary>
        /// Values are only stored under case-insensitive names, and only MaskManagerType and mask
        /// are ever read back, through IsNumeric and AllowsDecimals. In the library these settings
        /// make the editor apply the mask itself.
        /// </summary>
        public void Set(string name, object value)
        {
            values[name] = value;
            changed();
        }

        internal bool IsNumeric => values.TryGetValue("MaskManagerType", out object t) && t is Type type && type == typeof(DevExpress.Data.Mask.NumericMaskManager);

        /// <summary>A mask such as "n0" takes no decimal separator.</summary>
        internal bool AllowsDecimals => !(values.TryGetValue("mask", out object m) && m is string mask && mask.Length > 1 && mask.Substring(1) == "0");
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        internal override BaseEdit CreateEditor() => new MemoEdit(this);
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        TextEditStyles textEditStyle;

        public RepositoryItemButtonEdit()
        {
            Buttons.Changed += (s, e) => OnPropertiesChanged();
        }

        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public TextEditStyles TextEditStyle { get => textEditStyle; set { textEditStyle = value; OnPropertiesChanged(); } }
        public BorderStyles ButtonsStyle { get; set; }

        public event ButtonPressedEventHandler ButtonClick;

        internal void RaiseButtonClick(object sender, ButtonPressedEventArgs e) => ButtonClick?.Invoke(sender, e);

        internal override BaseEdit CreateEditor() => new ButtonEdit(this);
    }

    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        PopupFilterMode popupFilterMode;

        public PopupFilterMode PopupFilterMode { get => popupFilterMode; set { popupFilterMode = value; OnPropertiesChanged(); } }
        public AppearanceObject AppearanceDropDown { get; } = new AppearanceObject();
    }

    public class RepositoryItemLookUpEdit : RepositoryItemPopupBase
    {
        object dataSource;
        string displayMember = "", valueMember = "";

        public RepositoryItemLookUpEdit()
        {
            Columns.Changed += (s, e) => OnPropertiesChanged();
        }

        public object DataSource { get => dataSource; set { dataSource = value; OnPropertiesChanged(); } }
        public string DisplayMember { get => displayMember; set { displayMember = value ?? ""; OnPropertiesChanged(); } }
        public string ValueMember { get => valueMember; set { valueMember = value ?? ""; OnPropertiesChanged(); } }
        public LookUpColumnInfoCollection Columns { get; } = new LookUpColumnInfoCollection();
        public bool ShowHeader { get; set; } = true;
        public bool ShowFooter { get; set; } = true;

        /// <summary>The rows of the data source (a list, a table or any sequence).</summary>
        internal IList<object> GetRows()
        {
            var rows = new List<object>();
            object source = dataSource is IListSource ls ? ls.GetList() : dataSource;
            if (source is System.Collections.IEnumerable items && !(source is string))
                foreach (object row in items)
                    rows.Add(row);
            return rows;
        }

        internal object GetValue(object row) => GetMember(row, valueMember);

        internal string GetDisplayText(object row)
        {
            object v = GetMember(row, displayMember);
            return v == null ? "" : Convert.ToString(v);
        }

        static object GetMember(object row, string member)
        {
            if (row == null)
                return null;
            if (string.IsNullOrEmpty(member))
                return row;
            PropertyDescriptor prop = TypeDescriptor.GetProperties(row).Find(member, true);
            return prop?.GetValue(row);
        }

        internal override BaseEdit CreateEditor() => new LookUpEdit(this);
    }

    public class RepositoryItemColorEdit : RepositoryItemPopupBase
    {
        public Color NullColor { get; set; } = Color.Empty;

        internal override BaseEdit CreateEditor() => new ColorEdit(this);
    }

    public class RepositoryItemImageComboBox : RepositoryItemPopupBase
    {
        object smallImages, largeImages;

        public RepositoryItemImageComboBox()
        {
            Items.Changed += (s, e) => OnPropertiesChanged();
        }

        public ImageComboBoxItemCollection Items { get; } = new ImageComboBoxItemCollection();
        public object SmallImages { get => smallImages; set { smallImages = value; OnPropertiesChanged(); } }
        public object LargeImages { get => largeImages; set { largeImages = value; OnPropertiesChanged(); } }
        public object HtmlImages { get; set; }
        public HorzAlignment GlyphAlignment { get; set; }
        public DefaultBoolean ShowToolTipForTrimmedText { get; set; }

        internal override BaseEdit CreateEditor() => new ImageComboBoxEdit(this);
    }

    public class RepositoryItemDateEdit : RepositoryItemPopupBase
    {
        internal override BaseEdit CreateEditor() => new DateEdit(this);
    }

    public class RepositoryItemTimeEdit : RepositoryItemButtonEdit
    {
        internal override BaseEdit CreateEditor() => new TimeEdit(this);
    }

    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        internal override BaseEdit CreateEditor() => new SpinEdit(this);
    }

    public class RepositoryItemTokenEdit : RepositoryItem
    {
        public RepositoryItemTokenEdit()
        {
            Tokens.Changed += (s, e) => OnPropertiesChanged();
        }

        public TokenEditTokenCollection Tokens { get; } = new TokenEditTokenCollection();

        internal override BaseEdit CreateEditor() => new TokenEdit(this);
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        string caption = "";

        public string Caption { get => caption; set { caption = value ?? ""; OnPropertiesChanged(); } }

        internal override BaseEdit CreateEditor() => new CheckEdit(this);
    }

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        public RepositoryItemRadioGroup()
        {
            Items.Changed += (s, e) => OnPropertiesChanged();
        }

        public RadioGroupItemCollection Items { get; } = new RadioGroupItemCollection();

        internal override BaseEdit CreateEditor() => new RadioGroup(this);
    }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
        PictureSizeMode sizeMode;

        public PictureSizeMode SizeMode { get => sizeMode; set { sizeMode = value; OnPropertiesChanged(); } }
        public CameraMenuItemVisibility ShowCameraMenuItem { get; set; }

        internal override BaseEdit CreateEditor() => new PictureEdit(this);
    }

    public class RepositoryItemCollection : System.Collections.ObjectModel.Collection<RepositoryItem>
    {
        public void AddRange(RepositoryItem[] items)
        {
            foreach (RepositoryItem i in items)
                Add(i);
        }
    }
}
