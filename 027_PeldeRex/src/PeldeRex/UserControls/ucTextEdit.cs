/*
 * Colors its text with _ForeColor, or with _NullColor while the text is empty.
 */
using DevExpress.XtraEditors;
using System;
using System.Drawing;

namespace PeldeRex.UserControls
{
    /// <summary>
    /// TextEdit that shows its text in _ForeColor and, while empty, in _NullColor.
    /// </summary>
    public class ucTextEdit : TextEdit
    {
        private Color foreColor = Color.Black;
        private Color nullColor = Color.DimGray;

        public Color _ForeColor
        {
            get { return foreColor; }
            set { foreColor = value; SetTextColor(); }
        }

        public Color _NullColor
        {
            get { return nullColor; }
            set { nullColor = value; SetTextColor(); }
        }

        public ucTextEdit()
        {
            // Recoloring on every text change keeps the color right when the box is emptied or
            // filled.
            TextChanged += (sender, e) => SetTextColor();
        }

        private void SetTextColor()
        {
            // Both color setters also call this, so a new color is applied at once.
            ForeColor = string.IsNullOrEmpty(Text) ? nullColor : foreColor;
        }
    }
}
