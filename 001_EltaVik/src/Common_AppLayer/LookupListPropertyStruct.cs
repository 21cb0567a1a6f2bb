/*
 * Collects a type's public properties that carry a lookup-list, manager-list or search attribute.
 * Each is wrapped in a small struct that pairs the PropertyInfo with its attribute, and the
 * results are sorted by the attribute's column order. LookupListPropertyStruct reads ColumnOrder
 * straight from LookupListPropertyAttribute. ManagerListPropertyStruct keeps a plain Attribute and
 * reads ColumnOrder by reflection, so it can carry either ManagerListPropertyAttribute or
 * SearchPropertyAttribute. A null type gives an empty list.
 */
using Common_AppLayer.Attributes;
using Common_Extensions.Conversions;

using System.Reflection;

namespace Common_AppLayer
{
	public struct LookupListPropertyStruct
	{
		public LookupListPropertyStruct(PropertyInfo prop, LookupListPropertyAttribute attrib)
		{
			_Property = prop;
			_Attribute = attrib;
		}

        public PropertyInfo? _Property { get; set; }

        public LookupListPropertyAttribute? _Attribute { get; set; }

		public int _Order
		{
			get
			{
				// Returns 0 when there is no attribute, so a default struct sorts as order 0.
				if (_Attribute == null) return 0;
				return _Attribute.ColumnOrder;
			}
		}

		public static List<LookupListPropertyStruct> GetLookupListProperties(Type t)
		{
			List<LookupListPropertyStruct> ret = new();
			if (t == null) return ret;

			var propertyList = t.GetProperties();
			foreach (var prop in propertyList)
			{
				var attribE = prop.GetCustomAttribute(typeof(LookupListPropertyAttribute));
				if (attribE != null)
				{
					ret.Add(new LookupListPropertyStruct(prop, (LookupListPropertyAttribute)attribE));
				}
			}

			// Sorts ascending by column order, so orders 2, 0, 1 come out as 0, 1, 2. List.Sort is
			// not stable, so entries with equal orders may come out in any sequence.
			ret.Sort((x, y) => x._Order - y._Order);
			return ret;
		}
	}

    /// <summary>
    /// Holds its attribute as a plain Attribute, so one struct type serves both manager-list and
    /// search properties.
    /// </summary>
    public struct ManagerListPropertyStruct
    {
        public ManagerListPropertyStruct(PropertyInfo prop, Attribute attrib)
        {
            _Property = prop;
            _Attribute = attrib;
        }

        public PropertyInfo? _Property { get; set; }

        public Attribute? _Attribute { get; set; }

        public int _Order
        {
            get
            {
                if (_Attribute == null) return 0;
                // ColumnOrder is looked up by name, so any attribute with that property can be
                // ordered, and an attribute without it gives 0.
                var prop = _Attribute.GetType().GetProperty("ColumnOrder");
                if (prop == null) return 0;
                int i = (int)prop.GetValue(_Attribute);
                return i;
            }
        }

        public static List<ManagerListPropertyStruct> GetManagerListProperties(Type t)
		{
            List<ManagerListPropertyStruct> ret = new();
            if (t == null) return ret;

            var propertyList = t.GetProperties();
            foreach (var prop in propertyList)
            {
                var attribE = prop.GetCustomAttribute(typeof(ManagerListPropertyAttribute));
                if (attribE != null)
                {
                    ret.Add(new ManagerListPropertyStruct(prop, (ManagerListPropertyAttribute)attribE));
                }
            }

            ret.Sort((x, y) => x._Order - y._Order);
            return ret;
        }

        /// <summary>
        /// Runs the same scan as GetManagerListProperties but looks for SearchPropertyAttribute,
        /// and reuses ManagerListPropertyStruct for the results.
        /// </summary>
        public static List<ManagerListPropertyStruct> GetSearchAttributeProperties(Type t)
        {
            List<ManagerListPropertyStruct> ret = new();
            if (t == null) return ret;

            var propertyList = t.GetProperties();
            foreach (var prop in propertyList)
            {
                var attribE = prop.GetCustomAttribute(typeof(SearchPropertyAttribute));
                if (attribE != null)
                {
                    ret.Add(new ManagerListPropertyStruct(prop, (SearchPropertyAttribute)attribE));
                }
            }

            ret.Sort((x, y) => x._Order - y._Order);
            return ret;
        }
    }
}
