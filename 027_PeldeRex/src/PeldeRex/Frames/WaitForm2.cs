using DevExpress.XtraWaitForm;
using System.Windows.Forms;

namespace PeldeRex.Frames
{
    /// <summary>
    /// The wait form of the splash screen manager: one progress panel.
    /// </summary>
    public class WaitForm2 : WaitForm
    {
        private readonly ProgressPanel progressPanel1;

        public WaitForm2()
        {
            progressPanel1 = new ProgressPanel { Dock = DockStyle.Fill, Name = "progressPanel1" };
            Controls.Add(progressPanel1);
        }
    }
}
