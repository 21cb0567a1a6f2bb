/*
 * Attribute that marks a property as filterable, with a name to show and a field name.
 */
namespace Common_AppLayer.Attributes
{
    public class FilterableAttribute : Attribute
    {
        public string DisplayName { get; set; } = "";

        public string FieldName { get; set; } = "";

        public FilterableAttribute(string displayName)
        {
            DisplayName = displayName;
            // With one argument, the field name is the same as the display name.
            FieldName = displayName;
        }

        public FilterableAttribute(string displayName, string fieldName)
        {
            DisplayName = displayName;
            FieldName = fieldName;
        }
    }
}
