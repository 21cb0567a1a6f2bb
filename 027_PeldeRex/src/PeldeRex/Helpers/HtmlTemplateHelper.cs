/*
 * Sets the text or background color of a DevExpress HTML element from a Color, a CSS color string
 * or an int. Hides elements either keeping or dropping their layout space. A null element or color
 * makes each method return without changes.
 */
using ZalraVia.Conversions;
using DevExpress.Utils.Html;
using DevExpress.Utils.Html.Internal;
using SkiaSharp.Views.Desktop;


namespace PeldeRex.Helpers
{
    public static class HtmlTemplateHelper
    {
        public static void SetForeColor(DxHtmlElement element, object? color)
        {
            if (element == null) return;
            if (color == null) return;

            if (color is System.Drawing.Color cl)
                element.Style.SetForeColor(cl);

            if (color is string strColor)
                element.Style.SetForeColor(strColor);

            // Int colors go through ToColor with black as the fallback, whereas SetBackColor falls
            // back to SKColor.Empty.
            if (color is int intColor)
                element.Style.SetForeColor(intColor.ToColor(SkiaSharp.SKColors.Black).ToDrawingColor());
        }

        public static void SetBackColor(DxHtmlElement element, object? color)
        {
            if (element == null) return;
            if (color == null) return;

            if (color is System.Drawing.Color cl)
                element.Style.SetBackgroundColor(cl);

            if (color is string strColor)
                element.Style.SetBackgroundColor(strColor);

            if (color is int intColor)
                element.Style.SetBackgroundColor(intColor.ToColor(SkiaSharp.SKColor.Empty).ToDrawingColor());
        }


        /// <summary>
        /// reserveThePlacement true sets visibility:hidden, which keeps the element's space; false
        /// sets display:none, which collapses it.
        /// </summary>
        public static void HideElement(DxHtmlElement element, bool reserveThePlacement = false)
        {
            if (element == null) return;
            if (reserveThePlacement)
                element.Style.SetVisibility(CssVisibility.Hidden);
            else
                element.Style.SetDisplay(CssDisplay.None);
        }
    }
}
