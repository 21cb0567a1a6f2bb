using System;
using System.ComponentModel.DataAnnotations;

namespace EltaVik.Attributes
{
    /// <summary>
    /// Marks a view-model property for search or edit views; Visible separates properties that are
    /// displayed from those that are only carried along.
    /// </summary>
    public class SearchPropertyAttribute : Attribute
    {
        /// <summary>
        /// Visible has no setter and can only be fixed through the required constructor argument.
        /// </summary>
        private bool _visible = true;
        public bool Visible => _visible;

        /// <summary>
        /// The int.MaxValue initializer is always replaced in the constructor, by default with 100.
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
        /// This Attribute is mostly used with classes that are used to present and fill out "View(Models)" like search views or "Edit Views" 
        /// 
        /// In most cases the displayed and stored properties are the same like first name or last name in common forms.
        /// But sold it is possible that some of the properties of a search class are only to be displayed
        /// </summary>
        public SearchPropertyAttribute(bool visible, int width = 100, bool sorted = false, int columnOrder = 0, bool columnFixedWidth = false, bool grouped = false, Type? _fillLookupWith = null)
        {
            // Assigns through the public setters, so any logic later added to them also runs
            // during construction.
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
