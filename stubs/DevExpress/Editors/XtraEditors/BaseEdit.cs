// Stand-in for DevExpress WinForms 22.2 (DevExpress.XtraEditors editors): each editor works on the plain WinForms control it resembles.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>Something whose look editors follow (a layout control).</summary>
    public interface IStyleController
    {
    }

    /// <summary>
    /// An editor: a value (<see cref="EditValue"/>) shown in a plain WinForms control that fills it, with its settings in
    /// <see cref="Properties"/>.
    /// </summary>
    public abstract class BaseEdit : Control
    {
        readonly RepositoryItem properties;
        object editValue;
        bool loaded;
        int displayLock;
        ToolTip toolTip;

        protected BaseEdit(RepositoryItem item)
        {
            // The inner control takes the focus and the tab stop; Focus() on the editor is passed on to it.
            SetStyle(ControlStyles.Selectable, false);
            properties = item ?? CreateRepositoryItem();
            InnerControl = CreateInnerControl();
            InnerControl.Dock = DockStyle.Fill;
            Controls.Add(InnerControl);
            InnerControl.KeyDown += (s, e) =>
            {
                OnKeyDown(e);
                Control top = TopLevelControl ?? Parent;
                if (!e.Handled && EnterMoveNextControl && e.KeyCode == Keys.Enter && top != null)
                {
                    top.SelectNextControl(InnerControl, true, true, true, true);
                    e.Handled = e.SuppressKeyPress = true;
                }
            };
            InnerControl.KeyUp += (s, e) => OnKeyUp(e);
            InnerControl.KeyPress += (s, e) => OnKeyPress(e);
            InnerControl.Click += (s, e) => OnClick(e);
            InnerControl.DoubleClick += (s, e) => OnDoubleClick(e);
            InnerControl.MouseDown += (s, e) => OnMouseDown(e);
            InnerControl.MouseUp += (s, e) => OnMouseUp(e);
            InnerControl.MouseClick += (s, e) => OnMouseClick(e);
            properties.PropertiesChanged += (s, e) => ApplyProperties();
            Size = DefaultEditSize;
        }

        protected virtual Size DefaultEditSize => new Size(100, 20);

        /// <summary>The WinForms control that shows the value and takes input.</summary>
        internal Control InnerControl { get; }

        /// <summary>Inside the padding, where the error icon keeps its room (Mono's docking leaves the padding out).</summary>
        public override Rectangle DisplayRectangle => new Rectangle(Padding.Left, Padding.Top, ClientSize.Width - Padding.Horizontal, ClientSize.Height - Padding.Vertical);

        protected abstract Control CreateInnerControl();

        protected virtual RepositoryItem CreateRepositoryItem() => new RepositoryItem();

        public RepositoryItem Properties => properties;

        public IStyleController StyleController { get; set; }

        public bool EnterMoveNextControl { get; set; }

        public string ToolTip
        {
            get => toolTip?.GetToolTip(InnerControl) ?? "";
            set
            {
                if (toolTip == null)
                    toolTip = new ToolTip();
                toolTip.SetToolTip(InnerControl, value);
            }
        }

        /// <summary>Holds back applying setting changes until EndUpdate.</summary>
        public void BeginUpdate() => properties.BeginUpdate();

        public void EndUpdate() => properties.EndUpdate();

        public event EventHandler EditValueChanged;

        public event ChangingEventHandler EditValueChanging;

        [Bindable(true)]
        public virtual object EditValue
        {
            get => editValue;
            set => SetEditValue(value);
        }

        /// <summary>Sets the value, lets EditValueChanging cancel it, shows it and raises EditValueChanged.</summary>
        internal bool SetEditValue(object value)
        {
            if (Equals(editValue, value))
                return false;
            var args = new ChangingEventArgs(editValue, value);
            EditValueChanging?.Invoke(this, args);
            if (args.Cancel)
            {
                RefreshDisplay();
                return false;
            }
            editValue = args.NewValue;
            RefreshDisplay();
            OnEditValueChanged();
            return true;
        }

        protected virtual void OnEditValueChanged() => EditValueChanged?.Invoke(this, EventArgs.Empty);

        /// <summary>Called once, when the editor is first created on screen.</summary>
        protected virtual void OnLoaded()
        {
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (!loaded)
            {
                loaded = true;
                ApplyProperties();
                OnLoaded();
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            InnerControl.Focus();
        }

        /// <summary>True while the display is being set from the value, so the control's change events are not taken as input.</summary>
        internal bool UpdatingDisplay => displayLock > 0;

        internal void RefreshDisplay() => SuspendChoice(UpdateDisplay);

        /// <summary>Runs <paramref name="action"/> with the inner control's change events not taken as input.</summary>
        internal void SuspendChoice(Action action)
        {
            displayLock++;
            try { action(); }
            finally { displayLock--; }
        }

        /// <summary>Shows <see cref="EditValue"/> in the inner control.</summary>
        protected abstract void UpdateDisplay();

        /// <summary>Puts the settings on the inner control.</summary>
        internal virtual void ApplyProperties()
        {
            AppearanceObject appearance = properties.Appearance;
            appearance.ApplyTo(InnerControl);
            if (properties.ReadOnly)
                properties.AppearanceReadOnly.ApplyTo(InnerControl);
            if (!string.IsNullOrEmpty(properties.AccessibleName))
                InnerControl.AccessibleName = properties.AccessibleName;
            if (!string.IsNullOrEmpty(properties.AccessibleDescription))
                InnerControl.AccessibleDescription = properties.AccessibleDescription;
            RefreshDisplay();
        }

        public override Color BackColor
        {
            get => base.BackColor;
            set { base.BackColor = value; InnerControl.BackColor = value; }
        }

        public override Color ForeColor
        {
            get => base.ForeColor;
            set { base.ForeColor = value; InnerControl.ForeColor = value; }
        }

        /// <summary>Redraws the editor; with <paramref name="refreshData"/> its value is shown again from its data.</summary>
        public void Refresh(bool refreshData)
        {
            if (refreshData)
                ApplyProperties();
            Refresh();
        }
    }

    /// <summary>A single-line text editor on a WinForms TextBox.</summary>
    public class TextEdit : BaseEdit
    {
        public TextEdit() : this(null) { }

        internal TextEdit(RepositoryItem item) : base(item)
        {
            InnerControl.TextChanged += (s, e) =>
            {
                if (!UpdatingDisplay)
                    OnInnerTextChanged();
                OnTextChanged(e);
            };
            InnerControl.KeyPress += (s, e) => FilterMaskedKey(e);
        }

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemTextEdit();

        public new RepositoryItemTextEdit Properties => (RepositoryItemTextEdit)base.Properties;

        protected override Control CreateInnerControl() => new TextBox();

        /// <summary>What was typed becomes the value.</summary>
        protected virtual void OnInnerTextChanged()
        {
            string text = InnerControl.Text;
            SetEditValue(text.Length == 0 && EditValue == null ? null : text);
        }

        public override string Text
        {
            get => InnerControl.Text;
            set => SetEditValue(value);
        }

        public bool ReadOnly
        {
            get => Properties.ReadOnly;
            set => Properties.ReadOnly = value;
        }

        public int SelectionStart
        {
            get => (InnerControl as TextBoxBase)?.SelectionStart ?? 0;
            set { if (InnerControl is TextBoxBase tb) tb.SelectionStart = value; }
        }

        protected override void UpdateDisplay()
        {
            string text = EditValue == null || EditValue is DBNull ? "" : Convert.ToString(EditValue);
            if (InnerControl.Text != text)
                InnerControl.Text = text;
        }

        void FilterMaskedKey(KeyPressEventArgs e)
        {
            if (!Properties.MaskSettings.IsNumeric || char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar) || e.KeyChar == '-')
                return;
            string sep = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            if (Properties.MaskSettings.AllowsDecimals && sep.IndexOf(e.KeyChar) >= 0)
                return;
            e.Handled = true;
        }

        internal override void ApplyProperties()
        {
            if (InnerControl is TextBox tb)
            {
                RepositoryItemTextEdit p = Properties;
                tb.ReadOnly = p.ReadOnly;
                tb.PasswordChar = p.PasswordChar;
                tb.UseSystemPasswordChar = p.UseSystemPasswordChar;
                tb.BorderStyle = p.BorderStyle == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : p.BorderStyle == BorderStyles.Simple ? System.Windows.Forms.BorderStyle.FixedSingle : System.Windows.Forms.BorderStyle.Fixed3D;
                ContentAlignment align = p.Appearance.GetAlignment(ContentAlignment.MiddleLeft);
                tb.TextAlign = (align & (ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter)) != 0 ? HorizontalAlignment.Center
                    : (align & (ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight)) != 0 ? HorizontalAlignment.Right : HorizontalAlignment.Left;
            }
            base.ApplyProperties();
        }
    }

    /// <summary>A multi-line text editor on a WinForms TextBox.</summary>
    public class MemoEdit : TextEdit
    {
        public MemoEdit() : this(null) { }

        internal MemoEdit(RepositoryItem item) : base(item) { }

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemMemoEdit();

        public new RepositoryItemMemoEdit Properties => (RepositoryItemMemoEdit)base.Properties;

        protected override Size DefaultEditSize => new Size(100, 96);

        protected override Control CreateInnerControl() => new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, AcceptsReturn = true };
    }
}
