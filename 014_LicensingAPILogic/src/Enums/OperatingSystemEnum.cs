/*
 * Operating systems stored as integers from 1; 0 has no name.
 */
namespace LicensingAPI_Logic.Enums
{
    public enum OperatingSystemEnum
    {
        Win = 1,
        IOS = 2,
        Tizen = 3,
        Linux = 4,
        Unix = 5
    }
}
