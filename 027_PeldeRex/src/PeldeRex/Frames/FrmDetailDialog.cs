using DevExpress.XtraEditors;
using System.Windows.Forms;

namespace PeldeRex.Frames
{
    /// <summary>
    /// Shows a long text (an error's message and stack trace) in a read-only box with a Close
    /// button; the caption is the form's Text.
    /// </summary>
    public class FrmDetailDialog : XtraForm
    {
        private readonly MemoEdit tDetail;
        private readonly SimpleButton comClose;

        public FrmDetailDialog()
        {
            tDetail = new MemoEdit { Dock = DockStyle.Fill, Name = "tDetail" };
            tDetail.Properties.ReadOnly = true;
            comClose = new SimpleButton { Dock = DockStyle.Bottom, Name = "comClose", Text = "Close", DialogResult = DialogResult.Cancel };
            Controls.Add(tDetail);
            Controls.Add(comClose);
            CancelButton = comClose;
            StartPosition = FormStartPosition.CenterParent;
            Size = new System.Drawing.Size(600, 400);
        }

        public string _DetailText
        {
            get { return tDetail.Text; }
            set { tDetail.Text = value; }
        }
    }
}
