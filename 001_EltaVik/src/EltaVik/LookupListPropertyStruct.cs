/*
 * Collects the public properties of a type marked with LookupListPropertyAttribute and sorts them
 * by the attribute's ColumnOrder, ascending.
 */
using EltaVik.Attributes;
using System.Reflection;


namespace EltaVik;


public struct LookupListPropertyStruct
{
    public LookupListPropertyStruct(PropertyInfo prop, LookupListPropertyAttribute attrib)
    {
        _Property = prop;
        _Attribute = attrib;
    }

    public PropertyInfo _Property { get; set; }
    public LookupListPropertyAttribute _Attribute { get; set; }
    public int _Order
    {
        get
        {
            // A default struct has no attribute, so its order falls back to 0 and it sorts among
            // columns with order 0.
            return _Attribute == null ? 0 : _Attribute.ColumnOrder;
        }
    }
    public static List<LookupListPropertyStruct> GetLookupListProperties(Type? t)
    {
        List<LookupListPropertyStruct> list = [];
        if (t == null)
        {
            return list;
        }

        PropertyInfo[] properties = t.GetProperties();
        foreach (PropertyInfo propertyInfo in properties)
        {
            Attribute? customAttribute = propertyInfo.GetCustomAttribute(typeof(LookupListPropertyAttribute));
            if (customAttribute != null)
            {
                list.Add(new LookupListPropertyStruct(propertyInfo, (LookupListPropertyAttribute)customAttribute));
            }
        }

        // Ascending by ColumnOrder: orders 3, 1, 2 come back as 1, 2, 3; List.Sort is not stable,
        // so equal orders may come in any sequence.
        list.Sort((LookupListPropertyStruct x, LookupListPropertyStruct y) => x._Order - y._Order);
        return list;
    }
}
