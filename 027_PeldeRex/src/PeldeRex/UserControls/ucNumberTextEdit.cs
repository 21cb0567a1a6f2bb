/*
 * Limits a ucTextEdit to number entry by filtering keys in a KeyDown handler that the constructor
 * attaches. Digits from the top row and the number pad pass, as do Space when allowed and a fixed
 * set of editing and arrow keys. Every other key press is suppressed. KeyCodeIsNumber checks a
 * similar key list as a static test that needs no instance.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace PeldeRex.UserControls {
    public partial class ucNumberTextEdit : ucTextEdit {

        /// <summary>
        /// Hidden stops the designer from writing this flag into InitializeComponent, so a value
        /// other than false has to be set in code after construction. The same holds for the three
        /// flags below.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool _AllowSpace { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool _AllowDot { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool _AllowComma { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool _AllowSemiColon { get; set; }

        public ucNumberTextEdit() {
            InitializeComponent();
            // The filter hooks this control's own KeyDown, so every instance applies it without
            // any wiring by the host.
            KeyDown += UcNumberTextEdit_KeyDown;
        }

        /// <summary>
        /// The test uses only KeyCode, so modifiers are not checked: a digit key held with Shift
        /// still passes. With _AllowSpace false the Space term is true, so Space is suppressed.
        /// With it true the term is false for Space, so Space passes. Home, End, Enter and the
        /// minus key are not listed, so they are suppressed too.
        /// </summary>
        private void UcNumberTextEdit_KeyDown(object? sender, KeyEventArgs e) {
            if (e.KeyCode != Keys.D1 &&
                 e.KeyCode != Keys.D2 &&
                 e.KeyCode != Keys.D3 &&
                 e.KeyCode != Keys.D4 &&
                 e.KeyCode != Keys.D5 &&
                 e.KeyCode != Keys.D6 &&
                 e.KeyCode != Keys.D7 &&
                 e.KeyCode != Keys.D8 &&
                 e.KeyCode != Keys.D9 &&
                 e.KeyCode != Keys.D0 &&
                 e.KeyCode != Keys.NumPad0 &&
                 e.KeyCode != Keys.NumPad1 &&
                 e.KeyCode != Keys.NumPad2 &&
                 e.KeyCode != Keys.NumPad3 &&
                 e.KeyCode != Keys.NumPad4 &&
                 e.KeyCode != Keys.NumPad5 &&
                 e.KeyCode != Keys.NumPad6 &&
                 e.KeyCode != Keys.NumPad7 &&
                 e.KeyCode != Keys.NumPad8 &&
                 e.KeyCode != Keys.NumPad9 &&
                 (!_AllowSpace || e.KeyCode != Keys.Space) &&
             e.KeyCode != Keys.Delete &&
             e.KeyCode != Keys.Back &&
             e.KeyCode != Keys.Tab &&
             e.KeyCode != Keys.Up &&
             e.KeyCode != Keys.Down &&
             e.KeyCode != Keys.Left &&
             e.KeyCode != Keys.Right &&
             e.KeyCode != Keys.Insert) {
                // SuppressKeyPress also marks the event handled and keeps the KeyPress event and
                // the character from reaching the editor.
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// Unlike the KeyDown filter, this ignores _AllowSpace and returns false for Space. It
        /// returns true for digits and for the same editing and arrow keys, so a true result does
        /// not mean the key was a digit.
        /// </summary>
        public static bool KeyCodeIsNumber(Keys keyCode) {
            return keyCode == Keys.D1 ||
                     keyCode == Keys.D2 ||
                     keyCode == Keys.D3 ||
                     keyCode == Keys.D4 ||
                     keyCode == Keys.D5 ||
                     keyCode == Keys.D6 ||
                     keyCode == Keys.D7 ||
                     keyCode == Keys.D8 ||
                     keyCode == Keys.D9 ||
                     keyCode == Keys.D0 ||
                     keyCode == Keys.NumPad0 ||
                     keyCode == Keys.NumPad1 ||
                     keyCode == Keys.NumPad2 ||
                     keyCode == Keys.NumPad3 ||
                     keyCode == Keys.NumPad4 ||
                     keyCode == Keys.NumPad5 ||
                     keyCode == Keys.NumPad6 ||
                     keyCode == Keys.NumPad7 ||
                     keyCode == Keys.NumPad8 ||
                     keyCode == Keys.NumPad9 ||
                     keyCode == Keys.Delete ||
                     keyCode == Keys.Back ||
                     keyCode == Keys.Tab ||
                     keyCode == Keys.Up ||
                     keyCode == Keys.Down ||
                     keyCode == Keys.Left ||
                     keyCode == Keys.Right ||
                    keyCode == Keys.Insert;
        }
    }
}
