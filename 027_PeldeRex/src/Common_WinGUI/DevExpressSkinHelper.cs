/*
 * Maps a system color to its counterpart in the chart skin of the application's default look and
 * feel.
 */
using DevExpress.LookAndFeel;
using DevExpress.Skins;

using System.Drawing;

namespace Common_WinGUI
{

    public static partial class Helpers
    {
        public static class DevExpressSkinHelper
        {
            public static Color GetSkinColor(Color sysColor)
            {
                ISkinProvider skin = ChartSkins.GetSkin(UserLookAndFeel.Default);
                Color newColor = skin.TranslateColor(sysColor);
                return newColor;
            }
        }
    }
}
