/*
 * Declares an attribute that gives a result list its column settings: width, sort, column order,
 * grouping, fixed width and an optional type held in FillLookupWith. Every setting has a public
 * setter, so named property syntax in an attribute usage can override what the constructor
 * assigned.
 */
using System;
using System.Collections.Generic;

namespace EltaVik.Attributes
{
    public class ManagerListPropertyAttribute : Attribute
    {
        /// <summary>
        /// The int.MaxValue initialiser never lasts, because the constructor always assigns width,
        /// and its default there is 100.
        /// </summary>
        private int _width = int.MaxValue;
        public int Width { get => _width; set => _width = value; }

        private bool _sorted = false;
        public bool Sorted { get => _sorted; set => _sorted = value; }

        private int _columnOrder = 0;
        public int ColumnOrder { get => _columnOrder; set => _columnOrder = value; }

        private bool _grouped = false;
        public bool Grouped { get => _grouped; set => _grouped = value; }

        private bool _columnFixedWidth = false;
        public bool ColumnFixedWidth { get => _columnFixedWidth; set => _columnFixedWidth = value; }

        private Type? fillLookupWith;
        public Type? FillLookupWith { get => fillLookupWith; set => fillLookupWith = value; }


        /// <summary> 
        /// This Attribute is mostly used for "Search Result List"
        /// 
        /// BACK_END_NAME: StoreSearchProperties
        /// 
        /// BACK_END_USAGE: Used for search requests
        /// 
        /// </summary>
        public ManagerListPropertyAttribute(int width = 100, bool sorted = false, int columnOrder = 0, bool columnFixedWidth = false, bool grouped = false, Type? _fillLookupWith = null)
        {
            // With AddressState's usage (200, true, columnOrder: 1), this gives width 200, sorted,
            // order 1, and leaves grouping and fixed width false.
            _sorted = sorted;
            _width = width;
            _columnOrder = columnOrder;
            _columnFixedWidth = columnFixedWidth;
            _grouped = grouped;
            fillLookupWith = _fillLookupWith;
        }
    }
}
