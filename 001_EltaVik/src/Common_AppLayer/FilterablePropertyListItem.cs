/*
 * Pairs a public property with its FilterableAttribute. GetFilterablePropertyList scans a type's
 * public properties and returns one item for each property that carries the attribute, in the
 * order GetProperties gives.
 */
using Common_AppLayer.Attributes;

using System.Reflection;

namespace Common_AppLayer
{
	public struct FilterablePropertyListItem
	{
		public FilterablePropertyListItem(PropertyInfo prop, FilterableAttribute attrib)
		{
			_Property = prop;
			_Attribute = attrib;
		}

        public PropertyInfo? _Property { get; set; }

        public FilterableAttribute? _Attribute { get; set; }

		public static List<FilterablePropertyListItem> GetFilterablePropertyList(Type t)
		{
			List<FilterablePropertyListItem> ret = new();
			// A null type gives an empty list rather than an exception.
			if (t == null) return ret;

			var propertyList = t.GetProperties();
			foreach (var prop in propertyList)
			{
				var attribE = prop.GetCustomAttribute(typeof(FilterableAttribute));
				if (attribE != null)
				{
					ret.Add(new FilterablePropertyListItem(prop, (FilterableAttribute)attribE));
				}
			}
			return ret;
		}
	}
}
