/*
 * A DevExpress SimpleButton whose constructor paints its background with the skin's primary fill
 * color and turns on UseBackColor so that color is shown.
 */
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace PeldeRex.UserControls
{
    public partial class ucPrimarySimpleButton : SimpleButton
    {
        public ucPrimarySimpleButton()
        {
            InitializeComponent();

            this.Appearance.BackColor = DXSkinColors.FillColors.Primary;
            this.Appearance.Options.UseBackColor = true;
        }
    }
}
