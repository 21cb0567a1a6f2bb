// Stand-in for DevExpress WinForms 22.2 (DevExpress.XtraEditors check, radio, token, picture and progress editors) on plain WinForms controls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>A check box; EditValue is the checked state.</summary>
    public class CheckEdit : BaseEdit
    {
        public CheckEdit() : this(null) { }

        internal CheckEdit(RepositoryItem item) : base(item)
        {
            Box.CheckedChanged += (s, e) =>
            {
                if (!UpdatingDisplay)
                    SetEditValue(Box.Checked);
            };
            EditValue = false;
        }

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemCheckEdit();

        public new RepositoryItemCheckEdit Properties => (RepositoryItemCheckEdit)base.Properties;

        CheckBox Box => (CheckBox)InnerControl;

        protected override Control CreateInnerControl() => new CheckBox();

        public bool Checked
        {
            get => EditValue is bool b && b;
            set => EditValue = value;
        }

        public event EventHandler CheckedChanged;

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            CheckedChanged?.Invoke(this, EventArgs.Empty);
        }

        public override string Text
        {
            get => Properties.Caption;
            set => Properties.Caption = value;
        }

        internal override void ApplyProperties()
        {
            Box.Text = Properties.Caption;
            Box.AutoCheck = !Properties.ReadOnly;
            base.ApplyProperties();
        }

        protected override void UpdateDisplay() => Box.Checked = Checked;
    }

    public class RadioGroupItemCollection : Collection<RadioGroupItem>
    {
        internal event EventHandler Changed;

        public void AddRange(RadioGroupItem[] items)
        {
            foreach (RadioGroupItem i in items)
                Add(i);
        }

        protected override void InsertItem(int index, RadioGroupItem item) { base.InsertItem(index, item); Changed?.Invoke(this, EventArgs.Empty); }

        protected override void RemoveItem(int index) { base.RemoveItem(index); Changed?.Invoke(this, EventArgs.Empty); }

        protected override void ClearItems() { base.ClearItems(); Changed?.Invoke(this, EventArgs.Empty); }
    }

    /// <summary>A group of radio buttons, one per item; EditValue is the chosen item's value.</summary>
    public class RadioGroup : BaseEdit
    {
        public RadioGroup() : this(null) { }

        internal RadioGroup(RepositoryItem item) : base(item) { }

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemRadioGroup();

        public new RepositoryItemRadioGroup Properties => (RepositoryItemRadioGroup)base.Properties;

        protected override Control CreateInnerControl() => new FlowLayoutPanel { FlowDirection = FlowDirection.LeftToRight };

        internal override void ApplyProperties()
        {
            InnerControl.Controls.Clear();
            foreach (RadioGroupItem i in Properties.Items)
            {
                RadioGroupItem item = i;
                var rb = new RadioButton { Text = i.Description, AutoSize = true, Enabled = !Properties.ReadOnly };
                rb.CheckedChanged += (s, e) =>
                {
                    if (!UpdatingDisplay && rb.Checked)
                        SetEditValue(item.Value);
                };
                InnerControl.Controls.Add(rb);
            }
            base.ApplyProperties();
        }

        protected override void UpdateDisplay()
        {
            for (int i = 0; i < Properties.Items.Count && i < InnerControl.Controls.Count; i++)
                ((RadioButton)InnerControl.Controls[i]).Checked = Equals(Properties.Items[i].Value, EditValue);
        }
    }

    /// <summary>A token: a text and the value it stands for.</summary>
    public class TokenEditToken
    {
        public TokenEditToken(string description, object value)
        {
            Description = description;
            Value = value;
        }

        public string Description { get; set; }
        public object Value { get; set; }

        public override bool Equals(object obj) => obj is TokenEditToken t && Equals(t.Value, Value);

        public override int GetHashCode() => Value?.GetHashCode() ?? 0;

        public override string ToString() => Description;
    }

    public class TokenEditTokenCollection : Collection<TokenEditToken>
    {
        internal event EventHandler Changed;

        public void AddToken(string description, object value) => Add(new TokenEditToken(description, value));

        protected override void InsertItem(int index, TokenEditToken item) { base.InsertItem(index, item); Changed?.Invoke(this, EventArgs.Empty); }

        protected override void RemoveItem(int index) { base.RemoveItem(index); Changed?.Invoke(this, EventArgs.Empty); }

        protected override void ClearItems() { base.ClearItems(); Changed?.Invoke(this, EventArgs.Empty); }
    }

    /// <summary>Tokens on a WinForms CheckedListBox: the checked tokens are the selected ones and EditValue is the list of their values.</summary>
    public class TokenEdit : BaseEdit
    {
        public TokenEdit() : this(null) { }

        internal TokenEdit(RepositoryItem item) : base(item)
        {
            List.ItemCheck += (s, e) =>
            {
                if (UpdatingDisplay)
                    return;
                var values = new List<object>();
                for (int i = 0; i < List.Items.Count; i++)
                    if (i == e.Index ? e.NewValue == CheckState.Checked : List.GetItemChecked(i))
                        values.Add(((TokenEditToken)List.Items[i]).Value);
                SetEditValue(values);
            };
        }

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemTokenEdit();

        public new RepositoryItemTokenEdit Properties => (RepositoryItemTokenEdit)base.Properties;

        CheckedListBox List => (CheckedListBox)InnerControl;

        protected override Size DefaultEditSize => new Size(150, 60);

        protected override Control CreateInnerControl() => new CheckedListBox { CheckOnClick = true };

        /// <summary>The tokens whose values are in EditValue.</summary>
        public IEnumerable<TokenEditToken> SelectedItems => Properties.Tokens.Where(t => SelectedValues.Contains(t.Value)).ToList();

        /// <summary>
        /// Here EditValue is a list of the selected token values, while the library's TokenEdit by
        /// default keeps a single string of the values joined by its separator character.
        /// </summary>
        IList<object> SelectedValues => EditValue is IEnumerable<object> values ? values.ToList() : new List<object>();

        /// <summary>Adds the token with this value to the selection.</summary>
        public void SelectItem(object value)
        {
            if (Properties.Tokens.Any(t => Equals(t.Value, value)) && !SelectedValues.Contains(value))
                SetEditValue(SelectedValues.Concat(new[] { value }).ToList());
        }

        internal override void ApplyProperties()
        {
            SuspendChoice(() =>
            {
                List.BeginUpdate();
                List.Items.Clear();
                foreach (TokenEditToken t in Properties.Tokens)
                    List.Items.Add(t);
                List.EndUpdate();
            });
            List.Enabled = !Properties.ReadOnly;
            base.ApplyProperties();
        }

        protected override void UpdateDisplay()
        {
            IList<object> values = SelectedValues;
            for (int i = 0; i < List.Items.Count; i++)
                List.SetItemChecked(i, values.Contains(((TokenEditToken)List.Items[i]).Value));
        }
    }

    /// <summary>A picture on a WinForms PictureBox; EditValue is the image or its bytes.</summary>
    public class PictureEdit : BaseEdit
    {
        public PictureEdit() : this(null) { }

        internal PictureEdit(RepositoryItem item) : base(item) { }

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemPictureEdit();

        public new RepositoryItemPictureEdit Properties => (RepositoryItemPictureEdit)base.Properties;

        PictureBox Box => (PictureBox)InnerControl;

        protected override Control CreateInnerControl() => new PictureBox();

        public Image Image
        {
            get => Box.Image;
            set => EditValue = value;
        }

        internal override void ApplyProperties()
        {
            Box.SizeMode = Properties.SizeMode == PictureSizeMode.Zoom ? PictureBoxSizeMode.Zoom : PictureBoxSizeMode.Normal;
            base.ApplyProperties();
        }

        protected override void UpdateDisplay()
        {
            if (EditValue is Image image)
                Box.Image = image;
            else if (EditValue is byte[] bytes && bytes.Length > 0)
                Box.Image = Image.FromStream(new System.IO.MemoryStream(bytes));
            else
                Box.Image = null;
        }
    }

    /// <summary>A progress bar; EditValue (or Position) is how far it is.</summary>
    public class ProgressBarControl : BaseEdit
    {
        public ProgressBarControl() : this(null) { }

        internal ProgressBarControl(RepositoryItem item) : base(item) { }

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemProgressBar();

        public new RepositoryItemProgressBar Properties => (RepositoryItemProgressBar)base.Properties;

        protected override Size DefaultEditSize => new Size(100, 18);

        protected override Control CreateInnerControl() => new ProgressBar();

        /// <summary>Shows EditValue as a percentage (0 to 100).</summary>
        protected override void UpdateDisplay()
        {
            var bar = (ProgressBar)InnerControl;
            // This stub's repository item has no Minimum or Maximum, unlike the library's. So the
            // position is clamped to the WinForms bar's own range, which is 0 to 100 unless
            // changed.
            int position = EditValue == null || EditValue is DBNull ? 0 : Convert.ToInt32(EditValue);
            bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, position));
        }
    }

    /// <summary>A progress bar that only shows that work goes on.</summary>
    public class MarqueeProgressBarControl : BaseEdit
    {
        public MarqueeProgressBarControl() : this(null) { }

        internal MarqueeProgressBarControl(RepositoryItem item) : base(item) { }

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemMarqueeProgressBar();

        public new RepositoryItemMarqueeProgressBar Properties => (RepositoryItemMarqueeProgressBar)base.Properties;

        protected override Size DefaultEditSize => new Size(100, 18);

        /// <summary>
        /// The animation speed is fixed at 50 here, while the library reads it from
        /// Properties.MarqueeAnimationSpeed, which this stub's repository item does not declare.
        /// </summary>
        protected override Control CreateInnerControl() => new ProgressBar { Style = ProgressBarStyle.Marquee, MarqueeAnimationSpeed = 50 };

        protected override void UpdateDisplay() { }
    }

    /// <summary>A WinForms CheckedListBox that raises the editor library's ItemCheck.</summary>
    public class CheckedListBoxControl : CheckedListBox, System.ComponentModel.ISupportInitialize
    {
        public IStyleController StyleController { get; set; }

        public new event Controls.ItemCheckEventHandler ItemCheck;

        /// <summary>
        /// This is raised from the WinForms OnItemCheck, before the item's checked state changes,
        /// with State holding the coming state. The library's CheckedListBoxControl raises
        /// ItemCheck after the change and uses ItemChecking for the step before it.
        /// </summary>
        protected override void OnItemCheck(System.Windows.Forms.ItemCheckEventArgs ice)
        {
            base.OnItemCheck(ice);
            ItemCheck?.Invoke(this, new Controls.ItemCheckEventArgs(ice.Index, ice.NewValue));
        }

        void System.ComponentModel.ISupportInitialize.BeginInit() { }

        void System.ComponentModel.ISupportInitialize.EndInit() { }
    }

    /// <summary>A WinForms ListBox.</summary>
    public class ListBoxControl : ListBox
    {
    }

    /// <summary>A WinForms Panel.</summary>
    public class PanelControl : Panel
    {
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public class ItemCheckEventArgs : EventArgs
    {
        public ItemCheckEventArgs(int index, CheckState state) { Index = index; State = state; }

        public int Index { get; }
        public CheckState State { get; }
    }

    public delegate void ItemCheckEventHandler(object sender, ItemCheckEventArgs e);
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemBaseProgressBar : RepositoryItem
    {
    }

    public class RepositoryItemProgressBar : RepositoryItemBaseProgressBar
    {
    }

    public class RepositoryItemMarqueeProgressBar : RepositoryItemBaseProgressBar
    {
    }
}
