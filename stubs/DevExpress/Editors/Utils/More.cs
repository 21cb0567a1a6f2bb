// Stand-in for DevExpress WinForms 22.2 (DevExpress.Utils.Helpers, .Html, .Layout): only the members the project calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Helpers
{
    public enum IconSizeType { Small, Medium }

    public static class FileSystemHelper
    {
        /// <summary>The shell icon of a file, drawn at <paramref name="size"/>.</summary>
        public static Image GetImage(string path, IconSizeType sizeType, Size size)
        {
            using (Icon icon = Icon.ExtractAssociatedIcon(path))
                return new Bitmap(icon.ToBitmap(), size);
        }
    }

    /// <summary>File icons by extension, each made once.</summary>
    public class FileSystemImageCache
    {
        readonly Dictionary<string, Image> images = new Dictionary<string, Image>(StringComparer.OrdinalIgnoreCase);

        public static FileSystemImageCache Cache { get; } = new FileSystemImageCache();

        public Image GetFileExtensionImage(string extension, IconSizeType sizeType, Size size)
        {
            string key = extension + "|" + size.Width + "x" + size.Height;
            if (!images.TryGetValue(key, out Image image))
            {
                // Every extension gets the Windows logo icon here and sizeType is ignored, whereas
                // DevExpress gives the shell icon registered for the extension.
                image = new Bitmap(SystemIcons.WinLogo.ToBitmap(), size);
                images[key] = image;
            }
            return image;
        }
    }
}

namespace DevExpress.Utils.Html.Internal
{
    public enum CssDisplay { None }
    public enum CssVisibility { Hidden }
}

namespace DevExpress.Utils.Html
{
    using DevExpress.Utils.Html.Internal;

    /// <summary>One element of an HTML template; its style holds what the code sets.</summary>
    public class DxHtmlElement
    {
        public DxHtmlElementStyle Style { get; } = new DxHtmlElementStyle();
    }

    public class DxHtmlElementStyle
    {
        /// <summary>
        /// Style values are only recorded here and can be read through ToString; unlike in
        /// DevExpress, setting them redraws nothing.
        /// </summary>
        readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public void SetForeColor(Color color) => values["color"] = ColorTranslator.ToHtml(color);

        public void SetForeColor(string color) => values["color"] = color;

        public void SetBackgroundColor(Color color) => values["background-color"] = ColorTranslator.ToHtml(color);

        public void SetBackgroundColor(string color) => values["background-color"] = color;

        public void SetVisibility(CssVisibility visibility) => values["visibility"] = visibility.ToString().ToLowerInvariant();

        public void SetDisplay(CssDisplay display) => values["display"] = display.ToString().ToLowerInvariant();

        public override string ToString()
        {
            var parts = new List<string>();
            foreach (var pair in values)
                parts.Add(pair.Key + ": " + pair.Value);
            return string.Join("; ", parts);
        }
    }
}

namespace DevExpress.Utils.Layout
{
    public enum TablePanelEntityStyle { Absolute, Relative }

    public abstract class TablePanelEntity
    {
        protected TablePanelEntity(TablePanelEntityStyle style, float size) { Style = style; Size = size; }

        public TablePanelEntityStyle Style { get; }
        public float Size { get; }

        internal SizeType SizeType => Style == TablePanelEntityStyle.Absolute ? SizeType.Absolute : SizeType.Percent;
    }

    public class TablePanelRow : TablePanelEntity
    {
        public TablePanelRow(TablePanelEntityStyle style, float height) : base(style, height) { }
    }

    public class TablePanelColumn : TablePanelEntity
    {
        public TablePanelColumn(TablePanelEntityStyle style, float width) : base(style, width) { }
    }

    /// <summary>A table of rows and columns, laid out by a WinForms TableLayoutPanel.</summary>
    public class TablePanel : TableLayoutPanel, ISupportInitialize
    {
        public TablePanel()
        {
            Rows = new TablePanelEntityCollection<TablePanelRow>(r =>
            {
                RowStyles.Add(new RowStyle(r.SizeType, r.Size));
                RowCount = RowStyles.Count;
            });
            Columns = new TablePanelEntityCollection<TablePanelColumn>(c =>
            {
                ColumnStyles.Add(new ColumnStyle(c.SizeType, c.Size));
                ColumnCount = ColumnStyles.Count;
            });
        }

        public TablePanelEntityCollection<TablePanelRow> Rows { get; }
        public TablePanelEntityCollection<TablePanelColumn> Columns { get; }
        public bool UseSkinIndents { get; set; }

        void ISupportInitialize.BeginInit() => SuspendLayout();

        void ISupportInitialize.EndInit() => ResumeLayout(true);
    }

    public class TablePanelEntityCollection<T> : List<T> where T : TablePanelEntity
    {
        readonly Action<T> added;

        internal TablePanelEntityCollection(Action<T> added) { this.added = added; }

        /// <summary>
        /// new hides List&lt;T&gt;.Add only where the static type is this collection; Insert,
        /// Remove, Clear and calls through a List&lt;T&gt; or IList reference change the list
        /// without updating the panel's styles, which DevExpress keeps in step.
        /// </summary>
        public new void Add(T item)
        {
            base.Add(item);
            added(item);
        }

        public new void AddRange(IEnumerable<T> items)
        {
            foreach (T item in items)
                Add(item);
        }
    }
}

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
}

namespace DevExpress.Data.Filtering
{
    public enum FilterCondition { Contains }
}

namespace DevExpress.Data.Mask
{
    /// <summary>Names the numeric mask kind for MaskSettings.</summary>
    public class NumericMaskManager
    {
    }
}
