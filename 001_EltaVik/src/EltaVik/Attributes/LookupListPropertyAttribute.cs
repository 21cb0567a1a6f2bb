/*
 * Declares an attribute that gives entity properties their lookup-list column settings: width,
 * sort flag, column order, whether the property is the list's value or display member, and a
 * medium flag. The optional constructor arguments are the only way to set these values, and they
 * are exposed read-only, so they cannot change after the attribute is built.
 */
using System;

namespace EltaVik.Attributes
{
    public class LookupListPropertyAttribute : Attribute
    {

        private int width;

        private bool sorted;

        private int columnOrder;

        private bool isValueMember;

        private bool isDisplayMember;

        private bool isMedium;

        public int Width
        {
            get
            {
                return width;
            }
        }

        public bool Sorted
        {
            get
            {
                return sorted;
            }
        }

        public int ColumnOrder
        {
            get
            {
                return columnOrder;
            }
        }

        public bool IsValueMember
        {
            get
            {
                return isValueMember;
            }
        }

        public bool IsDisplayMember
        {
            get
            {
                return isDisplayMember;
            }
        }

        public bool IsMediumId
        {
            get
            {
                // The public name IsMediumId reads the field isMedium; the two names differ.
                return isMedium;
            }
        }
        /// <summary> 
        /// This Attribute is mostly used in the search tabs at "Saved searches" and also in the "column selection" menus.
        /// 
        /// BACK_END_NAME: StoreLookupResultProperties
        /// 
        /// BACK_END_USAGE: Used for search requests
        /// </summary>
        public LookupListPropertyAttribute(int _width = 100, bool _sorted = false, int _columnOrder = 0, bool _isValueMember = false, bool _isDisplayMember = false, bool _isMedium = false)
        {
            // Every argument has a default. An attribute with no arguments therefore has width
            // 100, is not sorted, has column order 0 and has all three flags false.
            width = _width;
            sorted = _sorted;
            columnOrder = _columnOrder;
            isValueMember = _isValueMember;
            isDisplayMember = _isDisplayMember;
            isMedium = _isMedium;
        }
    }
}
