/*
 * Builds ordered property lists for two attribute kinds, ManagerListPropertyAttribute and
 * SearchPropertyAttribute, wrapping each match in this struct. Because the attribute is stored as
 * a plain Attribute, _Order reads ColumnOrder through reflection, and both list builders sort on
 * it ascending.
 */
using EltaVik.Attributes;
using System.Reflection;


namespace EltaVik;


public struct ManagerListPropertyStruct
{
    public ManagerListPropertyStruct(PropertyInfo prop, Attribute attrib)
    {
        _Property = prop;
        _Attribute = attrib;
    }

    public PropertyInfo _Property { get; set; }

    public Attribute _Attribute { get; set; }

    public int _Order
    {
        get
        {
            if (_Attribute == null)
            {
                return 0;
            }

            // Looked up by name so either attribute type works; an attribute without a public
            // ColumnOrder property orders as 0.
            PropertyInfo? propertyInfo = _Attribute.GetType().GetProperty("ColumnOrder");
            if (propertyInfo == null)
            {
                return 0;
            }

            return (int)propertyInfo.GetValue(_Attribute);
        }
    }

    /// <summary>
    /// A null type yields an empty list; only public properties are scanned.
    /// </summary>
    public static List<ManagerListPropertyStruct> GetManagerListProperties(Type? t)
    {
        List<ManagerListPropertyStruct> list = [];
        if (t == null)
        {
            return list;
        }

        PropertyInfo[] properties = t.GetProperties();
        foreach (PropertyInfo propertyInfo in properties)
        {
            Attribute? customAttribute = propertyInfo.GetCustomAttribute(typeof(ManagerListPropertyAttribute));
            if (customAttribute != null)
            {
                list.Add(new ManagerListPropertyStruct(propertyInfo, (ManagerListPropertyAttribute)customAttribute));
            }
        }

        // List.Sort is not stable, so equal ColumnOrder values keep no fixed sequence.
        list.Sort((ManagerListPropertyStruct x, ManagerListPropertyStruct y) => x._Order - y._Order);
        return list;
    }

    /// <summary>
    /// Same scan and sort as GetManagerListProperties, but selects properties tagged with
    /// SearchPropertyAttribute; a property carrying both attributes appears in each list.
    /// </summary>
    public static List<ManagerListPropertyStruct> GetSearchAttributeProperties(Type? t)
    {
        List<ManagerListPropertyStruct> list = [];
        if (t == null)
        {
            return list;
        }

        PropertyInfo[] properties = t.GetProperties();
        foreach (PropertyInfo propertyInfo in properties)
        {
            Attribute? customAttribute = propertyInfo.GetCustomAttribute(typeof(SearchPropertyAttribute));
            if (customAttribute != null)
            {
                list.Add(new ManagerListPropertyStruct(propertyInfo, (SearchPropertyAttribute)customAttribute));
            }
        }

        list.Sort((ManagerListPropertyStruct x, ManagerListPropertyStruct y) => x._Order - y._Order);
        return list;
    }
}
