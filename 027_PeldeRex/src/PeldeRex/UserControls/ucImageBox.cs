using DevExpress.XtraEditors;
using System.Drawing;
using System.Windows.Forms;

namespace PeldeRex.UserControls
{
    /// <summary>
    /// Picture box of an entity's image; _Image is the picture shown in picMain (null when none).
    /// </summary>
    public class ucImageBox : XtraUserControl
    {
        public PictureEdit picMain;

        public ucImageBox()
        {
            picMain = new PictureEdit { Dock = DockStyle.Fill, Name = "picMain" };
            picMain.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            Controls.Add(picMain);
        }

        public Image _Image
        {
            get { return picMain.Image; }
            set { picMain.Image = value; }
        }
    }
}
