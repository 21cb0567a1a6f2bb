/*
 * A fixed-size modal dialog, built in code, that asks for an existing input file. The edit box's
 * button opens a file dialog and copies the chosen path into the box, and a path can also be typed
 * directly. OK checks that the file exists before closing with DialogResult.OK, while Cancel or
 * Escape closes with DialogResult.Cancel. Callers read the path from _InputFile after ShowDialog
 * returns.
 */
using System;
using DevExpress.XtraEditors;

namespace R_Func_Executer
{
    /// <summary>
    /// Asks for the input file of a run. OK closes with DialogResult.OK once a file that exists is
    /// chosen; Cancel closes with DialogResult.Cancel.
    /// </summary>
    public class FrmChooseInputFile : Form
    {
        private ButtonEdit tInputFile;
        private SimpleButton bOK;
        private SimpleButton bCancel;
        private OpenFileDialog openFileDialog1;

        /// <summary>
        /// This reads the box text live, so after Cancel it still returns whatever was typed or
        /// picked; check the dialog result first.
        /// </summary>
        public string _InputFile => tInputFile.Text;

        public FrmChooseInputFile()
        {
            tInputFile = new ButtonEdit();
            bOK = new SimpleButton();
            bCancel = new SimpleButton();
            openFileDialog1 = new OpenFileDialog();

            tInputFile.Name = "tInputFile";
            tInputFile.Location = new Point(12, 12);
            tInputFile.Size = new Size(410, 20);
            tInputFile.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            tInputFile.ButtonClick += tInputFile_ButtonClick;

            bOK.Name = "bOK";
            bOK.Text = "OK";
            bOK.Location = new Point(266, 44);
            bOK.Size = new Size(75, 23);
            bOK.Click += bOK_Click;

            bCancel.Name = "bCancel";
            bCancel.Text = "Cancel";
            bCancel.Location = new Point(347, 44);
            bCancel.Size = new Size(75, 23);
            // Because the Cancel button has a DialogResult, clicking it closes the modal form
            // without any handler.
            bCancel.DialogResult = DialogResult.Cancel;

            ClientSize = new Size(434, 79);
            Controls.Add(tInputFile);
            Controls.Add(bOK);
            Controls.Add(bCancel);
            // Enter runs the same existence check as clicking OK, and Escape acts as Cancel.
            AcceptButton = bOK;
            CancelButton = bCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FrmChooseInputFile";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Choose the input file";
        }

        private void tInputFile_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                tInputFile.Text = openFileDialog1.FileName;
            }
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            // An empty or malformed path also fails File.Exists, so in that case the dialog stays
            // open after the message.
            if (!File.Exists(tInputFile.Text))
            {
                MessageBox.Show("Input file not exists. Choose the right file and try again", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Setting DialogResult on a modal form closes it.
            DialogResult = DialogResult.OK;
        }
    }
}
