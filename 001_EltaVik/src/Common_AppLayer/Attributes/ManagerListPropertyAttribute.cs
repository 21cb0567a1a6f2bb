/*
 * Attribute that sets up a property as a manager list column: width, sorting, column order,
 * grouping, fixed width and an optional type to fill a lookup with. Unlike the lookup attribute,
 * every setting also has a public setter. ManagerListPropertyStruct.GetManagerListProperties
 * collects the properties that carry it and sorts them by ColumnOrder, which it reads by
 * reflection under that property name.
 */
using Common_Extensions.Conversions;

namespace Common_AppLayer.Attributes
{
    public class ManagerListPropertyAttribute : Attribute
    {
        private bool _sorted;

        public bool Sorted
        {
            get { return _sorted; }
            set { _sorted = value; }
        }

        /// <summary>
        /// The constructor always overwrites this Int32.MaxValue initializer with its width
        /// argument, which defaults to 100.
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
        /// FillLookupWith stays null unless a type is passed.
        /// </summary>
        public ManagerListPropertyAttribute(int width = 100,
            bool sorted = false, int columnOrder = 0, bool columnFixedWidth = false, bool grouped = false, Type _fillLookupWith = null)
        {
            _sorted = sorted;
            _width = width;
            _columnOrder = columnOrder;
            _columnFixedWidth = columnFixedWidth;
            _grouped = grouped;
            fillLookupWith = _fillLookupWith;
        }
    }
}
