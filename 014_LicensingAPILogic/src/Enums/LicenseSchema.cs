/*
 * Numbers license schemas from 0, so default(LicenseSchema) is Standard.
 */
namespace LicensingAPI_Logic.Enums;

public enum LicenseSchema
{
    Standard = 0,
    Stream = 1,
    DataManagement = 2,
    PMS = 3,
    Restaurant = 4,
}
