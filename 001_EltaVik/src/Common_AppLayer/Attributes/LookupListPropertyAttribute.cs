/*
 * Read-only attribute that describes how a property appears as a lookup list column: its width,
 * whether it is sorted, its column order, and whether it is the value member, the display member
 * or the one reported by IsMediumId. The constructor's optional arguments fix every value, because
 * none of the properties has a setter. LookupListPropertyStruct reads ColumnOrder to order the
 * columns.
 */
namespace Common_AppLayer.Attributes
{
    public class LookupListPropertyAttribute : Attribute
    {
        private int width;

        public int Width
        {
            get { return width; }
        }

        private bool sorted;

        public bool Sorted
        {
            get { return sorted; }
        }

        private int columnOrder;

        public int ColumnOrder
        {
            get { return columnOrder; }
        }

        private bool isValueMember;

        public bool IsValueMember
        {
            get { return isValueMember; }
        }

        private bool isDisplayMember;

        public bool IsDisplayMember
        {
            get { return isDisplayMember; }
        }

        private bool isMedium;

        /// <summary>
        /// Returns the isMedium field, which the _isMedium constructor argument sets.
        /// </summary>
        public bool IsMediumId 
        { 
            get 
            {
                return isMedium;
            }
        }

        /// <summary>
        /// Defaults are width 100 and column order 0, with every flag false.
        /// </summary>
        public LookupListPropertyAttribute(int _width = 100,
            bool _sorted = false, int _columnOrder = 0, bool _isValueMember = false, bool _isDisplayMember = false, bool _isMedium = false)
        {
            width = _width;
            sorted = _sorted;
            columnOrder = _columnOrder;
            isValueMember = _isValueMember;
            isDisplayMember = _isDisplayMember;
            isMedium = _isMedium;
        }
    }
}
