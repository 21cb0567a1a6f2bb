/*
 * Numbers the entity kinds, with None at 0 and the others from 1 to 5.
 */
namespace LicensingAPI_Logic.Enums
{
    public enum EntityListEnum
    {
        None = 0,
        Application = 1,
        Client = 2,
        DeviceLicense = 3,
        License = 4,
        PersonTitle = 5,
    }
}
