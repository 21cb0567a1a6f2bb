/*
 * A ButtonEdit used as a password box. Its editor button flips _ShowText, and _ShowText switches
 * PasswordChar between no mask and a bullet. When _JustNumber is set, a KeyPress filter drops
 * every typed character except control keys, digits and the separators enabled by the _Allow
 * flags.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System.ComponentModel;
using System.Windows.Forms;

namespace PeldeRex.UserControls
{
    /// <summary>
    /// Password box: the text is masked until _ShowText is set (its button toggles it). With
    /// _JustNumber only digits, plus the characters the _Allow flags name, can be typed.
    /// </summary>
    public class ucPasswordTextEdit : ButtonEdit
    {
        private bool showText;
        private bool showButton = true;

        public bool _AllowSpace { get; set; }
        public bool _AllowDot { get; set; }
        public bool _AllowComma { get; set; }
        public bool _AllowSemiColon { get; set; }
        public bool _JustNumber { get; set; }
        public int _IconHeight { get; set; } = 12;

        public bool _ShowText
        {
            get { return showText; }
            set
            {
                showText = value;
                // UseSystemPasswordChar is switched off so that PasswordChar alone decides the
                // masking. '\0' shows the text in plain form.
                Properties.UseSystemPasswordChar = false;
                Properties.PasswordChar = value ? '\0' : '•';
            }
        }

        public bool _ShowButton
        {
            get { return showButton; }
            set
            {
                showButton = value;
                // Only the buttons present at this moment are shown or hidden; buttons added later
                // keep their own visibility.
                foreach (EditorButton b in Properties.Buttons)
                    b.Visible = value;
            }
        }

        public ucPasswordTextEdit()
        {
            ButtonClick += (sender, e) => _ShowText = !_ShowText;
            KeyPress += UcPasswordTextEdit_KeyPress;
        }

        private void UcPasswordTextEdit_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Control characters such as Backspace and every digit always pass. With _JustNumber
            // off, nothing is filtered at all.
            if (!_JustNumber || char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar))
                return;
            if ((_AllowSpace && e.KeyChar == ' ') || (_AllowDot && e.KeyChar == '.') ||
                (_AllowComma && e.KeyChar == ',') || (_AllowSemiColon && e.KeyChar == ';'))
                return;
            // Marking the event handled drops the keystroke, so a letter typed with _JustNumber on
            // never reaches the text.
            e.Handled = true;
        }
    }
}
