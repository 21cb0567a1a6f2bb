using System.Windows.Forms;
using ZalraVia.EncryptionHelper;

namespace JallaRel
{
    public partial class FrmEncoder : Form
    {
        public FrmEncoder()
        {
            InitializeComponent();
            // The designer gives the Encode and Decode buttons no handler: each fills the other box
            // with the same Encode/Decode the settings use for stored passwords.
            comEncode.Click += (s, e) => tEncodedPassword.Text = tPassword.Text.Encode();
            comDecode.Click += (s, e) => tPassword.Text = tEncodedPassword.Text.Decode();
        }

        /// <summary>
        /// Both copy handlers skip empty boxes, since Clipboard.SetText throws on null or empty
        /// text.
        /// </summary>
        private void tPassword_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (!string.IsNullOrEmpty(this.tPassword.Text))
                Clipboard.SetText(this.tPassword.Text);
            MessageBox.Show("");
        }

        private void tEncodedPassword_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (!string.IsNullOrEmpty(this.tEncodedPassword.Text))
                Clipboard.SetText(this.tEncodedPassword.Text);

        }
    }
}
