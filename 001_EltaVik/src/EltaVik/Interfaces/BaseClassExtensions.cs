using System;

namespace EltaVik.Interfaces
{
    /// <summary>
    /// Id helpers on entities: the id column is named after the entity type ("Order" gives
    /// "OrderId"), the id value is read from that property (one base class up for derived types),
    /// as the static helpers of the WinForms library's GenericRepositoryImplementation do.
    /// </summary>
    public static class BaseClassExtensions
    {
        public static string GetBaseClassIdColumnName(this IBaseClass? obj)
        {
            if (obj == null)
                return string.Empty;
            return obj.GetType().Name + "Id";
        }

        public static int GetBaseClassId(this IBaseClass? obj)
        {
            try
            {
                if (obj == null)
                    return 0;

                var type = obj.GetType();
                if (type.BaseType != null && type.BaseType != typeof(object))
                    type = type.BaseType;

                var prop = type.GetProperty(type.Name + "Id");
                if (prop == null)
                    return 0;

                return (int)prop.GetValue(obj)!;
            }
            catch
            {
                return 0;
            }
        }
    }
}
