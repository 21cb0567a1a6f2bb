/*
 * Maps a system color to its counterpart in the chart skin of the application's default DevExpress
 * look and feel, using that skin's TranslateColor.
 */
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Extensions;
using DevExpress.Utils.Menu;
using DevExpress.Utils.Svg;
using DevExpress.Utils.Design;
using System.Drawing;

namespace PeldeRex.Helpers
{
    public static class DevExpressSkinHelper
    {
        public static Color GetSkinColor(Color sysColor)
        {
            var skin = DevExpress.Skins.ChartSkins.GetSkin(DevExpress.LookAndFeel.UserLookAndFeel.Default);
            return skin.TranslateColor(sysColor);
        }
    }
}
