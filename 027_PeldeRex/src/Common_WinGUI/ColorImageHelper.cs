/*
 * Picks black or white text so it stays readable on a given background color.
 */
using System.Drawing;

namespace Common_WinGUI
{

    public static partial class Helpers
    {
        public static class ColorImageHelper
        {
            public static Color GetReadableForeColor(Color c)
            {
                if (c.A < 180)
                    return Color.Black;
                // Example: R=G=B=100 averages 100, so white is used; colors with alpha below 180
                // get black before brightness is checked.
                if (((c.R + c.B) + c.G) / 3 <= 128)
                    return Color.White;
                return Color.Black;
            }


        }

    }
}
