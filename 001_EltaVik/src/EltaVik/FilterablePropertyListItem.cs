/*
 * Collects, through reflection, the properties of a type that carry FilterableAttribute, pairing
 * each property with its attribute.
 */
using EltaVik.Attributes;
using System.Reflection;


namespace EltaVik;
public struct FilterablePropertyListItem
{

    public FilterablePropertyListItem(PropertyInfo prop, FilterableAttribute attrib)
    {
        _Property = prop;
        _Attribute = attrib;
    }

    public PropertyInfo _Property { get; set; }
    public FilterableAttribute _Attribute { get; set; }

    /// <summary>
    /// A null type yields an empty list; GetProperties returns only public properties, and the
    /// result keeps reflection order, unsorted.
    /// </summary>
    public static List<FilterablePropertyListItem> GetFilterablePropertyList(Type? t)
    {
        List<FilterablePropertyListItem> list = [];
        if (t == null)
        {
            return list;
        }

        PropertyInfo[] properties = t.GetProperties();
        foreach (PropertyInfo propertyInfo in properties)
        {
            // Properties without the attribute are skipped.
            Attribute? customAttribute = propertyInfo.GetCustomAttribute(typeof(FilterableAttribute));
            if (customAttribute != null)
            {
                list.Add(new FilterablePropertyListItem(propertyInfo, (FilterableAttribute)customAttribute));
            }
        }

        return list;
    }
}
