/*
 * Shows a message box form with a caption, a wrapped message, an optional icon and one to three
 * buttons. The constructor builds the controls, then passes the icon and button choice to two
 * write-only properties that set the picture, the button captions and each button's result. Each
 * button keeps its result in its Tag. The shared click handler copies that Tag into the form's
 * DialogResult and closes the form, so the caller reads the choice from DialogResult.
 */
using System;
using System.Windows.Forms;

namespace PeldeRex.Frames
{
    public partial class FrmTouchMessageBox : DevExpress.XtraEditors.XtraForm
    {

        /// <summary>
        /// Maps a standard button set onto the three designer buttons, which sit right to left:
        /// comBtn1 rightmost, comBtn2 in the middle, comBtn3 leftmost. Each case sets the captions,
        /// stores the matching DialogResult in each visible button's Tag, and sets Enter and Escape
        /// through AcceptButton and CancelButton.
        /// </summary>
        System.Windows.Forms.MessageBoxButtons _Bottons
        {
            set
            {
                switch (value)
                {
                    // Retry goes to the rightmost button and is the Enter default. Abort goes to
                    // the leftmost button and is what Escape triggers.
                    case MessageBoxButtons.AbortRetryIgnore:
                        comBtn1.Text = Properties.Resources.FrmTouchMessageBox_Retry;
                        comBtn2.Text = Properties.Resources.FrmTouchMessageBox_Ignore;
                        comBtn3.Text = Properties.Resources.FrmTouchMessageBox_Abort;

                        comBtn1.Tag = DialogResult.Retry;
                        comBtn2.Tag = DialogResult.Ignore;
                        comBtn3.Tag = DialogResult.Abort;

                        this.AcceptButton = this.comBtn1;
                        this.CancelButton = this.comBtn3;

                        break;
                    // With one button, Enter and Escape both press OK. The two unused buttons are
                    // hidden.
                    case MessageBoxButtons.OK:
                        comBtn1.Text = Properties.Resources.FrmTouchMessageBox_OK;
                        comBtn1.Tag = DialogResult.OK;
                        this.AcceptButton = this.comBtn1;
                        this.CancelButton = this.comBtn1;
                        comBtn2.Visible = false;
                        comBtn3.Visible = false;
                        break;
                    // In the two-button cases, comBtn3 is hidden. Escape moves to comBtn2, which
                    // carries the negative answer.
                    case MessageBoxButtons.OKCancel:
                        comBtn1.Text = Properties.Resources.FrmTouchMessageBox_OK;
                        comBtn2.Text = Properties.Resources.FrmTouchMessageBox_Cancel;

                        comBtn1.Tag = DialogResult.OK;
                        comBtn2.Tag = DialogResult.Cancel;
                        comBtn3.Visible = false;
                        this.AcceptButton = this.comBtn1;
                        this.CancelButton = this.comBtn2;
                        break;
                    case MessageBoxButtons.RetryCancel:
                        comBtn1.Text = Properties.Resources.FrmTouchMessageBox_Retry;
                        comBtn2.Text = Properties.Resources.FrmTouchMessageBox_Cancel;

                        comBtn1.Tag = DialogResult.Retry;
                        comBtn2.Tag = DialogResult.Cancel;
                        comBtn3.Visible = false;
                        this.AcceptButton = this.comBtn1;
                        this.CancelButton = this.comBtn2;
                        break;
                    case MessageBoxButtons.YesNo:
                        comBtn1.Text = Properties.Resources.FrmTouchMessageBox_Yes;
                        comBtn2.Text = Properties.Resources.FrmTouchMessageBox_No;
                        comBtn1.Tag = DialogResult.Yes;
                        comBtn2.Tag = DialogResult.No;
                        comBtn3.Visible = false;
                        this.AcceptButton = this.comBtn1;
                        this.CancelButton = this.comBtn2;

                        break;
                    case MessageBoxButtons.YesNoCancel:
                        comBtn1.Text = Properties.Resources.FrmTouchMessageBox_Yes;
                        comBtn2.Text = Properties.Resources.FrmTouchMessageBox_No;
                        comBtn3.Text = Properties.Resources.FrmTouchMessageBox_Cancel;
                        comBtn1.Tag = DialogResult.Yes;
                        comBtn2.Tag = DialogResult.No;
                        comBtn3.Tag = DialogResult.Cancel;
                        this.AcceptButton = this.comBtn1;
                        this.CancelButton = this.comBtn3;
                        break;
                    // Any other value leaves the designer captions and no Tags. A click then
                    // closes the form without this handler setting DialogResult.
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Error, Information, Warning and Question each get their own image. MessageBoxIcon's
        /// alias members (Hand, Stop, Asterisk, Exclamation) share values with these, so they land
        /// in the same cases.
        /// </summary>
        System.Windows.Forms.MessageBoxIcon _Icon
        {
            set
            {
                switch (value)
                {
                    case MessageBoxIcon.Error:
                        pictureBox1.Image = PeldeRex.Properties.Resources.Stop;
                        break;
                    case MessageBoxIcon.Information:
                        pictureBox1.Image = PeldeRex.Properties.Resources.Info;
                        break;
                    case MessageBoxIcon.Warning:
                        pictureBox1.Image = PeldeRex.Properties.Resources.warning;
                        break;
                    case MessageBoxIcon.Question:
                        pictureBox1.Image = PeldeRex.Properties.Resources.questionMark;
                        break;
                    case MessageBoxIcon.None:
                        this.pictureBox1.Visible = false;
                        break;
                    // An unmatched icon hides the picture box, the same as None.
                    default:
                        this.pictureBox1.Visible = false;
                        break;
                }

            }
        }

        /// <summary>
        /// The property setters use controls created by InitializeComponent, so it must run first.
        /// Without it, the setters would hit null fields.
        /// </summary>
        public FrmTouchMessageBox(string caption, string message, System.Windows.Forms.MessageBoxButtons btns, System.Windows.Forms.MessageBoxIcon icons)
        {
            InitializeComponent();
            this._Icon = icons;
            this._Bottons = btns;
            this.Text = caption;
            // This replaces the designer's placeholder label text. The label wraps the message
            // inside a fixed area.
            this.labelControl1.Text = message;
        }
        /// <summary>
        /// All three buttons share this handler. The pressed button's Tag decides the result.
        /// </summary>
        void comBtn_Click(object sender, EventArgs e)
        {
            if (sender is DevExpress.XtraEditors.SimpleButton)
            {
                DevExpress.XtraEditors.SimpleButton b = (DevExpress.XtraEditors.SimpleButton)sender;
                // A button whose Tag is not a DialogResult still closes the form below, leaving
                // DialogResult as it was.
                if (b.Tag is DialogResult)
                {
                    this.DialogResult = (DialogResult)b.Tag;
                }
                this.Close();
            }
        }
    }
}
