/*
 * Attribute with the same column settings as ManagerListPropertyAttribute plus a Visible flag,
 * used to mark properties for search lists. GetSearchAttributeProperties wraps each marked
 * property in a ManagerListPropertyStruct and sorts them by ColumnOrder. It finds ColumnOrder by
 * its name through reflection, so renaming that property would make every entry sort as order 0.
 */
using Common_Extensions.Conversions;

namespace Common_AppLayer.Attributes
{
    public class SearchPropertyAttribute : Attribute
    {
        private bool _visible = true;

        /// <summary>
        /// Visible has no setter, so only the constructor sets it.
        /// </summary>
        public bool Visible
        {
            get { return _visible; }
        }

        private bool _sorted;

        public bool Sorted
        {
            get { return _sorted; }
            set { _sorted = value; }
        }

        /// <summary>
        /// The constructor overwrites this initializer, and its width argument defaults to 100.
        /// </summary>
        private int _width = Int32.MaxValue;

        public int Width
        {
            get { return _width; }
            set { _width = value; }
        }

        private int _columnOrder = 0;

        public int ColumnOrder
        {
            get { return _columnOrder; }
            set { _columnOrder = value; }
        }

        private bool _grouped;

        public bool Grouped
        {
            get { return _grouped; }
            set { _grouped = value; }
        }

        private bool _columnFixedWidth;

        public bool ColumnFixedWidth
        {
            get { return _columnFixedWidth; }
            set { _columnFixedWidth = value; }
        }

        private Type? fillLookupWith;

        public Type? FillLookupWith
        {
            get { return fillLookupWith; }
            set { fillLookupWith = value; }
        }

        /// <summary>
        /// Every other setting has a default, but visible must be passed.
        /// </summary>
        public SearchPropertyAttribute(bool visible,
            int width = 100, bool sorted = false, int columnOrder = 0, bool columnFixedWidth = false, bool grouped = false,
            Type _fillLookupWith = null)
        {
            Sorted = sorted;
            Width = width;
            ColumnOrder = columnOrder;
            ColumnFixedWidth = columnFixedWidth;
            Grouped = grouped;
            FillLookupWith = _fillLookupWith;
            _visible = visible;
        }
    }
}
