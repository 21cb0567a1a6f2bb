/*
 * Customises DevExpress overlay painters: the image is pinned near the top-right corner, and the
 * text is placed so its bottom edge sits 180 pixels below the image's top.
 */
using System;
using System.Drawing;
using DevExpress.Utils.Extensions;
using DevExpress.XtraSplashScreen;
using SkiaSharp;

namespace PeldeRex.UserControls
{
    public class OverlayImagePainterEx : OverlayImagePainter
    {
        Rectangle tr;

        public OverlayImagePainterEx(Image image, Image hoverImage = null, Action clickAction = null) 
            : base(image, hoverImage, clickAction) { }

        protected override Rectangle CalcImageBounds(OverlayLayeredWindowObjectInfoArgs drawArgs)
        {
            // X is the bounds width minus the image height minus 20, e.g. width 800 and height 64
            // give 716; on any exception the previous bounds are returned.
            int rightMargin = 20;

            try
            {
                tr = Image.Size.AlignWith(drawArgs.Bounds).WithY(rightMargin).WithX(drawArgs.Bounds.Width - Image.Height - rightMargin);
            }
            catch { }

            return tr;
        }
    }

    public class OverlayTextPainterEx : OverlayTextPainter
    {
        protected override Rectangle CalcTextBounds(OverlayLayeredWindowObjectInfoArgs drawArgs)
        {
            var tSize = CalcTextSize(drawArgs);
            // For example, an image top of 100 and a text height of 20 give a text Y of 260.
            return tSize.AlignWith(drawArgs.Bounds).WithY(drawArgs.ImageBounds.Top + 180 - tSize.Height);
        }
    }
}
