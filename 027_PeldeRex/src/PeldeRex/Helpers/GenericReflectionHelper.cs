/*
 * Copies each public settable property value from source to destination by name. It acts only when
 * both have the same type or source's type is destination's direct base type.
 */
using System.Reflection;
using EltaVik.Interfaces;

namespace PeldeRex.Helpers
{
    public static class GenericReflectionHelper
    {

        public static void SetValues(IBaseClass source, IBaseClass destination)
        {
            if (source.GetType() != destination.GetType() && source.GetType() != destination.GetType().BaseType)
                return;

            PropertyInfo[] ps = source.GetType().GetProperties();
            for (int i = 0; i < ps.Length; i++)
            {
                PropertyInfo p = ps[i];
                if (p.SetMethod != null)
                {
                    object val = p.GetValue(source);

                    // A property missing on destination is skipped through the null-conditional
                    // calls.
                    destination.GetType()?.GetProperty(p.Name)?.SetValue(destination, val);
                }
            }
        }
    }
}
