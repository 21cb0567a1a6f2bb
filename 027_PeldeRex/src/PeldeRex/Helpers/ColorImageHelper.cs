/*
 * Picks black or white text for a background: colors with alpha below 180 get black, otherwise a
 * plain average of the three channels picks the contrasting color.
 */
using System.Drawing;

namespace PeldeRex.Helpers
{
    public static class ColorImageHelper
    {
        public static Color GetReadableForeColor(Color c)
        {
            // اگر رنگ شفافیت دارد
            if (c.A < 180)
                return Color.Black;

            // محاسبه روشنایی (میانگین ساده)
            int luminance = (c.R + c.B + c.G) / 3;
            const int THRESHOLD_DARK = 128;
            // Integer average at or below 128 counts as dark, so RGB 100,150,130 averages 380/3 =
            // 126 and gets white.
            if (luminance <= THRESHOLD_DARK)
                return Color.White;
            return Color.Black;
        }
    }
}
