/*
 * Renders SVG bytes to a bitmap colored by a skin palette, using the given skin or the default
 * look and feel, at the current display scale.
 */
using DevExpress.Skins;

using DevExpress.Utils;

using DevExpress.Utils.Svg;

using SkiaSharp;

using Image = System.Drawing.Image;

namespace Common_WinGUI
{

    public static partial class Helpers
    {
        public static class ImageHelper
        {

            public static Image? CreateImage(byte[] data, float? customScale = null, ISkinProvider? skinProvider = null)
            {
                // The render scale is the height part of ScaleUtils' scale factor.
                return new SvgBitmap(data).Render(SvgPaletteHelper.GetSvgPalette(skinProvider ?? DevExpress.LookAndFeel.UserLookAndFeel.Default, DevExpress.Utils.Drawing.ObjectState.Normal), ScaleUtils.GetScaleFactor().Height, DefaultBoolean.Default, DefaultBoolean.Default);

            }
        }
    }
}
