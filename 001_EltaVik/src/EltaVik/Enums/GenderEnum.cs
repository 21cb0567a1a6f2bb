/*
 * Three values numbered 0, 1 and 2 in declaration order.
 */
using ZalraVia;

namespace EltaVik.Enums
{
    public enum GenderEnum
    {
        Male,
        Female,
        Other
    }
}
