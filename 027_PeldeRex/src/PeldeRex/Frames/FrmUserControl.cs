using DevExpress.XtraEditors;
using System.Windows.Forms;

namespace PeldeRex.Frames
{
    /// <summary>
    /// A dialog that hosts one user control, sized to it; the control closes it by setting its
    /// ParentForm's DialogResult.
    /// </summary>
    public class FrmUserControl : XtraForm
    {
        public FrmUserControl(string title, Control userControl)
        {
            Text = title ?? "";
            ClientSize = userControl.Size;
            userControl.Dock = DockStyle.Fill;
            Controls.Add(userControl);
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
