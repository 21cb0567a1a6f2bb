// Stand-in for DevExpress WinForms 22.2 (DevExpress.XtraEditors button and drop-down editors): a TextBox or ComboBox with plain buttons at its right.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public enum PopupFilterMode { StartsWith, Contains }

    /// <summary>A text editor with buttons at its right; a click raises ButtonClick with the button pressed.</summary>
    public class ButtonEdit : TextEdit
    {
        readonly Panel buttonPanel = new Panel { Dock = DockStyle.Right, Width = 0 };

        public ButtonEdit() : this(null) { }

        internal ButtonEdit(RepositoryItem item) : base(item)
        {
            Controls.Add(buttonPanel);
        }

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemButtonEdit();

        public new RepositoryItemButtonEdit Properties => (RepositoryItemButtonEdit)base.Properties;

        /// <summary>Whether the inner control draws this button itself (a ComboBox's drop-down arrow).</summary>
        internal virtual bool DrawsOwnButton(EditorButton button) => false;

        public event ButtonPressedEventHandler ButtonClick;

        protected virtual void OnClickButton(EditorButton button)
        {
            var args = new ButtonPressedEventArgs(button);
            Properties.RaiseButtonClick(this, args);
            ButtonClick?.Invoke(this, args);
        }

        internal override void ApplyProperties()
        {
            if (InnerControl is TextBox tb)
            {
                base.ApplyProperties();
                tb.ReadOnly = Properties.ReadOnly || Properties.TextEditStyle == TextEditStyles.HideTextEditor;
            }
            else
                base.ApplyProperties();
            BuildButtons();
        }

        void BuildButtons()
        {
            buttonPanel.SuspendLayout();
            foreach (Control c in buttonPanel.Controls.Cast<Control>().ToList())
                c.Dispose();
            int width = 0;
            foreach (EditorButton eb in Properties.Buttons.Reverse())
            {
                if (!eb.Visible || DrawsOwnButton(eb))
                    continue;
                Image image = eb.ImageOptions.GetImage();
                var b = new EditorButtonControl
                {
                    Dock = DockStyle.Left,
                    Enabled = eb.Enabled && Enabled,
                    Image = image,
                    Text = image == null ? eb.GlyphText : "",
                    Width = eb.Width > 0 ? eb.Width : image != null ? image.Width + 8 : 22,
                    Tag = eb
                };
                b.Click += (s, e) => OnClickButton(eb);
                buttonPanel.Controls.Add(b);
                width += b.Width;
            }
            buttonPanel.Width = width;
            buttonPanel.ResumeLayout();
        }
    }

    /// <summary>A small push button drawn with its glyph text or image centred (a plain Button clips text at this size).</summary>
    internal class EditorButtonControl : Control
    {
        bool pressed;

        public EditorButtonControl()
        {
            SetStyle(ControlStyles.Selectable, false);
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
        }

        public Image Image { get; set; }

        protected override void OnMouseDown(MouseEventArgs e) { pressed = true; Invalidate(); base.OnMouseDown(e); }

        protected override void OnMouseUp(MouseEventArgs e) { pressed = false; Invalidate(); base.OnMouseUp(e); }

        protected override void OnPaint(PaintEventArgs e)
        {
            ControlPaint.DrawButton(e.Graphics, ClientRectangle, !Enabled ? ButtonState.Inactive : pressed ? ButtonState.Pushed : ButtonState.Normal);
            if (Image != null)
                e.Graphics.DrawImage(Image, (Width - Image.Width) / 2, (Height - Image.Height) / 2, Image.Width, Image.Height);
            else
                TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, Enabled ? ForeColor : SystemColors.GrayText,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding | TextFormatFlags.SingleLine);
        }
    }

    /// <summary>An editor with a drop-down.</summary>
    public class PopupBaseEdit : ButtonEdit
    {
        public PopupBaseEdit() : this(null) { }

        internal PopupBaseEdit(RepositoryItem item) : base(item) { }

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemPopupBase();

        public new RepositoryItemPopupBase Properties => (RepositoryItemPopupBase)base.Properties;
    }

    /// <summary>
    /// A lookup on a WinForms ComboBox: it offers the data source's rows by DisplayMember and gives back the chosen row's ValueMember as
    /// EditValue.
    /// </summary>
    public class LookUpEdit : PopupBaseEdit
    {
        List<object> rows = new List<object>();

        public LookUpEdit() : this(null) { }

        internal LookUpEdit(RepositoryItem item) : base(item)
        {
            Combo.SelectedIndexChanged += (s, e) =>
            {
                if (!UpdatingDisplay && Combo.SelectedIndex >= 0)
                    SetEditValue(Properties.GetValue(rows[Combo.SelectedIndex]));
            };
            Combo.Validating += (s, e) => TakeTypedText();
            Combo.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) TakeTypedText(); };
        }

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemLookUpEdit();

        public new RepositoryItemLookUpEdit Properties => (RepositoryItemLookUpEdit)base.Properties;

        ComboBox Combo => (ComboBox)InnerControl;

        /// <summary>
        /// The drop-down here is a plain ComboBox list holding one display text per row;
        /// DevExpress's LookUpEdit drops down a grid popup with columns instead.
        /// </summary>
        protected override Control CreateInnerControl() => new ComboBox { DropDownStyle = ComboBoxStyle.DropDown, IntegralHeight = false };

        internal override bool DrawsOwnButton(EditorButton button) => button.Kind == ButtonPredefines.Combo;

        /// <summary>The row whose value is the current EditValue, or null.</summary>
        public object GetSelectedDataRow()
        {
            int index = IndexOfValue(EditValue);
            return index < 0 ? null : rows[index];
        }

        /// <summary>The shown text; empty while NullText stands for no value.</summary>
        public override string Text
        {
            get => Combo.Text == Properties.NullText && IndexOfValue(EditValue) < 0 ? "" : Combo.Text;
            set
            {
                int index = rows.FindIndex(r => Properties.GetDisplayText(r) == value);
                SetEditValue(index >= 0 ? Properties.GetValue(rows[index]) : ComboBoxMode && !string.IsNullOrEmpty(value) ? value : null);
            }
        }

        /// <summary>
        /// A lookup over plain values (no ValueMember or DisplayMember) with an editable text works as a combo box: text typed that is not in
        /// the list becomes the value.
        /// </summary>
        bool ComboBoxMode => Properties.TextEditStyle == TextEditStyles.Standard && Properties.ValueMember.Length == 0 && Properties.DisplayMember.Length == 0;

        protected override void OnInnerTextChanged()
        {
            // Typed text is matched against the rows when the editor is left or Enter is pressed.
        }

        void TakeTypedText()
        {
            if (UpdatingDisplay || Properties.ReadOnly)
                return;
            string text = Combo.Text;
            if (text == Properties.NullText || text.Length == 0)
            {
                if (Combo.SelectedIndex < 0)
                    SetEditValue(null);
                RefreshDisplay();
                return;
            }
            int index = rows.FindIndex(r => string.Equals(Properties.GetDisplayText(r), text, StringComparison.CurrentCultureIgnoreCase));
            if (index < 0 && !ComboBoxMode)
                index = rows.FindIndex(r => Properties.PopupFilterMode == PopupFilterMode.Contains
                    ? Properties.GetDisplayText(r).IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0
                    : Properties.GetDisplayText(r).StartsWith(text, StringComparison.CurrentCultureIgnoreCase));
            // When no row matches, ComboBoxMode keeps the typed text as EditValue; DevExpress's
            // LookUpEdit takes text that is not in its list only when a ProcessNewValue handler
            // adds it.
            if (index >= 0)
                SetEditValue(Properties.GetValue(rows[index]));
            else if (ComboBoxMode)
                SetEditValue(text);
            RefreshDisplay();
        }

        int IndexOfValue(object value)
        {
            if (value == null || value is DBNull)
                return -1;
            int index = rows.FindIndex(r => Equals(Properties.GetValue(r), value));
            if (index < 0)
                index = rows.FindIndex(r => string.Equals(Convert.ToString(Properties.GetValue(r)), Convert.ToString(value)));
            return index;
        }

        internal override void ApplyProperties()
        {
            rows = Properties.GetRows().ToList();
            RefillList();
            Combo.DropDownStyle = Properties.TextEditStyle == TextEditStyles.HideTextEditor || Properties.ReadOnly ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            Combo.Enabled = !Properties.ReadOnly;
            Properties.AppearanceDropDown.ApplyTo(Combo);
            base.ApplyProperties();
        }

        void RefillList()
        {
            // Filling the list is not a choice: the selection it moves is not taken as input.
            SuspendChoice(() =>
            {
                Combo.BeginUpdate();
                Combo.Items.Clear();
                foreach (object row in rows)
                    Combo.Items.Add(Properties.GetDisplayText(row));
                Combo.EndUpdate();
            });
        }

        protected override void UpdateDisplay()
        {
            int index = IndexOfValue(EditValue);
            if (Combo.SelectedIndex != index)
                Combo.SelectedIndex = index;
            if (index < 0 && Combo.DropDownStyle == ComboBoxStyle.DropDown)
                Combo.Text = ComboBoxMode && EditValue != null && !(EditValue is DBNull) ? Convert.ToString(EditValue) : Properties.NullText;
        }
    }

    /// <summary>A drop-down of items each with a text, a value and an image, on a WinForms ComboBox.</summary>
    public class ImageComboBoxEdit : PopupBaseEdit
    {
        public ImageComboBoxEdit() : this(null) { }

        internal ImageComboBoxEdit(RepositoryItem item) : base(item)
        {
            Combo.SelectedIndexChanged += (s, e) =>
            {
                if (!UpdatingDisplay && Combo.SelectedIndex >= 0)
                    SetEditValue(Properties.Items[Combo.SelectedIndex].Value);
            };
            Combo.DrawItem += DrawItem;
        }

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemImageComboBox();

        public new RepositoryItemImageComboBox Properties => (RepositoryItemImageComboBox)base.Properties;

        ComboBox Combo => (ComboBox)InnerControl;

        protected override Control CreateInnerControl() => new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DrawMode = DrawMode.OwnerDrawFixed };

        internal override bool DrawsOwnButton(EditorButton button) => button.Kind == ButtonPredefines.Combo;

        protected override void OnInnerTextChanged() { }

        internal override void ApplyProperties()
        {
            Combo.BeginUpdate();
            Combo.Items.Clear();
            foreach (ImageComboBoxItem i in Properties.Items)
                Combo.Items.Add(i);
            Combo.EndUpdate();
            Combo.Enabled = !Properties.ReadOnly;
            base.ApplyProperties();
        }

        protected override void UpdateDisplay()
        {
            int index = -1;
            for (int i = 0; i < Properties.Items.Count; i++)
                if (Equals(Properties.Items[i].Value, EditValue) || (EditValue != null && Convert.ToString(Properties.Items[i].Value) == Convert.ToString(EditValue)))
                {
                    index = i;
                    break;
                }
            if (Combo.SelectedIndex != index)
                Combo.SelectedIndex = index;
        }

        Image GetImage(int index)
        {
            object images = Properties.SmallImages ?? Properties.LargeImages;
            if (index < 0)
                return null;
            if (images is ImageList list && index < list.Images.Count)
                return list.Images[index];
            if (images is DevExpress.Utils.ImageCollection collection && index < collection.Images.Count)
                return collection.Images[index];
            return null;
        }

        void DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
            {
                var item = (ImageComboBoxItem)Combo.Items[e.Index];
                int x = e.Bounds.X + 2;
                Image image = GetImage(item.ImageIndex);
                if (image != null)
                {
                    int h = Math.Min(image.Height, e.Bounds.Height);
                    e.Graphics.DrawImage(image, x, e.Bounds.Y + (e.Bounds.Height - h) / 2, h * image.Width / Math.Max(1, image.Height), h);
                    x += h * image.Width / Math.Max(1, image.Height) + 4;
                }
                TextRenderer.DrawText(e.Graphics, item.Description, e.Font, new Point(x, e.Bounds.Y + 1), e.ForeColor);
            }
            e.DrawFocusRectangle();
        }
    }

    /// <summary>A colour picker: the button opens the WinForms colour dialog; EditValue is the colour.</summary>
    internal class ColorEdit : PopupBaseEdit
    {
        /// <summary>
        /// The class is internal and has only this internal constructor in the stub, so code
        /// outside cannot create it, unlike DevExpress, whose ColorEdit is public with a public
        /// constructor.
        /// </summary>
        internal ColorEdit(RepositoryItem item) : base(item) { }

        public new RepositoryItemColorEdit Properties => (RepositoryItemColorEdit)base.Properties;

        protected override void OnInnerTextChanged() { }

        protected override void OnClickButton(EditorButton button)
        {
            // Clicking the button opens the WinForms ColorDialog in the stub; DevExpress's
            // ColorEdit drops down its own colour palette instead.
            using (var dialog = new ColorDialog { Color = EditValue is Color c ? c : Color.Empty })
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    EditValue = dialog.Color;
            base.OnClickButton(button);
        }

        internal override void ApplyProperties()
        {
            base.ApplyProperties();
            ((TextBox)InnerControl).ReadOnly = true;
        }

        protected override void UpdateDisplay()
        {
            Color color = EditValue is Color c ? c : Properties.NullColor;
            InnerControl.BackColor = color.IsEmpty ? SystemColors.Window : color;
            InnerControl.Text = color.IsEmpty ? "" : color.IsNamedColor ? color.Name : ColorTranslator.ToHtml(color);
        }
    }

    /// <summary>A date editor on a WinForms DateTimePicker.</summary>
    public class DateEdit : PopupBaseEdit
    {
        public DateEdit() : this(null) { }

        internal DateEdit(RepositoryItem item) : base(item)
        {
            Picker.ValueChanged += (s, e) => { if (!UpdatingDisplay) SetEditValue(Picker.Value); };
        }

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemDateEdit();

        public new RepositoryItemDateEdit Properties => (RepositoryItemDateEdit)base.Properties;

        DateTimePicker Picker => (DateTimePicker)InnerControl;

        /// <summary>
        /// A cleared check box stands for no date in the stub; DevExpress's DateEdit shows empty
        /// text and drops down a calendar.
        /// </summary>
        protected override Control CreateInnerControl() => new DateTimePicker { Format = DateTimePickerFormat.Short, ShowCheckBox = true, Checked = false };

        internal override bool DrawsOwnButton(EditorButton button) => button.Kind == ButtonPredefines.Combo;

        protected override void OnInnerTextChanged() { }

        public DateTime DateTime
        {
            get => EditValue is DateTime d ? d : DateTime.MinValue;
            set => EditValue = value;
        }

        public override string Text
        {
            get => EditValue is DateTime ? Picker.Text : "";
            set => EditValue = DateTime.TryParse(value, out DateTime d) ? (object)d : null;
        }

        protected override void UpdateDisplay()
        {
            if (EditValue is DateTime d && d >= Picker.MinDate && d <= Picker.MaxDate)
            {
                Picker.Value = d;
                Picker.Checked = true;
            }
            else
                Picker.Checked = false;
        }
    }

    /// <summary>A time editor on a WinForms DateTimePicker showing the time.</summary>
    public class TimeEdit : ButtonEdit
    {
        public TimeEdit() : this(null) { }

        internal TimeEdit(RepositoryItem item) : base(item)
        {
            Picker.ValueChanged += (s, e) => { if (!UpdatingDisplay) SetEditValue(Picker.Value); };
        }

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemTimeEdit();

        public new RepositoryItemTimeEdit Properties => (RepositoryItemTimeEdit)base.Properties;

        DateTimePicker Picker => (DateTimePicker)InnerControl;

        protected override Control CreateInnerControl() => new DateTimePicker { Format = DateTimePickerFormat.Time, ShowUpDown = true };

        protected override void OnInnerTextChanged() { }

        public DateTime Time
        {
            get => EditValue is DateTime d ? d : DateTime.MinValue;
            set => EditValue = value;
        }

        protected override void UpdateDisplay()
        {
            if (EditValue is DateTime d && d >= Picker.MinDate && d <= Picker.MaxDate)
                Picker.Value = d;
        }
    }

    /// <summary>A number editor on a WinForms NumericUpDown.</summary>
    public class SpinEdit : ButtonEdit
    {
        public SpinEdit() : this(null) { }

        internal SpinEdit(RepositoryItem item) : base(item)
        {
            Spin.ValueChanged += (s, e) => { if (!UpdatingDisplay) SetEditValue(Spin.Value); };
        }

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemSpinEdit();

        public new RepositoryItemSpinEdit Properties => (RepositoryItemSpinEdit)base.Properties;

        NumericUpDown Spin => (NumericUpDown)InnerControl;

        /// <summary>
        /// The spin box is always created with two decimal places over the whole decimal range;
        /// DevExpress's SpinEdit takes its limits, step and whether it holds fractions (MinValue,
        /// MaxValue, Increment, IsFloatValue) from its Properties.
        /// </summary>
        protected override Control CreateInnerControl() => new NumericUpDown { Minimum = decimal.MinValue, Maximum = decimal.MaxValue, DecimalPlaces = 2 };

        protected override void OnInnerTextChanged() { }

        public decimal Value
        {
            get => EditValue == null || EditValue is DBNull ? 0m : Convert.ToDecimal(EditValue);
            set => EditValue = value;
        }

        protected override void UpdateDisplay() => Spin.Value = Value;
    }
}
