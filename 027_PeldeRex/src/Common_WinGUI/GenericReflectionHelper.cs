/*
 * Copies writable public property values from one IBaseClass object to another of the same type,
 * or to one whose direct base type is the source's type.
 */
using Common_AppLayer.Interfaces;

namespace Common_WinGUI
{

    public static partial class Helpers
    {
        public static class GenericReflectionHelper
        {
            public static void SetValues(IBaseClass source, IBaseClass destination)
            {

                // Example: a source of type B and a destination of a class derived directly from B
                // are copied; the reverse returns without copying anything.
                if (source.GetType() != destination.GetType() &&
                source.GetType() != destination.GetType().BaseType) return;

                System.Reflection.PropertyInfo[] properties = source.GetType().GetProperties();


                foreach (var property in properties)
                {
                    if (property.SetMethod == null) continue;

                    object value = property.GetValue(source);

                    destination.GetType()?.GetProperty(property.Name)?.SetValue(destination, value);
                }
            }
        }
    }

}
