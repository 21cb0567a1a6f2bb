/*
 * Values 1 to 12 match calendar month numbers, so March is 3.
 */
using ZalraVia;

namespace EltaVik.Enums
{
    public enum MonthEnum
    {
        January = 1,
        February = 2,
        March = 3,
        April = 4,
        May = 5,
        June = 6,
        July = 7,
        August = 8,
        September = 9,
        October = 10,
        November = 11,
        December = 12
    }
}
