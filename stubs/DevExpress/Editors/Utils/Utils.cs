// Stand-in for DevExpress WinForms 22.2 (DevExpress.Utils): only the types and members the project calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum ToolTipAnchor { Default }
    public enum FormatType { None, DateTime }
    public enum Locations { Default, Top }
    public enum SvgImageColorizationMode { Default, None, CurrentColor }

    /// <summary>How a value is shown: its kind and format string.</summary>
    public class FormatInfo
    {
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; } = "";
    }

    /// <summary>A key combination that runs a button.</summary>
    public class KeyShortcut
    {
        public KeyShortcut(Keys key) { Key = key; }

        public Keys Key { get; }
    }

    public struct PointFloat
    {
        public PointFloat(float x, float y) { X = x; Y = y; }

        public float X { get; set; }
        public float Y { get; set; }
    }

    public static class ScaleUtils
    {
        /// <summary>The screen's scale against 96 dpi.</summary>
        public static SizeF GetScaleFactor()
        {
            using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
                return new SizeF(g.DpiX / 96f, g.DpiY / 96f);
        }
    }

    /// <summary>The images a designer stored for an image list, as a serialized stream.</summary>
    [Serializable]
    public class ImageCollectionStreamer
    {
        public ImageCollectionStreamer(Image[] images) { Images = images ?? new Image[0]; }

        internal Image[] Images { get; }
    }

    /// <summary>A list of images picked by index, kept in a WinForms ImageList.</summary>
    public class ImageCollection : Component, ISupportInitialize
    {
        readonly ImageList list = new ImageList { ColorDepth = ColorDepth.Depth32Bit };

        public ImageCollection() { }

        public ImageCollection(IContainer container) { container?.Add(this); }

        public Size ImageSize { get => list.ImageSize; set => list.ImageSize = value; }

        public ImageCollectionStreamer ImageStream
        {
            get => new ImageCollectionStreamer(list.Images.Cast<Image>().ToArray());
            set
            {
                list.Images.Clear();
                if (value != null)
                    list.Images.AddRange(value.Images);
            }
        }

        public ImageList.ImageCollection Images => list.Images;

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                list.Dispose();
            base.Dispose(disposing);
        }
    }
}

namespace DevExpress.Utils.Extensions
{
    public static class RectangleExtensions
    {
        /// <summary>A rectangle of this size centred in <paramref name="bounds"/>.</summary>
        public static Rectangle AlignWith(this Size size, Rectangle bounds)
            => new Rectangle(bounds.X + (bounds.Width - size.Width) / 2, bounds.Y + (bounds.Height - size.Height) / 2, size.Width, size.Height);

        public static Rectangle WithX(this Rectangle rect, int x) => new Rectangle(x, rect.Y, rect.Width, rect.Height);

        public static Rectangle WithY(this Rectangle rect, int y) => new Rectangle(rect.X, y, rect.Width, rect.Height);
    }
}

namespace DevExpress.Utils.Drawing
{
    public enum ObjectState { Normal }
}

namespace DevExpress.Utils.Taskbar.Core
{
    public enum TaskbarButtonProgressMode { NoProgress }
}

// Namespaces the project's files import without using a type from them.
namespace DevExpress.Utils.Menu { internal static class NamespaceMarker { } }
namespace DevExpress.Utils.Design { internal static class NamespaceMarker { } }
namespace DevExpress.Utils.Editors { internal static class NamespaceMarker { } }
namespace DevExpress.Mvvm.Native { internal static class NamespaceMarker { } }
namespace DevExpress.XtraDialogs { internal static class NamespaceMarker { } }
namespace DevExpress.XtraLayout.Customization { internal static class NamespaceMarker { } }
