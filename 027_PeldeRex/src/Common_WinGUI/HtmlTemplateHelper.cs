/*
 * Sets text and background colors on elements of DevExpress HTML templates and hides elements.
 * Colors may be given as a Color, a string or an int.
 */
using Common_Extensions.Conversions;
using DevExpress.Utils.Html;
using SkiaSharp;

using SkiaSharp.Views.Desktop;

using System.Drawing;

namespace Common_WinGUI
{
    public static partial class Helpers
    {
        public static class HtmlTemplateHelper
        {


            /// <summary>
            /// A null element or color does nothing, and a color of any other type is ignored. Ints
            /// are converted through SkiaSharp, with black passed to ToColor.
            /// </summary>
            public static void SetForeColor(DxHtmlElement element, object color)
            {
                if (element is null) return;
                if (color is null) return;
                if (color is Color) element.Style.SetForeColor((Color)color);
                if (color is string) element.Style.SetForeColor(color.ToString()!);
                if (color is int) element.Style.SetForeColor(((int)color).ToColor(SKColors.Black).ToDrawingColor());
            }
            public static void SetBackColor(DxHtmlElement element, object color)
            {
                if (element is null) return;
                if (color is null) return;
                if (color is Color) element.Style.SetBackgroundColor((Color)color);
                if (color is string) element.Style.SetBackgroundColor(color.ToString()!);
                // For background ints, SKColor.Empty is passed to ToColor instead of black.
                if (color is int) element.Style.SetBackgroundColor(((int)color).ToColor(SKColor.Empty).ToDrawingColor());
            }


            /// <summary>
            /// With reserveThePlacement, CSS visibility hidden keeps the element's space; otherwise
            /// display none removes it from the layout.
            /// </summary>
            public static void HideElement(DxHtmlElement element, bool reserveThePlacement = false)
            {
                if (element is null) return;
                if (reserveThePlacement)
                    element.Style.SetVisibility(DevExpress.Utils.Html.Internal.CssVisibility.Hidden);

                else
                    element.Style.SetDisplay(DevExpress.Utils.Html.Internal.CssDisplay.None);

            }

        }
    }
}
