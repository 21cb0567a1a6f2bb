/*
 * Renders SVG bytes into a bitmap. It uses the palette of the given skin provider, or of the
 * default look and feel when none is given, and the height of the current scale factor.
 */
using System.Drawing;

using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Extensions;
using DevExpress.Utils.Menu;
using DevExpress.Utils.Svg;


namespace PeldeRex.Helpers
{
    public static class ImageHelper
    {
        public static Image CreateImage(byte[] data, float? customScale = null, ISkinProvider? skinProvider = null)
        {
            var svg = new SvgBitmap(data);

            return svg.Render(
                SvgPaletteHelper.GetSvgPalette(skinProvider ?? UserLookAndFeel.Default, ObjectState.Normal), ScaleUtils.GetScaleFactor().Height, DefaultBoolean.Default, DefaultBoolean.Default);
        }
    }
}
