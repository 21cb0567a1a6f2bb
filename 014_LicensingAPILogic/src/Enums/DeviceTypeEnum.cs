/*
 * Device kinds stored as integers starting at 1, so 0 is undefined.
 */
namespace LicensingAPI_Logic.Enums
{
    public enum DeviceTypeEnum
    {
        Computer = 1,
        Mobile = 2,
        Tablet = 3
    }
}
