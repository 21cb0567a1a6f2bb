using System.Windows.Forms;

namespace Common_DbSpecification
{
    public partial class FrmEncoder : Form
    {
        public FrmEncoder()
        {
            InitializeComponent();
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
