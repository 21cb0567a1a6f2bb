// Stand-in for DevExpress WinForms 22.2 (DevExpress.Drawing): only the members the project calls.
using System;

namespace DevExpress.Drawing
{
    [Flags]
    public enum DXFontStyle
    {
        Regular = 0,
        Bold = 1,
        Italic = 2,
        Underline = 4,
        Strikeout = 8
    }

    /// <summary>Font description of a report control.</summary>
    public class DXFont
    {
        public DXFont(string name, float size) : this(name, size, DXFontStyle.Regular) { }

        public DXFont(string name, float size, DXFontStyle style)
        {
            Name = name;
            Size = size;
            Style = style;
        }

        public string Name { get; }
        public float Size { get; }
        public DXFontStyle Style { get; }

        internal System.Drawing.Font ToFont()
        {
            var family = string.IsNullOrEmpty(Name) ? System.Drawing.SystemFonts.DefaultFont.FontFamily.Name : Name;
            return new System.Drawing.Font(family, Size, (System.Drawing.FontStyle)(int)Style);
        }
    }

    /// <summary>Page margins in report units (hundredths of an inch).</summary>
    public class DXMargins
    {
        public DXMargins(float left, float right, float top, float bottom)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
        }

        public float Left { get; set; }
        public float Right { get; set; }
        public float Top { get; set; }
        public float Bottom { get; set; }
    }
}
