/*
 * Pin to end is -1, none is 0 and pin to top is 1.
 */
using EltaVik.Attributes;

namespace EltaVik.Enums
{
    public enum PositionPriorityEnum
    {
        PinToEnd = -1,
        None = 0,
        PinToTop = 1
    }
}
